// Stand-in for the devices' UDP configuration port 5048: the search of FormSearch.GetAdamInformation
// (commands 0x10, 0x00, 0x20 and, from Wi-Fi devices, 0x41; each reply carries the fields at the
// offsets FormSearch reads), the set-information packets of the device library stand-in
// (stubs/Advantech.Adam/AdamSocket.Udp.cs: byte 52 = 0x01, byte 53 = 0x10 network, 0x41 Wi-Fi,
// 0x01 write to flash, 0x02 verify account; the password at 0x14 must be the device's), and control
// commands ('@' 0xF2, as UtClass.UnicastSendModuleControlCmd builds them; types 1 locate, 2 reset
// password, 3 restore defaults, 4 download mode {90,90} on / {165,165} off, 5 site-survey start).
// Set and control packets are for the device whose MAC is in bytes 12-17, or, sent to its own
// address, carry zeros there. They are answered with 60 bytes: the request's bytes 0-19, byte 52
// with 0x80 added, byte 53, and in 56-59 a status: 0 done, 1 unknown, 2 wrong password, 3 bad data.
// In DHCP mode (Ethernet mode 1) a set leaves the module with its own address, mask 255.0.0.0 and
// no gateway, as leased. A site survey start that is done starts the echo packets (SiteSurvey.cs).
// Every reply leaves from the device's own address. Each device has a socket on ADDRESS:5048 for
// its unicasts; one socket on 0.0.0.0:5048 takes the broadcasts (to 127.255.255.255 or
// 255.255.255.255), which every device answers. Sockets share the port (SO_REUSEADDR), so several
// stand-ins can run side by side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace DeviceStandIn
{
    static class UdpConfig
    {
        public const int Port = 5048;
        private const int Done = 0, Unknown = 1, WrongPassword = 2, BadData = 3;
        private const int WifiHardware = 2, WifiStart = 0x38, WifiEnd = 0xF0 + 0x34;
        private static readonly IPAddress LoopbackBroadcast = new IPAddress(new byte[] { 127, 255, 255, 255 });

        public static void Start(IEnumerable<Device> devices)
        {
            var own = devices.ToDictionary(d => d, d => Bind(d.Address));
            foreach (var pair in own)
                Listen(pair.Value, (packet, from, to) => Handle(pair.Key, pair.Value, packet, from, true));
            Listen(Bind(IPAddress.Any), (packet, from, to) =>
            {
                if (to.Equals(IPAddress.Broadcast) || to.Equals(LoopbackBroadcast))
                    foreach (var pair in own)
                        Handle(pair.Key, pair.Value, packet, from, false);
            });
        }

        private static Socket Bind(IPAddress address)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true);
            socket.Bind(new IPEndPoint(address, Port));
            return socket;
        }

        private static void Listen(Socket socket, Action<byte[], EndPoint, IPAddress> handle)
        {
            _ = Task.Run(async () =>
            {
                byte[] buffer = new byte[1500];
                while (true)
                {
                    try
                    {
                        SocketReceiveMessageFromResult r = await socket.ReceiveMessageFromAsync(buffer, SocketFlags.None, new IPEndPoint(IPAddress.Any, 0));
                        handle(buffer.AsSpan(0, r.ReceivedBytes).ToArray(), r.RemoteEndPoint, r.PacketInformation.Address);
                    }
                    catch (SocketException)
                    {
                        // a sender that went away: the next packet is another's
                    }
                }
            });
        }

        private static void Handle(Device device, Socket socket, byte[] packet, EndPoint from, bool unicast)
        {
            if (packet.Length < 60 || Encoding.ASCII.GetString(packet, 0, 4) != "MADA")
                return;
            byte[] reply;
            string note;
            lock (device.Lock)
                reply = Answer(device, packet, unicast, out note);
            if (reply == null)
                return;
            Console.WriteLine($"{device.Address}:{Port} {note}");
            socket.SendTo(reply, from);
            if (packet[52] == '@' && packet[56] == 0 && packet[57] == 5 && reply[59] == Done)
                SiteSurvey.Start(device, ((IPEndPoint)from).Address);
        }

        private static byte[] Answer(Device device, byte[] p, bool unicast, out string note)
        {
            note = null;
            if (p[52] == 0x00)
                return Search(device, p[53], p, out note);
            byte[] target = p[12..18];
            if (!target.SequenceEqual(device.Mac) && !(unicast && target.All(b => b == 0)))
                return null;
            int status;
            if (p[52] == 0x01)
                status = Set(device, p, out note);
            else if (p[52] == '@' && p[53] == 0xF2)
                status = Control(device, p, out note);
            else
                return null;
            byte[] ack = new byte[60];
            Array.Copy(p, ack, 20);
            ack[52] = (byte)(p[52] | 0x80);
            ack[53] = p[53];
            Put(ack, 56, 4, status);
            note += " -> " + status;
            return ack;
        }

        private static byte[] Search(Device d, byte command, byte[] request, out string note)
        {
            byte[] name = Encoding.ASCII.GetBytes(d.Model);
            int length = command switch { 0x10 => 92, 0x00 => 0x58 + name.Length, 0x20 => 104, 0x41 => WifiEnd, _ => 0 };
            note = $"search 0x{command:X2}";
            if (length == 0 || (command == 0x41 && d.Hardware != WifiHardware))
                return null;
            byte[] r = new byte[Math.Max(length, 88)];
            Array.Copy(request, r, 12);
            d.DeviceId.CopyTo(r, 0x0A);
            d.Mac.CopyTo(r, 0x0C);
            r[52] = 0x80;
            r[53] = command;
            switch (command)
            {
                case 0x10:
                    Encoding.ASCII.GetBytes(d.Password, 0, Math.Min(8, d.Password.Length), r, 0x14);
                    r[0x42] = d.EthernetMode;
                    Put(r, 0x4A, 2, d.HostIdle);
                    r[0x4C] = d.Web;
                    Put(r, 0x4E, 2, d.WebPort);
                    d.Ip.CopyTo(r, 0x50);
                    d.Mask.CopyTo(r, 0x54);
                    d.Gateway.CopyTo(r, 0x58);
                    break;
                case 0x00:
                    d.FwBytes().CopyTo(r, 0x38);
                    r[0x3D] = d.Hardware;
                    r[0x47] = d.DownloadMode ? (byte)2 : d.Status;
                    r[0x4B] = (byte)name.Length;
                    name.CopyTo(r, 0x58);
                    break;
                case 0x20:
                    r[0x48] = d.Databits;
                    r[0x4A] = d.Parity;
                    r[0x4C] = d.Stopbits;
                    Put(r, 0x5C, 4, d.Baudrate);
                    break;
                case 0x41:
                    d.Wifi.CopyTo(r, WifiStart);
                    break;
            }
            return r;
        }

        private static int Set(Device d, byte[] p, out string note)
        {
            note = $"set 0x{p[53]:X2}";
            string password = Encoding.ASCII.GetString(p, 0x14, 8).Split('\0')[0];
            if (password != d.Password.Substring(0, Math.Min(8, d.Password.Length)))
                return WrongPassword;
            switch (p[53])
            {
                case 0x10 when p.Length >= 92:
                    d.EthernetMode = p[0x42];
                    d.HostIdle = U16(p, 0x4A);
                    d.WebPort = U16(p, 0x4E);
                    d.Ip = p[0x50..0x54];
                    d.Mask = p[0x54..0x58];
                    d.Gateway = p[0x58..0x5C];
                    if (d.EthernetMode == 1)
                        Lease(d);
                    note = $"set network mode={d.EthernetMode} ip={new IPAddress(d.Ip)} mask={new IPAddress(d.Mask)} gateway={new IPAddress(d.Gateway)} port={d.WebPort}";
                    return Done;
                case 0x41 when p.Length >= WifiEnd && d.Hardware == WifiHardware:
                    Array.Copy(p, WifiStart, d.Wifi, 0, d.Wifi.Length);
                    if (d.EthernetMode == 1)
                        Lease(d);
                    note = $"set wireless mode={p[0x38]} ssid={Encoding.ASCII.GetString(p, 0x3A, Math.Min((int)p[0x39], 32))}";
                    return Done;
                case 0x01:
                    note = $"write to flash ({++d.FlashWrites})";
                    return Done;
                case 0x02:
                    note = $"verify account ({++d.AccountChecks})";
                    return Done;
                default:
                    return Unknown;
            }
        }

        /// <summary>In DHCP mode the module holds the address the network leases it: its own.</summary>
        private static void Lease(Device d)
        {
            d.Ip = d.Address.GetAddressBytes();
            d.Mask = new byte[] { 255, 0, 0, 0 };
            d.Gateway = new byte[4];
            d.PutWifi(0x68, d.Ip);
            d.PutWifi(0x6C, d.Mask);
            d.PutWifi(0x70, d.Gateway);
        }

        private static int Control(Device d, byte[] p, out string note)
        {
            int type = U16(p, 56), length = U16(p, 54) - 2;
            note = $"control {type}";
            if (length < 0 || 58 + length > p.Length)
                return BadData;
            byte[] data = p[58..(58 + length)];
            switch (type)
            {
                case 1 when length >= 2:
                    d.Locate = data[1] != 0;
                    note = "locate " + (d.Locate ? "on" : "off");
                    return Done;
                case 2:
                    d.Password = Device.DefaultPassword;
                    note = "reset password";
                    return Done;
                case 3:
                    d.RestoreDefaults();
                    note = "restore defaults";
                    return Done;
                case 4 when length >= 2 && (data[0] == 90 || data[0] == 165) && data[1] == data[0]:
                    d.DownloadMode = data[0] == 90;
                    note = "download mode " + (d.DownloadMode ? "on" : "off");
                    return Done;
                case 5 when length >= 10:
                    d.SurveyPort = U16(data, 2);
                    d.SurveyLength = U16(data, 8);
                    note = $"site survey start port={d.SurveyPort} length={d.SurveyLength}";
                    return Done;
                default:
                    return type >= 1 && type <= 5 ? BadData : Unknown;
            }
        }

        private static int U16(byte[] data, int at)
        {
            return data[at] << 8 | data[at + 1];
        }

        private static void Put(byte[] to, int at, int size, long value)
        {
            for (int i = size - 1; i >= 0; i--, value >>= 8)
                to[at + i] = (byte)value;
        }
    }
}
