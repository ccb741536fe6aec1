// Stand-in for the NModbus4 library: a small replacement written for this project because NuGet here serves no NModbus4.
using Modbus.IO;

namespace Modbus.Device
{
    /// <summary>Modbus RTU master over a serial port.</summary>
    public interface IModbusSerialMaster
    {
        ModbusSerialTransport Transport { get; }

        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);

        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }
}
