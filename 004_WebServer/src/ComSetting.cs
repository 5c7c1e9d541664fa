/*
 * Holds serial-port settings as plain get/set properties, with defaults set in the constructor:
 * 57600 baud, no parity, eight data bits, one stop bit, and 1000 for both timeout and scan
 * interval. No property checks its value or ties it to another, so a caller can set any
 * combination and it is kept exactly as given.
 */
using Advantech.Common;

namespace WebServer
{
    public class ComSetting
    {
        private Baudrate m_Baud;
        private int m_Timeout;
        /// <summary>
        /// Stored as given: nothing here rejects a zero or negative interval.
        /// </summary>
        private int m_Scan;
        private Parity m_Parity;
        private Databits m_Databits;
        private Stopbits m_Stopbits;


        /// <summary>
        /// Every new instance starts from these defaults until a caller overwrites individual
        /// properties.
        /// </summary>
        public ComSetting()
        {
            m_Baud = Advantech.Common.Baudrate.Baud_57600;
            m_Timeout = 1000;
            m_Scan = 1000; //ms
            m_Parity = Advantech.Common.Parity.None;
            m_Databits = Advantech.Common.Databits.Eight;
            m_Stopbits = Advantech.Common.Stopbits.One;
        }

        public Baudrate Baudrate
        {
            get { return m_Baud; }
            set { m_Baud = value; }
        }
        
        public int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        public int ScanInterval
        {
            get { return m_Scan; }
            set { m_Scan = value; }
        }

        public Parity Parity
        {
            get { return m_Parity; }
            set { m_Parity = value; }
        }

        public Databits Databits
        {
            get { return m_Databits; }
            set { m_Databits = value; }
        }

        public Stopbits Stopbits
        {
            get { return m_Stopbits; }
            set { m_Stopbits = value; }
        }
    }
}
