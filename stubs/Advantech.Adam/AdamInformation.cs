// Stand-in for the device library's module record (namespace Advantech.Adam): what a UDP search on
// port 5048 tells of one module, and what the setting forms send back to it. Each Set*(buf, offset)
// reads its field from a search reply at the offset its caller gives (FormSearch.GetAdamInformation
// names them); sizes and byte order are this stand-in's (AdamSocket.Udp.cs lists the layouts):
// numbers of two or four bytes high byte first, texts ASCII. The password field is 8 bytes, cut at
// its first NUL. Every array is allocated here with the size its readers index.
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace Advantech.Adam
{
    public class AdamInformation
    {
        public byte[] DeviceID = new byte[2];
        public byte[] Mac = new byte[6];
        public byte[] IP = new byte[4];
        public byte[] Subnet = new byte[4];
        public byte[] Gateway = new byte[4];
        /// <summary>The address the search reply came from.</summary>
        public byte[] ClientIP = new byte[4];
        /// <summary>A character, then major, minor and build: 'A', 1, 0x05, 0x10 is shown "A1.05 B10".</summary>
        public byte[] FwVer = new byte[4];
        /// <summary>[1]: bit 0 = init mode, 2 = security (download) mode.</summary>
        public byte[] ModuleStatus = new byte[2];
        /// <summary>[1] == 2: a Wi-Fi module.</summary>
        public byte[] HardwareType = new byte[2];
        public string DeviceName = string.Empty;
        public string Description = string.Empty;
        public string Password = string.Empty;
        /// <summary>0 static, 1 DHCP, 2 Auto IP.</summary>
        public byte EthernetMode;
        public int HostIdleTime;
        public bool SupportWebHttp;
        public bool SupportWebHttps;
        public byte NetConfigProtocol;
        public int PortNumber;
        public byte Databits;
        public byte Parity;
        public byte Stopbits;
        public byte FlowControl;
        public int Baudrate;
        /// <summary>0 infrastructure, 2 access point.</summary>
        public byte WirelessMode;
        public long WirelessRegion;
        public byte WirelessChannel;
        public WiseWirelessInformation WiseWirelessInformation = new WiseWirelessInformation();
        public int ModuleControlCmdLength;
        public byte[] ModuleControlCmdData = new byte[0];

        /// <summary>Copies every field into target, arrays and the wireless record as copies of their own.</summary>
        public void CopyTo(ref AdamInformation target)
        {
            foreach (FieldInfo field in typeof(AdamInformation).GetFields())
            {
                object value = field.GetValue(this);
                if (value is byte[] bytes)
                    value = bytes.Clone();
                else if (value is WiseWirelessInformation wireless)
                    value = wireless.Copy();
                field.SetValue(target, value);
            }
        }

        public void SetModuleControlCmd(byte[] data)
        {
            ModuleControlCmdData = (byte[])data.Clone();
            ModuleControlCmdLength = data.Length;
        }

        public void SetDeviceID(byte[] buf, int offset) { Array.Copy(buf, offset, DeviceID, 0, 2); }
        public void SetMac(byte[] buf, int offset) { Array.Copy(buf, offset, Mac, 0, 6); }
        public void SetIP(byte[] buf, int offset) { Array.Copy(buf, offset, IP, 0, 4); }
        public void SetSubnet(byte[] buf, int offset) { Array.Copy(buf, offset, Subnet, 0, 4); }
        public void SetGateway(byte[] buf, int offset) { Array.Copy(buf, offset, Gateway, 0, 4); }
        public void SetClientIP(byte[] buf, int offset) { Array.Copy(buf, offset, ClientIP, 0, 4); }
        public void SetFwVer(byte[] buf, int offset) { Array.Copy(buf, offset, FwVer, 0, 4); }
        public void SetModuleStatus(byte[] buf, int offset) { Array.Copy(buf, offset, ModuleStatus, 0, 2); }
        public void SetHardwareType(byte[] buf, int offset) { Array.Copy(buf, offset, HardwareType, 0, 2); }
        public void SetPassword(byte[] buf, int offset) { Password = Text(buf, offset, 8).Split('\0')[0]; }
        public void SetDeviceName(byte[] buf, int offset, int length) { DeviceName = Text(buf, offset, length); }
        public void SetDescription(byte[] buf, int offset, int length) { Description = Text(buf, offset, length); }
        public void SetEthernetMode(byte[] buf, int offset) { EthernetMode = buf[offset]; }
        /// <summary>FormSearch reads the idle time with both setters at one offset.</summary>
        public void SetHostIdle(byte[] buf, int offset) { SetHostIdleTime(buf, offset); }
        public void SetHostIdleTime(byte[] buf, int offset) { HostIdleTime = (int)Number(buf, offset, 2); }
        /// <summary>Bit 0: HTTP, bit 1: HTTPS.</summary>
        public void SetWebHttp(byte[] buf, int offset)
        {
            SupportWebHttp = (buf[offset] & 1) != 0;
            SupportWebHttps = (buf[offset] & 2) != 0;
        }
        public void SetNetConfigProtocol(byte[] buf, int offset) { NetConfigProtocol = buf[offset]; }
        public void SetPortNumber(byte[] buf, int offset) { PortNumber = (int)Number(buf, offset, 2); }
        public void SetDatabits(byte[] buf, int offset) { Databits = buf[offset]; }
        public void SetParity(byte[] buf, int offset) { Parity = buf[offset]; }
        public void SetStopbits(byte[] buf, int offset) { Stopbits = buf[offset]; }
        public void SetFlowControl(byte[] buf, int offset) { FlowControl = buf[offset]; }
        public void SetBaudrate(byte[] buf, int offset) { Baudrate = (int)Number(buf, offset, 4); }
        public void SetWirelessMode(byte[] buf, int offset) { WirelessMode = buf[offset]; }
        public void SetWirelessRegion(byte[] buf, int offset) { WirelessRegion = Number(buf, offset, 4); }
        public void SetWirelessChannel(byte[] buf, int offset) { WirelessChannel = (byte)Number(buf, offset, 4); }

        internal static string Text(byte[] buf, int offset, int length)
        {
            return Encoding.ASCII.GetString(buf, offset, length);
        }

        internal static long Number(byte[] buf, int offset, int length)
        {
            long value = 0;
            for (int i = 0; i < length; i++)
                value = value << 8 | buf[offset + i];
            return value;
        }
    }

    /// <summary>A Wi-Fi module's settings in its two modes: client of an access point (infrastructure)
    /// and access point itself. Security type 0 open, 2 WPA/WPA2, 5 WPA2 Enterprise.</summary>
    public class WiseWirelessInformation
    {
        public byte InfrastructureModeSSIDLength;
        public string InfrastructureModeSSID = string.Empty;
        public byte InfrastructureModeSecurityType;
        public byte InfrastructureModeSecurityKeyLength;
        public string InfrastructureModeSecurityKey = string.Empty;
        public byte[] InfrastructureModeIP = new byte[4];
        public byte[] InfrastructureModeSubnet = new byte[4];
        public byte[] InfrastructureModeGateway = new byte[4];
        public byte[] InfrastructureModeDNS = new byte[4];
        public byte ApModeSSIDHiddenFlag;
        public byte ApModeSSIDLength;
        public string ApModeSSID = string.Empty;
        public byte ApModeSecurityType;
        public byte ApModeSecurityKeyLength;
        public string ApModeSecurityKey = string.Empty;
        public byte[] ApModeIP = new byte[4];
        public byte[] ApModeSubnet = new byte[4];
        public byte[] ApModeGateway = new byte[4];

        internal WiseWirelessInformation Copy()
        {
            var copy = (WiseWirelessInformation)MemberwiseClone();
            foreach (FieldInfo field in typeof(WiseWirelessInformation).GetFields())
                if (field.GetValue(this) is byte[] bytes)
                    field.SetValue(copy, bytes.Clone());
            return copy;
        }

        public void SetInfrastructureModeSSIDLength(byte[] buf, int offset) { InfrastructureModeSSIDLength = buf[offset]; }
        public void SetInfrastructureModeSSID(byte[] buf, int offset, int length) { InfrastructureModeSSID = AdamInformation.Text(buf, offset, length); }
        public void SetInfrastructureModeSecurityType(byte[] buf, int offset) { InfrastructureModeSecurityType = buf[offset]; }
        public void SetInfrastructureModeSecurityKeyLength(byte[] buf, int offset) { InfrastructureModeSecurityKeyLength = buf[offset]; }
        public void SetInfrastructureModeSecurityKey(byte[] buf, int offset, int length) { InfrastructureModeSecurityKey = AdamInformation.Text(buf, offset, length); }
        public void SetInfrastructureModeIP(byte[] buf, int offset) { Array.Copy(buf, offset, InfrastructureModeIP, 0, 4); }
        public void SetInfrastructureModeSubnet(byte[] buf, int offset) { Array.Copy(buf, offset, InfrastructureModeSubnet, 0, 4); }
        public void SetInfrastructureModeGateway(byte[] buf, int offset) { Array.Copy(buf, offset, InfrastructureModeGateway, 0, 4); }
        public void SetInfrastructureModeDNS(byte[] buf, int offset) { Array.Copy(buf, offset, InfrastructureModeDNS, 0, 4); }
        public void SetApModeSSIDHiddenFlag(byte[] buf, int offset) { ApModeSSIDHiddenFlag = buf[offset]; }
        public void SetApModeSSIDLength(byte[] buf, int offset) { ApModeSSIDLength = buf[offset]; }
        public void SetApModeSSID(byte[] buf, int offset, int length) { ApModeSSID = AdamInformation.Text(buf, offset, length); }
        public void SetApModeSecurityType(byte[] buf, int offset) { ApModeSecurityType = buf[offset]; }
        public void SetApModeSecurityKeyLength(byte[] buf, int offset) { ApModeSecurityKeyLength = buf[offset]; }
        public void SetApModeSecurityKey(byte[] buf, int offset, int length) { ApModeSecurityKey = AdamInformation.Text(buf, offset, length); }
        public void SetApModeIP(byte[] buf, int offset) { Array.Copy(buf, offset, ApModeIP, 0, 4); }
        public void SetApModeSubnet(byte[] buf, int offset) { Array.Copy(buf, offset, ApModeSubnet, 0, 4); }
        public void SetApModeGateway(byte[] buf, int offset) { Array.Copy(buf, offset, ApModeGateway, 0, 4); }
    }

    /// <summary>Orders AdamInformation records by their MAC bytes, first byte first.</summary>
    public class AdamMacComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            byte[] a = ((AdamInformation)x).Mac, b = ((AdamInformation)y).Mac;
            for (int i = 0; i < 6; i++)
                if (a[i] != b[i])
                    return a[i].CompareTo(b[i]);
            return 0;
        }
    }
}
