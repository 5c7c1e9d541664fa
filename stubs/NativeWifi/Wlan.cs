// Plain stand-in for the Windows Wi-Fi service as seen through its managed wrapper (namespace
// NativeWifi): the types of the WLAN API that the tree uses. The numbers are the stand-in's own;
// the tree only compares them with each other.
namespace NativeWifi
{
    public static class Wlan
    {
        public enum WlanNotificationCodeAcm
        {
            ScanComplete = 1,
            ConnectionComplete = 2
        }

        public struct WlanNotificationData
        {
            public int notificationCode;
        }

        [System.Flags]
        public enum WlanAvailableNetworkFlags
        {
            Connected = 1
        }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanAvailableNetwork
        {
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public bool securityEnabled;
            public uint wlanSignalQuality;
            public WlanAvailableNetworkFlags flags;
        }

        public struct WlanProfileInfo
        {
            public string profileName;
        }

        public enum WlanProfileFlags
        {
            AllUser = 0
        }

        public enum WlanConnectionMode
        {
            Profile
        }

        public enum Dot11BssType
        {
            Any
        }

        public enum WlanInterfaceState
        {
            Disconnected,
            Connected
        }
    }
}
