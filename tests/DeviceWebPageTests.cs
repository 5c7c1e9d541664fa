using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.AdamForm;
using CefSharp.WinForms;
using QRCoder;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>Devices for the device web page: .11 a WISE-4051 with a WISE-2460 on COM 1, .12 with
    /// a WISE-S100, .13 with a sensor type nothing knows, .14 a Wi-Fi module on https at port 8443,
    /// .15 a module in init mode that reports port 8080.</summary>
    public class WebPageDevices : DeviceStandIn
    {
        public WebPageDevices() : base("127.0.2.11,model=WISE-4051,fw=A2.13B06,sensor=4", "127.0.2.12,model=WISE-4051,fw=A2.13B06,sensor=2",
            "127.0.2.13,model=WISE-4051,fw=A2.13B06,sensor=3", "127.0.2.14,id=6B12,hw=2,ssid=LabAP,web=https,port=8443", "127.0.2.15,status=1,port=8080")
        {
        }
    }

    /// <summary>
    /// CONNECT on the Device Search page (FormSearch) and the jobs of the device web page it opens
    /// (FormAdamRESTfulEmbedHtml) against the device stand-in.
    /// </summary>
    public class DeviceWebPageTests : IClassFixture<WebPageDevices>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly WebPageDevices m_devices;

        public DeviceWebPageTests(WebPageDevices devices)
        {
            m_devices = devices;
            var settings = (ApplicationSettingsBase)typeof(FormSearch).Assembly.GetType("WISEStudio.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["SearchBroadcast"] = "127.255.255.255";
        }

        private static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        private static object Call(object o, string name, object sender = null)
        {
            return o.GetType().GetMethod(name, Private).Invoke(o, new[] { sender ?? o, EventArgs.Empty });
        }

        private static void WaitFor(Func<bool> done)
        {
            for (DateTime until = DateTime.Now.AddSeconds(10); !done(); Thread.Sleep(10))
            {
                Assert.True(DateTime.Now < until, "timed out");
                Application.DoEvents();
            }
        }

        private static string MessageOf(Form box)
        {
            return box.Text + ": " + Get<Label>(box, "lblText").Text;
        }

        /// <summary>Searches from the loopback adapter as the Device Search page does, selects the
        /// module at ip and presses CONNECT. Once the page has loaded, job runs on it and the page is
        /// closed; any other modal window goes to other, then is closed unless other keeps it.</summary>
        private static void Connect(string ip, Action<FormAdamRESTfulEmbedHtml> job, Func<Form, bool> other = null, params string[] paths)
        {
            ModalDialogs.Run(() =>
            {
                // Mono's WindowsFormsSynchronizationContext posts to one control, made on the first
                // thread that used it (an earlier test's, gone by now); the page's BackgroundWorker
                // reports its end through it, so it is made again on this thread, as in a run it
                // lives on the program's one UI thread.
                var marshal = new Control();
                marshal.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, marshal);
                var adapters = new ArrayList { new CommonControl.EthInfo { MACAddress = "00-00-00-00-00-00", IPAddress = "127.0.0.1" } };
                using (var search = new FormSearch("00-00-00-00-00-00", adapters))
                {
                    typeof(FormSearch).GetField("m_iRecvTimeout", Private).SetValue(search, 300);
                    foreach (string step in new[] { "UDPSearch", "UpdateDeviceList" })
                        typeof(FormSearch).GetMethod(step, Private).Invoke(search, null);
                    ListView view = Get<ListView>(search, "listView1");
                    IntPtr handle = view.Handle; // Mono's ListView keeps a selection only with a window
                    view.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == ip).Selected = true;

                    bool started = false;
                    Exception failure = null;
                    var dialogs = new ModalDialogs(form =>
                    {
                        var page = form as FormAdamRESTfulEmbedHtml;
                        if (page == null)
                            return other != null && other(form);
                        if (started || !Get<ToolStrip>(page, "toolStrip1").Enabled)
                            return true; // still loading, or the job is under way
                        started = true;
                        // Run from the page's message loop, not from this timer tick: Mono's timer
                        // does not tick again while a tick runs, so modal windows of the job would
                        // go unanswered.
                        page.BeginInvoke(new Action(() =>
                        {
                            try { job(page); }
                            catch (Exception ex) { failure = ex; }
                            page.Close();
                        }));
                        return true;
                    }, paths);
                    dialogs.During(() => Call(search, "ConnectBtn_Click"));
                    if (failure != null)
                        ExceptionDispatchInfo.Capture(failure).Throw();
                    Assert.True(started, "the device page did not open");
                }
            });
        }

        [Theory]
        [InlineData("127.0.2.11", "http://127.0.2.11:80/config")]
        [InlineData("127.0.2.14", "https://127.0.2.14:8443/config")]
        [InlineData("127.0.2.15", "http://127.0.2.15:80/config")] // init mode: port 80, whatever the module's port
        public void ConnectLoadsTheConfigPageTheDeviceReports(string ip, string url)
        {
            Connect(ip, page =>
            {
                ChromiumWebBrowser browser = Get<ChromiumWebBrowser>(page, "browser");
                Assert.StartsWith(url + "?s=", browser.Address);
                Assert.Equal(new[] { "document.getElementById('ACT0').value ='root';" }, browser.ExecutedScripts);
            });
        }

        [Fact]
        public void AccountMenuAndPasswordFillTheLoginFields()
        {
            Connect("127.0.2.11", page =>
            {
                ChromiumWebBrowser browser = Get<ChromiumWebBrowser>(page, "browser");
                Get<ToolStripMenuItem>(page, "toolStripMenuItemAdminAccount").PerformClick();
                WaitFor(() => browser.ExecutedScripts.Count == 2 && Get<ToolStrip>(page, "toolStrip1").Enabled);
                ToolStripTextBox password = Get<ToolStripTextBox>(page, "toolStripTxtLoginPw");
                password.Text = "it's";
                page.GetType().GetMethod("toolStripTxtLoginPw_KeyPress", Private).Invoke(page, new object[] { password, new KeyPressEventArgs('\r') });
                Assert.Equal(new[] { "document.getElementById('ACT0').value ='admin';", "document.getElementById('PWD0').value ='it\\'s';" }, browser.ExecutedScripts.Skip(1));
                AdamNetInfo login = Get<AdamNetInfo>(page, "m_WiseNetInfoObject");
                Assert.Equal(AdamNetUserType.admin + ":it's", login.UserType + ":" + login.Password);
                Assert.True(Get<ToolStripMenuItem>(page, "toolStripMenuItemAdminAccount").Checked);

                // The fields the scripts name are the device page's own login fields.
                string html = new WebClient().DownloadString(browser.Address);
                Assert.Contains("id=\"ACT0\"", html);
                Assert.Contains("id=\"PWD0\"", html);

                // After a navigation timeout the page is blank: Enter fills no field but keeps the password.
                page.GetType().GetMethod("bgWorker_RunWorkerCompleted", Private).Invoke(page, new object[] { page, new System.ComponentModel.RunWorkerCompletedEventArgs(null, null, true) });
                Assert.Equal("about:blank", browser.Address);
                password.Text = "00000000";
                page.GetType().GetMethod("toolStripTxtLoginPw_KeyPress", Private).Invoke(page, new object[] { password, new KeyPressEventArgs('\r') });
                Assert.Equal(3, browser.ExecutedScripts.Count);
                Assert.Equal("00000000", login.Password);
            });
        }

        [Fact]
        public void DeviceInfoMenuShowsTheModuleAndItsAddressOpensInTheSystemBrowser()
        {
            Connect("127.0.2.11", page =>
            {
                Call(page, "deviceInfoDropDownButton_DropDownOpening");
                string[] lines = new[] { "DeviceName", "FwVer", "MacAddr", "IpAddr", "SubnetAddr", "GatewayAddr", "WebConfigUri" }
                    .Select(n => Get<ToolStripItem>(page, "toolStripTxt" + n).Text).ToArray();
                Assert.Equal(new[] { "Device Name : WISE-4051", "Firmware Version : A2.13 B06", "MAC Address : 02-00-7F-00-02-0B", "IP Address : 127.0.2.11",
                    "Subnet Address : 255.0.0.0", "Default Gateway : 0.0.0.0", "http://127.0.2.11:80/config" }, lines);
                // Hands the address to the system (Process.Start with shell execute); where that
                // fails (under Mono here it always throws), the page carries on.
                Call(page, "toolStripTxtWebConfigUri_Click");
            });
        }

        [Fact]
        public void QrCodeHoldsTheDeviceAddress()
        {
            string url = null;
            Bitmap shown = null;
            Connect("127.0.2.11", page => Call(page, "toolStripBtnShowQR_Click"), form =>
            {
                if (form is FormQRCoder)
                {
                    url = Get<Label>(form, "lblUrl").Text;
                    shown = new Bitmap(Get<PictureBox>(form, "picQRCode").Image);
                }
                return false;
            });
            Assert.Equal("http://127.0.2.11:80", url);
            using (var generator = new QRCodeGenerator())
            using (var png = new MemoryStream(new PngByteQRCode(generator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q)).GetGraphic(8)))
            using (var expected = new Bitmap(png))
            {
                Assert.Equal(expected.Size, shown.Size);
                int differ = 0;
                for (int x = 0; x < expected.Width; x++)
                    for (int y = 0; y < expected.Height; y++)
                        differ += expected.GetPixel(x, y).GetBrightness() < 0.5 == shown.GetPixel(x, y).GetBrightness() < 0.5 ? 0 : 1;
                Assert.Equal(0, differ);
            }
        }

        [Fact]
        public void SiteSurveyOpensForAWifiModule()
        {
            string ssid = null;
            Connect("127.0.2.14", page =>
            {
                ToolStripItem survey = Get<ToolStripItem>(page, "toolStripBtnWifiSiteSurvey");
                Assert.True(survey.Available);
                Call(page, "toolStripBtnWifiSiteSurvey_Click");
            }, form =>
            {
                if (form is FormWiseSiteSurvey)
                    ssid = Get<Label>(form, "txtSSID").Text;
                return false;
            });
            Assert.Equal("LabAP", ssid);
        }

        [Theory]
        [InlineData("127.0.2.11", "WISE-2460: Query Raw Data, Import Config File (.cfg), Export Config File (.cfg)")]
        [InlineData("127.0.2.12", "WISE-S100: Export Config File (.cfg), Import Config File (.cfg)")]
        [InlineData("127.0.2.13", "")] // a sensor type nothing knows: no sub-menu
        public void ComMenuFollowsTheSensorType(string ip, string menu)
        {
            Connect(ip, page => Assert.Equal(menu, string.Join("; ", ComMenu(page).DropDownItems.Cast<ToolStripMenuItem>()
                .Select(s => s.Text + ": " + string.Join(", ", s.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text))))));
        }

        /// <summary>COM 1 of the page's COM menu, built as a click on COM builds it. The menu shows
        /// once the page has gone on to index.html, which the page's own login does; CefSharp reports
        /// that load on a thread of its own, and the menu is shown on the page's.</summary>
        private static ToolStripMenuItem ComMenu(FormAdamRESTfulEmbedHtml page)
        {
            ChromiumWebBrowser browser = Get<ChromiumWebBrowser>(page, "browser");
            ToolStripDropDownButton com = Get<ToolStripDropDownButton>(page, "ComDropDownButton");
            Thread shownOn = null;
            com.VisibleChanged += (s, e) => shownOn = Thread.CurrentThread;
            typeof(ChromiumWebBrowser).GetProperty("Address").SetValue(browser, browser.Address.Substring(0, browser.Address.IndexOf('?')) + "/index.html");
            var loaded = (EventHandler<CefSharp.LoadingStateChangedEventArgs>)typeof(ChromiumWebBrowser).GetField("LoadingStateChanged", Private).GetValue(browser);
            var cef = new Thread(() => loaded(browser, new CefSharp.LoadingStateChangedEventArgs(false)));
            cef.Start();
            cef.Join();
            WaitFor(() => com.Available);
            Assert.Same(Thread.CurrentThread, shownOn);
            Call(page, "ComDropDownButton_Click", com);
            return com.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == "COM 1");
        }

        [Theory]
        [InlineData("127.0.2.11", 4, 3, 301)]
        [InlineData("127.0.2.12", 2, 1, 301)]
        // 223 bytes: 112 registers, one whole page of the import, the last register padded
        [InlineData("127.0.2.11", 4, 3, 223)]
        [InlineData("127.0.2.12", 2, 1, 223)]
        public void SensorConfigurationGoesToTheDeviceAndComesBack(string ip, int lengthFile, int dataFile, int size)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sensorcfg-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            byte[] config = Enumerable.Range(0, size).Select(i => (byte)(i * 7 + 3)).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "in.cfg"), config);
            var messages = new List<string>();
            int mark = m_devices.Mark;
            try
            {
                // The open dialog is first sent to the folder (Mono's opens in the desktop folder,
                // which may not exist), then given the file; the save dialog opens where it ended.
                Connect(ip, page =>
                {
                    ToolStripMenuItem sensor = (ToolStripMenuItem)ComMenu(page).DropDownItems[0];
                    sensor.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Import")).PerformClick();
                    sensor.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Export")).PerformClick();
                }, form =>
                {
                    if (form is MsgBox)
                        messages.Add(MessageOf(form));
                    return false;
                }, dir, "in.cfg", Path.Combine(dir, "out.cfg"));
                Assert.Equal(new[] { "IMPORT CFG FILE DONE: Import .cfg file to sensor finished.", "EXPORT CFG FILE DONE: Export .cfg file finished." }, messages);
                Assert.Equal(config, File.ReadAllBytes(Path.Combine(dir, "out.cfg")));
                string[] lines = m_devices.Since(mark).Where(l => l.StartsWith(ip + ":502")).ToArray();
                Assert.Contains(lines, l => l.Contains($"write file {lengthFile} record 0 length 2"));
                // Written in pages of 112 registers, read back in pages of 124.
                int registers = (size + 1) / 2, lastWrite = (registers - 1) / 112 * 112, lastRead = (registers - 1) / 124 * 124;
                Assert.Contains(lines, l => l.Contains($"write file {dataFile} record {lastWrite} length {registers - lastWrite} (file {dataFile} holds"));
                Assert.Contains(lines, l => l.Contains($"read file {dataFile} record {lastRead} length {registers - lastRead}"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ModbusConnectFailureIsReported()
        {
            // A module that has gone from 127.0.2.19 since the search: the COM menu is not built, and
            // a configuration import says why.
            string dir = Path.Combine(Path.GetTempPath(), "sensorcfg-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, "in.cfg"), new byte[] { 1, 2, 3 });
            var messages = new List<string>();
            try
            {
                Connect("127.0.2.11", page =>
                {
                    var module = Get<AdamInformation>(page, "m_WiseObject");
                    module.IP = new byte[] { 127, 0, 2, 19 };
                    using (var gone = new FormAdamRESTfulEmbedHtml(module, new AdamNetInfo(), 0))
                    {
                        WaitFor(() => Get<ToolStrip>(gone, "toolStrip1").Enabled);
                        var error = Assert.Throws<TargetInvocationException>(() => Call(gone, "ComDropDownButton_Click", Get<ToolStripDropDownButton>(gone, "ComDropDownButton")));
                        Assert.Equal("Can not connect to device.", error.InnerException.Message);
                    }
                    new WISES100ModbusFuncShortcut("127.0.2.19").GetMenuItems().Single(i => i.Text.StartsWith("Import")).PerformClick();
                }, form =>
                {
                    if (form is MsgBox)
                        messages.Add(MessageOf(form));
                    return false;
                }, dir, "in.cfg");
                Assert.Equal(new[] { "IMPORT FAILED: Can not connect to device." }, messages);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
