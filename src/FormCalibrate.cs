/*
 * A dialog for calibrating and testing a sensor's current output and concentration reading. It
 * never talks to the device itself: each calibration or test button handler calls ui_Lock and then
 * writes a request into Program.fWindow_Main, setting CURRENT_ACTION and, where a number is
 * needed, VALUE_CALIB. Each public ui_ method puts the controls into the layout for one step, such
 * as waiting for the operator's 4 mA value or running a current test. Several buttons work in two
 * phases: they start a step when CURRENT_ACTION is anything else, and finish or cancel it when
 * CURRENT_ACTION is CALIB_WAIT. A one-second timer starts whenever the form becomes visible; it
 * reads the live concentration, scales it by the rounding mode in bits 8–9 of
 * Program.hSensor.Diskret, adds it to a rolling point list and shows it with a unit chosen by the
 * low four bits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;

namespace Allebex
{
    public partial class FormCalibrate : Form
    {
        /// <summary>
        /// Rolling history of readings, with x as the tick count and y as the scaled concentration.
        /// It is created with room for _capacity points, so once it is full each new point replaces
        /// the oldest.
        /// </summary>
        private ZedGraph.RollingPointPairList _data;

        /// <summary>
        /// X coordinate of the next point. It is incremented before each Add, so the first reading
        /// is stored at x = 1.
        /// </summary>
        private uint _currentx = 0;

        /// <summary>
        /// Number of points _data keeps. It is read only when the list is built in the constructor,
        /// so changing it afterwards does not resize the existing list.
        /// </summary>
        private int _capacity = 100;

        /// <summary>
        /// Latest scaled reading. Each tick stores it unrounded in _data and then rounds it in
        /// place for the text box.
        /// </summary>
        private double _new_value;

        public FormCalibrate()
        {
            // Controls must exist before the concentration input is given its value and decimal
            // places below.
            this.InitializeComponent();

            float round_factor = 0;

            // Bits 8 and 9 of Diskret select the display precision. For example, 0x0145 masks to
            // 0x0100, shifts right to 1 and picks a factor of 10.
            int regim_round = (Program.hSensor.Diskret & 0x0300) >> 8;
            switch (regim_round)
            {
                case 0:
                    round_factor = 1;
                    break;
                case 1:
                    round_factor = 10;
                    break;
                case 2:
                    round_factor = 100;
                    break;
                default:
                    round_factor = -1;
                    break;
            }

            // The stored concentration is divided by the factor to get the value the operator
            // sees, so 235 with factor 10 becomes 23.5. It is copied into the input only when it
            // is below the control's Maximum of 1000; otherwise the input keeps its current value.
            if ((decimal)(Program.hDgsConfig.Input_Sensor_Conc / round_factor) < this.numericUpDown_calib_conc.Maximum)
            {
                this.numericUpDown_calib_conc.Value = (decimal)(Program.hDgsConfig.Input_Sensor_Conc / round_factor);
            }

            // Decimal places follow the same mode, so mode 1 shows one digit after the point,
            // matching the factor of 10.
            this.numericUpDown_calib_conc.DecimalPlaces = regim_round;

            // The timer that fills this list starts only when the form becomes visible, which
            // happens after construction, so the list exists before the first tick.
            this._data = new RollingPointPairList(this._capacity);
        }

        /// <summary>
        /// Restores the idle layout. All start buttons are shown and enabled, the value inputs and
        /// Калибровать buttons are hidden, the test controls are enabled again and the status text
        /// is cleared.
        /// </summary>
        public void ui_Reset()
        {
            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Enabled = true;
            this.numericUpDown_calib_conc.Visible = false;
            this.label2.Visible = false;
            label_status.Text = "";

            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = true;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = true;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Enabled = true;
            this.button_calibrate_zero_start.Visible = true;
            this.button_calibrate_zero_start.Enabled = true;

            this.numericUpDown_calib_test_XmA.Enabled = true;
            this.button_cal_test_4mA.Enabled = true;
            this.button_cal_test_20mA.Enabled = true;
            this.button_cal_test_XmA.Enabled = true;
            // These captions undo the Остановить caption that the ui_StartTest_ methods give to
            // whichever test button is running.
            this.button_cal_test_4mA.Text = "Тест 4 мА";
            this.button_cal_test_20mA.Text = "Тест 20 мА";
            this.button_cal_test_XmA.Text = "Тест";
        }

        #region calibr methods

        /// <summary>
        /// Устройство перешло в режим токовой калибровки (колибруемся от 0 до 4мА)
        /// </summary>
        public void ui_StartCalib_4mA()
        {
            // Shows the 4 mA entry field and its Калибровать button in place of the 4 mA start
            // button, so the operator can type a value and send it through
            // button_calib_stop_4ma_Click. The 20 mA start button remains available.
            label_status.Text = "Калибровка ток. выхода на 4 мА. Ожидание ввода данных";

            this.label2.Visible = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = true;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = true;
            this.button_calib_stop_4ma.Enabled = true;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = true;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Visible = true;

            // Tests are disabled while a current calibration waits for input.
            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство перешло в режим токовой калибровки (колибруемся до 20мА)
        /// </summary>
        public void ui_StartCalib_20mA()
        {
            // Mirror of the 4 mA layout. Here the 20 mA field and its Калибровать button appear,
            // and the 4 mA start button is offered again.
            label_status.Text = "Калибровка ток. выхода на 20 мА. Ожидание ввода данных";

            this.label2.Visible = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = true;

            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = true;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = true;
            this.button_calib_stop_20ma.Enabled = true;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Visible = true;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Нажатие кнопки остановить калибровку 4мА
        /// </summary>
        public void ui_StopCalib_4mA()
        {
            // Every current calibration button and input is hidden while the device applies the 4
            // mA value. Nothing in this method brings them back; a later ui_ call has to set the
            // next layout.
            label_status.Text = "Калибровка ток. выхода на 4 мА...Ждите";

            this.label2.Visible = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            // The concentration button is hidden as well during the wait.
            this.button_calibrate_gas_start.Visible = false;
            this.button_calibrate_gas_start.Visible = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Нажатие кнопки остановить калибровку 20мА
        /// </summary>
        public void ui_StopCalib_20mA()
        {
            // Same waiting layout as ui_StopCalib_4mA, with a status line that names 20 mA.
            this.label2.Visible = false;
            label_status.Text = "Калибровка ток. выхода на 20 мА...Ждите";
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = false;
            this.button_calibrate_gas_start.Visible = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство переходит в режим теста тока
        /// </summary>
        public void ui_StartTest_XmA()
        {
            // The status text is built before Value is reset to 4 below, so it reports the current
            // the operator asked for rather than 4.
            label_status.Text = "Тестирование токового выхода на " + this.numericUpDown_calib_test_XmA.Value.ToString() + " мА";

            this.label2.Visible = false;

            // The shared input is reset to 4 and locked while the test runs.
            this.numericUpDown_calib_test_XmA.Value = 4;
            this.numericUpDown_calib_test_XmA.Enabled = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Enabled = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            // Among the test buttons, only this one stays enabled and it is captioned Остановить.
            // A second press goes to button_cal_test_XmA_Click, which sends CALIB_TEST_CANCEL when
            // CURRENT_ACTION is CALIB_WAIT.
            button_cal_test_XmA.Text = "Остановить";
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = true;
        }

        /// <summary>
        /// Устройство переходит в режим теста тока 4мА
        /// </summary>
        public void ui_StartTest_4mA()
        {
            label_status.Text = "Тестирование токового выхода на 4 мА";

            this.label2.Visible = false;

            // The shared input shows 4 so it matches the test that is running.
            this.numericUpDown_calib_test_XmA.Value = 4;
            this.numericUpDown_calib_test_XmA.Enabled = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Enabled = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            // This button becomes the stop control for the 4 mA test, and the other test buttons
            // are disabled.
            button_cal_test_4mA.Text = "Остановить";
            button_cal_test_4mA.Enabled = true;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство переходит в режим теста тока 20мА
        /// </summary>
        public void ui_StartTest_20mA()
        {
            label_status.Text = "Тестирование токового выхода на 20 мА";

            this.label2.Visible = false;

            // The shared input shows 20 so it matches the test that is running.
            this.numericUpDown_calib_test_XmA.Value = 20;
            this.numericUpDown_calib_test_XmA.Enabled = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            // The second assignment takes effect, so the concentration button ends up hidden
            // during this test. In the 4 mA and free-value tests it stays visible but disabled.
            this.button_calibrate_gas_start.Visible = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            // This button becomes the stop control for the 20 mA test.
            button_cal_test_20mA.Text = "Остановить";
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = true;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство перешло в режим калибровки показаний
        /// </summary>
        public void ui_StartCalib_C()
        {
            // Shows the concentration input and its label and hides the zero button. The gas
            // button stays enabled, so a press while CURRENT_ACTION is CALIB_WAIT sends the
            // entered concentration as CALIB_CONC_STOP.
            label_status.Text = "Ожидание ввода данных от пользователя";

            this.label2.Visible = true;
            this.numericUpDown_calib_conc.Visible = true;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = true;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = true;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_gas_start.Enabled = true;
            this.button_calibrate_zero_start.Visible = false;
            this.button_calibrate_zero_start.Enabled = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство окончило режим калибровки по концентрации
        /// </summary>
        public void ui_StopCalib_C()
        {
            // label2 is left visible while its input is hidden. The zero button's visibility and
            // enabled state are not changed here.
            this.label2.Visible = true;
            label_status.Text = "Калибровка по концентрации...Ждите";
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            this.button_calibrate_gas_start.Visible = false;
            this.button_calibrate_gas_start.Visible = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Устройство перешло в режим калибровки нуля
        /// </summary>
        public void ui_StartCalib_Zero()
        {
            // Waits for the operator to confirm the zero step. button_calibrate_zero_start_Click
            // turns the next press into CALIB_ZERO_STOP when CURRENT_ACTION is CALIB_WAIT.
            label_status.Text = "Ожидание подтверждения от пользователя";

            this.label2.Visible = false;
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calibrate_zero_start.Visible = true;
            this.button_calibrate_zero_start.Enabled = true;
            // The new caption marks the second press as the confirmation. ui_Reset does not
            // restore this caption.
            this.button_calibrate_zero_start.Text = "Калибровать ноль!";
            this.button_calib_start_4ma.Visible = true;
            this.button_calib_start_4ma.Enabled = true;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = true;
            this.button_calib_start_20ma.Enabled = true;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;

            // The concentration button stays hidden while the zero step waits.
            this.button_calibrate_gas_start.Visible = false;
            this.button_calibrate_gas_start.Visible = false;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Reports completion and brings back both concentration buttons. The current calibration
        /// buttons and test controls stay hidden or disabled until ui_Reset or another ui_ method
        /// changes them.
        /// </summary>
        public void ui_StopCalib_Zero()
        {
            this.label2.Visible = false;
            label_status.Text = "Калибровка завершена";
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Visible = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Enabled = false;
            this.button_calibrate_gas_start.Enabled = true;
            this.button_calibrate_gas_start.Visible = true;
            this.button_calibrate_zero_start.Enabled = true;
            this.button_calibrate_zero_start.Visible = true;

            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Произошло какое-то событие, нужно заблокировать дальшнейшее взаимодействие с пользователем до выполнения
        /// </summary>
        public void ui_Lock()
        {
            // Each calibration and test handler calls this first, so the operator cannot issue a
            // second request before the next ui_ layout is set. It hides the inputs and both
            // concentration buttons and disables the current buttons, which keep their visibility
            // but do nothing.
            this.label2.Visible = false;
            label_status.Text = "Пожалуйста, подождите";
            this.numericUpDown_calib_conc.Visible = false;
            this.numericUpDown_cal_4ma.Visible = false;
            this.numericUpDown_cal_20ma.Visible = false;
            this.button_calib_start_4ma.Enabled = false;
            this.button_calib_stop_4ma.Enabled = false;
            this.button_calib_start_20ma.Enabled = false;
            this.button_calib_stop_20ma.Enabled = false;
            this.button_calibrate_zero_start.Visible = false;
            this.button_calibrate_gas_start.Visible = false;
            this.button_calibrate_zero_start.Enabled = false;
            this.button_calibrate_gas_start.Enabled = false;

            // Test controls are disabled too, including the one captioned Остановить during a
            // test.
            numericUpDown_calib_test_XmA.Enabled = false;
            button_cal_test_4mA.Enabled = false;
            button_cal_test_20mA.Enabled = false;
            button_cal_test_XmA.Enabled = false;
        }

        /// <summary>
        /// Runs once a second (the designer sets Interval to 1000) while the timer is started. It
        /// refreshes the live reading and adds it to the history.
        /// </summary>
        private void timer_ui_update_Tick(object sender, EventArgs e)
        {
            double round_factor = 0;

            byte regimround = 0;
            // Same bit decode as the constructor. regimround is the digit count for Math.Round,
            // and it stays 0 in the default case.
            int regim_round = (Program.hSensor.Diskret & 0x0300) >> 8;
            switch (regim_round)
            {
                case 0:
                    round_factor = 1;
                    regimround = 0;
                    break;
                case 1:
                    round_factor = 10;
                    regimround = 1;
                    break;
                case 2:
                    round_factor = 100;
                    regimround = 2;
                    break;
                default:
                    round_factor = -1;
                    break;
            }

            // For example, in mode 2 a raw value of 1234 becomes 12.34. The quotient is cast to
            // float before it is stored in the double field.
            _new_value = (float)(Program.hDgsConfig.Input_Sensor_Conc / round_factor);

            _currentx++;

            // The unrounded value goes into the rolling list. The rounding below affects only the
            // displayed text.
            _data.Add(_currentx, _new_value);

            // Rounds to the mode's digit count, so 12.3456 in mode 2 shows as 12.35.
            _new_value = Math.Round(_new_value, regimround);

            // The low four bits of Diskret select the unit suffix from Utils.listUnits. ElementAt
            // throws if that index is past the end of the list.
            this.textBox_conc.Text = _new_value.ToString() + " " + Utils.listUnits.ElementAt((Program.hSensor.Diskret & 0x000f));
        }



        /// <summary>
        /// In CALIB_WAIT this finishes a zero calibration with VALUE_CALIB set to 0. Otherwise it
        /// starts a concentration calibration using the entered value and the broadcast choice from
        /// checkBox_calib_ff, which the designer keeps hidden.
        /// </summary>
        private void button_calibrate_Click(object sender, EventArgs e)
        {
            this.ui_Lock();

            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_ZERO_STOP;
                Program.fWindow_Main.VALUE_CALIB = 0;
            }
            else
            {
                Program.fWindow_Main.FLAG_BROADCAST_CALIB = checkBox_calib_ff.Checked;
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_CONC_START;
                Program.fWindow_Main.VALUE_CALIB = (float)this.numericUpDown_calib_conc.Value;
            }
        }


        #region calib_cur

        /// <summary>
        /// This click only announces the step. No value is sent until the operator enters one and
        /// presses the Калибровать button.
        /// </summary>
        private void button_calib_start_4ma_Click(object sender, EventArgs e)
        {
            ui_Lock();
            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_START_4mA;
        }

        /// <summary>
        /// The value is written before CURRENT_ACTION, so whatever acts on CALIB_STOP_4mA finds the
        /// entered current already in VALUE_CALIB.
        /// </summary>
        private void button_calib_stop_4ma_Click(object sender, EventArgs e)
        {
            ui_Lock();
            Program.fWindow_Main.VALUE_CALIB = (float)this.numericUpDown_cal_4ma.Value;
            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_STOP_4mA;
        }

        /// <summary>
        /// Same order as the 4 mA case: the value first, then the action that consumes it.
        /// </summary>
        private void button_calib_stop_20ma_Click(object sender, EventArgs e)
        {
            ui_Lock();
            Program.fWindow_Main.VALUE_CALIB = (float)numericUpDown_cal_20ma.Value;
            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_STOP_20mA;
        }

        /// <summary>
        /// Mirror of the 4 mA start; no value is sent yet.
        /// </summary>
        private void button_calib_start_20ma_Click(object sender, EventArgs e)
        {
            ui_Lock();

            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_START_20mA;
        }
        #endregion

        private void FormCalibrate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When Program.IS_RUNNING is false, the form stops its timer and hides without asking
            // or sending any action. The close is not cancelled.
            if (!Program.IS_RUNNING)
            {
                timer_ui_update.Stop();
                Visible = false;
                return;
            }

            // CALIB_OPEN is treated as idle. Any other action means a step may be unfinished, so
            // the operator must confirm, and choosing No keeps the form open.
            if (Program.fWindow_Main.CURRENT_ACTION != FormMainView.eAction.CALIB_OPEN)
            {
                if(System.Windows.Forms.MessageBox.Show("Калибровка не окончена. Вы уверены, что хотите выйти из режима калибровки? Возможно придется перезагрузить устройство", "Подтвердите",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // On Yes the timer stops and CALIB_TEST_CANCEL is sent. e.Cancel stays false,
                    // so the close goes ahead.
                    timer_ui_update.Stop();
                    Visible = false;
                    Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_CANCEL;
                }
            }
            else
            {
                timer_ui_update.Stop();
                Visible = false;
                // Closing while idle sends READ_HOLDS to the main window.
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.READ_HOLDS;
            }

        }

        private void FormCalibrate_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Works in two phases. Outside CALIB_WAIT the click only requests CALIB_CONC_START; in
        /// CALIB_WAIT it writes the entered concentration first and then sends CALIB_CONC_STOP.
        /// </summary>
        private void button_calibrate_gas_start_Click(object sender, EventArgs e)
        {
            ui_Lock();

            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.VALUE_CALIB = (float)(this.numericUpDown_calib_conc.Value);
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_CONC_STOP;
            }
            else
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_CONC_START;
            }

        }

        /// <summary>
        /// Same two-phase pattern for the zero step. This handler sets no value, so VALUE_CALIB
        /// keeps whatever an earlier step left there.
        /// </summary>
        private void button_calibrate_zero_start_Click(object sender, EventArgs e)
        {
            this.ui_Lock();
            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_ZERO_STOP;
            }
            else
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_ZERO_START;
            }
        }

        #region TEST
        private void button_cal_test_4mA_Click(object sender, EventArgs e)
        {
            ui_Lock();

            // VALUE_CALIB is set to 4 on both paths, including the cancel path below.
            Program.fWindow_Main.VALUE_CALIB = 4;

            // While a test runs, CURRENT_ACTION is checked for CALIB_WAIT, and a press in that
            // state is taken as Остановить: CALIB_TEST_CANCEL is sent instead of starting a new
            // test.
            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_CANCEL;
                return;
            }

            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_4mA;
        }

        private void button_cal_test_20mA_Click(object sender, EventArgs e)
        {
            ui_Lock();

            // Same stop-or-start logic as the 4 mA test, with 20 written first.
            Program.fWindow_Main.VALUE_CALIB = 20;

            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_CANCEL;
                return;
            }

            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_20mA;
        }

        private void button_cal_test_XmA_Click(object sender, EventArgs e)
        {
            ui_Lock();

            // The current comes from the input, which the designer limits to 0–20 with two
            // decimals. For example, 12.5 is sent as 12.5f.
            Program.fWindow_Main.VALUE_CALIB = (float)this.numericUpDown_calib_test_XmA.Value;

            if (Program.fWindow_Main.CURRENT_ACTION == FormMainView.eAction.CALIB_WAIT)
            {
                Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_CANCEL;
                return;
            }

            Program.fWindow_Main.CURRENT_ACTION = FormMainView.eAction.CALIB_TEST_XmA;
        }

        #endregion

        /// <summary>
        /// Starting the timer here means readings are polled only once the form is shown. This
        /// handler never stops the timer; the close handler does.
        /// </summary>
        private void FormCalibrate_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                timer_ui_update.Start();
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation while a step is in progress and
            // sends the cancel only when the operator confirms.
            Close();
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }
    }
}
