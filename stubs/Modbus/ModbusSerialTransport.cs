// Stand-in for the NModbus4 library: a small replacement written for this project because NuGet here serves no NModbus4.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;

namespace Modbus.IO
{
    /// <summary>
    /// Modbus RTU framing over a serial port: appends the CRC, sends the request, reads the
    /// reply until it is complete, checks it and retries on failure.
    /// </summary>
    public class ModbusSerialTransport
    {
        private readonly SerialPort port;

        internal ModbusSerialTransport(SerialPort serialPort)
        {
            port = serialPort;
            Retries = 1;
        }

        /// <summary>Milliseconds; this is the port's own ReadTimeout.</summary>
        public int ReadTimeout
        {
            get { return port.ReadTimeout; }
            set { port.ReadTimeout = value; }
        }

        /// <summary>Milliseconds; this is the port's own WriteTimeout.</summary>
        public int WriteTimeout
        {
            get { return port.WriteTimeout; }
            set { port.WriteTimeout = value; }
        }

        /// <summary>How many more times a failed request is sent (timeout, bad CRC, mismatch).</summary>
        public int Retries { get; set; }

        /// <summary>
        /// Sends <paramref name="request"/> (address, function, data; no CRC) and returns the
        /// checked reply without its CRC. A slave exception reply is thrown at once, without retry.
        /// </summary>
        internal byte[] SendRequest(byte[] request)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return SendOnce(request);
                }
                catch (Exception e) when ((e is TimeoutException || e is IOException) && attempt < Retries)
                {
                    // Failed try: send the request again.
                }
            }
        }

        private byte[] SendOnce(byte[] request)
        {
            byte[] frame = new byte[request.Length + 2];
            Array.Copy(request, frame, request.Length);
            ushort crc = Crc(request, request.Length);
            frame[request.Length] = (byte)crc;
            frame[request.Length + 1] = (byte)(crc >> 8);

            port.DiscardInBuffer();   // drop stale late replies
            port.Write(frame, 0, frame.Length);

            byte function = request[1];
            Stopwatch clock = Stopwatch.StartNew();

            // Address and function first; they tell how long the rest is.
            byte[] reply = new byte[3 + 255 + 2];
            int have = 2;
            int length;
            ReadExactly(reply, 0, 2, clock);
            if ((reply[1] & 0x80) != 0)
                length = 5;                          // address, function, exception code, CRC
            else if (function == 3 || function == 4)
            {
                ReadExactly(reply, 2, 1, clock);
                have = 3;
                length = 3 + reply[2] + 2;           // address, function, byte count, data, CRC
            }
            else
                length = 8;                          // echo: address, function, 2 words, CRC
            ReadExactly(reply, have, length - have, clock);

            ushort received = (ushort)(reply[length - 2] | (reply[length - 1] << 8));
            if (Crc(reply, length - 2) != received)
                throw new IOException("Modbus: bad CRC in reply to function " + function + ".");
            if (reply[0] != request[0])
                throw new IOException("Modbus: reply from slave " + reply[0] + ", expected slave " + request[0] + ".");
            if (reply[1] == (function | 0x80))
                throw new SlaveException(function, reply[2]);
            if (reply[1] != function)
                throw new IOException("Modbus: reply has function " + reply[1] + ", expected function " + function + ".");

            if (function == 3 || function == 4)
            {
                int expected = 2 * ((request[4] << 8) | request[5]);
                if (reply[2] != expected)
                    throw new IOException("Modbus: reply has byte count " + reply[2] + ", expected " + expected + ".");
            }
            else
            {
                for (int i = 2; i < 6; i++)
                    if (reply[i] != request[i])
                        throw new IOException("Modbus: echo of function " + function + " does not match the request.");
            }

            byte[] result = new byte[length - 2];
            Array.Copy(reply, result, result.Length);
            return result;
        }

        /// <summary>
        /// Reads bytes into buffer[offset .. offset + count). Each SerialPort.Read waits at most
        /// ReadTimeout and throws TimeoutException; a reply still incomplete once ReadTimeout has
        /// passed since the request was sent is a TimeoutException too.
        /// </summary>
        private void ReadExactly(byte[] buffer, int offset, int count, Stopwatch clock)
        {
            int end = offset + count;
            while (offset < end)
            {
                if (port.ReadTimeout != SerialPort.InfiniteTimeout && clock.ElapsedMilliseconds > port.ReadTimeout)
                    throw new TimeoutException("Modbus: the reply did not arrive within " + port.ReadTimeout + " ms.");
                offset += port.Read(buffer, offset, end - offset);
            }
        }

        /// <summary>CRC-16/MODBUS: reflected polynomial 0xA001, initial value 0xFFFF.</summary>
        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
