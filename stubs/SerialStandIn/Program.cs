// Stand-in for the serial I/O module(s) on the serial line (RS-485), so that the serial page, the
// serial web server and the Modbus/RTU views can run without hardware. Each module has 8 light
// sensor channels, a general config and an RS-485 config whose Modbus slave id is its address.
//
// Usage: SerialStandIn <line> <unit id> [<unit id> ...]
//   <line>: the device file of the line, e.g. the far end of a pty pair made by
//           socat pty,raw,echo=0,link=COM7 pty,raw,echo=0,link=DEV7
//   one module per unit id (1..247).
// It prints "ready" once the line is open and ends when the line closes.
//
// Both protocols share the line; the first byte of a request tells them apart:
//   0xFF      the serial bus protocol of 004_WebServer/src/WiseSerialBusProtocol.cs (framing and
//             payloads are described there); address 0 is answered by the first module.
//   1..247    Modbus/RTU (unit id, function code, data, CRC-16): functions 3 and 4 read registers,
//             6 writes one, 20 and 21 read and write file records. Others get exception 1.
// A request for an address no module has is not answered, as on a real line.
//
// Everything answered comes from the modules' state, and writes change it:
//   - registers 1..16: the illuminance each channel's sensor sees (two registers per channel, low
//     word first); writing them sets it. Other registers keep what is written (0 before).
//   - file 2 (2 registers, low word first): the length of the config file; file 1: the config
//     file itself, two bytes per register. Reading gives the current config (the same blocks as the
//     serial protocol's I/O config reply); writing the length and then the whole file applies it.
//   - each "read updated values" takes a reading: an enabled channel above its high threshold
//     counts one high (latch bit 1), below its low threshold one low (latch bit 0); a disabled
//     channel has status 254. "Read previous values" returns the last reading.
//   - I/O commands are refused until data-on carries the random code of the module info; restart
//     ends that, clears the counters and makes a new code; reset to default restores the config.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace SerialStandIn
{
    public static class Program
    {
        private static readonly BlockingCollection<byte> s_input = new BlockingCollection<byte>();
        private static FileStream s_line;
        private static readonly List<Module> s_modules = new List<Module>();

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SerialStandIn <line> <unit id> [<unit id> ...]");
                return 2;
            }
            foreach (string unit in args.Skip(1))
                s_modules.Add(new Module(int.Parse(unit)));

            s_line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            var reader = new Thread(ReadLine) { IsBackground = true };
            reader.Start();
            Console.WriteLine("ready");

            while (!s_input.IsCompleted)
            {
                try
                {
                    byte first = s_input.Take();
                    byte[] reply = first == 0xFF ? SerialBusRequest() : ModbusRequest(first);
                    if (reply != null)
                    {
                        s_line.Write(reply, 0, reply.Length);
                        s_line.Flush();
                    }
                }
                catch (InvalidOperationException)
                {
                    break; // line closed
                }
                catch (TimeoutException)
                {
                    // a request broken off: dropped
                }
            }
            return 0;
        }

        private static void ReadLine()
        {
            byte[] buffer = new byte[512];
            try
            {
                int n;
                while ((n = s_line.Read(buffer, 0, buffer.Length)) > 0)
                    for (int i = 0; i < n; i++)
                        s_input.Add(buffer[i]);
            }
            catch (IOException)
            {
            }
            s_input.CompleteAdding();
        }

        private static byte Next()
        {
            if (!s_input.TryTake(out byte b, 200))
                throw new TimeoutException();
            return b;
        }

        private static byte[] Next(int count)
        {
            byte[] data = new byte[count];
            for (int i = 0; i < count; i++)
                data[i] = Next();
            return data;
        }

        private static byte[] SerialBusRequest()
        {
            byte[] head = Next(4);
            int length = head[2] << 8 | head[3];
            byte[] frame = new byte[] { 0xFF }.Concat(head).Concat(Next(length + 2)).ToArray();
            if (!Crc.Check(frame))
                return null;
            int address = head[0];
            Module module = address == 0 ? s_modules[0] : s_modules.FirstOrDefault(m => m.Address == address);
            if (module == null)
                return null;
            byte[] payload = frame.Skip(5).Take(length).ToArray();
            byte[] answer = module.SerialBus(head[1], payload, out byte response);
            var reply = new List<byte> { 0xFF, (byte)address, response, (byte)(answer.Length >> 8), (byte)answer.Length };
            reply.AddRange(answer);
            reply.AddRange(new byte[2]);
            return Crc.Append(reply.ToArray());
        }

        private static byte[] ModbusRequest(byte unit)
        {
            byte function = Next();
            var frame = new List<byte> { unit, function };
            switch (function)
            {
                case 1: case 2: case 3: case 4: case 5: case 6:
                    frame.AddRange(Next(4));
                    break;
                case 15: case 16:
                    frame.AddRange(Next(5));
                    frame.AddRange(Next(frame[6]));
                    break;
                case 20: case 21:
                    frame.Add(Next());
                    frame.AddRange(Next(frame[2]));
                    break;
                case 17:
                    break;
                default:
                    // length unknown: drop what follows until the line is quiet
                    while (s_input.TryTake(out _, 50)) { }
                    return null;
            }
            frame.AddRange(Next(2));
            if (!Crc.Check(frame.ToArray()))
                return null;
            Module module = s_modules.FirstOrDefault(m => m.Address == unit);
            if (module == null)
                return null;
            byte[] pdu = module.Modbus(frame.Skip(1).Take(frame.Count - 3).ToArray());
            return Crc.Append(new[] { unit }.Concat(pdu).Concat(new byte[2]).ToArray());
        }
    }

    /// <summary>CRC-16 of Modbus/RTU (polynomial 0xA001, start 0xFFFF), low byte first.</summary>
    internal static class Crc
    {
        private static ushort Compute(byte[] data, int length)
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

        public static bool Check(byte[] frame)
        {
            ushort crc = Compute(frame, frame.Length - 2);
            return frame[^2] == (byte)crc && frame[^1] == (byte)(crc >> 8);
        }

        /// <summary>Fills the last two bytes with the CRC of the others.</summary>
        public static byte[] Append(byte[] frame)
        {
            ushort crc = Compute(frame, frame.Length - 2);
            frame[^2] = (byte)crc;
            frame[^1] = (byte)(crc >> 8);
            return frame;
        }
    }
}
