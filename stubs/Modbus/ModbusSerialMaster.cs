// Stand-in for the NModbus4 library: a small replacement written for this project because NuGet here serves no NModbus4.
using System.IO.Ports;
using Modbus.IO;

namespace Modbus.Device
{
    /// <summary>
    /// Builds the request frames for functions 3, 4, 6 and 16 and decodes the replies.
    /// Sending, reading, checking and retrying are done by <see cref="ModbusSerialTransport"/>.
    /// </summary>
    public class ModbusSerialMaster : IModbusSerialMaster
    {
        private ModbusSerialMaster(ModbusSerialTransport transport)
        {
            Transport = transport;
        }

        public ModbusSerialTransport Transport { get; }

        /// <summary>RTU master over an already open port.</summary>
        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(new ModbusSerialTransport(serialPort));
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 3, startAddress, numberOfPoints);
        }

        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 4, startAddress, numberOfPoints);
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            byte[] request = new byte[6];
            request[0] = slaveAddress;
            request[1] = 6;
            PutWord(request, 2, registerAddress);
            PutWord(request, 4, value);
            Transport.SendRequest(request);
        }

        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            byte[] request = new byte[7 + 2 * data.Length];
            request[0] = slaveAddress;
            request[1] = 16;
            PutWord(request, 2, startAddress);
            PutWord(request, 4, (ushort)data.Length);
            request[6] = (byte)(2 * data.Length);
            for (int i = 0; i < data.Length; i++)
                PutWord(request, 7 + 2 * i, data[i]);
            Transport.SendRequest(request);
        }

        private ushort[] ReadRegisters(byte slaveAddress, byte function, ushort startAddress, ushort numberOfPoints)
        {
            byte[] request = new byte[6];
            request[0] = slaveAddress;
            request[1] = function;
            PutWord(request, 2, startAddress);
            PutWord(request, 4, numberOfPoints);

            // Reply: address, function, byte count, data (byte count already checked by the transport).
            byte[] reply = Transport.SendRequest(request);
            ushort[] registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                registers[i] = (ushort)((reply[3 + 2 * i] << 8) | reply[4 + 2 * i]);
            return registers;
        }

        private static void PutWord(byte[] buffer, int offset, ushort value)
        {
            buffer[offset] = (byte)(value >> 8);
            buffer[offset + 1] = (byte)value;
        }
    }
}
