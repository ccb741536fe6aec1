/*
 * Wraps Modbus RTU master requests over a SerialPort supplied by the caller. Each read or write
 * builds a new master on the port, copies the shared static timeout and retry settings into its
 * transport, then sends one request. The caller must open the port first, for example with
 * OpenPort. If the port is closed, reads return a zero-filled array of the requested length,
 * writes do nothing, and no error is raised. Exceptions from the library reach the caller
 * unchanged.
 */
using System;
using System.IO.Ports;
using Modbus.Device;
using Modbus.IO;


namespace Allebex
{

    public static class Modbus
    {
        public static int ReadErrors { get; private set; } = 0;
        public static int WriteErrors { get; private set; } = 0; 
        /// <summary>
        /// Read each time a master is created, so a change takes effect on the next call.
        /// </summary>
        public static int ReadTimeout = 700;
        public static int WriteTimeout = 700;
        /// <summary>
        /// Copied into each transport's Retries setting on every call.
        /// </summary>
        public static int AttemptsModbus = 1;
        public static void OpenPort(SerialPort port)
        {
            port.Open();
        }

        public static void ClosePort(SerialPort port)
        {
            port.Close();
        }

        public static ushort[] ReadRegistersINPUT(SerialPort port, byte slaveAddress, ushort startAddress, ushort numRegisters)
        {
            // This default is returned when the port is closed, so a closed port looks like
            // registers that are all zero; for example, numRegisters 3 gives {0, 0, 0}.
            ushort[] registers = new ushort[numRegisters];
            if (port.IsOpen)
            {
                try
                {
                    // A fresh master per call means the current static settings are applied every
                    // time.
                    IModbusSerialMaster master = ModbusSerialMaster.CreateRtu(port);
                    master.Transport.ReadTimeout = Modbus.ReadTimeout;
                    master.Transport.Retries = Modbus.AttemptsModbus;
		            registers = master.ReadInputRegisters(slaveAddress, startAddress, numRegisters);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return registers;
        }
        /// <summary>
        /// Works like ReadRegistersINPUT, but reads holding registers instead of input registers.
        /// </summary>
        public static ushort[] ReadRegistersHOLD(SerialPort port, byte slaveAddress, ushort startAddress, ushort numRegisters)
        {
            ushort[] registers = new ushort[numRegisters];
            if (port.IsOpen)
            {
                try
                {
                    IModbusSerialMaster master = ModbusSerialMaster.CreateRtu(port);
                    master.Transport.ReadTimeout = Modbus.ReadTimeout;
                    master.Transport.Retries = Modbus.AttemptsModbus;
		            registers = master.ReadHoldingRegisters(slaveAddress, startAddress, numRegisters);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return registers;
        }
        /// <summary>
        /// The params array lets callers pass the values inline; they go to consecutive addresses
        /// starting at startAddress.
        /// </summary>
        public static void WriteRegisters(SerialPort port, byte slaveAddress, ushort startAddress, params ushort[] registers)
        {
            if (port.IsOpen)
            {
                try
                {
                    IModbusSerialMaster master = ModbusSerialMaster.CreateRtu(port);
                    // The wait for the slave's reply uses the shared ReadTimeout, not a delay left
                    // on the port by WriteRegisterWithDelay.
                    master.Transport.ReadTimeout = Modbus.ReadTimeout;
                    master.Transport.WriteTimeout = Modbus.WriteTimeout;
                    master.Transport.Retries = Modbus.AttemptsModbus;
                    master.WriteMultipleRegisters(slaveAddress, startAddress, registers);
                }
                catch
                {
                    throw;                  
                }
            }
        }
        /// <summary>
        /// Writes one value to startAddress using the shared timeouts.
        /// </summary>
        public static void WriteRegister(SerialPort port, byte slaveAddress, ushort startAddress, ushort register)
        {

            if (port.IsOpen)
            {
                try
                {
                    IModbusSerialMaster master = ModbusSerialMaster.CreateRtu(port);
                    master.Transport.ReadTimeout = Modbus.ReadTimeout;
                    master.Transport.WriteTimeout = Modbus.WriteTimeout;
                    master.Transport.Retries = Modbus.AttemptsModbus;
                    master.WriteSingleRegister(slaveAddress, startAddress, register);
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Delay, in milliseconds, replaces both shared timeouts for this write only; the static
        /// ReadTimeout and WriteTimeout fields stay unchanged.
        /// </summary>
        public static void WriteRegisterWithDelay(SerialPort port, byte slaveAddress, ushort startAddress, ushort register, int Delay)
        {

            if (port.IsOpen)
            {
                try
                {
                    IModbusSerialMaster master = ModbusSerialMaster.CreateRtu(port);
                    master.Transport.WriteTimeout = Delay;
                    master.Transport.ReadTimeout = Delay;
                    master.Transport.Retries = Modbus.AttemptsModbus;
                    master.WriteSingleRegister(slaveAddress, startAddress, register);
                }
                catch
                {
                    throw;
                }
            }
        }
    }

}
