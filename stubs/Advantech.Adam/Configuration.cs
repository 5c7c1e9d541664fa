// Stand-in for the configuration reader of the device library (namespace Advantech.Adam), handed out
// by a link (AdamCom.Configuration(unit)) over that link's request exchange. Only the firmware
// version is asked for in the tree. Nothing in the tree says where a module keeps it; this asks with
// the standard Modbus function 17 (Report Server ID) and takes the ASCII text of the reply's data.
using System;
using System.Text;

namespace Advantech.Adam
{
    public class Configuration
    {
        private readonly Func<byte[], byte[]> m_exchange;

        /// <summary>exchange sends one Modbus request unit and returns the reply unit, or null.</summary>
        internal Configuration(Func<byte[], byte[]> exchange)
        {
            m_exchange = exchange;
        }

        public bool GetFirmwareVer(out string version)
        {
            version = null;
            byte[] reply;
            try
            {
                reply = m_exchange(new byte[] { 0x11 });
            }
            catch (Exception)
            {
                return false;
            }
            if (reply == null || reply.Length < 2 || reply[0] != 0x11 || reply.Length < 2 + reply[1])
            {
                return false;
            }
            version = Encoding.ASCII.GetString(reply, 2, reply[1]);
            return true;
        }
    }
}
