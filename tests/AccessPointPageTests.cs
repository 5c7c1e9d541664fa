using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NativeWifi;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Access Point page (FormAPSelection) against the Wi-Fi stand-in: one interface that sees an
    /// open network, a secured one the system holds a profile for and a secured one without.
    /// </summary>
    public class AccessPointPageTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        // A file of its own per test: the stand-in keeps its state per file.
        private readonly string m_file = Path.Combine(Path.GetTempPath(), "wifi-" + Guid.NewGuid() + ".txt");
        private readonly List<string> m_messages = new List<string>();

        public AccessPointPageTests()
        {
            File.WriteAllLines(m_file, new[] { "interface|Wi-Fi", "network|Lab-AP|80|open", "network|OfficeNet|45|secure", "network|Cafe|20|secure", "profile|Office profile|OfficeNet" });
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WISE_WIFI_STANDIN", null);
            File.Delete(m_file);
        }

        private static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        private static string[] Rows(FormAPSelection page)
        {
            return Get<ListView>(page, "listView1").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Opens the page with the stand-in's file (none: no Wi-Fi interface), waits for
        /// the scan it starts, runs job on it; messages are noted and answered.</summary>
        private void Open(string file, Action<FormAPSelection, ModalDialogs> job)
        {
            Environment.SetEnvironmentVariable("WISE_WIFI_STANDIN", file);
            ModalDialogs.Run(() =>
            {
                var dialogs = new ModalDialogs(form =>
                {
                    if (form is MsgBox)
                        m_messages.Add(form.Text + ": " + Get<Label>(form, "lblText").Text);
                    return false;
                });
                FormAPSelection page = null;
                dialogs.During(() => page = new FormAPSelection());
                using (page)
                {
                    page.Show();
                    job(page, dialogs);
                }
            });
        }

        private static void WaitFor(Func<bool> done)
        {
            for (DateTime until = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(10))
            {
                Assert.True(DateTime.Now < until, "timed out");
                Application.DoEvents();
            }
        }

        [Fact]
        public void ListsTheAccessPointsWithSignalAndSecurityAndRefreshes()
        {
            // A second adapter: the page works with the first one.
            File.AppendAllLines(m_file, new[] { "interface|Wi-Fi 2", "network|Other-AP|90|open" });
            Open(m_file, (page, dialogs) =>
            {
                WaitFor(() => Rows(page).Length == 3);
                Assert.Equal(new[] { "Lab-AP||(***) Good", "Office profile (SSID : OfficeNet)||(**) Fair", "Cafe|(X)|(*) Poor" }, Rows(page));
                Assert.Equal("Available Access Point : 3", Get<Label>(page, "APTitle").Text);
                Assert.Equal(Cursors.Default, page.Cursor);

                // Joined meanwhile from elsewhere: Refresh shows it.
                new WlanClient().Interfaces[0].Connect(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, "Office profile");
                page.GetType().GetMethod("BtnRefresh_Click", Private).Invoke(page, new object[] { page, EventArgs.Empty });
                WaitFor(() => Rows(page).Length == 3);
                Assert.Equal("Office profile (SSID : OfficeNet)|Connected|(**) Fair", Rows(page)[1]);
            });
            Assert.Empty(m_messages);
        }

        [Fact]
        public void ConnectMakesAProfileAndTheInterfaceConnects()
        {
            // Café's name is not ASCII. For Guest the system holds a stale profile of that name whose
            // network (Guest-5G) is out of sight, so Guest cannot be joined.
            File.AppendAllLines(m_file, new[] { "network|Café|70|open", "network|Guest|30|open", "profile|Guest|Guest-5G" });
            Open(m_file, (page, dialogs) =>
            {
                ListView list = Get<ListView>(page, "listView1");
                foreach (string ap in new[] { "Café", "Guest" })
                {
                    WaitFor(() => Rows(page).Length == 5);
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == ap).Selected = true;
                    dialogs.During(() => page.GetType().GetMethod("BtnConnect_Click", Private).Invoke(page, new object[] { page, EventArgs.Empty }));
                }
                WaitFor(() => Rows(page).Length == 5);
                Assert.Equal("Café|Connected|(***) Good", Rows(page)[3]);
            });
            Assert.Equal(new[] { "AP CONNECT: Connect to 'Café' OK!", "AP FAILED: Cannot connect to 'Guest', please try to connect from Windows!" }, m_messages);
            WlanClient.WlanInterface wifi = new WlanClient().Interfaces[0];
            Assert.Contains("Café", wifi.GetProfiles().Select(p => p.profileName));
            Assert.Equal(Wlan.WlanInterfaceState.Connected, wifi.InterfaceState);
        }

        [Fact]
        public void NoWifiInterfaceSaysSo()
        {
            Open(null, (page, dialogs) =>
            {
                page.GetType().GetMethod("BtnRefresh_Click", Private).Invoke(page, new object[] { page, EventArgs.Empty });
                Assert.Empty(Rows(page));
            });
            Assert.Equal(new[] { "Error: No WIFI AP is found. Please refresh WIFI. AP" }, m_messages);
        }
    }
}
