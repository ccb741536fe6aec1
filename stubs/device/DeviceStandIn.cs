// DeviceStandIn.cs -- a stand-in for the gas detector, written for this project
// because no detector is attached here. It is a plain Modbus RTU slave on a
// pseudo-terminal: it holds registers (start values from registers.txt), answers
// function 3, 4, 6 and 16 from them, and changes them on writes. It does not
// emulate the detector's insides (no measuring, no state machine).
//
// Usage: mono DeviceStandIn.exe PORT ADDRESS DATAFILE (start.sh passes all three)
//   PORT      device path of its pty end (opened with System.IO.Ports.SerialPort;
//             run with LD_PRELOAD=ptyhelper.so so that Mono can open a pty)
//   ADDRESS   slave address 1..247
//   DATAFILE  start values (registers.txt, or the file given to start.sh -f)
//
// stdout: "ready PORT address=N" once listening, then one line per request seen:
//   addr=1 fn=3 start=0 count=48
//   addr=1 fn=6 start=12 values=29332
//   addr=0 fn=16 start=7 values=200,400
//   ... with " exception=N" appended when the request was refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;

static class DeviceStandIn
{
    // The register store: ranges that exist; everything else is "illegal data address".
    static readonly ushort[] Holding = new ushort[65536];
    static readonly bool[] HoldingPresent = new bool[65536];
    static readonly ushort[] Input = new ushort[65536];
    static readonly bool[] InputPresent = new bool[65536];

    const int GapMs = 25;          // RTU silence that ends a frame
    static int address = 1;
    static SerialPort port;

    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: DeviceStandIn.exe PORT ADDRESS DATAFILE");
            return 2;
        }
        if (!int.TryParse(args[1], out address) || address < 1 || address > 247)
        {
            Console.Error.WriteLine("DeviceStandIn: bad slave address '" + args[1] + "' (1..247)");
            return 2;
        }
        for (int r = 0; r <= 117; r++) HoldingPresent[r] = true;
        for (int r = 26; r <= 57; r++) InputPresent[r] = true;
        for (int r = 256; r <= 367; r++) InputPresent[r] = true;

        try
        {
            LoadData(args[2]);
            port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.None;
            port.Open();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("DeviceStandIn: " + e.Message);
            return 1;
        }

        Log("ready " + args[0] + " address=" + address);
        try
        {
            Listen();
        }
        catch (Exception e)
        {
            // The pty went away (socat stopped) or similar: nothing more to serve.
            Console.Error.WriteLine("DeviceStandIn: stopped: " + e.Message);
        }
        return 0;
    }

    // Lines: "holding REG VALUE" or "input REG VALUE"; '#' starts a comment.
    static void LoadData(string path)
    {
        int lineNo = 0;
        foreach (string raw in File.ReadAllLines(path))
        {
            lineNo++;
            string line = raw;
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            int reg, val;
            bool isHolding = w[0] == "holding";
            if (w.Length != 3 || (!isHolding && w[0] != "input") || !ParseInt(w[1], out reg) || !ParseInt(w[2], out val)
                || reg < 0 || reg > 65535 || val < -32768 || val > 65535)
                throw new FormatException(path + ":" + lineNo + ": expected 'holding|input REG VALUE'");
            if (!(isHolding ? HoldingPresent : InputPresent)[reg])
                throw new FormatException(path + ":" + lineNo + ": register " + reg + " is outside the store");
            (isHolding ? Holding : Input)[reg] = (ushort)val;
        }
    }

    static bool ParseInt(string s, out int v)
    {
        if (s.StartsWith("0x") || s.StartsWith("0X"))
            return int.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v);
        return int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v);
    }

    static void Log(string line)
    {
        Console.Out.WriteLine(line);
        Console.Out.Flush();
    }

    // Collect bytes until GapMs pass without a new one; that chunk is one frame
    // (or, if the sender did not keep the gap, several frames back to back).
    static void Listen()
    {
        var buf = new byte[512];
        var chunk = new List<byte>();
        while (true)
        {
            port.ReadTimeout = SerialPort.InfiniteTimeout;
            int n = port.Read(buf, 0, buf.Length);
            if (n <= 0) throw new IOException("port closed");
            chunk.Clear();
            for (int i = 0; i < n; i++) chunk.Add(buf[i]);
            port.ReadTimeout = GapMs;
            while (true)
            {
                try { n = port.Read(buf, 0, buf.Length); }
                catch (TimeoutException) { break; }
                if (n <= 0) throw new IOException("port closed");
                for (int i = 0; i < n; i++) chunk.Add(buf[i]);
                if (chunk.Count > 4096) break; // garbage stream; drop below
            }
            HandleChunk(chunk.ToArray());
        }
    }

    static void HandleChunk(byte[] c)
    {
        if (c.Length >= 4 && CrcOk(c, 0, c.Length)) { HandleFrame(c, 0, c.Length); return; }
        // Not one good frame: look for good frames of known length inside it (bad CRC bytes are skipped).
        int p = 0;
        while (p + 4 <= c.Length)
        {
            int len = ExpectedLength(c, p);
            if (len > 0 && p + len <= c.Length && CrcOk(c, p, len)) { HandleFrame(c, p, len); p += len; }
            else p++;
        }
    }

    static int ExpectedLength(byte[] c, int p)
    {
        switch (c[p + 1])
        {
            case 3: case 4: case 6: return 8;
            case 16: return p + 6 < c.Length ? 9 + c[p + 6] : -1;
            default: return -1;
        }
    }

    static void HandleFrame(byte[] c, int p, int len)
    {
        int addr = c[p], fn = c[p + 1];
        int start = len >= 4 ? Word(c, p + 2) : 0;
        string what = "addr=" + addr + " fn=" + fn;
        byte[] reply = null;
        int exception = 0;

        if (fn == 3 || fn == 4)
        {
            int count = len >= 6 ? Word(c, p + 4) : 0;
            what += " start=" + start + " count=" + count;
            bool[] present = fn == 3 ? HoldingPresent : InputPresent;
            ushort[] regs = fn == 3 ? Holding : Input;
            if (len != 8 || count < 1 || count > 125) exception = 3;
            else if (!AllPresent(present, start, count)) exception = 2;
            else
            {
                reply = new byte[3 + 2 * count];
                reply[2] = (byte)(2 * count);
                for (int i = 0; i < count; i++)
                {
                    reply[3 + 2 * i] = (byte)(regs[start + i] >> 8);
                    reply[4 + 2 * i] = (byte)regs[start + i];
                }
            }
        }
        else if (fn == 6)
        {
            int value = len >= 6 ? Word(c, p + 4) : 0;
            what += " start=" + start + " values=" + value;
            if (len != 8) exception = 3;
            else if (!HoldingPresent[start]) exception = 2;
            else if (addr == 0 || addr == address)
            {
                Holding[start] = (ushort)value;
                reply = new byte[6];
                Array.Copy(c, p, reply, 0, 6);
            }
        }
        else if (fn == 16)
        {
            int count = len >= 6 ? Word(c, p + 4) : 0;
            var values = new StringBuilder();
            for (int i = 0; i < count && 7 + 2 * i + 1 < len - 2; i++)
                values.Append(i == 0 ? "" : ",").Append(Word(c, p + 7 + 2 * i));
            what += " start=" + start + " values=" + values;
            if (len < 9 || count < 1 || count > 123 || c[p + 6] != 2 * count || len != 9 + 2 * count) exception = 3;
            else if (!AllPresent(HoldingPresent, start, count)) exception = 2;
            else if (addr == 0 || addr == address)
            {
                for (int i = 0; i < count; i++) Holding[start + i] = (ushort)Word(c, p + 7 + 2 * i);
                reply = new byte[6];
                Array.Copy(c, p, reply, 0, 6);
            }
        }
        else exception = 1;

        if (addr != address && addr != 0) { Log(what); return; }  // not for us: seen, not served
        Log(exception != 0 ? what + " exception=" + exception : what);
        if (addr == 0) return;                                    // broadcast: applied, never answered
        if (exception != 0) reply = new byte[] { 0, (byte)(fn | 0x80), (byte)exception };
        reply[0] = (byte)address;
        reply[1] = exception != 0 ? (byte)(fn | 0x80) : (byte)fn;
        Send(reply);
    }

    static bool AllPresent(bool[] present, int start, int count)
    {
        for (int r = start; r < start + count; r++)
            if (r > 65535 || !present[r]) return false;
        return true;
    }

    static int Word(byte[] c, int i) { return (c[i] << 8) | c[i + 1]; }

    static void Send(byte[] body)
    {
        ushort crc = Crc(body, 0, body.Length);
        var frame = new byte[body.Length + 2];
        Array.Copy(body, frame, body.Length);
        frame[body.Length] = (byte)crc;            // CRC low byte first
        frame[body.Length + 1] = (byte)(crc >> 8);
        port.Write(frame, 0, frame.Length);
    }

    static bool CrcOk(byte[] c, int p, int len)
    {
        ushort crc = Crc(c, p, len - 2);
        return c[p + len - 2] == (byte)crc && c[p + len - 1] == (byte)(crc >> 8);
    }

    // CRC-16/MODBUS: reflected poly 0xA001, init 0xFFFF.
    static ushort Crc(byte[] data, int offset, int length)
    {
        ushort crc = 0xFFFF;
        for (int i = offset; i < offset + length; i++)
        {
            crc ^= data[i];
            for (int b = 0; b < 8; b++)
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
        }
        return crc;
    }
}
