/*
 * Calls ModbusOperations and Utils directly, without the main window. ConnectTo saves port
 * settings with a 300 ms timeout and builds Program.hConnection from them, after which reads and
 * writes go to the Device. The tests cover timeouts when nothing answers, which optional registers
 * writeHoldValues sends for each firmware version, and byte order in gas-name decoding.
 */
using System;
using System.Linq;
using Xunit;

namespace Allebex.Tests
{
    public class ModbusOperationsTests
    {
        static void ConnectTo(Device device, byte address)
        {
            Utils.saveComSettings(new Utils.structComSettings(1) { sName = device.Port, iTimeout_msec = 300, iAddress = address });
            // Cleared so bits set by another test, such as the tables bit, do not change what the
            // calls do.
            Program.DEVICE_DISABLE_FEATURES = 0;
            Program.createConnection(Utils.loadComSettings());
        }

        [Fact]
        public void NoDeviceAnswering_ReadsEndInTimeout_AndTheCallersHandleIt()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                {
                    ConnectTo(device, 9);
                    var config = new Utils.structDgsConfig(1);
                    // Address 9 gets no reply from the device, so the plain read lets the
                    // TimeoutException through.
                    Assert.Throws<TimeoutException>(() => ModbusOperations.readConfigValues(ref config));

                    // The table reads swallow it and mark the tables as not available
                    ModbusOperations.readCorrectTable_Z(ref config);
                    Assert.Equal(1, BitOperations.getBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables));

                    // A broadcast write gets no reply, which is no error at address 0
                    Program.MODBUS_ADDRESS = ModbusOperations.BROADCAST_ADDRESS;
                    // The device applies writes to address 0 without replying, so this write
                    // returns without error. The logged line proves the request went out.
                    ModbusOperations.writeCodeToDevice(12, 0);
                    Assert.False(Program.hConnection.Port.IsOpen);
                    Ui.WaitFor(() => device.Requests("addr=0 fn=6 start=12 values=0").Length > 0);
                }
            });
        }

        [Fact]
        public void WriteHoldValues_WritesRegisters113To117ByFirmwareVersion()
        {
            Ui.Run(() =>
            {
                using (var device = new Device())
                {
                    ConnectTo(device, 1);
                    // Version high byte + low byte / 100 + build / 10000: 1.0572, 1.0571, 4.0
                    foreach (var (version, build, range, unit) in new[] { (0x0105, 72, true, true), (0x0105, 71, true, false), (0x0400, 0, false, false) })
                    {
                        // Version 0x0105 with build 72 reads as 1 + 5/100 + 72/10000 = 1.0572,
                        // which writes both 113..116 and 117. Build 71 gives 1.0571 and only
                        // 113..116; 0x0400 gives 4.0 and neither.
                        Program.hDgsConfig.Input_Version_Software = (ushort)version;
                        Program.hDgsConfig.Input_Version_Build = (ushort)build;
                        int mark = device.Lines().Length;
                        ModbusOperations.writeHoldValues(Program.hDgsConfig);
                        // A fixed pause lets the device log the writes before the new lines are
                        // collected.
                        Ui.Pump(300);
                        string[] lines = device.Lines().Skip(mark).ToArray();
                        Assert.Single(lines, l => l.StartsWith("addr=1 fn=16 start=7 "));
                        Assert.Equal(range, lines.Any(l => l.StartsWith("addr=1 fn=16 start=113 ")));
                        Assert.Equal(unit, lines.Any(l => l.StartsWith("addr=1 fn=16 start=117 ")));
                    }
                }
            });
        }

        [Fact]
        public void GasName_WithOptosenseByteOrderIsSwappedForDecodingAndRestored()
        {
            ushort[] name = { 0x434F, 0x0C00, 0, 0 };
            Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(0, (int)Utils.eDisablesFields.isOptosense, 1);
            try
            {
                // The words are swapped for Optosense byte order while decoding. The second
                // assertion shows the caller's array is back in its original order afterwards.
                Assert.Equal("CO₂", Utils.shortArrToAscii_Subscript(name).TrimEnd('\0'));
                Assert.Equal(new ushort[] { 0x434F, 0x0C00, 0, 0 }, name);
            }
            finally
            {
                // Cleared in finally so the Optosense bit does not leak into other tests.
                Program.DEVICE_DISABLE_FEATURES = 0;
            }
        }
    }
}
