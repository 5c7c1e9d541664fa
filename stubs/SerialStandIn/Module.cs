// Stand-in for one serial I/O module on the line: its state and its answers (see Program.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SerialStandIn
{
    public class Module
    {
        private const int Channels = 8;
        // serial bus protocol: commands, response = command | 0x80, refusal 0x7F [command, reason]
        private const byte ModuleInfo = 0x02, DataOn = 0x03, DisablePin = 0x01, ReadConfig = 0x10, WriteConfig = 0x11,
            ReadUpdated = 0x20, ReadPrevious = 0x21, WriteValue = 0x22, Nak = 0x7F;
        // blocks: type, body length (2 bytes), body
        private const byte LightConfig = 1, GeneralConfig = 2, Rs485Config = 3, LightValue = 4, ValueReset = 5, ResetDefault = 6, Restart = 7;

        private readonly int m_factoryAddress;
        private readonly Random m_random = new Random();
        private string m_randomCode;
        private bool m_dataOn;

        // light config per channel: Ch, En, Md, CntKp, DurKp, Fltr, IllumOption, NormalOnOff, Tm, FTh, HiTh, LoTh; and a tag
        private int[][] m_light;
        private string[] m_tags;
        private int[] m_general;
        // RS-485 config: com index; port group DataBit, Parity, StopBit, BaudRate, Protocol, ModbusSlaveId;
        // general group (5 ints, end chars, min length); Modbus/RTU command group (11 ints)
        private int m_comIndex;
        private int[] m_rsPort, m_rsGeneral, m_rsRtu;
        private string m_endChar;
        private int m_minLength;

        // values per channel: Ch, Status, LatchStatus, BlinkFreq, Illum, High, Low, SLow, Fast counters, then durations
        private readonly int[][] m_values = new int[Channels][];
        private int[][] m_reading;
        private readonly Dictionary<int, int> m_registers = new Dictionary<int, int>();
        private byte[] m_import;
        private int m_importEnd;

        public Module(int address)
        {
            m_factoryAddress = address;
            for (int ch = 0; ch < Channels; ch++)
                m_values[ch] = new int[] { ch, 0, 0, 0, 500, 0, 0, 0, 0, 0, 0, 0, 0 };
            Defaults();
            Boot();
        }

        public int Address => m_rsPort[5];

        private void Defaults()
        {
            m_light = Enumerable.Range(0, Channels).Select(ch => new[] { ch, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1000, 100 }).ToArray();
            m_tags = Enumerable.Range(0, Channels).Select(ch => "CH" + ch).ToArray();
            m_general = new int[10];
            m_comIndex = 1;
            m_rsPort = new[] { 8, 0, 1, 9600, 0, m_factoryAddress };
            m_rsGeneral = new[] { 1, 0, 1000, 0, 0 };
            m_endChar = "";
            m_minLength = 0;
            m_rsRtu = new int[11];
        }

        private void Boot()
        {
            m_dataOn = false;
            m_randomCode = m_random.Next(0x10000000, int.MaxValue).ToString("X8");
            foreach (int[] value in m_values)
            {
                Array.Clear(value, 1, 3);
                Array.Clear(value, 5, 8);
            }
            TakeReading();
        }

        private void TakeReading()
        {
            for (int ch = 0; ch < Channels; ch++)
            {
                int[] v = m_values[ch], c = m_light[ch];
                if (c[1] == 0)
                {
                    v[1] = 254;
                    continue;
                }
                v[1] = v[4] > c[10] ? 2 : v[4] < c[11] ? 1 : 0;
                if (v[1] == 2) { v[5]++; v[9]++; v[2] |= 2; }
                if (v[1] == 1) { v[6]++; v[10]++; v[2] |= 1; }
            }
            m_reading = m_values.Select(v => (int[])v.Clone()).ToArray();
        }

        #region serial bus protocol

        public byte[] SerialBus(byte command, byte[] payload, out byte response)
        {
            response = (byte)(command | 0x80);
            var answer = new List<byte>();
            if (command == DisablePin)
                return answer.ToArray();
            if (command == ModuleInfo)
            {
                foreach (string text in new[] { "SL8-StandIn", "A1.00", "A", "B1.00", m_randomCode })
                    PutString(answer, text);
                PutInts(answer, new int[14].Concat(new[] { Channels }).ToArray()); // counts: only light channels (LT)
                return answer.ToArray();
            }
            if (command == DataOn)
            {
                int pos = 0;
                if (GetString(payload, ref pos) != m_randomCode)
                    return Refuse(command, 4, out response);
                m_dataOn = true;
                return answer.ToArray();
            }
            if (!m_dataOn)
                return Refuse(command, 1, out response);

            switch (command)
            {
                case ReadConfig:
                    return ConfigFile();
                case WriteConfig:
                    return ApplyConfig(payload) ? answer.ToArray() : Refuse(command, 2, out response);
                case ReadUpdated:
                case ReadPrevious:
                    if (command == ReadUpdated)
                        TakeReading();
                    foreach (int[] v in m_reading)
                        PutBlock(answer, LightValue, v, null);
                    return answer.ToArray();
                case WriteValue:
                    return WriteValues(payload) ? answer.ToArray() : Refuse(command, 2, out response);
                default:
                    return Refuse(command, 3, out response);
            }
        }

        private static byte[] Refuse(byte command, byte reason, out byte response)
        {
            response = Nak;
            return new[] { command, reason };
        }

        /// <summary>The config blocks: also the content of the config file (Modbus file 1).</summary>
        private byte[] ConfigFile()
        {
            var data = new List<byte>();
            for (int ch = 0; ch < Channels; ch++)
                PutBlock(data, LightConfig, m_light[ch], m_tags[ch]);
            PutBlock(data, GeneralConfig, m_general, null);
            var body = new List<byte>();
            PutInts(body, m_comIndex);
            body.Add(1);
            PutInts(body, m_rsPort);
            body.Add(1);
            PutInts(body, m_rsGeneral);
            PutString(body, m_endChar);
            PutInts(body, m_minLength);
            body.Add(1);
            PutInts(body, m_rsRtu);
            data.Add(Rs485Config);
            data.Add((byte)(body.Count >> 8));
            data.Add((byte)body.Count);
            data.AddRange(body);
            return data.ToArray();
        }

        /// <summary>Applies config blocks; nothing changes unless every block is whole and known.</summary>
        private bool ApplyConfig(byte[] data)
        {
            var changes = new List<Action>();
            try
            {
                foreach (var (type, body) in Blocks(data))
                {
                    int pos = 0;
                    if (type == LightConfig)
                    {
                        int[] c = GetInts(body, ref pos, 12);
                        string tag = GetString(body, ref pos);
                        if (c[0] < 0 || c[0] >= Channels)
                            return false;
                        changes.Add(() => { m_light[c[0]] = c; m_tags[c[0]] = tag; });
                    }
                    else if (type == GeneralConfig)
                    {
                        int[] g = GetInts(body, ref pos, 10);
                        changes.Add(() => m_general = g);
                    }
                    else if (type == Rs485Config)
                    {
                        int com = GetInts(body, ref pos, 1)[0];
                        bool hasPort = body[pos++] != 0;
                        int[] port = GetInts(body, ref pos, 6);
                        bool hasGeneral = body[pos++] != 0;
                        int[] general = GetInts(body, ref pos, 5);
                        string endChar = GetString(body, ref pos);
                        int minLength = GetInts(body, ref pos, 1)[0];
                        bool hasRtu = body[pos++] != 0;
                        int[] rtu = GetInts(body, ref pos, 11);
                        if (hasPort && (port[5] < 1 || port[5] > 247))
                            return false;
                        changes.Add(() =>
                        {
                            m_comIndex = com;
                            if (hasPort) m_rsPort = port;
                            if (hasGeneral) { m_rsGeneral = general; m_endChar = endChar; m_minLength = minLength; }
                            if (hasRtu) m_rsRtu = rtu;
                        });
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException)
            {
                return false;
            }
            changes.ForEach(change => change());
            return true;
        }

        private bool WriteValues(byte[] data)
        {
            try
            {
                foreach (var (type, body) in Blocks(data))
                {
                    if (type == ValueReset)
                    {
                        int pos = 0;
                        int ch = GetInts(body, ref pos, 1)[0];
                        if (ch < 0 || ch >= Channels || pos >= body.Length)
                            return false;
                        int flags = body[pos];
                        int[] v = m_values[ch];
                        // ClrH, ClrL, ClrFB, ClrSB clear a counter and its latch bit; HisH, HisL, HisHF, HisLF a duration
                        int[] counter = { 5, 6, 8, 7 }, latch = { 2, 1, 8, 4 }, duration = { 9, 10, 12, 11 };
                        for (int i = 0; i < 4; i++)
                        {
                            if ((flags & 1 << i) != 0) { v[counter[i]] = 0; v[2] &= ~latch[i]; }
                            if ((flags & 1 << (i + 4)) != 0) v[duration[i]] = 0;
                        }
                    }
                    else if (type == ResetDefault)
                        Defaults();
                    else if (type == Restart)
                        Boot();
                    else
                        return false;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Modbus

        public byte[] Modbus(byte[] pdu)
        {
            byte function = pdu[0];
            switch (function)
            {
                case 3:
                case 4:
                {
                    int start = pdu[1] << 8 | pdu[2], count = pdu[3] << 8 | pdu[4];
                    if (count < 1 || count > 125)
                        return new byte[] { (byte)(function | 0x80), 3 };
                    var reply = new List<byte> { function, (byte)(count * 2) };
                    for (int i = 0; i < count; i++)
                    {
                        int value = Register(start + i);
                        reply.Add((byte)(value >> 8));
                        reply.Add((byte)value);
                    }
                    return reply.ToArray();
                }
                case 6:
                    SetRegister(pdu[1] << 8 | pdu[2], pdu[3] << 8 | pdu[4]);
                    return pdu;
                case 20:
                {
                    var reply = new List<byte> { function, 0 };
                    for (int pos = 2; pos + 7 <= pdu.Length; pos += 7)
                    {
                        int file = pdu[pos + 1] << 8 | pdu[pos + 2], record = pdu[pos + 3] << 8 | pdu[pos + 4], length = pdu[pos + 5] << 8 | pdu[pos + 6];
                        int[] words = FileWords(file);
                        if (pdu[pos] != 6 || words == null || record + length > words.Length)
                            return new byte[] { (byte)(function | 0x80), 2 };
                        reply.Add((byte)(1 + length * 2));
                        reply.Add(6);
                        for (int i = record; i < record + length; i++)
                        {
                            reply.Add((byte)(words[i] >> 8));
                            reply.Add((byte)words[i]);
                        }
                    }
                    reply[1] = (byte)(reply.Count - 2);
                    return reply.ToArray();
                }
                case 21:
                    for (int pos = 2; pos + 7 <= pdu.Length;)
                    {
                        int file = pdu[pos + 1] << 8 | pdu[pos + 2], record = pdu[pos + 3] << 8 | pdu[pos + 4], length = pdu[pos + 5] << 8 | pdu[pos + 6];
                        pos += 7;
                        if (pdu[pos - 7] != 6 || pos + length * 2 > pdu.Length)
                            return new byte[] { (byte)(function | 0x80), 3 };
                        byte[] data = pdu.Skip(pos).Take(length * 2).ToArray();
                        pos += length * 2;
                        byte error = WriteFile(file, record, data);
                        if (error != 0)
                            return new byte[] { (byte)(function | 0x80), error };
                    }
                    return pdu;
                default:
                    return new byte[] { (byte)(function | 0x80), 1 };
            }
        }

        private int Register(int address)
        {
            if (address >= 1 && address <= Channels * 2)
            {
                int illum = m_values[(address - 1) / 2][4];
                return (address - 1) % 2 == 0 ? illum & 0xFFFF : (illum >> 16) & 0xFFFF;
            }
            return m_registers.TryGetValue(address, out int value) ? value : 0;
        }

        private void SetRegister(int address, int value)
        {
            if (address >= 1 && address <= Channels * 2)
            {
                int[] v = m_values[(address - 1) / 2];
                v[4] = (address - 1) % 2 == 0 ? (int)(v[4] & 0xFFFF0000) | value : (v[4] & 0xFFFF) | value << 16;
            }
            else
                m_registers[address] = value;
        }

        /// <summary>File 1: the config file, two bytes per register; file 2: its length, low word first.</summary>
        private int[] FileWords(int file)
        {
            byte[] cfg = ConfigFile();
            if (file == 2)
                return new[] { cfg.Length & 0xFFFF, cfg.Length >> 16 };
            if (file == 1)
                return Enumerable.Range(0, (cfg.Length + 1) / 2)
                    .Select(i => cfg[2 * i] << 8 | (2 * i + 1 < cfg.Length ? cfg[2 * i + 1] : 0)).ToArray();
            return null;
        }

        /// <summary>0, or the Modbus exception code.</summary>
        private byte WriteFile(int file, int record, byte[] data)
        {
            if (file == 2)
            {
                if (record != 0 || data.Length != 4)
                    return 2;
                int length = data[0] << 8 | data[1] | (data[2] << 8 | data[3]) << 16;
                m_import = new byte[length];
                m_importEnd = 0;
                return 0;
            }
            if (file != 1)
                return 2;
            if (data.Length == 0)
                return 0;
            if (m_import == null || record * 2 >= m_import.Length)
                return 2;
            Array.Copy(data, 0, m_import, record * 2, Math.Min(data.Length, m_import.Length - record * 2));
            m_importEnd = Math.Max(m_importEnd, record * 2 + data.Length);
            if (m_importEnd < m_import.Length)
                return 0;
            byte[] cfg = m_import;
            m_import = null;
            return ApplyConfig(cfg) ? (byte)0 : (byte)4;
        }

        #endregion

        #region fields

        private static IEnumerable<(byte, byte[])> Blocks(byte[] data)
        {
            var blocks = new List<(byte, byte[])>();
            for (int pos = 0; pos < data.Length;)
            {
                if (pos + 3 > data.Length)
                    throw new ArgumentException("block cut off");
                int length = data[pos + 1] << 8 | data[pos + 2];
                if (pos + 3 + length > data.Length)
                    throw new ArgumentException("block cut off");
                blocks.Add((data[pos], data.Skip(pos + 3).Take(length).ToArray()));
                pos += 3 + length;
            }
            return blocks;
        }

        private static void PutBlock(List<byte> data, byte type, int[] values, string text)
        {
            var body = new List<byte>();
            PutInts(body, values);
            if (text != null)
                PutString(body, text);
            data.Add(type);
            data.Add((byte)(body.Count >> 8));
            data.Add((byte)body.Count);
            data.AddRange(body);
        }

        private static void PutInts(List<byte> data, params int[] values)
        {
            foreach (int value in values)
                data.AddRange(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        private static void PutString(List<byte> data, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            data.Add((byte)bytes.Length);
            data.AddRange(bytes);
        }

        private static int[] GetInts(byte[] data, ref int pos, int count)
        {
            if (pos + count * 4 > data.Length)
                throw new ArgumentException("field cut off");
            int[] values = new int[count];
            for (int i = 0; i < count; i++, pos += 4)
                values[i] = data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3];
            return values;
        }

        private static string GetString(byte[] data, ref int pos)
        {
            if (pos >= data.Length || pos + 1 + data[pos] > data.Length)
                throw new ArgumentException("field cut off");
            string text = Encoding.ASCII.GetString(data, pos + 1, data[pos]);
            pos += 1 + data[pos];
            return text;
        }

        #endregion
    }
}
