/*
 * Lets the user pick device configuration parameters in a three-column grid (name, value,
 * checkbox) and send the checked ones to the Modbus broadcast address from a background worker.
 * The constructor builds 21 rows, fills them from the data dictionary and places a header checkbox
 * over column 2; that box and the row boxes keep each other in sync through the
 * isHeaderCheckBoxChanging guard. On a click, the port is prepared and writeConfig_B turns the
 * checked values into a config struct, scaled by a factor taken from bits 8–9 of
 * Program.hDgsConfig.Config_Settings. The click then sets CURRENT_ACTION_B to WRITE_PARAMS, which
 * the worker loop polls on each pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Allebex
{
    public partial class FormBroadcast : Form
    {
        /// <summary>
        /// LoadDataToGrid writes the entries into rows in enumeration order, while writeConfig_B
        /// and the numeric filter read fixed row numbers (4 is Порог 1, 13 is Время сброса аварии).
        /// The order of the Add calls in InitializeData must therefore stay matched to those
        /// indices.
        /// </summary>
        private Dictionary<string, string> data = new Dictionary<string, string>();
        private bool isHeaderCheckBoxAdded = false;
        private CheckBox headerCheckBox = new CheckBox();
        /// <summary>
        /// Written on the UI thread by the click handler and read and reset on the worker thread,
        /// so it is volatile. The handshake goes one way: the UI sets WRITE_PARAMS and the worker
        /// puts back WAIT once the write has been sent.
        /// </summary>
        public volatile FormMainView.eAction CURRENT_ACTION_B = FormMainView.eAction.WAIT;
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Set while code changes the header box or the row boxes, so the two change handlers do
        /// not set each other off in a loop.
        /// </summary>
        private bool isHeaderCheckBoxChanging = false;
        /// <summary>
        /// Filled on the UI thread before CURRENT_ACTION_B becomes WRITE_PARAMS, then read by the
        /// worker during the write.
        /// </summary>
        public Utils.structDgsConfig _config_ForSave;
        public FormBroadcast()
        {
            InitializeComponent();
            // The worker exists before any click can happen.
            InitializeBroadcast();
            // The grid must have its three columns and 21 rows before LoadDataToGrid writes into
            // rows 0–20. With more than 21 entries in data, that load would index past the last
            // row.
            InitializeDataGridView();
            dataGridView1.CurrentCellDirtyStateChanged += dataGridView1_CurrentCellDirtyStateChanged;
            // This handler is attached before LoadDataToGrid, so each false written to column 2
            // during the load re-evaluates the header box, which stays unchecked.
            dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
            InitializeData();
            LoadDataToGrid();
            AddHeaderCheckBox();

            dataGridView1.Paint += DataGridView1_Paint;
            dataGridView1.ColumnWidthChanged += DataGridView1_ColumnWidthChanged;
            dataGridView1.Scroll += DataGridView1_Scroll;

            dataGridView1.EditingControlShowing += dataGridView1_EditingControlShowing;
        }
        private void DataGridView1_Paint(object sender, PaintEventArgs e)
        {
            // The flag limits this call to the first paint, once the grid has its laid-out size.
            if (!isHeaderCheckBoxAdded)
            {
                AddHeaderCheckBox();
                isHeaderCheckBoxAdded = true;
            }
        }

        private void DataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Column 2 holds the checkboxes, and the header box is centred over it. Resizing
            // columns 0 and 1 moves column 2 as well.
            if (e.Column.Index <= 2)
            {
                UpdateHeaderCheckBoxLocation();
            }
        }

        /// <summary>
        /// The header checkbox is a child control and does not move with a horizontal scroll, so it
        /// is centred again over the checkbox header cell.
        /// </summary>
        private void DataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            UpdateHeaderCheckBoxLocation();
        }

        /// <summary>
        /// Column 1 is left editable. Only rows 4–16 get the numeric key filter in
        /// dataGridView1_EditingControlShowing.
        /// </summary>
        private void InitializeDataGridView()
        {
            // Создаем два столбца: Параметры, Значение
            dataGridView1.ColumnCount = 2;
            dataGridView1.Columns[0].Name = "Параметры";
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[0].Width = 250;
            dataGridView1.Columns[1].Name = "Значение";
            dataGridView1.Columns[1].Width = 90;
            dataGridView1.Columns[1].DefaultCellStyle.BackColor = Color.LightGray;

            // Добавляем столбец с чекбоксами
            DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.Name = " ";
            checkBoxColumn.Width = 50;
            dataGridView1.Columns.Add(checkBoxColumn);

            // Устанавливаем количество строк для хранения данных
            dataGridView1.RowCount = 21;
        }

        /// <summary>
        /// Row index -1 with cutOverflow true gives the visible part of column 2's header cell. For
        /// a header 50 px wide and 23 px high at X=300, the 15×15 box lands at X=300+(50-15)/2=317
        /// and Y+(23-15)/2=Y+4.
        /// </summary>
        private void AddHeaderCheckBox()
        {
            // Рассчитываем положение заголовка
            Rectangle rect = dataGridView1.GetCellDisplayRectangle(2, -1, true);
            headerCheckBox.Size = new Size(15, 15);
            headerCheckBox.Location = new Point(
                rect.Location.X + (rect.Width - headerCheckBox.Width) / 2,
                rect.Location.Y + (rect.Height - headerCheckBox.Height) / 2);
            headerCheckBox.BackColor = Color.Transparent;

            // Обработчики событий
            headerCheckBox.CheckedChanged += HeaderCheckBox_CheckedChanged;

            // Добавляем чекбокс в DataGridView
            dataGridView1.Controls.Add(headerCheckBox);
            headerCheckBox.BringToFront();
        }

        private void UpdateHeaderCheckBoxLocation()
        {
            // Skips the move until AddHeaderCheckBox has put the box into the grid.
            if (!dataGridView1.Controls.Contains(headerCheckBox))
                return;

            // Рассчитываем положение заголовка
            Rectangle rect = dataGridView1.GetCellDisplayRectangle(2, -1, true);
            // When the header cell is scrolled out of view the rectangle is empty, and this gives
            // about (-7, -7), which leaves the box mostly outside the grid.
            headerCheckBox.Location = new Point(
                rect.Location.X + (rect.Width - headerCheckBox.Width) / 2,
                rect.Location.Y + (rect.Height - headerCheckBox.Height) / 2);
        }

        private void HeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (isHeaderCheckBoxChanging)
                return;

            try
            {
                isHeaderCheckBoxChanging = true;

                // Read once before the loop. Each cell write raises CellValueChanged, and that
                // handler rewrites headerCheckBox.Checked as the rows change (false until the last
                // row matches). Reading the box inside the loop would therefore stop the change
                // from reaching the rest of the rows.
                bool isChecked = headerCheckBox.Checked;
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    dataGridView1.Rows[i].Cells[2].Value = isChecked;
                }
            }
            finally
            {
                // The flag is also cleared by CellValueChanged's own finally during the loop. That
                // is harmless, because that handler sets it again around each write to the header
                // box.
                isHeaderCheckBoxChanging = false;
            }
        }
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Фиксируем состояние чекбоксов при изменении
            if (dataGridView1.IsCurrentCellDirty)
            {
                // A checkbox click only makes the cell dirty. Committing here raises
                // CellValueChanged at once instead of when the cell loses focus, so the header box
                // follows each click.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0) // Проверяем столбец чекбоксов
            {
                bool allChecked = true;

                // Проверяем, выбраны ли все чекбоксы
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // A null value counts as unchecked. The cast expects every non-null value in
                    // column 2 to be a bool, as LoadDataToGrid and the header handler write.
                    if (row.Cells[2].Value == null || !(bool)row.Cells[2].Value)
                    {
                        allChecked = false;
                        break;
                    }
                }

                // Указываем, что обработчик состояния меняется
                try
                {
                    isHeaderCheckBoxChanging = true;
                    headerCheckBox.Checked = allChecked;
                }
                finally
                {
                    isHeaderCheckBoxChanging = false;
                }
            }
        }
        /// <summary>
        /// The 21 entries match RowCount, and their order sets each row index used elsewhere, so a
        /// new parameter must be inserted with both in mind.
        /// </summary>
        private void InitializeData()
        {
            // Список параметров с пустыми значениями
            data.Add("Единицы измерения", "");
            data.Add("Дискретность", "");
            data.Add("АЦП нижнее", "");
            data.Add("АЦП верхнее", "");
            data.Add("Порог 1", "");
            data.Add("Порог 2", "");
            data.Add("Гистерезис 1", "");
            data.Add("Гистерезис 2", "");
            data.Add("Задержка порога 1, с", "");
            data.Add("Задержка порога 2, с", "");
            data.Add("Мертвая зона", "");
            data.Add("Концентрация корректировки", "");
            data.Add("Концентрация магнитной корректировки", "");
            data.Add("Время сброса аварии, с", "");
            data.Add("Ток инизиализации, мА", "");
            data.Add("Ток при неисправности, мА", "");
            data.Add("Точка привязки 20 мА", "");
            data.Add("Нижний предел", "");
            data.Add("Верхний предел", "");
            data.Add("Измеряемый газ", "");
            data.Add("Тип сенсора", "");
        }

        private void LoadDataToGrid()
        {
            int rowIndex = 0;
            foreach (var kvp in data)
            {
                // Устанавливаем значения для ячеек с параметром и значением
                dataGridView1.Rows[rowIndex].Cells[0].Value = kvp.Key; // Параметр
                dataGridView1.Rows[rowIndex].Cells[1].Value = kvp.Value; // Значение
                // Each row starts unchecked, so a fresh form sends no parameters until the user
                // ticks them.
                dataGridView1.Rows[rowIndex].Cells[2].Value = false;
                rowIndex++;
            }
        }

        /// <summary>
        /// Builds a config in which only checked rows overwrite fields, and every other field keeps
        /// the value set by the struct's (1) constructor. Fields marked scaled are multiplied and
        /// rounded, and the others are truncated toward zero by the cast.
        /// </summary>
        public Utils.structDgsConfig writeConfig_B()
        {
            bool IsChecked(int rowIndex)
            {
                return dataGridView1.Rows[rowIndex].Cells[2].Value != null &&
                       (bool)dataGridView1.Rows[rowIndex].Cells[2].Value;
            }

            // An empty or unparsable cell gives 0, not an error, so a checked but blank row writes
            // 0. Parsing uses the current culture's number format.
            float ParseValue(int rowIndex)
            {
                object value = dataGridView1.Rows[rowIndex].Cells[1].Value;
                if (value == null) return 0;
                return float.TryParse(value.ToString(), out float result) ? result : 0;
            }

            float scaleMultiplier = 0;

            // Masking with 0x0300 and shifting by 8 leaves 0–3. For Config_Settings 0x0200 this
            // gives 2, a multiplier of 100, so a Порог 1 of 1.5 is written as 150.
            switch (((Program.hDgsConfig.Config_Settings & 0x0300) >> (8)))
            {
                case 0:
                    scaleMultiplier = 1; break;
                case 1:
                    scaleMultiplier = 10; break;
                case 2:
                    scaleMultiplier = 100; break;
                case 3:
                    scaleMultiplier = 1000; break;
                default:
                    scaleMultiplier = 1; break;
            }

            Utils.structDgsConfig _config = new Utils.structDgsConfig(1);

            if (IsChecked(4)) //Порог 1
                _config.Config_Limit1 = (ushort)Math.Round(ParseValue(4) * scaleMultiplier);

            if (IsChecked(5)) //Порог 2
                _config.Config_Limit2 = (ushort)Math.Round(ParseValue(5) * scaleMultiplier);

            // Both hysteresis rows must be checked, because the two values share one ushort built
            // from two bytes. After scaling, each must fit 0–255: with multiplier 10, 2.5 becomes
            // 25, but 30 becomes 300, and the byte cast keeps only its low 8 bits.
            if (IsChecked(6) && IsChecked(7)) //Гистерезис 1 Гистерезис 2
                _config.Config_Histerezis = BitOperations.BytesToShort((byte)Math.Round(ParseValue(6) * scaleMultiplier), (byte)Math.Round(ParseValue(7) * scaleMultiplier));

            // Delays are not scaled and are truncated, so 3.7 s becomes 3. Both rows are needed,
            // as for hysteresis.
            if (IsChecked(8) && IsChecked(9)) //Задержка порога 1, с Задержка порога 2, с
                _config.Config_TimeLimit = BitOperations.BytesToShort((byte)(ParseValue(8)), (byte)(ParseValue(9)));

            if (IsChecked(13)) //Время сброса аварии, с
                _config.Config_TimeReset = (ushort)(ParseValue(13));

            // Unlike the magnetic coefficient below, this value is not multiplied by
            // scaleMultiplier.
            if (IsChecked(11)) //Коэфф. концентрационной корректировки
                _config.Config_Calib_Conc = (ushort)(ParseValue(11));

            if (IsChecked(12)) //Коэфф. магнитной корректировки
                _config.Config_Calib_MagnetConc = (ushort)Math.Round(ParseValue(12) * scaleMultiplier);

            if (IsChecked(14)) //Ток инициализации
                _config.Config_Iout_Init = (ushort)(ParseValue(14));

            if (IsChecked(16)) //Точка привязки 20 мА
                _config.Config_KoeffScale = (ushort)Math.Round(ParseValue(16) * scaleMultiplier);

            if (IsChecked(10)) //Зона нечувствительности
                _config.Config_DeadZone = (ushort)Math.Round(ParseValue(10) * scaleMultiplier);

            if (IsChecked(15)) //Ток при неисправности (ток сервиса)
                _config.Config_Iout_Service = (ushort)(ParseValue(15));

            return _config;
        }

        /// <summary>
        /// The text box used for editing is shared between cells, so the filter is removed before
        /// it is added to avoid a double subscription. It is also removed for other rows, so rows
        /// 0–3 and 17–20 accept any text.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Обработчик открытия ячейки для редактирования
            if (dataGridView1.CurrentCell.ColumnIndex == 1) // столбец "Значение"
            {
                int rowIndex = dataGridView1.CurrentCell.RowIndex;

                // Применяем проверку числового ввода
                if (new[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 }.Contains(rowIndex))
                {
                    if (e.Control is TextBox tbNumber)
                    {
                        tbNumber.KeyPress -= Tb_KeyPress; // Отписываем предыдущий
                        tbNumber.KeyPress += Tb_KeyPress;
                    }
                }
                else
                {
                    if (e.Control is TextBox tbText)
                    {
                        tbText.KeyPress -= Tb_KeyPress; // Отписываем предыдущий
                    }
                }
            }
            else
            {
                if (e.Control is TextBox tbOther)
                {
                    tbOther.KeyPress -= Tb_KeyPress;
                }
            }
        }

        /// <summary>
        /// Lets through digits, control keys such as Backspace, and one comma. A second comma is
        /// blocked only while the box text already contains one.
        /// </summary>
        private void Tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Если символ не является цифрой, управляющим символом или запятой
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != ',')
            {
                e.Handled = true; // Блокируем ввод
            }

            // Разрешаем запятую только один раз
            var textBox = sender as TextBox;
            if (e.KeyChar == ',' && textBox.Text.Contains(",")) // Проверяем ввод нескольких запятых
            {
                e.Handled = true; // Блокируем ввод второй запятой
            }
        }

        /// <summary>
        /// Does the setup on the UI thread: it checks the port name, loads the settings and opens
        /// the connection, and any failure returns before the worker is touched. The config
        /// snapshot is stored before the action flag changes, so the worker never sees WRITE_PARAMS
        /// with an older _config_ForSave.
        /// </summary>
        private void btnSaveSelected_Click(object sender, EventArgs e)
        {
            List<string> savedVariables = new List<string>();

            //Передача в BackgroundWoker
            if (!Program.IS_RUNNING)
            {
                if (!Utils.checkComName())
                {
                    MessageBox.Show("Необходимо настроить порт", "Порт не настроен", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    FormComSettings f_SettingsCom = new FormComSettings();
                    f_SettingsCom.ShowDialog();
                    return;
                }
                try
                {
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

                _config_ForSave = writeConfig_B(); //Загрузка данных для записи из гридвью
                CURRENT_ACTION_B = FormMainView.eAction.WRITE_PARAMS;
                // If the worker is still looping, it picks up WRITE_PARAMS on its next pass
                // instead of being started again.
                if (!backgroundWorker.IsBusy)
                    backgroundWorker.RunWorkerAsync();

            }
            else
            {
                // While IS_RUNNING is set, a click only clears the flag and sends nothing, so
                // nothing is recorded or reported as saved.
                Program.IS_RUNNING = false;
                return;
            }

            // Runs once the write is queued, not after it finishes. It copies the checked values
            // into data and lists them, so the message reports what was queued, not what the
            // device accepted.
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                bool isChecked = false;
                if (dataGridView1.Rows[i].Cells[2].Value != null)
                    isChecked = (bool)dataGridView1.Rows[i].Cells[2].Value;

                if (isChecked)
                {
                    string keyName = dataGridView1.Rows[i].Cells[0].Value.ToString();
                    string newValue = dataGridView1.Rows[i].Cells[1].Value?.ToString() ?? "";

                    // Сохраняем новое значение в словарь
                    data[keyName] = newValue;
                    savedVariables.Add($"'{keyName}'");
                }
            }

            if (savedVariables.Count > 0)
            {
                MessageBox.Show($"Сохранены значения у переменных: {string.Join(", ", savedVariables)}", "Запись", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Выберите хотя бы одну переменную для записи.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void InitializeBroadcast()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;

            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;

        }
        /// <summary>
        /// Runs at most 100 passes. An idle pass sleeps 300 ms, so with no writes the worker ends
        /// after about 30 s. RunWorkerCompleted restarts it only if a write is still pending.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            for (int i = 1; i <= 100; i++)
            {
                // Cancellation is checked only at the start of a pass, so a write already under
                // way is finished first.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                switch (CURRENT_ACTION_B)
                {
                    case FormMainView.eAction.WAIT: Thread.Sleep(300); break;
                    case FormMainView.eAction.WRITE_PARAMS:
                        {
                            // Sets the shared Program.MODBUS_ADDRESS to the broadcast address, and
                            // this method does not restore it afterwards.
                            Program.MODBUS_ADDRESS = ModbusOperations.BROADCAST_ADDRESS;
                            ModbusOperations.writeSelectedRegisters(_config_ForSave, dataGridView1);
                            // Sends a code to register 12, waits 300 ms, then sends 0 to the same
                            // register, with another 300 ms pause after that.
                            ModbusOperations.writeCodeToDevice(12, 65156);
                            Thread.Sleep(300);
                            ModbusOperations.writeCodeToDevice(12, 0);
                            Thread.Sleep(300);
                            // Going back to WAIT lets a later click queue another write, and it
                            // stops RunWorkerCompleted from restarting the loop.
                            CURRENT_ACTION_B = FormMainView.eAction.WAIT;
                        }
                        break;
                    default: break;
                }
            }
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            //Не используется
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                MessageBox.Show("Задача была отменена.", "Отмена", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e.Error != null)
            {
                MessageBox.Show($"Ошибка: {e.Error.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (CURRENT_ACTION_B == FormMainView.eAction.WRITE_PARAMS)
            {
                // Запись запрошена на последних проходах цикла: запускаем его снова
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Only asks the worker to stop. DoWork sees the request at the start of its next pass, and
        /// RunWorkerCompleted then shows the cancellation message.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (backgroundWorker.IsBusy && backgroundWorker.WorkerSupportsCancellation)
            {
                backgroundWorker.CancelAsync();
            }
        }
    }
}
