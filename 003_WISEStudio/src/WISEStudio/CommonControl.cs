using System;

namespace WISEStudio
{
    /// <summary>
    /// What the main window and the monitor pages share: the adapter entries of
    /// MainForm.EthernetList, the module type of a wireless I/O module and the signal levels.
    /// </summary>
    public class CommonControl
    {
        /// <summary>
        /// One network adapter of this PC. MACAddress is written as BitConverter writes the bytes
        /// ("00-D0-C9-01-02-03"; empty for the loopback adapter), IPAddress as dotted IPv4.
        /// </summary>
        public class EthInfo
        {
            public string MACAddress;
            public string IPAddress;
        }

        /// <summary>
        /// DeviceID[0] * 256 + DeviceID[1]. The high byte is the series (0x6A the Ethernet
        /// modules, 0x6B and 0x6C the Wi-Fi ones), the low byte the model's last two digits read
        /// as hex, so WISE-4012 on Wi-Fi is 0x6B12 (FormMonitorViewMode builds DeviceID the same
        /// way back from Model and Name).
        /// </summary>
        public enum Wise4000Type
        {
            Lan = 0x6A00,
            Wlan = 0x6B00,
            Wlan2 = 0x6C00
        }

        /// <summary>
        /// Values are the positions in the monitor pages' signal image list; NoSignal marks a
        /// lost module.
        /// </summary>
        public enum SignalLevel
        {
            VeryPoor,
            Poor,
            Fair,
            Good,
            VeryGood,
            NoSignal
        }

        /// <summary>"WISE-40" and the model digits; Ethernet modules get "/LAN", which the monitor
        /// pages look for.</summary>
        public string GetWise4000ModuleString(Wise4000Type type)
        {
            int id = (int)type;
            string module = "WISE-40" + (id & 0xFF).ToString("X2");
            return (id >> 8) == 0x6A ? module + "/LAN" : module;
        }

        public string GetWise4000DescriptString(string module)
        {
            if (string.IsNullOrEmpty(module))
                return string.Empty;
            return module.IndexOf("LAN") > -1 ? "Ethernet I/O module" : "Wi-Fi I/O module";
        }
    }
}
