// Stand-in for the serial-port link of the device library (namespace Advantech.Adam): a port named
// "COM" + number (as on Windows; Mono opens that name relative to the current directory), its line
// settings, and the Modbus client over it with Modbus/RTU framing (unit id, request unit, CRC-16
// low byte first). Settings are kept while the port is closed and applied when it opens.
// SetComPortTimeout takes, in milliseconds: the longest gap between two reply bytes, the wait for a
// whole reply plus a further wait per reply byte, and the wait for a whole send plus a further wait
// per sent byte (0 = no such part). Nothing in the tree fixes that order; the tree's calls read
// plainly this way, e.g. (150, 1000, 0, 1000, 0).
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Parity = Advantech.Common.Parity;
using Advantech.Common;

namespace Advantech.Adam
{
    public class AdamCom
    {
        private readonly int m_com;
        private readonly Dictionary<int, AdamModbus> m_modbus = new Dictionary<int, AdamModbus>();
        private SerialPort m_port;
        private Baudrate m_baudrate = Baudrate.Baud_9600;
        private Databits m_databits = Databits.Eight;
        private Parity m_parity = Parity.None;
        private Stopbits m_stopbits = Stopbits.One;
        private int m_readInterval, m_readTotal = 1000, m_readPerByte, m_writeTotal = 1000, m_writePerByte;

        public AdamCom(int com)
        {
            m_com = com;
        }

        public bool IsOpen
        {
            get { return m_port != null && m_port.IsOpen; }
        }

        public bool OpenComPort()
        {
            CloseComPort();
            try
            {
                m_port = new SerialPort("COM" + m_com);
                ApplySettings();
                m_port.Open();
                return true;
            }
            catch (Exception)
            {
                m_port = null;
                return false;
            }
        }

        public void CloseComPort()
        {
            if (m_port != null)
            {
                m_port.Close();
                m_port = null;
            }
        }

        public bool GetComPortState(out Baudrate baudrate, out Databits databits, out Parity parity, out Stopbits stopbits)
        {
            baudrate = m_baudrate;
            databits = m_databits;
            parity = m_parity;
            stopbits = m_stopbits;
            return true;
        }

        public bool SetComPortState(Baudrate baudrate, Databits databits, Parity parity, Stopbits stopbits)
        {
            m_baudrate = baudrate;
            m_databits = databits;
            m_parity = parity;
            m_stopbits = stopbits;
            return ApplySettings();
        }

        public bool SetComPortTimeout(int readInterval, int readTotal, int readPerByte, int writeTotal, int writePerByte)
        {
            m_readInterval = readInterval;
            m_readTotal = readTotal;
            m_readPerByte = readPerByte;
            m_writeTotal = writeTotal;
            m_writePerByte = writePerByte;
            return true;
        }

        /// <summary>The Modbus client for one unit id; the same one each time, so its LastError
        /// stays readable.</summary>
        public AdamModbus Modbus(int unit)
        {
            AdamModbus modbus;
            if (!m_modbus.TryGetValue(unit, out modbus))
            {
                modbus = new AdamModbus(pdu => Exchange(unit, pdu));
                m_modbus[unit] = modbus;
            }
            return modbus;
        }

        public Configuration Configuration(int unit)
        {
            return new Configuration(pdu => Exchange(unit, pdu));
        }

        private bool ApplySettings()
        {
            if (m_port == null)
            {
                return true;
            }
            try
            {
                string name = m_baudrate.ToString(); // both name sets end in the rate: Baud_9600, Baudrate_9600
                m_port.BaudRate = int.Parse(name.Substring(name.IndexOf('_') + 1));
                m_port.DataBits = (int)m_databits;
                m_port.Parity = m_parity == Parity.Odd ? System.IO.Ports.Parity.Odd : m_parity == Parity.Even ? System.IO.Ports.Parity.Even : System.IO.Ports.Parity.None;
                m_port.StopBits = m_stopbits == Stopbits.Two ? StopBits.Two : StopBits.One;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one request unit to the unit id and returns the reply unit; null when no whole
        /// reply with a valid CRC from that unit comes in time. Throws when the port is not open.
        /// </summary>
        private byte[] Exchange(int unit, byte[] pdu)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("COM" + m_com + " is not open");
            }
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = (byte)unit;
            Array.Copy(pdu, 0, frame, 1, pdu.Length);
            AppendCrc(frame);

            m_port.DiscardInBuffer();
            m_port.WriteTimeout = Math.Max(1, m_writeTotal + m_writePerByte * frame.Length);
            m_port.Write(frame, 0, frame.Length);

            try
            {
                // unit, function code and the byte that fixes the rest of the length
                DateTime deadline = DateTime.Now.AddMilliseconds(m_readTotal > 0 ? m_readTotal : 1000);
                byte[] head = new byte[3];
                ReadExactly(head, 0, 3, deadline, true);
                int length;
                if ((head[1] & 0x80) != 0)
                    length = 5; // exception reply
                else if (head[1] == 5 || head[1] == 6 || head[1] == 15 || head[1] == 16)
                    length = 8; // echo of address and value or quantity
                else
                    length = 5 + head[2]; // byte count
                byte[] reply = new byte[length];
                Array.Copy(head, reply, 3);
                deadline = deadline.AddMilliseconds(m_readPerByte * length);
                ReadExactly(reply, 3, length - 3, deadline, false);

                byte[] check = (byte[])reply.Clone();
                AppendCrc(check);
                if (reply[0] != unit || check[length - 2] != reply[length - 2] || check[length - 1] != reply[length - 1])
                {
                    return null;
                }
                byte[] replyPdu = new byte[length - 3];
                Array.Copy(reply, 1, replyPdu, 0, replyPdu.Length);
                return replyPdu;
            }
            catch (TimeoutException)
            {
                return null;
            }
        }

        /// <summary>Waits up to the deadline for the first byte, then at most the interval between
        /// bytes (when one is set).</summary>
        private void ReadExactly(byte[] buffer, int offset, int count, DateTime deadline, bool first)
        {
            while (count > 0)
            {
                int wait = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (!first && m_readInterval > 0)
                    wait = Math.Min(wait, m_readInterval);
                if (wait <= 0)
                    throw new TimeoutException();
                m_port.ReadTimeout = wait;
                int read = m_port.Read(buffer, offset, count);
                offset += read;
                count -= read;
                first = false;
            }
        }

        /// <summary>Writes the CRC-16 of all but the last two bytes into the last two, low byte
        /// first.</summary>
        private static void AppendCrc(byte[] frame)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < frame.Length - 2; i++)
            {
                crc ^= frame[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
        }
    }
}
