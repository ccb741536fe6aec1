/*
 * Exercises the main window and the Program statics around it against the Modbus device: licence
 * checks and service mode, configuration read on connect, the write buttons, passport files and
 * the polling loop's failure limit. Most tests follow one path: Connect, edit grid cells, press a
 * write tool button and wait for its log text. They then check the request lines the device logged
 * and the cells read back. Program fields such as fWindow_Main, MAX_COUNT, DEVICE_DISABLE_FEATURES
 * and MODBUS_ADDRESS are shared static state, so tests set them explicitly and restore MAX_COUNT
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace Allebex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Main_OpensTheMainWindowAndLogsTheLicenceResult()
        {
            Ui.Run(() =>
            {
                // No licence file is present. fWindow_Main is cleared so the timer waits for the
                // window that Main creates, not one left over from an earlier test.
                File.Delete("lic.key");
                Program.fWindow_Main = null;
                string log = null;
                bool service = true;
                // Polls every 200 ms. Once the window is visible, the handler stops the timer,
                // captures the log and service flag, and closes the window, which lets the invoked
                // Main return so the assertions can run.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    FormMainView window = Program.fWindow_Main;
                    if (window != null && window.Visible)
                    {
                        timer.Stop();
                        log = window.textBox_logs.Text;
                        service = window.FLAG_ZENTARIA_USER;
                        window.Close();
                    }
                };
                timer.Start();
                // Main is not public, so it is found through reflection and invoked with no
                // arguments.
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Assert.Contains("Отсутствует файл лицензии", log);
                Assert.False(service);
            });
        }

        [Fact]
        public void ServiceMode_IsRefusedWithoutAValidKeyFile_AndTheServiceRunCounterGrows()
        {
            Ui.Run(() =>
            {
                var window = Program.fWindow_Main = new FormMainView();
                try
                {
                    // No file, a file of the wrong length, a file whose hash does not match
                    foreach (string key in new[] { null, "1234", new string('0', 32) + "1" })
                    {
                        if (key == null)
                            File.Delete("lic.key");
                        else
                            File.WriteAllText("lic.key", key);
                        // The flag is forced on before each check, which proves updateAdminMode
                        // itself clears it for every bad key: a missing file, four characters, and
                        // 33 characters.
                        window.FLAG_ZENTARIA_USER = true;
                        window.updateAdminMode();
                        Assert.False(window.FLAG_ZENTARIA_USER);
                    }
                }
                finally
                {
                    File.Delete("lic.key");
                }

                // The counter is read right before the click, so the assertion shows that one
                // service press adds exactly one, whatever earlier runs left in the settings.
                uint counter = Properties.Settings.Default.ADMIN_COUNTER;
                Ui.Get<ToolStripButton>(window, "tool_button_service").PerformClick();
                Assert.Equal(counter + 1, Properties.Settings.Default.ADMIN_COUNTER);
                window.Dispose();
            });
        }

        [Fact]
        public void Connect_ShowsTheDeviceConfigurationAndLiveValues()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    // These cells come from the device's register file, read during Connect.
                    Assert.Equal("200", main.Cell("Config_Limit1"));
                    Assert.Equal("25151", main.Cell("Config_Serial_Hi"));
                    Assert.Equal("322", main.Cell("Config_Serial_Lo"));
                    Assert.Equal("1200", main.Cell("Config_ADC_Lo"));
                    Assert.Equal("3", main.Cell("Config_ADC_Hi"));
                    Assert.Equal("CO₂", main.Cell("Config_GasName"));
                    Assert.Equal("DGS test", main.Cell("Config_About"));
                    Assert.StartsWith("100 101 102", main.Cell("CorrectTable_TempZero"));
                    Assert.Contains("Группа аппаратуры: 2, версия аппаратуры: 3", main.Log);

                    // Live values are read about once a second
                    Ui.WaitFor(() => device.Requests("addr=1 fn=4 start=256 count=74").Length >= 2);
                    // Waiting for two polls of input registers 256..329 ensures at least one live
                    // read has finished after Connect before the cells are checked.
                    Assert.Equal("123", main.Cell("Input_Sensor_Conc"));
                    Assert.Equal("257", main.Cell("Diskret"));
                }
            });
        }

        [Fact]
        public void WriteParams_SendsTheEditedLimitAndReadsItBack_AndAValueThatDoesNotParseSendsNothing()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    main.Edit("Config_Limit1", "250");
                    main.Write("tool_button_write_params", "Параметры записаны");
                    // The edited limit goes out as the first of 13 values in one function 16 write
                    // to registers 7..19. The other twelve are the unchanged values read earlier.
                    Assert.Equal(new[] { "addr=1 fn=16 start=7 values=250,400,1285,771,10,0,500,50,3000,2000,0,20,100" }, device.Requests("addr=1 fn=16 start=7 "));
                    // Firmware 1.05 build 72: registers 113-116 and 117 as well
                    Assert.Single(device.Requests("addr=1 fn=16 start=113 values=1024,0,1000,0"));
                    Assert.Single(device.Requests("addr=1 fn=16 start=117 values=0"));
                    // The cell is refreshed from the device after the write, so it shows what the
                    // device stored.
                    Assert.Equal("250", main.Cell("Config_Limit1"));

                    // A value that does not parse stops the write before anything is sent. The
                    // fixed pause gives the button time to act, and the count of register 7 writes
                    // stays at one.
                    main.Edit("Config_Limit2", "abc");
                    main.Click("tool_button_write_params");
                    Ui.Pump(1500);
                    Assert.Contains("Неверное значение Config_Limit2", main.Log);
                    Assert.Single(device.Requests("addr=1 fn=16 start=7 "));
                }
            });
        }

        [Fact]
        public void WriteConnection_ChangesTheSavedModbusAddress()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    // 1029 is 4 × 256 + 5: address 5 in the low byte and speed code 4 in the high
                    // byte.
                    main.Edit("Config_RS_AddressAndSpeed", "1029"); // address 5, speed code 4
                    main.Click("tool_button_write_connection");
                    Ui.WaitFor(() => main.Log.Contains("Адрес и скорость записаны"));
                    Assert.Single(device.Requests("addr=1 fn=16 start=1 values=1029,0"));
                    // The new address must reach the saved settings, Program.MODBUS_ADDRESS and
                    // the toolbar box alike.
                    Assert.Equal(5, Properties.Settings.Default.COM_ADDRESS);
                    Assert.Equal(5, Program.MODBUS_ADDRESS);
                    Assert.Equal("5", main.Form.tool_textbox_modbus_id.Text);
                }
            });
        }

        [Fact]
        public void WriteSerial_TheSerialNumberIsReadBackWhole()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    main.Edit("Config_Serial_Hi", "25152");
                    main.Edit("Config_Serial_Lo", "7");
                    main.Write("tool_button_write_serial", "Серийный номер записан");
                    Assert.Single(device.Requests("addr=1 fn=16 start=20 values=25152,7"));
                    // After the serial pair is written to registers 20 and 21, one code follows on
                    // register 12. Its expected value is taken as given.
                    Assert.Single(device.Requests("addr=1 fn=6 start=12 values=45216"));
                    Assert.Equal("25152", main.Cell("Config_Serial_Hi"));
                    Assert.Equal("7", main.Cell("Config_Serial_Lo"));
                }
            });
        }

        [Fact]
        public void WriteAll_SendsTheRangeOnlyInServiceModeAndTheTablesUnlessDisabled()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    main.Edit("Config_ValueHigh", "900");
                    // Without service mode and with the tables bit set in DEVICE_DISABLE_FEATURES,
                    // write-all sends only the parameter block. No range goes to registers 5 and
                    // 6, and no tables go from register 48.
                    main.Form.FLAG_ZENTARIA_USER = false;
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(0, (int)Utils.eDisablesFields.DISABLE_Tables, 1);
                    main.Write("tool_button_write_all", "Параметры, диапазон и таблицы записаны");
                    Assert.Single(device.Requests("addr=1 fn=16 start=7 "));
                    Assert.Empty(device.Requests("addr=1 fn=6 start=6 "));
                    Assert.Empty(device.Requests("addr=1 fn=16 start=48 "));
                    // The unsent 900 is replaced by the device's 1000 when the values are read
                    // back.
                    Assert.Equal("1000", main.Cell("Config_ValueHigh"));

                    main.Edit("Config_ValueHigh", "900");
                    main.Form.FLAG_ZENTARIA_USER = true;
                    // With service mode on and no disabled features, the range goes as two single
                    // writes and the three tables as function 16 writes to 48, 64 and 80. The
                    // prefixes check only each table's first two values.
                    Program.DEVICE_DISABLE_FEATURES = 0;
                    main.Write("tool_button_write_all", "Параметры, диапазон и таблицы записаны");
                    Assert.Single(device.Requests("addr=1 fn=6 start=5 values=0"));
                    Assert.Single(device.Requests("addr=1 fn=6 start=6 values=900"));
                    Assert.Single(device.Requests("addr=1 fn=16 start=48 values=100,101,"));
                    Assert.Single(device.Requests("addr=1 fn=16 start=64 values=200,201,"));
                    Assert.Single(device.Requests("addr=1 fn=16 start=80 values=300,301,"));
                    Assert.Equal("900", main.Cell("Config_ValueHigh"));
                }
            });
        }

        [Fact]
        public void Passport_SavedAndLoadedGivesBackTheSameStructures_AndAnotherTypeIsRefused()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    main.Connect();
                    // A second click on the connect button disconnects. The passport is then built
                    // from the data read while connected, with no polling during the file work.
                    main.Click("tool_button_connect");
                    Ui.WaitFor(() => main.Log.Contains("Отключено"));
                    string file = Path.GetTempFileName();
                    try
                    {
                        Utils.sPassport saved = Utils.GetPassport();
                        Utils.SavePassport(saved, file);
                        Utils.sPassport loaded = Utils.LoadPassport(file);
                        // Each structure is compared field by field rather than as a whole.
                        AssertSameFields(saved.DgsConfig, loaded.DgsConfig);
                        AssertSameFields(saved.Sensor, loaded.Sensor);
                        AssertSameFields(saved.Mipex, loaded.Mipex);
                        // A concrete value is checked as well, so two equally empty structures
                        // could not pass.
                        Assert.Equal(25151, loaded.DgsConfig.Config_Serial_Hi);

                        using (Stream s = File.Create(file))
                            new BinaryFormatter().Serialize(s, new Version(1, 2));
                        Assert.Throws<SerializationException>(() => Utils.LoadPassport(file));
                    }
                    finally
                    {
                        File.Delete(file);
                    }
                }
            });
        }

        static void AssertSameFields(object expected, object actual)
        {
            // Walks the public fields of the expected object's runtime type and compares each pair
            // of values. Non-public fields are not checked.
            foreach (FieldInfo field in expected.GetType().GetFields())
                Assert.Equal(field.GetValue(expected), field.GetValue(actual));
        }

        [Fact]
        public void TheLoopStopsAfterMaxCountFailuresWhenNothingAnswers()
        {
            Ui.Run(() =>
            {
                int maxCount = Program.MAX_COUNT;
                // Lowered so the run ends after three failures. It is restored in finally because
                // MAX_COUNT is static and would affect later tests.
                Program.MAX_COUNT = 3;
                try
                {
                    // The device answers only its own address and merely logs requests for others,
                    // so every request to address 9 times out.
                    using (var device = new Device())
                    using (var main = new MainWindow(device, address: 9))
                    {
                        main.Click("tool_button_connect");
                        // Three timeouts take several seconds, hence the 30 second limit.
                        Ui.WaitFor(() => main.Log.Contains("Отключено"), 30000);
                        Assert.False(Program.IS_RUNNING);
                        // Exactly MAX_COUNT exchange errors are logged before the loop gives up,
                        // disconnects and relabels the button.
                        Assert.Equal(3, main.Count("Ошибка обмена"));
                        Assert.Contains("Превышено количество ошибок обмена", main.Log);
                        Assert.Equal("Подключить", Ui.Get<ToolStripButton>(main.Form, "tool_button_connect").Text);
                    }
                }
                finally
                {
                    Program.MAX_COUNT = maxCount;
                }
            });
        }
    }
}
