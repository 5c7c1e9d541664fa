using System;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.AdamForm;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UDP round trip through 003's own packet code against the device stand-in: FormSearch's
    /// search (GetAdamInformation) and its download-mode items (UtClass.UnicastSendModuleControlCmd).
    /// </summary>
    [Collection("UDP devices")]
    public class UdpSearchPageTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly UdpDevices m_devices;

        public UdpSearchPageTests(UdpDevices devices)
        {
            m_devices = devices;
            // The search broadcast of the loopback adapter (App.config's setting).
            var settings = (ApplicationSettingsBase)typeof(FormSearch).Assembly.GetType("WISEStudio.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["SearchBroadcast"] = "127.255.255.255";
        }

        private static object Call(FormSearch form, string method, params object[] args)
        {
            return typeof(FormSearch).GetMethod(method, Private).Invoke(form, args.Length == 0 ? null : args);
        }

        internal static string[] Search(FormSearch form)
        {
            // What RefreshWise clears before its search.
            foreach (string list in new[] { "m_WiseNetList", "m_WiseList" })
                ((ArrayList)typeof(FormSearch).GetField(list, Private).GetValue(form)).Clear();
            ListView view = (ListView)typeof(FormSearch).GetField("listView1", Private).GetValue(form);
            view.Items.Clear();
            Call(form, "UDPSearch");
            Call(form, "UpdateDeviceList");
            return view.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void SearchListsTheModulesAndEntersDownloadMode()
        {
            ModalDialogs.Run(() =>
            {
                var dialogs = new ModalDialogs();
                var adapters = new ArrayList { new CommonControl.EthInfo { MACAddress = "00-00-00-00-00-00", IPAddress = UdpDevices.Local } };
                using (var form = new FormSearch("00-00-00-00-00-00", adapters))
                {
                    // Each query ends after this long with no reply (1000: about 800 ms).
                    typeof(FormSearch).GetField("m_iRecvTimeout", Private).SetValue(form, 300);
                    dialogs.During(() =>
                    {
                        string[] rows = Search(form);
                        Assert.Contains("WISE-4012|127.0.0.24|0.0.0.0|255.0.0.0|02-00-7F-00-00-18|A1.05 B10|≡", rows);
                        // Init mode: the row shows the address the reply came from.
                        Assert.Contains(rows, r => r.StartsWith("WISE-4012 (*Init)|127.0.0.23|") && r.Contains("|02-00-7F-00-00-17|"));
                        ArrayList list = (ArrayList)typeof(FormSearch).GetField("m_WiseList", Private).GetValue(form);
                        AdamInformation wifi = list.Cast<AdamInformation>().Single(i => i.Mac[5] == 23);
                        Assert.Equal("LabAP", wifi.WiseWirelessInformation.InfrastructureModeSSID);
                        Assert.Equal(9600, wifi.Baudrate);

                        ListView view = (ListView)typeof(FormSearch).GetField("listView1", Private).GetValue(form);
                        IntPtr handle = view.Handle; // Mono's ListView keeps a selection only with a window
                        view.Items.Cast<ListViewItem>().Single(i => i.SubItems[4].Text == "02-00-7F-00-00-18").Selected = true;
                        int mark = m_devices.Mark;
                        Call(form, "enterDownloadModeToolStripMenuItem_Click", form, EventArgs.Empty);
                        Assert.Equal("OK", dialogs.Closed.Last());
                        Assert.Contains(Search(form), r => r.StartsWith("WISE-4012 (*Security)|127.0.0.24|"));
                        m_devices.Logged(mark, l => l == "127.0.0.24:5048 download mode on -> 0");

                        view.Items.Cast<ListViewItem>().Single(i => i.SubItems[4].Text == "02-00-7F-00-00-18").Selected = true;
                        Call(form, "leaveDownloadModeToolStripMenuItem_Click", form, EventArgs.Empty);
                        Assert.Equal("OK", dialogs.Closed.Last());
                        Assert.Contains(Search(form), r => r.StartsWith("WISE-4012|127.0.0.24|"));
                    });
                }
            });
        }

        [Fact]
        public void UnicastControlToAnAbsentModuleGetsNoAcknowledgement()
        {
            var list = new ArrayList { new AdamInformation { IP = new byte[] { 127, 0, 0, 29 } } };
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.False(FormWiseUDPOther.DownloadModeEnable(0, ref list, 500, UdpDevices.Local, true));
            Assert.InRange(watch.ElapsedMilliseconds, 400, 5000);
        }
    }
}
