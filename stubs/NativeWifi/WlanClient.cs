// Plain stand-in for the Windows Wi-Fi service as seen through its managed wrapper (namespace
// NativeWifi): the Wi-Fi interfaces and the networks they see are read from the text file named by
// the environment variable WISE_WIFI_STANDIN. Without the variable or the file, or with no
// interface in it, there are no interfaces (Interfaces is null). The file has one entry per line,
// fields split by '|', blank lines and lines starting with '#' skipped; networks and profiles
// belong to the interface above them:
//   interface|<name>[|<GUID>|<MAC>]        (GUID and MAC are for the reader; nothing reads them)
//   network|<SSID>|<signal quality 0-100>|open or secure   (the SSID's bytes are the name in UTF-8)
//   profile|<profile name>|<SSID>          (a profile the system already holds)
// Like the service, the state is the process's: every WlanClient sees the same interfaces, the
// profiles set with SetProfile stay in memory, and Connect with a profile whose SSID is in sight
// makes the interface Connected. Scan and Connect report through WlanNotification on another
// thread, as the service does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace NativeWifi
{
    public class WlanClient
    {
        private static readonly object gate = new object();
        private static string loadedFrom;
        private static WlanInterface[] shared;

        public WlanClient()
        {
            string path = Environment.GetEnvironmentVariable("WISE_WIFI_STANDIN");
            lock (gate)
            {
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    shared = Load(path);
                }
                Interfaces = shared;
            }
        }

        public WlanInterface[] Interfaces { get; private set; }

        private static WlanInterface[] Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            var list = new List<WlanInterface>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('|').Select(x => x.Trim()).ToArray();
                if (f[0] == "interface")
                    list.Add(new WlanInterface());
                else if (f[0] == "network" && f.Length >= 4 && list.Count > 0)
                    list[list.Count - 1].networks.Add(new Network { Ssid = f[1], Quality = uint.Parse(f[2]), Secure = f[3] == "secure" });
                else if (f[0] == "profile" && f.Length >= 3 && list.Count > 0)
                    list[list.Count - 1].profiles[f[1]] = f[2];
                else
                    throw new FormatException(path + ": cannot read line \"" + raw + "\"");
            }
            return list.Count == 0 ? null : list.ToArray();
        }

        internal class Network
        {
            public string Ssid;
            public uint Quality;
            public bool Secure;
        }

        public class WlanInterface
        {
            public delegate void WlanNotificationEventHandler(Wlan.WlanNotificationData notifyData);

            public event WlanNotificationEventHandler WlanNotification;

            internal readonly List<Network> networks = new List<Network>();
            // profile name -> SSID
            internal readonly Dictionary<string, string> profiles = new Dictionary<string, string>();
            private string connectedSsid;

            public Wlan.WlanInterfaceState InterfaceState
            {
                get { return connectedSsid != null ? Wlan.WlanInterfaceState.Connected : Wlan.WlanInterfaceState.Disconnected; }
            }

            /// <summary>Starts a scan; ScanComplete follows shortly on another thread.</summary>
            public void Scan()
            {
                Notify(Wlan.WlanNotificationCodeAcm.ScanComplete);
            }

            /// <summary>Each network in sight, named by the profile for its SSID if one is held.</summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                lock (profiles)
                {
                    return networks.Select(n =>
                    {
                        string profile = profiles.Where(p => p.Value == n.Ssid).Select(p => p.Key).FirstOrDefault();
                        byte[] ssid = Encoding.UTF8.GetBytes(n.Ssid);
                        return new Wlan.WlanAvailableNetwork
                        {
                            profileName = profile ?? string.Empty,
                            dot11Ssid = new Wlan.Dot11Ssid { SSID = ssid, SSIDLength = (uint)ssid.Length },
                            securityEnabled = n.Secure,
                            wlanSignalQuality = n.Quality,
                            flags = n.Ssid == connectedSsid ? Wlan.WlanAvailableNetworkFlags.Connected : 0
                        };
                    }).ToArray();
                }
            }

            public Wlan.WlanProfileInfo[] GetProfiles()
            {
                lock (profiles)
                    return profiles.Keys.Select(k => new Wlan.WlanProfileInfo { profileName = k }).ToArray();
            }

            /// <summary>Keeps the profile by the name and SSID its XML gives.</summary>
            public void SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                var doc = new XmlDocument();
                doc.LoadXml(profileXml);
                string name = doc.DocumentElement.ChildNodes.Cast<XmlNode>().First(n => n.LocalName == "name").InnerText;
                string ssid = doc.GetElementsByTagName("SSID")[0].ChildNodes.Cast<XmlNode>().First(n => n.LocalName == "name").InnerText;
                lock (profiles)
                {
                    if (overwrite || !profiles.ContainsKey(name))
                        profiles[name] = ssid;
                }
            }

            /// <summary>Connects when the profile is held and its SSID is in sight.</summary>
            public void Connect(Wlan.WlanConnectionMode mode, Wlan.Dot11BssType bssType, string profile)
            {
                string ssid;
                lock (profiles)
                {
                    if (!profiles.TryGetValue(profile, out ssid) || !networks.Any(n => n.Ssid == ssid))
                        return;
                    connectedSsid = ssid;
                }
                Notify(Wlan.WlanNotificationCodeAcm.ConnectionComplete);
            }

            private void Notify(Wlan.WlanNotificationCodeAcm code)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    Thread.Sleep(200);
                    WlanNotification?.Invoke(new Wlan.WlanNotificationData { notificationCode = (int)code });
                });
            }
        }
    }
}
