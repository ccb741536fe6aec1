/*
 * Tests driven through the forms on the shared UI thread that Ui.Run provides. The first test
 * checks that the port settings dialog stores its values, applies them to Program.hConnection's
 * SerialPort and the main window's address box, and loads them back into a new dialog. The second
 * test checks that Utils.checkComName accepts a complete setting of a port the device process has
 * opened, and rejects a wrong name, bad stop bits or zero speed. The third test checks that the
 * broadcast window writes ticked rows with function 6 to address 0, followed by two writes to
 * register 12.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Allebex.Tests
{
    public class PortAndBroadcastTests
    {
        [Fact]
        public void PortSettingsDialog_SavesTheValuesLoadsThemBackAndConnectsWithThem()
        {
            Ui.Run(() =>
            {
                var window = Program.fWindow_Main = new FormMainView();
                var dialog = new FormComSettings();
                dialog.Show();
                Ui.Get<ControlComSettings>(dialog, "controlComSettings1").setComSettings(new Utils.structComSettings(1)
                {
                    sName = "/dev/ttyUSB9", iSpeed = 19200, sParity = "Even", sSbits = "2", iDatabits = 7, iTimeout_msec = 500
                });
                Ui.Get<NumericUpDown>(dialog, "numericUpDown_modbus_address").Value = 7;
                // A single save click is expected to persist the settings, reconfigure the open
                // connection and update the main window's address box. The asserts below check all
                // three.
                Ui.Get<Button>(dialog, "button_save").PerformClick();

                Utils.structComSettings saved = Utils.loadComSettings();
                // iAddress is 7 because it comes from the numeric box, not from the struct passed
                // to setComSettings.
                Assert.Equal(("/dev/ttyUSB9", 19200u, "Even", "2", (byte)7, (ushort)500, (byte)7),
                    (saved.sName, saved.iSpeed, saved.sParity, saved.sSbits, saved.iDatabits, saved.iTimeout_msec, saved.iAddress));
                SerialPort port = Program.hConnection.Port;
                // The text settings map to enums here ("Even" to Parity.Even, "2" to
                // StopBits.Two), and iTimeout_msec sets both ReadTimeout and WriteTimeout to 500.
                Assert.Equal(("/dev/ttyUSB9", 19200, Parity.Even, StopBits.Two, 7, 500, 500),
                    (port.PortName, port.BaudRate, port.Parity, port.StopBits, port.DataBits, port.ReadTimeout, port.WriteTimeout));
                Assert.Equal("7", window.tool_textbox_modbus_id.Text);

                // The dialog opens again with what was saved
                var again = Ui.Get<ControlComSettings>(new FormComSettings(), "controlComSettings1").getComSettings();
                // The name is left out of this check, so only the values the control reloads from
                // storage are compared.
                Assert.Equal((19200u, "Even", "2", (byte)7, (ushort)500), (again.iSpeed, again.sParity, again.sSbits, again.iDatabits, again.iTimeout_msec));
                window.Dispose();
            });
        }

        [Fact]
        public void CheckComName_AcceptsOnlyACompleteSettingOfAPresentPort()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                {
                    var good = new Utils.structComSettings(1) { sName = device.Port };
                    Utils.saveComSettings(good);
                    Assert.True(Utils.checkComName());

                    // Appending "0" gives a name that no device process has opened.
                    Utils.saveComSettings(new Utils.structComSettings(1) { sName = device.Port + "0" });
                    Assert.False(Utils.checkComName());

                    Utils.saveComSettings(good);
                    Properties.Settings.Default.COM_STOPBIT = "NONE";
                    Assert.False(Utils.checkComName());

                    Utils.saveComSettings(good);
                    Properties.Settings.Default.COM_SPEED = 0;
                    Assert.False(Utils.checkComName());
                }
            });
        }

        [Fact]
        public void BroadcastWindow_SendsOnlyTheTickedRowsToAddressZero_ThenTheSaveCode()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                using (var main = new MainWindow(device))
                {
                    var broadcast = new FormBroadcast();
                    broadcast.Show();
                    DataGridView grid = Ui.Get<DataGridView>(broadcast, "dataGridView1");
                    // Grid rows do not line up with register numbers. Row 4 writes start=7, row 13
                    // writes start=11, row 15 writes start=16 and row 16 writes start=19, as the
                    // expected list shows.
                    grid.Rows[4].Cells[1].Value = "25";   // Порог 1
                    grid.Rows[4].Cells[2].Value = true;
                    grid.Rows[13].Cells[1].Value = "30";  // Время сброса аварии
                    grid.Rows[13].Cells[2].Value = true;
                    grid.Rows[5].Cells[1].Value = "99";   // Порог 2, not ticked
                    // No frame with its own start comes from this row in the expected list, so a
                    // ticked row 6 is not sent on its own.
                    grid.Rows[6].Cells[1].Value = "1";    // Гистерезис 1 ticked without Гистерезис 2
                    grid.Rows[6].Cells[2].Value = true;
                    grid.Rows[15].Cells[1].Value = "3";   // Ток при неисправности: регистр 16
                    grid.Rows[15].Cells[2].Value = true;
                    grid.Rows[16].Cells[1].Value = "1000"; // Точка привязки 20 мА: регистр 19
                    grid.Rows[16].Cells[2].Value = true;

                    // Message boxes raised by the save are closed by a timer, so the click does
                    // not block the test.
                    Ui.AnswerMessageBoxes(() => Ui.Get<Button>(broadcast, "btnSaveSelected").PerformClick());
                    // The broadcast is finished once CURRENT_ACTION_B has returned to WAIT. Thirty
                    // seconds leaves room for the repeated sends.
                    Ui.WaitFor(() => broadcast.CURRENT_ACTION_B == FormMainView.eAction.WAIT, 30000);
                    // A broadcast gets no reply, so each frame is sent once more before the error is swallowed
                    Assert.Equal(new[] { "addr=0 fn=6 start=7 values=25", "addr=0 fn=6 start=11 values=30", "addr=0 fn=6 start=16 values=3", "addr=0 fn=6 start=19 values=1000", "addr=0 fn=6 start=12 values=65156", "addr=0 fn=6 start=12 values=0" },
                        device.Lines().Where(l => l.StartsWith("addr=")).Distinct().ToArray());
                    broadcast.Close();
                }
            });
        }
    }
}
