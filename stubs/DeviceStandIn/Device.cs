// Stand-in for one field device: what it is (model, firmware, sensor) and what it keeps of what it
// was sent (uploaded file, restarts, serial settings, Modbus coils, registers and file records).
using System;
using System.Collections.Generic;
using System.Net;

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

        /// <summary>ADDRESS[,key=value...] with keys model, fw, profile, sensor, account, password.</summary>
        public static Device Parse(string arg)
        {
            string[] parts = arg.Split(',');
            var device = new Device { Address = IPAddress.Parse(parts[0]) };
            if (!IPAddress.IsLoopback(device.Address))
                throw new ArgumentException(parts[0] + " is not a loopback address");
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
                    default: throw new ArgumentException("unknown key " + kv[0]);
                }
            }
            return device;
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
