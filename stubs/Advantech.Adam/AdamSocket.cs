// Stand-in for the device library's network socket (namespace Advantech.Adam): a TCP connection to
// a module that carries Modbus/TCP (MBAP header: transaction id, protocol 0, length, unit id).
// The UDP side is in AdamSocket.Udp.cs.
using System;
using System.IO;
using System.Net.Sockets;

namespace Advantech.Adam
{
    public partial class AdamSocket
    {
        private const int Timeout = 3000;
        private TcpClient m_tcp;
        private ushort m_transaction;

        public AdamSocket() : this(default(AdamType))
        {
        }

        public AdamSocket(AdamType type)
        {
            AdamSeriesType = type;
        }

        public AdamType AdamSeriesType { get; private set; }

        public bool Connected { get { return m_tcp != null && m_tcp.Connected || m_udp != null; } }

        public bool Connect(string ip, ProtocolType protocol, int port)
        {
            Disconnect();
            if (protocol == ProtocolType.Udp)
                return ConnectUdp(ip, port);
            if (protocol != ProtocolType.Tcp)
                return false;
            var tcp = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
            try
            {
                if (tcp.ConnectAsync(ip, port).Wait(Timeout))
                {
                    m_tcp = tcp;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            tcp.Close();
            return false;
        }

        public void Disconnect()
        {
            if (m_tcp != null)
                m_tcp.Close();
            m_tcp = null;
            CloseUdp();
        }

        public AdamModbus Modbus(int unitId)
        {
            return new AdamModbus(pdu => Exchange((byte)unitId, pdu));
        }

        /// <summary>Sends one unit in an MBAP frame and returns the reply's unit, or null when the link closed.</summary>
        private byte[] Exchange(byte unitId, byte[] pdu)
        {
            NetworkStream stream = m_tcp.GetStream();
            ushort id = ++m_transaction;
            int length = pdu.Length + 1;
            byte[] frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(id >> 8); frame[1] = (byte)id;
            frame[4] = (byte)(length >> 8); frame[5] = (byte)length;
            frame[6] = unitId;
            pdu.CopyTo(frame, 7);
            try
            {
                stream.Write(frame, 0, frame.Length);
                while (true)
                {
                    byte[] header = ReadExactly(stream, 7);
                    byte[] body = header == null ? null : ReadExactly(stream, (header[4] << 8 | header[5]) - 1);
                    // A reply to an earlier request that timed out is passed over.
                    if (body == null || (header[0] << 8 | header[1]) == id)
                        return body;
                }
            }
            catch (IOException ex) when (ex.InnerException is SocketException se && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock))
            {
                throw new TimeoutException(ex.Message, ex);
            }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[Math.Max(count, 0)];
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return null;
            return buffer;
        }
    }
}
