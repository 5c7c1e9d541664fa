using System.Collections;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Advantech.Adam;
using Xunit;

namespace Tests
{
    /// <summary>Devices for the UDP configuration tests: .22 wired, .23 Wi-Fi in init mode, .24 wired
    /// for control commands (its IP field is never changed, so unicasts to it keep arriving).</summary>
    public class UdpDevices : DeviceStandIn
    {
        public const string Local = "127.0.0.1";

        public UdpDevices() : base("127.0.0.22", "127.0.0.23,hw=2,id=6B12,status=1,ssid=LabAP", "127.0.0.24,fw=A1.05B10")
        {
        }

        public static byte[] Mac(int last)
        {
            return new byte[] { 2, 0, 127, 0, 0, (byte)last };
        }

        /// <summary>The module with that MAC as a broadcast search from the loopback adapter finds it.</summary>
        public static AdamInformation Find(int last)
        {
            Assert.True(AdamSocket.GetAdamDeviceList(300, Local, out ArrayList list));
            return list.Cast<AdamInformation>().Single(i => i.Mac.SequenceEqual(Mac(last)));
        }
    }

    [CollectionDefinition("UDP devices")]
    public class UdpDevicesCollection : ICollectionFixture<UdpDevices>
    {
    }

    /// <summary>The device library stand-in against the device stand-in: Modbus/TCP framing, and the
    /// UDP configuration packets (search, set, control) on port 5048.</summary>
    [Collection("UDP devices")]
    public class DeviceUdpTests
    {
        private readonly UdpDevices m_devices;

        public DeviceUdpTests(UdpDevices devices)
        {
            m_devices = devices;
        }

        [Fact]
        public void ModbusTcpWritesAndReadsCoilsAndRegisters()
        {
            var socket = new AdamSocket(AdamType.Adam6000);
            Assert.True(socket.Connect("127.0.0.22", ProtocolType.Tcp, 502));
            AdamModbus modbus = socket.Modbus(1);
            Assert.True(modbus.ForceSingleCoil(9, 1));
            Assert.True(modbus.PresetSingleReg(40, 0xBEEF));
            Assert.True(modbus.ReadCoilStatus(8, 3, out byte[] coils));
            Assert.Equal(new byte[] { 0, 1, 0 }, coils);
            Assert.True(modbus.ReadHoldingRegs(39, 2, out int[] regs));
            Assert.Equal(new[] { 0, 0xBEEF }, regs);
            // An exception reply is the device's error code, and the link stays in step afterwards.
            Assert.False(modbus.ReadHoldingRegs(0, 200, out _));
            Assert.Equal(ModbusError.IllegalDataValue, modbus.LastError);
            Assert.True(modbus.ReadHoldingRegs(40, 1, out regs));
            socket.Disconnect();
        }

        [Fact]
        public void SearchThenSetShowsTheNewSettings()
        {
            AdamInformation wired = UdpDevices.Find(22);
            Assert.Equal(new byte[] { 127, 0, 0, 22 }, wired.IP);
            Assert.Equal(new byte[] { 127, 0, 0, 22 }, wired.ClientIP);
            Assert.Equal("WISE-4012", wired.DeviceName);
            Assert.Equal("00000000", wired.Password);
            Assert.True(wired.SupportWebHttp);
            Assert.Equal(80, wired.PortNumber);

            var changed = new AdamInformation();
            wired.CopyTo(ref changed);
            changed.IP = new byte[] { 127, 1, 2, 3 };
            changed.Subnet = new byte[] { 255, 255, 0, 0 };
            changed.Gateway = new byte[] { 127, 1, 0, 1 };
            changed.EthernetMode = 0; // static: in DHCP mode the module takes its own address
            changed.PortNumber = 8080;
            Assert.Equal(new byte[] { 127, 0, 0, 22 }, wired.IP); // a copy of its own
            int mark = m_devices.Mark;
            Assert.True(AdamSocket.SetAdamInformation(AdamInfoType.NETWORK, 1000, changed, UdpDevices.Local));
            Assert.True(AdamSocket.SetAdamInformation(AdamInfoType.USERDEFINE, 1000, changed, UdpDevices.Local));
            // Asked by unicast: the module still answers on its own address.
            Assert.True(AdamSocket.GetAdamDeviceList("127.0.0.22", 1000, out ArrayList list));
            AdamInformation now = (AdamInformation)list[0];
            Assert.Equal("127.1.2.3|255.255.0.0|127.1.0.1|0|8080", string.Join("|", string.Join(".", now.IP), string.Join(".", now.Subnet), string.Join(".", now.Gateway), now.EthernetMode, now.PortNumber));
            m_devices.Logged(mark, l => l == "127.0.0.22:5048 write to flash (1) -> 0");

            changed.Password = "wrong";
            Assert.False(AdamSocket.SetAdamInformation(AdamInfoType.NETWORK, 1000, changed, UdpDevices.Local));

            // A Wi-Fi module gets its wireless settings with the network ones.
            AdamInformation wifi = UdpDevices.Find(23);
            Assert.Equal(new byte[] { 0x6B, 0x12 }, wifi.DeviceID);
            Assert.Equal(1, wifi.ModuleStatus[1]);
            Assert.Equal(2, wifi.HardwareType[1]);
            Assert.Equal("LabAP", wifi.WiseWirelessInformation.InfrastructureModeSSID);
            wifi.WirelessMode = 2;
            wifi.WirelessChannel = 6;
            wifi.WiseWirelessInformation.ApModeSSID = "Field";
            wifi.WiseWirelessInformation.ApModeSSIDLength = 5;
            wifi.WiseWirelessInformation.ApModeSecurityType = 2;
            wifi.WiseWirelessInformation.ApModeSecurityKey = "key12345";
            wifi.WiseWirelessInformation.ApModeSecurityKeyLength = 8;
            Assert.True(AdamSocket.SetAdamInformation(AdamInfoType.Network, 1000, wifi, UdpDevices.Local));
            Assert.True(AdamSocket.GetAdamDeviceList("127.0.0.23", 1000, out list));
            now = (AdamInformation)list[0];
            Assert.Equal("2|6|Field|2|key12345|LabAP", string.Join("|", now.WirelessMode, now.WirelessChannel, now.WiseWirelessInformation.ApModeSSID,
                now.WiseWirelessInformation.ApModeSecurityType, now.WiseWirelessInformation.ApModeSecurityKey, now.WiseWirelessInformation.InfrastructureModeSSID));
        }

        [Fact]
        public void ControlCommandsAreAcknowledgedByTheAddressedModuleOnly()
        {
            AdamInformation info = UdpDevices.Find(24);
            Assert.Equal("A1.05 B10", string.Format("{0}{1:X}.{2:X2} B{3:X2}", (char)info.FwVer[0], info.FwVer[1], info.FwVer[2], info.FwVer[3]));
            int mark = m_devices.Mark;
            info.SetModuleControlCmd(new byte[] { 0, 1 });
            Assert.True(AdamSocket.SendModuleControlCmd(ModuleControlCmdType.SetLocateStatus, 1000, info, UdpDevices.Local));

            info.SetModuleControlCmd(new byte[] { 90, 90 });
            Assert.True(AdamSocket.SendModuleControlCmd(ModuleControlCmdType.DownloadMode, 1000, info, UdpDevices.Local));
            Assert.Equal(2, UdpDevices.Find(24).ModuleStatus[1]);
            m_devices.Logged(mark, l => l == "127.0.0.24:5048 locate on -> 0");
            info.SetModuleControlCmd(new byte[] { 165, 165 });
            Assert.True(AdamSocket.SendModuleControlCmd(ModuleControlCmdType.DownloadMode, 1000, info, UdpDevices.Local));
            Assert.Equal(0, UdpDevices.Find(24).ModuleStatus[1]);
            // Data the command does not know is refused.
            info.SetModuleControlCmd(new byte[] { 1, 2 });
            Assert.False(AdamSocket.SendModuleControlCmd(ModuleControlCmdType.DownloadMode, 1000, info, UdpDevices.Local));

            // No module has this MAC: nothing answers, and the call ends with its timeout.
            info.Mac = UdpDevices.Mac(29);
            mark = m_devices.Mark;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.False(AdamSocket.SendModuleControlCmd(ModuleControlCmdType.LocateDevice, 500, info, UdpDevices.Local));
            Assert.InRange(watch.ElapsedMilliseconds, 400, 5000);
            Thread.Sleep(200);
            Assert.DoesNotContain(m_devices.Since(mark), l => l.Contains("locate"));
        }
    }
}
