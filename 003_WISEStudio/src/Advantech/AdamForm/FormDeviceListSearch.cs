using System.Collections;
using Advantech.Adam;
using Advantech.Common;
using WebServer;

namespace Advantech.AdamForm
{
    /// <summary>
    /// Searches the RS-485 line on a serial port for modules that speak the serial bus protocol of
    /// the web utility: each address of the range is asked for its module info, and every module
    /// that answers goes into the caller's device list under its name. The dialog and its flow are
    /// FormCOMSearch's.
    /// </summary>
    public class FormDeviceListSearch : FormCOMSearch
    {
        /// <summary>The baud rate of the last search; FormComPort connects to a found module with
        /// it.</summary>
        public Baudrate m_baudrate = Baudrate.Baudrate_115200;

        private WISEWebServer m_server;

        public FormDeviceListSearch(int ComIdx, ref AdamCom comSetting, ref ArrayList deviceList)
            : base(ComIdx, ref comSetting, ref deviceList)
        {
        }

        protected override string SearchTitle
        {
            get { return "Search RS-485 devices"; }
        }

        /// <summary>Only the serial side of the web server is used: its port, not its HTTP
        /// server.</summary>
        protected override bool OpenLine(Baudrate baudrate)
        {
            Baudrate bd;
            Databits db;
            Parity py;
            Stopbits sb;
            m_adamCom.GetComPortState(out bd, out db, out py, out sb);
            ComSetting setting = new ComSetting();
            setting.Baudrate = baudrate;
            setting.Databits = db;
            setting.Parity = py;
            setting.Stopbits = sb;
            // A module info reply is about 100 bytes, close to a second at the slow rates.
            setting.Timeout = baudrate <= Baudrate.Baudrate_9600 ? 1500 : 300;
            m_server = new WISEWebServer(m_ComIdx, setting);
            if (!m_server.OpenPort())
                return false;
            m_baudrate = baudrate;
            return true;
        }

        protected override bool ProbeAddress(int address, out string moduleName)
        {
            byte[] packet = WiseSerialBusProtocol.GenerateModuleInfoCmdPacket();
            byte[] reply;
            moduleName = null;
            m_server.Address = address;
            if (!m_server.SerialBusTrans(false, packet.Length, packet, out reply))
                return false;
            SerialProtocolModuleInform info = WiseSerialBusProtocol.ParseModuleInfoCommandResponse(reply);
            if (info == null)
                return false;
            moduleName = info.Id;
            return true;
        }

        protected override void CloseLine()
        {
            m_server.ClosePort();
        }
    }
}
