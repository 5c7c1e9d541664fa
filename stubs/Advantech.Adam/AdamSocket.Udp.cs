// Stand-in for the UDP side of the device library's network socket (namespace Advantech.Adam): the
// module search, setting and control packets on the modules' configuration port 5048, and a plain
// UDP link (Connect with ProtocolType.Udp, AdamTransaction, Send).
//
// Packets follow the layouts the tree builds and parses itself (the stand-in cannot call 003):
// - every packet starts with the 12 header bytes of FormSearch.GetAdamInformation (FormSearch.cs:395-408:
//   "MADA", 0, 0, 0, 0x83, 1, 0, 0x50, 0); byte 52 marks a request (0x00) or reply (0x80), byte 53
//   is the command. Search requests are 60 bytes with byte 53 = 0x10, 0x00 or 0x41, and replies are
//   read at FormSearch's offsets (FormSearch.cs:469-663): 0x10 device id 0x0A, MAC 0x0C, password
//   0x14, Ethernet mode 0x42, idle time 0x4A, web flags 0x4C, web port 0x4E, IP 0x50, subnet 0x54,
//   gateway 0x58; 0x00 firmware 0x38, hardware type 0x3C, status 0x46, name length 0x4B, description
//   length 0x53, name 0x58 and the description after it; 0x41 the wireless fields at 0x34 plus the
//   offsets FormSearch gives.
// - control commands as UtClass.UnicastSendModuleControlCmd builds them (UtClass.cs:485-540): 60-byte
//   header with sequence 1 in byte 7, '@' and 0xF2 in bytes 52-53, data length + 2 in 54-55, the
//   command type in 56-57, data from 58; success is a 60-byte reply whose bytes 12-19 repeat the
//   request's and whose bytes 56-59 are zero (UtClass.cs:566-580).
// Not in the tree, chosen here:
// - set-information packets: the search header with the target MAC at 0x0C, the module password at
//   0x14 (8 bytes), 0x01 in byte 52 and the AdamInfoType in byte 53. Network (0x10) carries the
//   0x10 reply's fields at its offsets (92 bytes) and, for Wi-Fi hardware (HardwareType[1] == 2), is
//   followed by a second packet with byte 53 = 0x41 carrying the 0x41 reply's fields (292 bytes);
//   WriteToFlash (0x01) and VerifyAccount (0x02) are 60 bytes. Texts longer than their field
//   (SSID 32, key 64 bytes) are cut to it. Each packet is answered like a control command.
// - control commands carry the target MAC in bytes 12-17; the numbers of ModuleControlCmdType.
// - the device list is the search (0x10, 0x00, then 0x41 when a Wi-Fi module answered).
// Addressing: search, set and control packets leave from the given local address to that adapter's
// directed broadcast (its address with the host bits set: 127.255.255.255 for 127.0.0.1/8), and the
// module whose MAC is in the packet answers; this reaches a module whatever IP it holds (init mode,
// just changed). The environment variable ADAM_BROADCAST, when set, names the broadcast address to
// use instead (127.255.255.255 keeps every packet on this machine). GetAdamDeviceList(ip, ...) asks
// the one module at ip by unicast. Replies come back to the sending socket.
// SetTimeout takes connect, send and receive timeouts in milliseconds (the tree passes 2000, 2000,
// 1000); the three-argument Connect uses port 502 for TCP and 5048 for UDP. Nothing in the tree
// fixes those.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace Advantech.Adam
{
    /// <summary>Both name sets the tree uses; the number is the set packet's byte 53.</summary>
    public enum AdamInfoType
    {
        Network = 0x10,
        WriteToFlash = 0x01,
        VerifyAccount = 0x02,
        NETWORK = Network,
        USERDEFINE = WriteToFlash
    }

    /// <summary>Plain numbers (bytes 56-57 of a control command); the two locate names are one command.</summary>
    public enum ModuleControlCmdType
    {
        LocateDevice = 1,
        ResetPassword = 2,
        RestoreFactDefault = 3,
        DownloadMode = 4,
        UDP_SITE_SURVEY_START = 5,
        SetLocateStatus = LocateDevice
    }

    public partial class AdamSocket
    {
        private const int ConfigPort = 5048;
        private const int BufferSize = 1200; // FormSearch's ADAMTCP_BUFSIZE
        private const int WifiHardware = 2;
        private Socket m_udp;
        private int m_udpSendTimeout = Timeout, m_udpReceiveTimeout = Timeout;

        public bool Connect(AdamType type, string ip, ProtocolType protocol)
        {
            AdamSeriesType = type;
            return Connect(ip, protocol, protocol == ProtocolType.Tcp ? 502 : ConfigPort);
        }

        public void SetTimeout(int connect, int send, int receive)
        {
            m_udpSendTimeout = send;
            m_udpReceiveTimeout = receive;
            if (m_udp != null)
                m_udp.SendTimeout = send;
        }

        /// <summary>Sends an ASCII command and waits for one reply; recv is the reply without its
        /// closing carriage return.</summary>
        public bool AdamTransaction(string send, out string recv)
        {
            recv = null;
            if (m_udp == null || !Send(Encoding.ASCII.GetBytes(send), send.Length))
                return false;
            try
            {
                if (!m_udp.Poll(m_udpReceiveTimeout * 1000, SelectMode.SelectRead))
                    return false;
                byte[] buffer = new byte[BufferSize];
                recv = Encoding.ASCII.GetString(buffer, 0, m_udp.Receive(buffer)).TrimEnd('\r');
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool Send(byte[] data, int length)
        {
            try
            {
                return m_udp != null && m_udp.Send(data, 0, length, SocketFlags.None) == length;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>The configuration reader over this socket's Modbus/TCP link, unit 1.</summary>
        public Configuration Configuration()
        {
            return new Configuration(pdu => Exchange(1, pdu));
        }

        private bool ConnectUdp(string ip, int port)
        {
            var udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { SendTimeout = m_udpSendTimeout };
            try
            {
                udp.Connect(IPAddress.Parse(ip), port);
                m_udp = udp;
                return true;
            }
            catch (Exception)
            {
                udp.Close();
                return false;
            }
        }

        private void CloseUdp()
        {
            if (m_udp != null)
                m_udp.Close();
            m_udp = null;
        }

        /// <summary>The IPv4 addresses of the adapters that are not down, loopback first.</summary>
        public static bool GetLocalNetwork(out string[] addresses)
        {
            addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus != OperationalStatus.Down)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .OrderBy(a => !IPAddress.IsLoopback(a.Address))
                .Select(a => a.Address.ToString()).ToArray();
            return addresses.Length > 0;
        }

        /// <summary>Asks the one module at ip.</summary>
        public static bool GetAdamDeviceList(string ip, int timeout, out ArrayList list)
        {
            list = new ArrayList();
            return IPAddress.TryParse(ip, out IPAddress address) && Search(null, new IPEndPoint(address, ConfigPort), timeout, true, list);
        }

        /// <summary>Asks every module on the adapter with the local address localIP.</summary>
        public static bool GetAdamDeviceList(int timeout, string localIP, out ArrayList list)
        {
            list = new ArrayList();
            IPEndPoint target = Broadcast(localIP);
            return target != null && Search(localIP, target, timeout, false, list);
        }

        public static bool SetAdamInformation(AdamInfoType type, int timeout, AdamInformation info, string localIP)
        {
            IPEndPoint target = Broadcast(localIP);
            if (target == null)
                return false;
            var packets = new List<byte[]>();
            if (type == AdamInfoType.Network)
            {
                byte[] network = SetPacket(info, 0x10, 92);
                network[0x42] = info.EthernetMode;
                PutNumber(network, 0x4A, 2, info.HostIdleTime);
                network[0x4C] = (byte)((info.SupportWebHttp ? 1 : 0) | (info.SupportWebHttps ? 2 : 0));
                PutNumber(network, 0x4E, 2, info.PortNumber);
                info.IP.CopyTo(network, 0x50);
                info.Subnet.CopyTo(network, 0x54);
                info.Gateway.CopyTo(network, 0x58);
                packets.Add(network);
                if (info.HardwareType[1] == WifiHardware)
                    packets.Add(WirelessPacket(info));
            }
            else
            {
                packets.Add(SetPacket(info, (byte)type, 60));
            }
            return packets.All(packet => Acknowledged(localIP, target, packet, timeout));
        }

        public static bool SendModuleControlCmd(ModuleControlCmdType type, int timeout, AdamInformation info, string localIP)
        {
            IPEndPoint target = Broadcast(localIP);
            if (target == null)
                return false;
            byte[] packet = Packet(58 + info.ModuleControlCmdLength, 1);
            Array.Copy(info.Mac, 0, packet, 0x0C, 6);
            packet[52] = (byte)'@';
            packet[53] = 0xF2;
            PutNumber(packet, 54, 2, info.ModuleControlCmdLength + 2);
            PutNumber(packet, 56, 2, (int)type);
            Array.Copy(info.ModuleControlCmdData, 0, packet, 58, info.ModuleControlCmdLength);
            return Acknowledged(localIP, target, packet, timeout);
        }

        private static byte[] Packet(int length, byte sequence)
        {
            byte[] packet = new byte[length];
            new byte[] { 0x4D, 0x41, 0x44, 0x41, 0, 0, 0, sequence, 1, 0, 0x50, 0 }.CopyTo(packet, 0);
            return packet;
        }

        private static byte[] SetPacket(AdamInformation info, byte command, int length)
        {
            byte[] packet = Packet(length, 0x83);
            Array.Copy(info.Mac, 0, packet, 0x0C, 6);
            PutText(packet, 0x14, 8, info.Password);
            packet[52] = 0x01;
            packet[53] = command;
            return packet;
        }

        private static byte[] WirelessPacket(AdamInformation info)
        {
            const int W = 0x34;
            WiseWirelessInformation wifi = info.WiseWirelessInformation;
            byte[] packet = SetPacket(info, 0x41, 0xF0 + W);
            packet[0x04 + W] = info.WirelessMode;
            packet[0x05 + W] = PutText(packet, 0x06 + W, 32, wifi.InfrastructureModeSSID.Substring(0, Math.Min(wifi.InfrastructureModeSSIDLength, wifi.InfrastructureModeSSID.Length)));
            packet[0x26 + W] = wifi.InfrastructureModeSecurityType;
            packet[0x27 + W] = PutText(packet, 0x28 + W, 64, wifi.InfrastructureModeSecurityKey.Substring(0, Math.Min(wifi.InfrastructureModeSecurityKeyLength, wifi.InfrastructureModeSecurityKey.Length)));
            wifi.InfrastructureModeIP.CopyTo(packet, 0x68 + W);
            wifi.InfrastructureModeSubnet.CopyTo(packet, 0x6C + W);
            wifi.InfrastructureModeGateway.CopyTo(packet, 0x70 + W);
            wifi.InfrastructureModeDNS.CopyTo(packet, 0x74 + W);
            packet[0x78 + W] = wifi.ApModeSSIDHiddenFlag;
            packet[0x79 + W] = PutText(packet, 0x7A + W, 32, wifi.ApModeSSID.Substring(0, Math.Min(wifi.ApModeSSIDLength, wifi.ApModeSSID.Length)));
            packet[0x9A + W] = wifi.ApModeSecurityType;
            packet[0x9B + W] = PutText(packet, 0x9C + W, 64, wifi.ApModeSecurityKey.Substring(0, Math.Min(wifi.ApModeSecurityKeyLength, wifi.ApModeSecurityKey.Length)));
            PutNumber(packet, 0xDC + W, 4, info.WirelessRegion);
            PutNumber(packet, 0xE0 + W, 4, info.WirelessChannel);
            wifi.ApModeIP.CopyTo(packet, 0xE4 + W);
            wifi.ApModeSubnet.CopyTo(packet, 0xE8 + W);
            wifi.ApModeGateway.CopyTo(packet, 0xEC + W);
            return packet;
        }

        /// <summary>Writes at most size bytes of text and returns how many it wrote.</summary>
        private static byte PutText(byte[] packet, int offset, int size, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            int length = Math.Min(bytes.Length, size);
            Array.Copy(bytes, 0, packet, offset, length);
            return (byte)length;
        }

        private static void PutNumber(byte[] packet, int offset, int size, long value)
        {
            for (int i = size - 1; i >= 0; i--, value >>= 8)
                packet[offset + i] = (byte)value;
        }

        /// <summary>The directed broadcast of the adapter that holds localIP on port 5048 (or the
        /// ADAM_BROADCAST address); null when no adapter holds it.</summary>
        private static IPEndPoint Broadcast(string localIP)
        {
            if (!IPAddress.TryParse(localIP, out IPAddress local))
                return null;
            string setting = Environment.GetEnvironmentVariable("ADAM_BROADCAST");
            if (!string.IsNullOrEmpty(setting))
                return new IPEndPoint(IPAddress.Parse(setting), ConfigPort);
            foreach (UnicastIPAddressInformation a in NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses))
            {
                if (a.Address.Equals(local) && a.IPv4Mask != null)
                {
                    byte[] address = local.GetAddressBytes(), mask = a.IPv4Mask.GetAddressBytes();
                    for (int i = 0; i < 4; i++)
                        address[i] |= (byte)~mask[i];
                    return new IPEndPoint(new IPAddress(address), ConfigPort);
                }
            }
            return null;
        }

        private static bool Acknowledged(string localIP, IPEndPoint target, byte[] packet, int timeout)
        {
            bool ok = false;
            Transact(localIP, target, packet, timeout, (reply, length, from) =>
            {
                if (length != 60)
                    return false;
                for (int i = 12; i < 20; i++)
                    if (reply[i] != packet[i])
                        return false;
                ok = reply[56] == 0 && reply[57] == 0 && reply[58] == 0 && reply[59] == 0;
                return true;
            }, true);
            return ok;
        }

        /// <summary>The search requests one after another; each later command fills in the modules that
        /// answered the first (found by MAC).</summary>
        private static bool Search(string localIP, IPEndPoint target, int timeout, bool single, ArrayList list)
        {
            foreach (byte command in new byte[] { 0x10, 0x00, 0x41 })
            {
                if (command != 0x10 && list.Count == 0)
                    break;
                if (command == 0x41 && !list.Cast<AdamInformation>().Any(i => i.HardwareType[1] == WifiHardware))
                    break;
                byte[] request = Packet(60, 0x83);
                request[53] = command;
                Transact(localIP, target, request, timeout, (reply, length, from) =>
                {
                    if (length < 60 || reply[52] != 0x80 || reply[53] != command)
                        return false;
                    var info = new AdamInformation();
                    info.SetMac(reply, 0x0C);
                    AdamInformation known = list.Cast<AdamInformation>().FirstOrDefault(i => i.Mac.SequenceEqual(info.Mac));
                    if (command == 0x10 && length >= 92 && known == null)
                    {
                        info.SetDeviceID(reply, 0x0A);
                        info.SetPassword(reply, 0x14);
                        info.SetEthernetMode(reply, 0x42);
                        info.SetHostIdleTime(reply, 0x4A);
                        info.SetWebHttp(reply, 0x4C);
                        info.SetPortNumber(reply, 0x4E);
                        info.SetIP(reply, 0x50);
                        info.SetSubnet(reply, 0x54);
                        info.SetGateway(reply, 0x58);
                        info.SetClientIP(from.Address.GetAddressBytes(), 0);
                        list.Add(info);
                    }
                    else if (command == 0x00 && length >= 88 && known != null && length >= 0x58 + reply[0x4B] + reply[0x53])
                    {
                        known.SetFwVer(reply, 0x38);
                        known.SetHardwareType(reply, 0x3C);
                        known.SetModuleStatus(reply, 0x46);
                        known.SetDeviceName(reply, 0x58, reply[0x4B]);
                        known.SetDescription(reply, 0x58 + reply[0x4B], reply[0x53]);
                    }
                    else if (command == 0x41 && length >= 0xF0 + 0x34 && known != null)
                    {
                        ReadWireless(known, reply);
                    }
                    else
                    {
                        return false;
                    }
                    return true;
                }, single);
            }
            return list.Count > 0;
        }

        private static void ReadWireless(AdamInformation info, byte[] reply)
        {
            const int W = 0x34;
            WiseWirelessInformation wifi = info.WiseWirelessInformation;
            info.SetWirelessMode(reply, 0x04 + W);
            wifi.SetInfrastructureModeSSIDLength(reply, 0x05 + W);
            wifi.SetInfrastructureModeSSID(reply, 0x06 + W, Math.Min((int)reply[0x05 + W], 32));
            wifi.SetInfrastructureModeSecurityType(reply, 0x26 + W);
            wifi.SetInfrastructureModeSecurityKeyLength(reply, 0x27 + W);
            wifi.SetInfrastructureModeSecurityKey(reply, 0x28 + W, Math.Min((int)reply[0x27 + W], 64));
            wifi.SetInfrastructureModeIP(reply, 0x68 + W);
            wifi.SetInfrastructureModeSubnet(reply, 0x6C + W);
            wifi.SetInfrastructureModeGateway(reply, 0x70 + W);
            wifi.SetInfrastructureModeDNS(reply, 0x74 + W);
            wifi.SetApModeSSIDHiddenFlag(reply, 0x78 + W);
            wifi.SetApModeSSIDLength(reply, 0x79 + W);
            wifi.SetApModeSSID(reply, 0x7A + W, Math.Min((int)reply[0x79 + W], 32));
            wifi.SetApModeSecurityType(reply, 0x9A + W);
            wifi.SetApModeSecurityKeyLength(reply, 0x9B + W);
            wifi.SetApModeSecurityKey(reply, 0x9C + W, Math.Min((int)reply[0x9B + W], 64));
            info.SetWirelessRegion(reply, 0xDC + W);
            info.SetWirelessChannel(reply, 0xE0 + W);
            wifi.SetApModeIP(reply, 0xE4 + W);
            wifi.SetApModeSubnet(reply, 0xE8 + W);
            wifi.SetApModeGateway(reply, 0xEC + W);
        }

        /// <summary>Sends one packet from localIP (any address when null) and hands each reply to take
        /// until the timeout ends, or, when single, until take accepts one. False when nothing could be
        /// sent.</summary>
        private static bool Transact(string localIP, IPEndPoint target, byte[] packet, int timeout, Func<byte[], int, IPEndPoint, bool> take, bool single)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                try
                {
                    socket.EnableBroadcast = true;
                    socket.Bind(new IPEndPoint(localIP == null ? IPAddress.Any : IPAddress.Parse(localIP), 0));
                    socket.SendTo(packet, target);
                }
                catch (Exception ex) when (ex is SocketException || ex is FormatException)
                {
                    return false;
                }
                byte[] buffer = new byte[BufferSize];
                DateTime deadline = DateTime.Now.AddMilliseconds(timeout);
                for (int wait; (wait = (int)(deadline - DateTime.Now).TotalMilliseconds) > 0;)
                {
                    try
                    {
                        if (!socket.Poll(wait * 1000, SelectMode.SelectRead))
                            break;
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int length = socket.ReceiveFrom(buffer, ref from);
                        if (take(buffer, length, (IPEndPoint)from) && single)
                            break;
                    }
                    catch (SocketException)
                    {
                        // An oversized datagram or an unreachable port: the next reply may still come.
                    }
                }
                return true;
            }
        }
    }
}
