/*
 * Drives the calibration window end to end against the Modbus device. Each test connects a main
 * window to a Device, opens calibration, clicks buttons and waits on status or log text. It then
 * compares the single-register writes logged since a mark with the exact sequence expected. The
 * calibrate form is reached through the static Program.fWindow_Calibrate, so tool_button_calibrate
 * must be clicked before Click or any field lookup. The second test builds its own register file
 * so the device reports another scale code.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Allebex.Tests
{
    public class CalibrationTests
    {
        /// <summary>Single-register writes the device received since the mark.</summary>
        static string[] WritesSince(Device device, int mark)
        {
            // Keeps only function 6 writes to address 1 after the mark, so the periodic reads and
            // any multi-register writes do not disturb the sequence comparisons.
            return device.Lines().Skip(mark).Where(l => l.StartsWith("addr=1 fn=6 ")).ToArray();
        }

        static void Click(string button)
        {
            Ui.Get<Button>(Program.fWindow_Calibrate, button).PerformClick();
        }

        [Fact]
        public void CalibrationWindow_ZeroSpanCurrentCalibrationAndCurrentTestWithCancel()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    main.Click("tool_button_calibrate");
                    FormCalibrate calibrate = Program.fWindow_Calibrate;
                    Label status = calibrate.label_status;

                    // The timer shows the live concentration: 123 with scale code 1, units PPM
                    Ui.WaitFor(() => Ui.Get<TextBox>(calibrate, "textBox_conc").Text == 12.3.ToString() + " PPM");

                    // A fresh mark before every step means each assertion sees only the writes
                    // that step caused.
                    int mark = device.Lines().Length;
                    Click("button_calibrate_zero_start");
                    Ui.WaitFor(() => status.Text == "Ожидание подтверждения от пользователя");
                    Click("button_calibrate_zero_start");
                    Ui.WaitFor(() => status.Text == "Калибровка завершена");
                    // Zero calibration writes 0 to register 13, then two codes to register 12, the
                    // last of them 0.
                    Assert.Equal(new[] { "addr=1 fn=6 start=13 values=0", "addr=1 fn=6 start=12 values=29332", "addr=1 fn=6 start=12 values=0" }, WritesSince(device, mark));

                    mark = device.Lines().Length;
                    Click("button_calibrate_gas_start");
                    Ui.WaitFor(() => status.Text == "Ожидание ввода данных от пользователя");
                    // The entered 12.5 is sent as 125 in register 13, the same tenths scaling that
                    // turns the read 123 into 12.3.
                    Ui.Get<NumericUpDown>(calibrate, "numericUpDown_calib_conc").Value = 12.5m;
                    Click("button_calibrate_gas_start");
                    Ui.WaitFor(() => main.Log.Contains("Калибровка по концентрации выполнена"));
                    Assert.Equal("", status.Text);
                    Assert.Equal(new[] { "addr=1 fn=6 start=13 values=125", "addr=1 fn=6 start=12 values=25796", "addr=1 fn=6 start=12 values=29332", "addr=1 fn=6 start=12 values=0" }, WritesSince(device, mark));

                    mark = device.Lines().Length;
                    Click("button_calib_start_4ma");
                    Ui.WaitFor(() => status.Text == "Калибровка ток. выхода на 4 мА. Ожидание ввода данных");
                    // 4.02 mA is sent as 4020 in register 13, and here it follows the code on
                    // register 12 instead of preceding it as in the gas steps.
                    Ui.Get<NumericUpDown>(calibrate, "numericUpDown_cal_4ma").Value = 4.02m;
                    Click("button_calib_stop_4ma");
                    Ui.WaitFor(() => main.Log.Contains("Калибровка 4 мА выполнена"));
                    Assert.Equal("", status.Text);
                    Assert.Equal(new[] { "addr=1 fn=6 start=12 values=21808", "addr=1 fn=6 start=13 values=4020", "addr=1 fn=6 start=12 values=29332", "addr=1 fn=6 start=12 values=0" }, WritesSince(device, mark));

                    mark = device.Lines().Length;
                    Click("button_cal_test_20mA");
                    Ui.WaitFor(() => status.Text == "Тестирование токового выхода на 20 мА");
                    // The second click on the same button cancels the running 20 mA test. Its
                    // 20000 value and one code have been written by then, followed by 0 on
                    // register 12, and the action returns to CALIB_OPEN.
                    Click("button_cal_test_20mA");
                    Ui.WaitFor(() => main.Log.Contains("Тест токового выхода отменён"));
                    Assert.Equal("", status.Text);
                    Assert.Equal(FormMainView.eAction.CALIB_OPEN, main.Form.CURRENT_ACTION);
                    Assert.Equal(new[] { "addr=1 fn=6 start=13 values=20000", "addr=1 fn=6 start=12 values=13621", "addr=1 fn=6 start=12 values=0" }, WritesSince(device, mark));
                }
            });
        }

        [Fact]
        public void SpanCalibration_ScalesTheConcentrationByTheSensorDecimalCode()
        {
            Ui.Run(() =>
            {
                // Scale code 2 in Diskret: the window divides the reading by 100, the calibration multiplies by 100
                string registers = Path.GetTempFileName();
                // The appended lines override the stock values because the device file is applied
                // line by line in order. Registers 351 and 267 both lie inside the input range the
                // device accepts.
                File.WriteAllText(registers, File.ReadAllText(Path.Combine(Device.Folder, "registers.txt")) + "\ninput 351 0x0202\ninput 267 2500\n");
                try
                {
                    using (var device = new Device(registers))
                    using (var main = new MainWindow(device))
                    {
                        main.Connect();
                        main.Click("tool_button_calibrate");
                        // The 2500 read from register 267 shows as 25 after division by 100.
                        Assert.Equal(25m, Ui.Get<NumericUpDown>(Program.fWindow_Calibrate, "numericUpDown_calib_conc").Value);

                        Click("button_calibrate_gas_start");
                        Ui.WaitFor(() => Program.fWindow_Calibrate.label_status.Text == "Ожидание ввода данных от пользователя");
                        Ui.Get<NumericUpDown>(Program.fWindow_Calibrate, "numericUpDown_calib_conc").Value = 12.34m;
                        Click("button_calibrate_gas_start");
                        Ui.WaitFor(() => main.Log.Contains("Калибровка по концентрации выполнена"));
                        // 12.34 multiplied by 100 gives the 1234 written to register 13.
                        Assert.Single(device.Requests("addr=1 fn=6 start=13 values=1234"));
                    }
                }
                finally
                {
                    // Deleted in finally so a failed assertion leaves no temporary file behind.
                    File.Delete(registers);
                }
            });
        }
    }
}
