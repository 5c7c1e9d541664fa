using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebServer
{
    /// <summary>
    /// Serves the REST API of the module on a serial port to this machine only (an HTTP server on
    /// 127.0.0.1, on a free port): GET and PATCH requests go to WiseRestfulApi, which talks to the
    /// module through SerialBusTrans. Requests are handled one at a time, in arrival order.
    /// Port "COM" + com is opened with the ComSetting's baud rate, parity, data and stop bits; its
    /// Timeout (ms) bounds the wait for each reply.
    /// </summary>
    public class WISEWebServer
    {
        private readonly int m_com;
        private readonly ComSetting m_setting;
        private readonly object m_busLock = new object();
        private SerialPort m_port;
        private HttpListener m_listener;
        private Thread m_thread;

        public WISEWebServer(int com, ComSetting setting)
        {
            m_com = com;
            m_setting = setting;
        }

        /// <summary>Address of the module on the line, put into every packet; 0 is the module
        /// connected directly.</summary>
        public int Address { get; set; }

        /// <summary>Base address of the REST API ("http://127.0.0.1:port/") while started, else
        /// null.</summary>
        public string Url { get; private set; }

        /// <summary>Opens the serial port with the ComSetting; false when it cannot be opened.</summary>
        public bool OpenPort()
        {
            ClosePort();
            try
            {
                m_port = new SerialPort("COM" + m_com, BaudrateToInt(m_setting.Baudrate), ToPortParity(m_setting.Parity),
                    (int)m_setting.Databits, m_setting.Stopbits == Advantech.Common.Stopbits.Two ? StopBits.Two : StopBits.One);
                m_port.ReadTimeout = m_setting.Timeout;
                m_port.WriteTimeout = m_setting.Timeout;
                m_port.Open();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Open COM{0} failed: {1}", m_com, ex.Message);
                m_port = null;
                return false;
            }
        }

        public void ClosePort()
        {
            lock (m_busLock)
            {
                if (m_port != null)
                {
                    m_port.Close();
                    m_port = null;
                }
            }
        }

        /// <summary>
        /// Opens the serial port and starts serving. A new link starts with the firmware handshake
        /// again (WiseRestfulApi.ResetFirmwareToInitState).
        /// </summary>
        public bool Start()
        {
            Stop();
            if (!OpenPort())
            {
                return false;
            }
            WiseRestfulApi.ResetFirmwareToInitState();

            // The listener takes a fixed port, so a free one is found first.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string url = "http://127.0.0.1:" + httpPort + "/";
            m_listener = new HttpListener();
            m_listener.Prefixes.Add(url);
            try
            {
                m_listener.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("HTTP server failed: {0}", ex.Message);
                m_listener = null;
                ClosePort();
                return false;
            }
            Url = url;
            m_thread = new Thread(Serve);
            m_thread.IsBackground = true;
            m_thread.Start(m_listener);
            return true;
        }

        public void Stop()
        {
            if (m_listener != null)
            {
                m_listener.Close();
                m_listener = null;
            }
            if (m_thread != null)
            {
                m_thread.Join(2000);
                m_thread = null;
            }
            Url = null;
            ClosePort();
        }

        /// <summary>
        /// Sends the first len bytes of pkt to the module at Address and reads its reply frame.
        /// With bNoResponse only the send is done (reply null). False when the port is closed, the
        /// send fails, or no whole frame with a valid CRC arrives in time.
        /// </summary>
        public bool SerialBusTrans(bool bNoResponse, int len, byte[] pkt, out byte[] reply)
        {
            reply = null;
            lock (m_busLock)
            {
                if (m_port == null || !m_port.IsOpen)
                {
                    return false;
                }
                try
                {
                    byte[] frame = new byte[len];
                    Array.Copy(pkt, frame, len);
                    WiseSerialBusProtocol.SetAddress(frame, len, Address);
                    m_port.DiscardInBuffer();
                    m_port.Write(frame, 0, len);
                    if (bNoResponse)
                    {
                        return true;
                    }

                    DateTime deadline = DateTime.Now.AddMilliseconds(m_setting.Timeout);
                    byte[] header = new byte[WiseSerialBusProtocol.FRAME_HEADER_LENGTH];
                    // Bytes before the frame mark are line noise and are skipped.
                    do
                    {
                        ReadExactly(header, 0, 1, deadline);
                    } while (header[0] != WiseSerialBusProtocol.FRAME_MARK);
                    ReadExactly(header, 1, header.Length - 1, deadline);

                    byte[] answer = new byte[WiseSerialBusProtocol.GetFrameLength(header)];
                    Array.Copy(header, answer, header.Length);
                    ReadExactly(answer, header.Length, answer.Length - header.Length, deadline);
                    if (!WiseSerialBusProtocol.IsValidFrame(answer, answer.Length))
                    {
                        return false;
                    }
                    reply = answer;
                    return true;
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    return false;
                }
            }
        }

        private void ReadExactly(byte[] buffer, int offset, int count, DateTime deadline)
        {
            while (count > 0)
            {
                int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                {
                    throw new TimeoutException();
                }
                m_port.ReadTimeout = left;
                int read = m_port.Read(buffer, offset, count);
                offset += read;
                count -= read;
            }
        }

        private void Serve(object state)
        {
            HttpListener listener = (HttpListener)state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break; // Stop closes the listener
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("REST request failed: {0}", ex.Message);
                    try
                    {
                        context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string url = context.Request.Url.AbsolutePath;
            HttpStatusCode status;
            byte[] body = null;

            if (context.Request.HttpMethod == "GET")
            {
                status = WiseRestfulApi.ProcessGetRestfulRequest(this, url, out body);
            }
            else if (context.Request.HttpMethod == "PATCH")
            {
                string input;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    input = reader.ReadToEnd();
                }
                status = WiseRestfulApi.ProcessPatchRestfulRequest(this, url, input);
            }
            else
            {
                status = HttpStatusCode.MethodNotAllowed;
            }

            context.Response.StatusCode = (int)status;
            if (body != null)
            {
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }

        /// <summary>Both name sets of the enum end in the rate ("Baud_9600", "Baudrate_9600").</summary>
        private static int BaudrateToInt(Advantech.Common.Baudrate baudrate)
        {
            string name = baudrate.ToString();
            return int.Parse(name.Substring(name.IndexOf('_') + 1));
        }

        private static Parity ToPortParity(Advantech.Common.Parity parity)
        {
            switch (parity)
            {
                case Advantech.Common.Parity.Odd: return Parity.Odd;
                case Advantech.Common.Parity.Even: return Parity.Even;
                default: return Parity.None;
            }
        }
    }
}
