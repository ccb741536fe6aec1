/*
 * Runs the main window of a gas analyzer setup tool. A grid lists every public field of the three
 * device structures held in Program, and a BackgroundWorker loop exchanges data with the device
 * while Program.IS_RUNNING is true. Write buttons, the calibrate button and other windows do not
 * run device steps themselves. They set the public CURRENT_ACTION, and for calibration also
 * VALUE_CALIB or FLAG_BROADCAST_CALIB. The loop takes a snapshot of CURRENT_ACTION on each pass,
 * performs one step and calls nextAction to choose the next one. Results go back through
 * ReportProgress, so the grid, the log and the calibration window are changed only on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Allebex
{
    /// <summary>
    /// Главное окно: подключение, таблица значений прибора, запись, калибровка, паспорт, журнал
    /// </summary>
    public partial class FormMainView : Form
    {
        /// <summary>
        /// Действия цикла обмена. Окна задают действие, цикл выполняет его и переходит к следующему
        /// </summary>
        public enum eAction
        {
            WAIT,               // Чтение входных регистров раз в секунду
            READ_HOLDS,         // Чтение конфигурации
            WRITE_PARAMS,       // Запись параметров
            WRITE_CONNECTION,   // Запись адреса и скорости
            WRITE_SERIAL,       // Запись серийного номера
            WRITE_ALL,          // Запись всего
            CALIB_OPEN,         // Окно калибровки открыто
            CALIB_WAIT,         // Ожидание ввода в окне калибровки
            /// <summary>
            /// Each START action only reports to the calibration window and moves to CALIB_WAIT.
            /// The matching STOP action is the one that sends the calibration to the device, so the
            /// pair must be set in that order.
            /// </summary>
            CALIB_ZERO_START,
            CALIB_ZERO_STOP,
            CALIB_CONC_START,
            CALIB_CONC_STOP,
            CALIB_START_4mA,
            CALIB_STOP_4mA,
            CALIB_START_20mA,
            CALIB_STOP_20mA,
            /// <summary>
            /// The three TEST actions run the same device writes with VALUE_CALIB as the test
            /// current. They differ only in the report code and in the calibration window method
            /// they invoke.
            /// </summary>
            CALIB_TEST_4mA,
            CALIB_TEST_20mA,
            CALIB_TEST_XmA,
            CALIB_TEST_CANCEL,
        }

        public eAction CURRENT_ACTION = eAction.WAIT;   // Текущее действие цикла обмена
        public float VALUE_CALIB = 0;                   // Значение для калибровки (концентрация или ток, мА)
        public bool FLAG_BROADCAST_CALIB = false;       // Калибровка по широковещательному адресу
        public bool FLAG_ZENTARIA_USER = false;         // Сервисный режим (разрешена запись диапазона)

        private ushort[] aHWInfo = new ushort[3];       // Группа, версия аппаратуры и регистр 256 (readHWInfo)

        // Поля, которые отправляют кнопки записи. Их строки в таблице можно редактировать
        private static readonly string[] aEditableFields =
        {
            "Config_RS_AddressAndSpeed", "Config_HART_Address", "Config_ValueLow", "Config_ValueHigh",
            "Config_Limit1", "Config_Limit2", "Config_Histerezis", "Config_TimeLimit", "Config_TimeReset",
            "Config_Calib_Mode", "Config_Calib_Conc", "Config_Calib_MagnetConc", "Config_Iout_Init",
            "Config_Iout_Service", "Config_Iout_Measure", "Config_DeadZone", "Config_KoeffScale",
            "Config_Serial_Lo", "Config_Serial_Hi", "Config_Point20mA", "Config_RangeMeasure",
            "CorrectTable_TempZero", "CorrectTable_TempConc", "CorrectTable_Linear", "Config_Unit_Mode",
        };

        /// <summary>
        /// Builds the grid once from reflection. Each row's Tag holds its FieldInfo, and fillGrid
        /// and readGridValues depend on that to map a row back to its structure field.
        /// </summary>
        public FormMainView()
        {
            InitializeComponent();

            // Таблица: строка на каждое поле структур прибора, датчика и мипекса
            this.dataGridView_values.Columns.Add("column_name", "Параметр");
            // Column 0 holds the field name and column 1 the value text. Only column 1 is ever
            // written back to a structure.
            this.dataGridView_values.Columns.Add("column_value", "Значение");
            this.dataGridView_values.Columns[0].ReadOnly = true;
            this.dataGridView_values.Columns[0].Width = 250;
            this.dataGridView_values.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Rows come in this order: configuration fields, then sensor fields, then Mipex
            // fields. If a structure gains a public field, a row appears for it without other
            // changes.
            Type[] aTypes = { typeof(Utils.structDgsConfig), typeof(Utils.structSensorUsage), typeof(Utils.structMipexUsage) };
            foreach (Type hType in aTypes)
            {
                foreach (FieldInfo hField in hType.GetFields())
                {
                    DataGridViewRow hRow = this.dataGridView_values.Rows[this.dataGridView_values.Rows.Add(hField.Name, "")];
                    hRow.Tag = hField;
                    // A row is editable only when it is a structDgsConfig field named in
                    // aEditableFields. Every sensor and Mipex field is read-only, even if its name
                    // matches the list.
                    hRow.ReadOnly = !(hType == typeof(Utils.structDgsConfig) && Array.IndexOf(aEditableFields, hField.Name) >= 0);
                    if (hRow.ReadOnly)
                    {
                        hRow.Cells[1].Style.BackColor = Color.LightGray;
                    }
                }
            }
            // The first fill covers every row, including the editable ones, from whatever Program
            // currently holds.
            fillGrid(true);

            // The toolbar box shows the address saved in the settings. It is refreshed later only
            // after a successful WRITE_CONNECTION report.
            this.tool_textbox_modbus_id.Text = Properties.Settings.Default.COM_ADDRESS.ToString();
            updateTitle();
        }

        /// <summary>
        /// Сервисный режим по файлу лицензии
        /// </summary>
        public void updateAdminMode()
        {
            // Re-evaluates service mode from Utils.checkKeyFile each time it is called. The title
            // is redrawn so the service-mode suffix appears or disappears to match.
            FLAG_ZENTARIA_USER = Utils.checkKeyFile();
            updateTitle();
        }

        private void updateTitle()
        {
            // The build stamp is the time returned by GetLinkerTime for the executing assembly,
            // formatted day first. The service suffix is appended only while FLAG_ZENTARIA_USER is
            // true.
            this.Text = "Настройка газоанализатора (сборка " + Assembly.GetExecutingAssembly().GetLinkerTime().ToString("dd.MM.yyyy HH:mm") + ")" +
                (FLAG_ZENTARIA_USER ? " - сервисный режим" : "");
        }

        /// <summary>
        /// Значения структур в таблицу. bAll = false - только строки для чтения (не затираем правки пользователя)
        /// </summary>
        private void fillGrid(bool bAll)
        {
            // The three structure values are gathered for this one refresh. Each row then reads
            // its field from the one whose type declares that field.
            object[] aStructs = { Program.hDgsConfig, Program.hSensor, Program.hMipex };
            foreach (DataGridViewRow hRow in this.dataGridView_values.Rows)
            {
                // During one-second input polling bAll is false, so editable rows are skipped. A
                // value the user is typing is not overwritten before a write button is pressed.
                if (!bAll && !hRow.ReadOnly)
                    continue;
                FieldInfo hField = (FieldInfo)hRow.Tag;
                // The match is by declaring type. A field must therefore be declared directly on
                // one of these three types, or no structure is found for its row.
                object hStruct = Array.Find(aStructs, s => s.GetType() == hField.DeclaringType);
                object hValue = hField.GetValue(hStruct);
                if (hValue is ushort[] aValue)
                {
                    // Название газа - с нижними индексами, текстовые поля - в ASCII, таблицы - числами через пробел
                    if (hField.Name == "Config_GasName")
                        hValue = Utils.shortArrToAscii_Subscript(aValue).TrimEnd('\0');
                    else if (hField.Name == "Config_About" || hStruct is Utils.structMipexUsage)
                        hValue = Utils.shortArrToAscii(aValue).TrimEnd('\0');
                    else
                        hValue = string.Join(" ", aValue);
                }
                // Non-array values use their own ToString. This string is the form that
                // readGridValues later parses back with Convert.ChangeType.
                hRow.Cells[1].Value = hValue.ToString();
            }
        }

        /// <summary>
        /// Изменённые в таблице значения в Program.hDgsConfig. false - значение не разобрано, запись не выполняется
        /// </summary>
        private bool readGridValues()
        {
            // Commits a cell still in edit mode, so the value typed last is included in the write.
            this.dataGridView_values.EndEdit();
            // The configuration is held as an object so that each reflection SetValue changes this
            // single instance. The result is cast back and stored only after every row has parsed.
            object hConfig = Program.hDgsConfig;
            foreach (DataGridViewRow hRow in this.dataGridView_values.Rows)
            {
                if (hRow.ReadOnly)
                    continue;
                FieldInfo hField = (FieldInfo)hRow.Tag;
                string sValue = Convert.ToString(hRow.Cells[1].Value);
                try
                {
                    // Array fields are parsed from space-separated numbers. For example, the text
                    // "10  20 30" gives {10, 20, 30}, because empty entries from repeated spaces
                    // are dropped. Every element must fit in a ushort, or the whole write is
                    // cancelled.
                    if (hField.FieldType == typeof(ushort[]))
                        hField.SetValue(hConfig, Array.ConvertAll(sValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), ushort.Parse));
                    else
                        hField.SetValue(hConfig, Convert.ChangeType(sValue, hField.FieldType));
                }
                catch (Exception)
                {
                    // The first bad row stops parsing. Program.hDgsConfig keeps its previous
                    // value, since the assignment below is never reached.
                    Program.printLog("Неверное значение " + hField.Name + ": \"" + sValue + "\". Запись отменена", (int)Program.defColors.FAILURE);
                    return false;
                }
            }
            // Rows parsed before a failure never reach Program.hDgsConfig, because they were set
            // only on the local object.
            Program.hDgsConfig = (Utils.structDgsConfig)hConfig;
            return true;
        }

        private void startWrite(eAction eWrite)
        {
            // The loop sees the write action only after the grid has been copied into
            // Program.hDgsConfig. It therefore always writes the values the user sees.
            if (readGridValues())
            {
                CURRENT_ACTION = eWrite;
            }
        }

        private void updateButtons()
        {
            // Write and calibrate buttons are enabled only while the exchange loop is meant to
            // run. The connect button doubles as the disconnect button.
            this.tool_button_connect.Text = Program.IS_RUNNING ? "Отключить" : "Подключить";
            this.tool_button_write_params.Enabled = Program.IS_RUNNING;
            this.tool_button_write_connection.Enabled = Program.IS_RUNNING;
            this.tool_button_write_serial.Enabled = Program.IS_RUNNING;
            this.tool_button_write_all.Enabled = Program.IS_RUNNING;
            this.tool_button_calibrate.Enabled = Program.IS_RUNNING;
        }

        private void tool_button_connect_Click(object sender, EventArgs e)
        {
            if (Program.IS_RUNNING)
            {
                // Nothing else is done here. Buttons and the log are updated by RunWorkerCompleted
                // once the current step has finished.
                Program.IS_RUNNING = false; // Цикл обмена завершится сам
                return;
            }
            // Without a configured port name, the settings dialog is shown and connecting stops.
            // The user must press connect again afterwards.
            if (!Utils.checkComName())
            {
                MessageBox.Show("Необходимо настроить порт", "Порт не настроен", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                FormComSettings f_SettingsCom = new FormComSettings();
                f_SettingsCom.ShowDialog();
                return;
            }
            try
            {
                // Settings are reloaded on each connect, so changes made in the settings dialog
                // take effect on the next connection.
                Program.hPortSettings = Utils.loadComSettings();
                if (!Program.createConnection(Program.hPortSettings))
                {
                    MessageBox.Show("Невозможно создать порт с текущей конфигурацией. Проверить настройки?");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Невозможно загрузить настройки " + ex.Message, "Ошибка", MessageBoxButtons.OK);
                return;
            }

            // Starting with zero errors gives the new session the full MAX_COUNT allowance. Stale
            // failures from a previous session do not count.
            Program.ERROR_COUNT = 0;
            Program.IS_RUNNING = true;
            // The first step reads the whole configuration, so the grid holds device values before
            // any write is possible.
            CURRENT_ACTION = eAction.READ_HOLDS;
            // If the worker from the previous session is still busy, no second one is started.
            // IS_RUNNING and CURRENT_ACTION are still set for the running loop.
            if (!this.backgroundWorker_main.IsBusy)
                this.backgroundWorker_main.RunWorkerAsync();
            updateButtons();
        }

        private void tool_button_settings_Click(object sender, EventArgs e)
        {
            new FormComSettings().ShowDialog();
        }

        private void tool_button_write_params_Click(object sender, EventArgs e)
        {
            startWrite(eAction.WRITE_PARAMS);
        }

        private void tool_button_write_connection_Click(object sender, EventArgs e)
        {
            startWrite(eAction.WRITE_CONNECTION);
        }

        private void tool_button_write_serial_Click(object sender, EventArgs e)
        {
            startWrite(eAction.WRITE_SERIAL);
        }

        private void tool_button_write_all_Click(object sender, EventArgs e)
        {
            startWrite(eAction.WRITE_ALL);
        }

        private void tool_button_calibrate_Click(object sender, EventArgs e)
        {
            // A new calibration window is created each time and stored in Program. isCalibrateOpen
            // and ProgressChanged reach it through that field.
            Program.fWindow_Calibrate = new FormCalibrate();
            Program.fWindow_Calibrate.Show();
            Program.fWindow_Calibrate.ui_Reset();
            // CALIB_OPEN polls inputs just like WAIT. Here it marks that calibration steps are now
            // expected from the window.
            CURRENT_ACTION = eAction.CALIB_OPEN;
        }

        private void tool_button_broadcast_Click(object sender, EventArgs e)
        {
            new FormBroadcast().ShowDialog();
        }

        private void tool_button_save_passport_Click(object sender, EventArgs e)
        {
            if (this.saveFileDialog_passport.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // The passport is built from the current Program state by Utils.GetPassport, so
                // unsaved grid edits are not included.
                Utils.SavePassport(Utils.GetPassport(), this.saveFileDialog_passport.FileName);
                Program.printLog("Паспорт сохранён: " + this.saveFileDialog_passport.FileName, (int)Program.defColors.GOOD);
            }
            catch (Exception ex)
            {
                Program.printLog("Ошибка сохранения паспорта: " + ex.Message, (int)Program.defColors.FAILURE);
            }
        }

        private void tool_button_load_passport_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog_passport.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                Utils.sPassport hPassport = Utils.LoadPassport(this.openFileDialog_passport.FileName);
                // The loaded structures replace Program's copies outright. A following write sends
                // them to the device only after readGridValues has copied the editable rows again.
                Program.hDgsConfig = hPassport.DgsConfig;
                Program.hSensor = hPassport.Sensor;
                Program.hMipex = hPassport.Mipex;
                // A full refill is needed so that editable rows also show the loaded values.
                fillGrid(true);
                Program.printLog("Паспорт загружен: " + this.openFileDialog_passport.FileName, (int)Program.defColors.GOOD);
            }
            catch (Exception ex)
            {
                Program.printLog("Ошибка загрузки паспорта: " + ex.Message, (int)Program.defColors.FAILURE);
            }
        }

        private void tool_button_service_Click(object sender, EventArgs e)
        {
            Utils.AddServiceCounter();
        }

        private void FormMainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The loop ends after its current step. The form does not wait for it.
            Program.IS_RUNNING = false;
        }

        /// <summary>
        /// Окно калибровки открыто
        /// </summary>
        private bool isCalibrateOpen()
        {
            // A closed or hidden window counts as not open. Calibration UI callbacks and error
            // resets are then skipped.
            return Program.fWindow_Calibrate != null && Program.fWindow_Calibrate.Visible;
        }

        /// <summary>
        /// Сообщение в поток интерфейса: код для журнала и действие окна калибровки
        /// </summary>
        private void reportStep(Utils.eCodeReport eCode, Action<FormCalibrate> uiAction = null)
        {
            // The report code travels as the progress percentage and the optional window callback
            // as UserState. The FAILED reports in the loop pass a message string instead.
            this.backgroundWorker_main.ReportProgress((int)eCode, uiAction);
        }

        /// <summary>
        /// Переход к следующему действию, если пользователь не задал за это время другое
        /// </summary>
        private void nextAction(eAction eDone, eAction eNext)
        {
            // Moves on only if CURRENT_ACTION still equals the action just done. If the user
            // picked another action during the step, that choice is kept and not overwritten.
            if (CURRENT_ACTION == eDone)
                CURRENT_ACTION = eNext;
        }

        /// <summary>
        /// Концентрация калибровки в единицах регистра: множитель по битам 8-9 Diskret, на который делит окно калибровки
        /// </summary>
        private ushort getCalibConc()
        {
            // Bits 8-9 of Diskret give a power of ten from 0 to 3. For example, VALUE_CALIB 2.5
            // with those bits equal to 01 gives 2.5 × 10 = 25.
            return (ushort)Math.Round(VALUE_CALIB * Math.Pow(10, (Program.hSensor.Diskret & 0x0300) >> 8));
        }

        /// <summary>
        /// Цикл обмена с прибором
        /// </summary>
        private void backgroundWorker_main_DoWork(object sender, DoWorkEventArgs e)
        {
            // Logged once per session, before the first step.
            reportStep(Utils.eCodeReport.CONNECTED);
            while (Program.IS_RUNNING)
            {
                // Taking one snapshot per pass keeps the switch, nextAction and the error handling
                // agreed on the same action, even if CURRENT_ACTION changes meanwhile.
                eAction eCurrent = CURRENT_ACTION;
                try
                {
                    switch (eCurrent)
                    {
                        // Reads the configuration, the three correction tables and the hardware
                        // information. Mipex values are read only when the sensor type read just
                        // before says Mipex.
                        case eAction.READ_HOLDS:
                            ModbusOperations.readConfigValues(ref Program.hDgsConfig);
                            ModbusOperations.readCorrectTable_Z(ref Program.hDgsConfig);
                            ModbusOperations.readCorrectTable_C(ref Program.hDgsConfig);
                            ModbusOperations.readCorrectTable_L(ref Program.hDgsConfig);
                            // aHWInfo is filled here and shown in the log by the READED_CONFIG
                            // report.
                            ModbusOperations.readHWInfo(ref aHWInfo);
                            if (Program.hDgsConfig.Config_SensorType == (ushort)Utils.eSensorType.Мипекс)
                                ModbusOperations.readMipexValues(ref Program.hMipex);
                            reportStep(Utils.eCodeReport.READED_CONFIG);
                            // After a full read the loop falls back to polling. A write that ends
                            // in READ_HOLDS therefore shows the values the device now holds.
                            nextAction(eCurrent, eAction.WAIT);
                            break;
                        // These three states never change the action by themselves. They poll
                        // inputs once a second until a button or window sets something else.
                        case eAction.WAIT:
                        case eAction.CALIB_OPEN:
                        case eAction.CALIB_WAIT:
                            ModbusOperations.readInputValues(ref Program.hDgsConfig, ref Program.hSensor, ref Program.hMipex);
                            reportStep(Utils.eCodeReport.READED_INPUT);
                            // The one-second pause applies only to polling. Write and calibration
                            // steps run at once on the next pass.
                            Thread.Sleep(1000);
                            break;
                        case eAction.WRITE_PARAMS:
                            ModbusOperations.writeHoldValues(Program.hDgsConfig);
                            reportStep(Utils.eCodeReport.WRITED_PARAMS);
                            // Every write action is followed by a full read, so the grid is
                            // refilled from the device.
                            nextAction(eCurrent, eAction.READ_HOLDS);
                            break;
                        case eAction.WRITE_CONNECTION:
                            ModbusOperations.writeConnectValues(Program.hDgsConfig);
                            reportStep(Utils.eCodeReport.WRITED_CONNECTION);
                            nextAction(eCurrent, eAction.READ_HOLDS);
                            break;
                        case eAction.WRITE_SERIAL:
                            ModbusOperations.writeSerialValues(Program.hDgsConfig);
                            reportStep(Utils.eCodeReport.WRITED_SERIAL);
                            nextAction(eCurrent, eAction.READ_HOLDS);
                            break;
                        case eAction.WRITE_ALL:
                            ModbusOperations.writeHoldValues(Program.hDgsConfig);
                            ModbusOperations.WriteValueLowAndHigh(Program.hDgsConfig);
                            // The correction tables are written only when the DISABLE_Tables bit
                            // of DEVICE_DISABLE_FEATURES is 0. Otherwise the parameters and the
                            // low and high values are written without them.
                            if (BitOperations.getBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables) == 0)
                            {
                                ModbusOperations.writeCorrectTable_Z(Program.hDgsConfig.CorrectTable_TempZero);
                                ModbusOperations.writeCorrectTable_C(Program.hDgsConfig.CorrectTable_TempConc);
                                ModbusOperations.writeCorrectTable_L(Program.hDgsConfig.CorrectTable_Linear);
                            }
                            reportStep(Utils.eCodeReport.WRITED_ALL);
                            nextAction(eCurrent, eAction.READ_HOLDS);
                            break;
                        case eAction.CALIB_ZERO_START:
                            // No device write is made here. The window is switched to its
                            // zero-calibration state, and the device call happens in
                            // CALIB_ZERO_STOP.
                            reportStep(Utils.eCodeReport.CHANGED_MODE, f => f.ui_StartCalib_Zero());
                            nextAction(eCurrent, eAction.CALIB_WAIT);
                            break;
                        case eAction.CALIB_ZERO_STOP:
                            ModbusOperations.executeCalibrateZero();
                            reportStep(Utils.eCodeReport.CHANGED_MODE, f => f.ui_StopCalib_Zero());
                            nextAction(eCurrent, eAction.CALIB_OPEN);
                            break;
                        case eAction.CALIB_CONC_START:
                            reportStep(Utils.eCodeReport.CAL_START_C, f => f.ui_StartCalib_C());
                            nextAction(eCurrent, eAction.CALIB_WAIT);
                            break;
                        case eAction.CALIB_CONC_STOP:
                            reportStep(Utils.eCodeReport.CHANGED_MODE, f => f.ui_StopCalib_C());
                            // The concentration is scaled by getCalibConc and stored in the
                            // configuration, which executeCalibrate then sends.
                            Program.hDgsConfig.Config_Calib_Conc = getCalibConc();
                            // The unicast address is saved because broadcast calibration changes
                            // the shared Program.MODBUS_ADDRESS for the duration of the call.
                            byte iAddress = Program.MODBUS_ADDRESS;
                            if (FLAG_BROADCAST_CALIB)
                                Program.MODBUS_ADDRESS = ModbusOperations.BROADCAST_ADDRESS;
                            try
                            {
                                ModbusOperations.executeCalibrate(Program.hDgsConfig);
                            }
                            finally
                            {
                                // Runs even when executeCalibrate throws, so later steps still
                                // address the connected device and not the broadcast address.
                                Program.MODBUS_ADDRESS = iAddress;
                            }
                            reportStep(Utils.eCodeReport.CAL_END_C, f => f.ui_Reset());
                            nextAction(eCurrent, eAction.CALIB_OPEN);
                            break;
                        case eAction.CALIB_START_4mA:
                        case eAction.CALIB_START_20mA:
                            // One case serves both points. b4mA chooses the device code and which
                            // window method and report code are used.
                            bool b4mA = eCurrent == eAction.CALIB_START_4mA;
                            // Register 12 receives a code from Utils.SecureCode that chooses the 4
                            // mA or 20 mA point.
                            ModbusOperations.writeCodeToDevice(12, (ushort)(b4mA ? Utils.SecureCode.CODE_CALIB_Iout_4mA : Utils.SecureCode.CODE_CALIB_Iout_20mA));
                            if (b4mA)
                                reportStep(Utils.eCodeReport.CAL_START_4mA, f => f.ui_StartCalib_4mA());
                            else
                                reportStep(Utils.eCodeReport.CAL_START_20mA, f => f.ui_StartCalib_20mA());
                            nextAction(eCurrent, eAction.CALIB_WAIT);
                            break;
                        case eAction.CALIB_STOP_4mA:
                        case eAction.CALIB_STOP_20mA:
                            b4mA = eCurrent == eAction.CALIB_STOP_4mA;
                            if (b4mA)
                                reportStep(Utils.eCodeReport.CHANGED_MODE, f => f.ui_StopCalib_4mA());
                            else
                                reportStep(Utils.eCodeReport.CHANGED_MODE, f => f.ui_StopCalib_20mA());
                            // Измеренный ток в мкА (единицы Input_I_out), затем сохранение с выдержкой на запись в приборе
                            ModbusOperations.writeCodeToDevice(13, (ushort)Math.Round(VALUE_CALIB * 1000));
                            // The save code is written with 3000 passed as the delay value, before
                            // register 12 is cleared on the next line.
                            ModbusOperations.writeCodeToDeviceWithDelays(12, (ushort)Utils.SecureCode.CODE_CALIB_SAVE, 3000);
                            // Writing 0 to register 12 ends the calibration mode, so the device is
                            // not left in it after saving.
                            ModbusOperations.writeCodeToDevice(12, 0);
                            reportStep(b4mA ? Utils.eCodeReport.CAL_END_4mA : Utils.eCodeReport.CAL_END_20mA, f => f.ui_Reset());
                            nextAction(eCurrent, eAction.CALIB_OPEN);
                            break;
                        case eAction.CALIB_TEST_4mA:
                        case eAction.CALIB_TEST_20mA:
                        case eAction.CALIB_TEST_XmA:
                            // Test current in the same thousandths: for example, 12 mA becomes
                            // 12000 in register 13, written before the test code in register 12.
                            ModbusOperations.writeCodeToDevice(13, (ushort)Math.Round(VALUE_CALIB * 1000));
                            ModbusOperations.writeCodeToDevice(12, (ushort)Utils.SecureCode.CODE_CALIB_Iout_Test);
                            if (eCurrent == eAction.CALIB_TEST_4mA)
                                reportStep(Utils.eCodeReport.CAL_TEST_4mA, f => f.ui_StartTest_4mA());
                            else if (eCurrent == eAction.CALIB_TEST_20mA)
                                reportStep(Utils.eCodeReport.CAL_TEST_20mA, f => f.ui_StartTest_20mA());
                            else
                                reportStep(Utils.eCodeReport.CAL_TEST_XmA, f => f.ui_StartTest_XmA());
                            nextAction(eCurrent, eAction.CALIB_WAIT);
                            break;
                        case eAction.CALIB_TEST_CANCEL:
                            ModbusOperations.writeCodeToDevice(12, 0);
                            reportStep(Utils.eCodeReport.CAL_TEST_CANCEL, f => f.ui_Reset());
                            // Goes back to calibration polling if the window is still visible.
                            // Otherwise it goes to a full read, as it does after writes.
                            nextAction(eCurrent, isCalibrateOpen() ? eAction.CALIB_OPEN : eAction.READ_HOLDS);
                            break;
                    }
                    // Any successful pass clears the counter. Only consecutive failures can stop
                    // the exchange.
                    Program.ERROR_COUNT = 0;
                }
                catch (Exception ex)
                {
                    Program.ERROR_COUNT++;
                    this.backgroundWorker_main.ReportProgress((int)Utils.eCodeReport.FAILED, "Ошибка обмена: " + ex.Message);
                    // Неудачную запись или шаг калибровки не повторяем: окно калибровки возвращается в исходное состояние
                    if (eCurrent != eAction.WAIT && eCurrent != eAction.READ_HOLDS && eCurrent != eAction.CALIB_OPEN && eCurrent != eAction.CALIB_WAIT)
                        nextAction(eCurrent, isCalibrateOpen() ? eAction.CALIB_OPEN : eAction.READ_HOLDS);
                    // Once MAX_COUNT consecutive failures are reached, the loop is ended by
                    // clearing IS_RUNNING. A polling action keeps being retried until then.
                    if (Program.ERROR_COUNT >= Program.MAX_COUNT)
                    {
                        Program.IS_RUNNING = false;
                        this.backgroundWorker_main.ReportProgress((int)Utils.eCodeReport.FAILED, "Превышено количество ошибок обмена (" + Program.MAX_COUNT + "). Обмен остановлен");
                    }
                }
            }
        }

        /// <summary>
        /// Сообщения цикла обмена в потоке интерфейса: журнал, таблица и окно калибровки
        /// </summary>
        private void backgroundWorker_main_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A window callback runs only if the calibration window is still visible. The report's
            // log handling below runs in either case.
            if (e.UserState is Action<FormCalibrate> uiAction && isCalibrateOpen())
            {
                uiAction(Program.fWindow_Calibrate);
            }
            // Report codes not listed here are ignored.
            switch ((Utils.eCodeReport)e.ProgressPercentage)
            {
                case Utils.eCodeReport.CONNECTED:
                    Program.printLog("Подключение: " + Program.hPortSettings.sName + ", адрес " + Program.MODBUS_ADDRESS, (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.READED_INPUT:
                    // Input polling refreshes only the read-only rows.
                    fillGrid(false);
                    break;
                case Utils.eCodeReport.READED_CONFIG:
                    // A full refill replaces the editable rows with the values just read from the
                    // device, which discards any unsent edits.
                    fillGrid(true);
                    Program.printLog("Конфигурация прочитана. Группа аппаратуры: " + aHWInfo[0] + ", версия аппаратуры: " + aHWInfo[1] + ", версия ПО: " + aHWInfo[2], (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.WRITED_PARAMS:
                    Program.printLog("Параметры записаны", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.WRITED_CONNECTION:
                    // Shows the address held in Program after the write. The text is not re-read
                    // from the device.
                    this.tool_textbox_modbus_id.Text = Program.MODBUS_ADDRESS.ToString();
                    Program.printLog("Адрес и скорость записаны. Адрес Modbus: " + Program.MODBUS_ADDRESS, (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.WRITED_SERIAL:
                    Program.printLog("Серийный номер записан", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.WRITED_ALL:
                    Program.printLog("Параметры, диапазон и таблицы записаны", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CHANGED_MODE:
                    // Logs the status text that the calibration window shows after its callback
                    // above has run.
                    if (isCalibrateOpen())
                        Program.printLog("Калибровка: " + Program.fWindow_Calibrate.label_status.Text, (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_START_C:
                    Program.printLog("Калибровка по концентрации начата", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_END_C:
                    Program.printLog("Калибровка по концентрации выполнена", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_START_4mA:
                    Program.printLog("Калибровка 4 мА начата", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_START_20mA:
                    Program.printLog("Калибровка 20 мА начата", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_END_4mA:
                    Program.printLog("Калибровка 4 мА выполнена", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_END_20mA:
                    Program.printLog("Калибровка 20 мА выполнена", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_TEST_4mA:
                case Utils.eCodeReport.CAL_TEST_20mA:
                case Utils.eCodeReport.CAL_TEST_XmA:
                    Program.printLog("Тест токового выхода: " + VALUE_CALIB + " мА", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.CAL_TEST_CANCEL:
                    Program.printLog("Тест токового выхода отменён", (int)Program.defColors.GOOD);
                    break;
                case Utils.eCodeReport.FAILED:
                    Program.printLog((string)e.UserState, (int)Program.defColors.FAILURE);
                    // Resets the calibration window only when the failed step has already led the
                    // loop back to CALIB_OPEN.
                    if (isCalibrateOpen() && CURRENT_ACTION == eAction.CALIB_OPEN)
                        Program.fWindow_Calibrate.ui_Reset();
                    break;
            }
        }

        private void backgroundWorker_main_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the loop ends, whether stopped by the user, by closing the form or by too
            // many errors. The buttons return to the disconnected state.
            updateButtons();
            Program.printLog("Отключено", (int)Program.defColors.WARNING);
        }
    }
}
