// Stand-in for one field device: what it is (model, firmware, sensor) and what it keeps of what it
// was sent (uploaded file, restarts, serial settings, Modbus coils, registers and file records; on
// the UDP configuration port its network and Wi-Fi settings, locate, download mode and site survey).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DeviceStandIn
{
    class Device
    {
        public IPAddress Address;
        public string Model = "WISE-4012";
        public string FwVer = "A1.00";
        /// <summary>dev: GET /profile gives {"Dev":[{...}]}; flat: {"Id",...}; slot: /profile is 404, /profile/slot_0 gives the flat shape.</summary>
        public string Profile = "dev";
        public string Account = "root";
        public string Password = "00000000";

        public readonly object Lock = new object();
        public int UploadType = -1;
        public string UploadName;
        public byte[] Upload;
        public int Restarts;
        public readonly Dictionary<string, int> SerialBaudrate = new Dictionary<string, int> { ["com_1"] = 7 };
        public readonly Dictionary<int, bool> Coils = new Dictionary<int, bool>();
        public readonly Dictionary<int, ushort> HoldingRegs = new Dictionary<int, ushort>();
        public readonly Dictionary<int, ushort> InputRegs = new Dictionary<int, ushort>();
        /// <summary>File number → its registers, record number as index.</summary>
        public readonly Dictionary<int, List<ushort>> Files = new Dictionary<int, List<ushort>>();

        public const int SensorTypeRegister = 0xFFE1;

        // UDP configuration (UdpConfig.cs): identity, network settings, Wi-Fi settings as the bytes of
        // the 0x41 search reply from offset 0x38 (Wifi[i] is field offset 4 + i), and what it was told.
        public byte[] Mac;
        public byte[] DeviceId = { 0x6A, 0x12 };
        /// <summary>ModuleStatus[1]: bit 0 init mode, 2 security; download mode shows as 2.</summary>
        public byte Status;
        /// <summary>HardwareType[1]: 2 = Wi-Fi.</summary>
        public byte Hardware;
        /// <summary>Bit 0 HTTP, bit 1 HTTPS.</summary>
        public byte Web = 1;
        public byte EthernetMode;
        public int HostIdle, WebPort;
        public byte[] Ip, Mask, Gateway;
        public byte Databits = 8, Parity, Stopbits = 1;
        public int Baudrate = 9600;
        public readonly byte[] Wifi = new byte[0xEC];
        public bool Locate, DownloadMode;
        /// <summary>The Wi-Fi signal level GET /wlan_value reports, 0 (very poor) to 4 (very good).</summary>
        public int Rssi = 4;
        public int FlashWrites, AccountChecks, SurveyPort, SurveyLength;

        public const string DefaultPassword = "00000000";

        /// <summary>ADDRESS[,key=value...] with keys model, fw, profile, sensor, account, password, id,
        /// status, hw, web, ssid, rssi, port.</summary>
        public static Device Parse(string arg)
        {
            string[] parts = arg.Split(',');
            var device = new Device { Address = IPAddress.Parse(parts[0]) };
            if (!IPAddress.IsLoopback(device.Address))
                throw new ArgumentException(parts[0] + " is not a loopback address");
            byte[] address = device.Address.GetAddressBytes();
            device.Mac = new byte[] { 0x02, 0x00, address[0], address[1], address[2], address[3] }; // locally administered
            device.RestoreDefaults();
            device.PutWifi(0x68, address);
            device.PutWifi(0x6C, device.Mask);
            device.PutWifi(0xE0, new byte[] { 0, 0, 0, 1 }); // channel 1
            device.PutWifi(0xE4, address);
            device.PutWifi(0xE8, device.Mask);
            for (int i = 1; i < parts.Length; i++)
            {
                string[] kv = parts[i].Split('=', 2);
                string value = kv.Length == 2 ? kv[1] : throw new ArgumentException("expected key=value: " + parts[i]);
                switch (kv[0])
                {
                    case "model": device.Model = value; break;
                    case "fw": device.FwVer = value; break;
                    case "profile": device.Profile = value == "dev" || value == "flat" || value == "slot" ? value : throw new ArgumentException("profile is dev, flat or slot"); break;
                    case "sensor": device.InputRegs[SensorTypeRegister] = ushort.Parse(value); break;
                    case "account": device.Account = value; break;
                    case "password": device.Password = value; break;
                    case "id": ushort id = ushort.Parse(value, NumberStyles.HexNumber); device.DeviceId = new[] { (byte)(id >> 8), (byte)id }; break;
                    case "status": device.Status = byte.Parse(value); break;
                    case "hw": device.Hardware = byte.Parse(value); break;
                    case "web": device.Web = (byte)Array.IndexOf(new[] { "none", "http", "https", "both" }, value); break;
                    case "rssi": device.Rssi = int.Parse(value); break;
                    case "port": device.WebPort = ushort.Parse(value); break;
                    case "ssid": device.Wifi[0x05 - 4] = (byte)Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, 32), device.Wifi, 0x06 - 4); break;
                    default: throw new ArgumentException("unknown key " + kv[0]);
                }
            }
            if (device.Web > 3)
                throw new ArgumentException("web is none, http, https or both");
            return device;
        }

        /// <summary>What a factory reset restores: the password and the network settings.</summary>
        public void RestoreDefaults()
        {
            Password = DefaultPassword;
            EthernetMode = 0;
            HostIdle = 0;
            WebPort = 80;
            Ip = Address.GetAddressBytes();
            Mask = new byte[] { 255, 0, 0, 0 };
            Gateway = new byte[4];
        }

        /// <summary>Writes into the Wi-Fi settings at a field offset of the 0x41 reply.</summary>
        public void PutWifi(int field, byte[] value)
        {
            value.CopyTo(Wifi, field - 4);
        }

        /// <summary>"A1.05 B10" as 'A', 1, 0x05, 0x10, the way the search shows it; zeros when it is not in that form.</summary>
        public byte[] FwBytes()
        {
            Match m = Regex.Match(FwVer, @"^(.)([0-9A-Fa-f]+)\.([0-9A-Fa-f]{1,2})(?:\s*B([0-9A-Fa-f]{1,2}))?");
            if (!m.Success)
                return new byte[4];
            return new[] { (byte)FwVer[0], Hex(m.Groups[2].Value), Hex(m.Groups[3].Value), m.Groups[4].Success ? Hex(m.Groups[4].Value) : (byte)0 };
        }

        private static byte Hex(string text)
        {
            return byte.Parse(text, NumberStyles.HexNumber);
        }

        public ushort ReadFileRegister(int file, int record)
        {
            return Files.TryGetValue(file, out List<ushort> regs) && record < regs.Count ? regs[record] : (ushort)0;
        }

        public void WriteFileRegister(int file, int record, ushort value)
        {
            if (!Files.TryGetValue(file, out List<ushort> regs))
                Files[file] = regs = new List<ushort>();
            while (regs.Count <= record)
                regs.Add(0);
            regs[record] = value;
        }
    }
}
