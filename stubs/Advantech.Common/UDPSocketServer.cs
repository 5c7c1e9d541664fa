// Stand-in for the UDP listening socket and its stream of the device library (namespace
// Advantech.Common), as the site survey uses them: the PC's own port (8000 by default) receiving
// the module's echo packets. Create throws when the port is taken.
using System.Net;
using System.Net.Sockets;

namespace Advantech.Common
{
    public class UDPSocketServer
    {
        private Socket m_socket;

        public void Create(int port)
        {
            Terminate();
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                socket.Bind(new IPEndPoint(IPAddress.Any, port));
            }
            catch (SocketException)
            {
                socket.Close();
                throw;
            }
            m_socket = socket;
        }

        public Socket ServerSocket()
        {
            return m_socket;
        }

        public void Terminate()
        {
            if (m_socket != null)
                m_socket.Close();
            m_socket = null;
        }
    }

    /// <summary>Datagram reads on a socket, with its send and receive timeouts in milliseconds.</summary>
    public class SocketStream
    {
        private readonly Socket m_socket;

        public SocketStream(ref Socket socket, int sendTimeout, int receiveTimeout)
        {
            m_socket = socket;
            m_socket.SendTimeout = sendTimeout;
            m_socket.ReceiveTimeout = receiveTimeout;
        }

        /// <summary>Whether a datagram is waiting, after up to timeout milliseconds.</summary>
        public bool DataArrive(int timeout)
        {
            return m_socket.Poll(timeout * 1000, SelectMode.SelectRead);
        }

        public bool RecvUDP(out EndPoint from, byte[] buffer, out int length)
        {
            from = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                length = m_socket.ReceiveFrom(buffer, ref from);
                return length > 0;
            }
            catch (SocketException)
            {
                length = 0;
                return false;
            }
        }
    }
}
