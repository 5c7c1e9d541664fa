using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.AdamForm;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>Devices for the setting dialogs: .1 wired, .2 Wi-Fi, .3 wired in init mode, .4 Wi-Fi in
    /// init mode (these two with a password of their own, for the reset; .4 with a firmware that offers
    /// WPA2 Enterprise, A2.01 B00), .5 Wi-Fi in security mode
    /// (status 2: the only one the page offers the firmware and configuration tools for), .6 wired with
    /// no web server.</summary>
    public class SettingDevices : DeviceStandIn
    {
        public SettingDevices() : base("127.0.1.1,model=WISE-4060LAN", "127.0.1.2,hw=2,id=6B12,ssid=LabAP",
            "127.0.1.3,status=1,password=secret03", "127.0.1.4,hw=2,id=6B12,status=1,ssid=LabAP,password=secret04,fw=A2.01B00", "127.0.1.5,hw=2,id=6B12,status=2", "127.0.1.6,web=none")
        {
        }
    }

    [CollectionDefinition("Setting devices")]
    public class SettingDevicesCollection : ICollectionFixture<SettingDevices>
    {
    }

    /// <summary>
    /// A user's run of the search page's SETTING dialogs and "≡" tools and of the site survey against
    /// the device stand-in, through the forms' own handlers. Dialogs are answered by a script of
    /// steps, one per dialog shown (on top), in order; every message is noted ("title: text") and closed.
    /// </summary>
    [Collection("Setting devices")]
    public class DeviceSettingTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly string[] Dialogs = { "FormAdamTCPOther2", "FormWiseUDPOther", "FormPassword", "FormWait" };
        private readonly SettingDevices m_devices;

        public DeviceSettingTests(SettingDevices devices)
        {
            m_devices = devices;
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(FormSearch).Assembly.GetType("WISEStudio.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["SearchBroadcast"] = "127.255.255.255";
        }

        private sealed class Script
        {
            private readonly Queue<KeyValuePair<string, Action<Form>>> m_steps = new Queue<KeyValuePair<string, Action<Form>>>();
            public readonly List<string> Messages = new List<string>();
            public Exception Error;

            public Script Then(string dialog, Action<Form> step)
            {
                m_steps.Enqueue(new KeyValuePair<string, Action<Form>>(dialog, step));
                return this;
            }

            public bool Answer(Form form)
            {
                string type = form.GetType().Name;
                if (type == "MsgBox")
                {
                    Messages.Add(form.Text + ": " + Get<Label>(form, "lblText").Text);
                    return false;
                }
                if (!Dialogs.Contains(type))
                    return false;
                Form top = Application.OpenForms.Cast<Form>().Last(f => !f.InvokeRequired && f.Modal);
                if (form == top && m_steps.Count > 0 && m_steps.Peek().Key == type)
                {
                    Action<Form> step = m_steps.Dequeue().Value;
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        try { step(form); }
                        catch (Exception ex) { Error = Error ?? ex; form.Close(); }
                    }));
                }
                return true;
            }
        }

        private static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        private static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, Private).Invoke(form, args.Length == 0 ? new object[] { form, EventArgs.Empty } : args);
        }

        private static void Type(Form form, string box, string text)
        {
            Get<TextBox>(form, box).Text = text;
        }

        private static void Password(Form form, string password)
        {
            Type(form, "txtPassword", password);
            Get<Button>(form, "btnOK").PerformClick();
        }

        /// <summary>Runs body with a search page of the loopback adapter while script answers the dialogs.</summary>
        private static void WithSearchPage(Script script, Action<FormSearch> body, params string[] paths)
        {
            // Mono's file dialogs open on the desktop folder and refuse any path while it is missing.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
            ModalDialogs.Run(() =>
            {
                var adapters = new ArrayList { new CommonControl.EthInfo { MACAddress = "00-00-00-00-00-00", IPAddress = "127.0.0.1" } };
                using (var form = new FormSearch("00-00-00-00-00-00", adapters))
                {
                    typeof(FormSearch).GetField("m_iRecvTimeout", Private).SetValue(form, 300);
                    new ModalDialogs(script.Answer, paths).During(() => body(form));
                }
            }, 90000);
            if (script.Error != null)
                throw new Xunit.Sdk.XunitException("in a dialog: " + script.Error);
        }

        /// <summary>Searches and selects the row of the module whose MAC ends in last; returns its row.</summary>
        private static string Select(FormSearch form, int last)
        {
            UdpSearchPageTests.Search(form);
            return Pick(form, last);
        }

        private static string Pick(FormSearch form, int last)
        {
            string mac = "02-00-7F-00-01-0" + last;
            ListView view = Get<ListView>(form, "listView1");
            IntPtr handle = view.Handle; // Mono's ListView keeps a selection only with a window
            ListViewItem item = view.Items.Cast<ListViewItem>().Single(i => i.SubItems[4].Text == mac);
            item.Selected = true;
            return string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
        }

        /// <summary>A dialog's OK makes the page search again (RefreshWise, by its timer): that search,
        /// run here without the timer's wait dialog and worker.</summary>
        private static void AwaitRefresh(FormSearch form)
        {
            var timer = Get<System.Windows.Forms.Timer>(form, "timer1");
            Assert.True(timer.Enabled, "no new search after the dialog");
            timer.Enabled = false;
            UdpSearchPageTests.Search(form);
        }

        private static AdamInformation Module(FormSearch form, int last)
        {
            return Get<ArrayList>(form, "m_WiseList").Cast<AdamInformation>().Single(i => i.Mac[5] == last && i.Mac[4] == 1);
        }

        [Fact]
        public void WiredModuleSettingAppliesStaticThenDhcpLocatesAndResetsThePassword()
        {
            int mark = m_devices.Mark;
            var script = new Script()
                .Then("FormAdamTCPOther2", f =>
                {
                    Assert.Equal("127.0.1.1|255.0.0.0|0.0.0.0|80", string.Join("|", new[] { "txtIPAddress", "txtSubnetAddress", "txtDefaultGateway", "numPortNumber" }.Select(b => Get<TextBox>(f, b).Text)));
                    Button locate = Get<Button>(f, "btnLocateFun");
                    locate.PerformClick();
                    Assert.Equal("Locate Disable", locate.Text);
                    locate.PerformClick();
                    Assert.Equal("Locate Enable", locate.Text);
                    // 127.x is refused as an address a module may take, so the module gets one
                    // outside it; nothing is sent to that address (sets go by MAC to the broadcast).
                    Type(f, "txtIPAddress", "10.0.0.50");
                    Type(f, "txtDefaultGateway", "10.0.0.1");
                    Type(f, "numPortNumber", "8080");
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                })
                .Then("FormPassword", f => Password(f, "00000000"))
                .Then("FormAdamTCPOther2", f =>
                {
                    Get<RadioButton>(f, "rdobtDhcp").Checked = true;
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                })
                .Then("FormPassword", f => Password(f, "00000000"))
                .Then("FormAdamTCPOther2", f => Get<Button>(f, "btnResetPasswordFun").PerformClick());
            WithSearchPage(script, form =>
            {
                Select(form, 1);
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                Assert.Equal("WISE-4060LAN|10.0.0.50|10.0.0.1|255.0.0.0|02-00-7F-00-01-01|A1.00 B00|≡", Pick(form, 1));
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                Assert.Equal("WISE-4060LAN|127.0.1.1|0.0.0.0|255.0.0.0|02-00-7F-00-01-01|A1.00 B00|≡", Pick(form, 1));
                Assert.Equal("1|8080", Module(form, 1).EthernetMode + "|" + Module(form, 1).PortNumber);

                Assert.StartsWith("WISE-4012 (*Init)|127.0.1.3|", Pick(form, 3));
                Assert.Equal("secret03", Module(form, 3).Password);
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                Assert.Equal("00000000", Module(form, 3).Password);
            });
            Assert.Equal(new[] { "NETWORK SETTING DONE: Please wait for a while, then press OK.", "NETWORK SETTING DONE: Please wait for a while, then press OK.",
                "RESET PASSWORD: Please power-off the module within 10 seconds..." }, script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.Contains("127.0.1.1:5048 locate on -> 0", log);
            Assert.Contains("127.0.1.1:5048 locate off -> 0", log);
            Assert.Contains("127.0.1.3:5048 restore defaults -> 0", log);
        }

        [Fact]
        public void WiredModuleWithoutWebServerTakesItsNewAddress()
        {
            var script = new Script()
                .Then("FormAdamTCPOther2", f =>
                {
                    Assert.False(Get<Button>(f, "btnLocateFun").Visible);
                    Type(f, "txtIPAddress", "10.0.0.60");
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                })
                .Then("FormPassword", f => Password(f, "00000000"));
            WithSearchPage(script, form =>
            {
                Select(form, 6);
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                Assert.StartsWith("WISE-4012|10.0.0.60|0.0.0.0|255.0.0.0|", Pick(form, 6));
            });
            Assert.Equal(new[] { "NETWORK SETTING DONE: Please change module mode and refresh device list." }, script.Messages);
        }

        [Fact]
        public void WirelessModuleSettingAppliesItsNetworkLocatesAndResetsThePassword()
        {
            int mark = m_devices.Mark;
            var script = new Script()
                .Then("FormWiseUDPOther", f =>
                {
                    Assert.Equal("Infrastructure Mode|LabAP|127.0.1.2", Get<ComboBox>(f, "comboBoxOpMode").Text + "|" + Get<TextBox>(f, "txtSsidOfAp").Text + "|" + Get<TextBox>(f, "txtIPAddress").Text);
                    Button locate = Get<Button>(f, "btnLocateFun");
                    locate.PerformClick();
                    Assert.Equal("Locate Disable", locate.Text);
                    Type(f, "txtSsidOfAp", "FieldNet");
                    Get<ComboBox>(f, "comboBoxSecureType").SelectedIndex = 1;
                    Type(f, "txtSecureKey", "key12345");
                    Get<RadioButton>(f, "rdobtDhcp").Checked = true;
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                })
                .Then("FormPassword", f => Password(f, "00000000"))
                .Then("FormWiseUDPOther", f =>
                {
                    // A2.01 B00 is later than A2.00 B03, from which WPA2 Enterprise is offered; in AP
                    // mode too the identity and the key are checked before anything is sent.
                    ComboBox security = Get<ComboBox>(f, "comboBoxSecureType");
                    Assert.Equal(3, security.Items.Count);
                    Get<ComboBox>(f, "comboBoxOpMode").SelectedIndex = 1;
                    Type(f, "txtSsidOfAp", "FieldAP");
                    security.SelectedIndex = 2;
                    Type(f, "txtEapID", "");
                    Type(f, "txtSecureKey", "key12345");
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                    Type(f, "txtEapID", "operator");
                    Type(f, "txtSecureKey", new string('k', 70));
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                    Get<Button>(f, "btnResetPasswordFun").PerformClick();
                });
            WithSearchPage(script, form =>
            {
                Select(form, 2);
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                Pick(form, 4);
                Call(form, "SettingBtn_Click");
                AwaitRefresh(form);
                WiseWirelessInformation wifi = Module(form, 2).WiseWirelessInformation;
                Assert.Equal("FieldNet|2|key12345|1", wifi.InfrastructureModeSSID + "|" + wifi.InfrastructureModeSecurityType + "|" + wifi.InfrastructureModeSecurityKey + "|" + Module(form, 2).EthernetMode);
                Assert.Equal(new byte[] { 127, 0, 1, 2 }, Module(form, 2).IP);
                Assert.Equal("00000000", Module(form, 4).Password);
            });
            Assert.Equal(new[] { "NETWORK SETTING DONE: Please wait for a while, then press OK.", "INVALID EAP Identity: EAP Identity is 8~32 characters long!",
                "Invalid Length: Max length of EAP Identity is 32 characters. Total length of EAP Identity and Security Key can't be more than 74 characters!",
                "RESET PASSWORD: Please power-off the module within 10 seconds..." }, script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.Contains("127.0.1.2:5048 locate on -> 0", log);
            Assert.Contains("127.0.1.2:5048 set wireless mode=0 ssid=FieldNet -> 0", log);
            Assert.Contains("127.0.1.4:5048 reset password -> 0", log);
        }

        [Fact]
        public void ConfigurationIsExportedAndImportedInDownloadMode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string exported = Path.Combine(dir, "export.cfg"), imported = Path.Combine(dir, "import.cfg"), again = Path.Combine(dir, "again.cfg");
            File.WriteAllText(imported, "Name=Field 7\n");
            int mark = m_devices.Mark;
            var script = new Script()
                .Then("FormPassword", f => Password(f, "00000000"))
                .Then("FormPassword", f => Password(f, "00000000"))
                .Then("FormPassword", f => Password(f, "00000000"));
            try
            {
                WithSearchPage(script, form =>
                {
                    Assert.StartsWith("WISE-4012 (*Security)|127.0.1.5|", Select(form, 5));
                    Call(form, "enterDownloadModeToolStripMenuItem_Click");
                    Call(form, "configurationExportToolStripMenuItem_Click");
                    Call(form, "withIPSettingsToolStripMenuItem_Click");
                    Call(form, "configurationExportToolStripMenuItem_Click");
                }, exported, imported, again);
                Assert.Contains("MAC=02-00-7F-00-01-05\n", File.ReadAllText(exported));
                Assert.Equal("Name=Field 7\n", File.ReadAllText(again));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
            Assert.Equal(new[] { "OK: Enter Download Mode.", "FINISHED: Configuration File Exported.", "FISISHED.: Device will take some time to upgrade and reboot.",
                "FINISHED: Configuration File Exported." }, script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.Contains(log, l => l.StartsWith("127.0.1.5:443 POST /file_xfer -> 200 type=4 name=import.cfg"));
            Assert.Equal("127.0.1.5:5048 download mode off -> 0", log.Last(l => l.Contains("download mode")));
        }

        [Fact]
        public void SiteSurveyCountsTheEchoesRestartsAndStops()
        {
            int mark = m_devices.Mark;
            var script = new Script();
            WithSearchPage(script, form =>
            {
                Select(form, 2);
                using (var survey = new FormWiseSiteSurvey(Module(form, 2)))
                {
                    survey.Show();
                    Call(survey, "btnStart_Click");
                    Assert.Equal("Stop", Get<Button>(survey, "btnStart").Text);
                    DataGridView grid = Get<DataGridView>(survey, "dgViewWifiActivityInfo");
                    Func<string, string> value = item => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == item).Cells[1].Value?.ToString();
                    Func<bool> counted = () => int.TryParse(value("Pass Packets"), out int n) && n >= 2 && Get<Advantech.Graph.AdamSignalIndicator>(survey, "adamCtrlWifiSignalIndicator").Value > 0;
                    for (var watch = System.Diagnostics.Stopwatch.StartNew(); !counted() && watch.ElapsedMilliseconds < 10000;)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.True(counted(), "echo counters: " + value("Total Packets") + " / " + value("Pass Packets"));
                    Assert.Equal("02-0A-7F-00-01-02|-50|0", value("BSSID") + "|" + value("Signal Strength (dBm)") + "|" + value("Wrong Packets"));
                    // -50 dBm on the meter's scale (181 + 2 x dBm)
                    Assert.Equal(81, Get<Advantech.Graph.AdamSignalIndicator>(survey, "adamCtrlWifiSignalIndicator").Value, 3);
                    Call(survey, "btnAgain_Click");
                    Call(survey, "btnStart_Click");
                    Assert.Equal("Start", Get<Button>(survey, "btnStart").Text);
                }
            });
            Assert.Empty(script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.Contains("127.0.1.2:5048 site survey start port=8000 length=112 -> 0", log);
            Assert.Contains("127.0.1.2:5050 site survey again", log);
            Assert.Contains("127.0.1.2:5050 site survey stop", log);
        }

        [Fact]
        public void SiteSurveyWithItsPortFieldClearedStartsOnTheDefaultPort()
        {
            int mark = m_devices.Mark;
            var script = new Script();
            WithSearchPage(script, form =>
            {
                UdpSearchPageTests.Search(form);
                using (var survey = new FormWiseSiteSurvey(Module(form, 2)))
                {
                    survey.Show();
                    Control port = Get<Control>(survey, "numListenPortNumber");
                    port.Text = "";
                    Call(survey, "numListenPortNumber_KeyPress", port, new KeyPressEventArgs('\r'));
                    Call(survey, "btnStart_Click");
                    Assert.Equal("8000|Stop", port.Text + "|" + Get<Button>(survey, "btnStart").Text);
                    Call(survey, "btnStart_Click");
                }
            });
            Assert.Empty(script.Messages);
            m_devices.Logged(mark, l => l == "127.0.1.2:5048 site survey start port=8000 length=112 -> 0");
        }

        [Fact]
        public void SiteSurveyOfAModuleThatFallsSilentSendsOneStop()
        {
            var script = new Script();
            using (var module = new DeviceStandIn("127.0.1.18,hw=2,id=6B12,ssid=LabAP"))
            {
                WithSearchPage(script, form =>
                {
                    UdpSearchPageTests.Search(form);
                    using (var survey = new FormWiseSiteSurvey(Module(form, 18)))
                    {
                        survey.Show();
                        Call(survey, "btnStart_Click");
                        Func<bool> echoed = () => module.Since(0).Any(l => l.Contains("site survey echo"));
                        for (var watch = System.Diagnostics.Stopwatch.StartNew(); !echoed() && watch.ElapsedMilliseconds < 10000;)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        Assert.True(echoed(), "no echo before the module went off the air");
                        // The module goes off the air: its survey port takes what comes and answers nothing.
                        module.Dispose();
                        using (var silent = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Parse("127.0.1.18"), 5050)))
                        {
                            // 5 timeouts of 1 s stop the survey; the stop waits 1 s for its answer.
                            for (var watch = System.Diagnostics.Stopwatch.StartNew(); watch.ElapsedMilliseconds < 10000;)
                            {
                                Application.DoEvents();
                                Thread.Sleep(20);
                            }
                            int stops = 0;
                            var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                            while (silent.Available > 0)
                                stops += System.Text.Encoding.ASCII.GetString(silent.Receive(ref from)) == "@01RESTART\r" ? 1 : 0;
                            Assert.Equal(1, stops);
                        }
                    }
                });
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedByThePromptAndByTheModule()
        {
            int mark = m_devices.Mark;
            string file = Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid().ToString("N") + ".cfg");
            var script = new Script()
                .Then("FormAdamTCPOther2", f =>
                {
                    Type(f, "txtIPAddress", "10.0.0.51");
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                    f.Close();
                })
                .Then("FormPassword", f => Password(f, "00000001"))
                .Then("FormPassword", f => Password(f, "wrong"));
            WithSearchPage(script, form =>
            {
                Select(form, 1);
                Call(form, "SettingBtn_Click");
                Select(form, 5);
                Call(form, "configurationExportToolStripMenuItem_Click");
            }, file);
            Assert.Equal(new[] { "INVALID PASSWORD: Please try again.", "FAILED: Invalid Password." }, script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.DoesNotContain(log, l => l.StartsWith("127.0.1.1:5048 set"));
            Assert.Contains("127.0.1.5:443 GET /config_file.cfg -> 401", log);
            Assert.Contains("127.0.1.5:5048 download mode off -> 0", log);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void InvalidAddressesAreRefusedBeforeAnythingIsSent()
        {
            int mark = m_devices.Mark;
            var script = new Script()
                .Then("FormAdamTCPOther2", f =>
                {
                    foreach (string ip in new[] { "127.0.1.1", "10.0.0", "10.0.300.1" })
                    {
                        Type(f, "txtIPAddress", ip);
                        Get<Button>(f, "btnApplyNetwork").PerformClick();
                    }
                    Type(f, "txtIPAddress", "10.0.0.52");
                    Type(f, "txtSubnetAddress", "255.0.255.0");
                    Get<Button>(f, "btnApplyNetwork").PerformClick();
                    f.Close();
                });
            WithSearchPage(script, form =>
            {
                Select(form, 1);
                Call(form, "SettingBtn_Click");
            });
            Assert.Equal(new[] { "INVALID IP ADDRESS: IP Address : 127.X.X.X reserved for loopback.", "INVALID IP ADDRESS: Please check the IP Address format.",
                "INVALID IP ADDRESS: Please check the IP Address format.", "INVALID SUBNET MASK: Please check the Subnet Mask format." }, script.Messages);
            Assert.DoesNotContain(m_devices.Since(mark), l => l.StartsWith("127.0.1.1:5048 set"));
        }

        [Fact]
        public void ModuleThatDoesNotAnswerFailsWithTheConnectionMessage()
        {
            var script = new Script();
            WithSearchPage(script, form =>
            {
                // A module that answered a search and has gone since.
                var gone = new ArrayList { new AdamInformation { IP = new byte[] { 127, 0, 1, 9 }, Mac = new byte[] { 2, 0, 127, 0, 1, 9 } } };
                ((AdamInformation)gone[0]).HardwareType[1] = 2;
                using (var setting = new FormWiseUDPOther())
                {
                    AdamSocket none = null;
                    setting.ReInitialize(0, ref gone, ref none, new[] { 2000, 500, 500, 500 }, "127.0.0.1");
                    Call(setting, "btnLocateFun_Click");
                    Call(setting, "btnResetPasswordFun_Click");
                    Call(setting, "ConfigFileExport", gone[0], "127.0.1.9", Path.Combine(Path.GetTempPath(), "none.cfg"), "root:00000000");
                }
                using (var survey = new FormWiseSiteSurvey((AdamInformation)gone[0]))
                {
                    Call(survey, "btnStart_Click");
                    Call(survey, "btnStart_Click"); // the listen port was given back
                    Assert.Equal("Start", Get<Button>(survey, "btnStart").Text);
                    // Mono lets a second socket share a held port; an exclusive one only takes a free port.
                    using (var port = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp) { ExclusiveAddressUse = true })
                        port.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, 8000));
                }
            });
            Assert.Equal(new[] { "LOCATE FAILED: Please check the connection and try again.", "RESET PASSWORD FAILED: Please check the connection and try again.",
                "FAILED: Please check the connection and try again.", "SEND FAILED: Failed to send starting command.", "SEND FAILED: Failed to send starting command." }, script.Messages);
        }

        /// <summary>A firmware file as VerifyFirmwareSignature reads it: a header (signature flag 0x04),
        /// the file table, 8 bytes of checksum, the payload, then the signature (r and s) made with key.</summary>
        private static byte[] Firmware(byte[] payload, ECPrivateKeyParameters key, bool flag = true)
        {
            var file = new MemoryStream();
            var writer = new BinaryWriter(file);
            writer.Write(new byte[] { (byte)'W', (byte)'F', (byte)'W', (byte)'1' });
            writer.Write((short)16);
            writer.Write((byte)(flag ? 0x04 : 0));
            writer.Write(new byte[3]);
            writer.Write((short)2);
            foreach (var entry in new[] { Tuple.Create("FW.bin", payload.Length), Tuple.Create("DS.bin", 64) })
            {
                writer.Write(System.Text.Encoding.ASCII.GetBytes(entry.Item1.PadRight(16, '\0')));
                writer.Write(entry.Item2);
            }
            writer.Write(new byte[8]);
            writer.Write(payload);
            var signer = new ECDsaSigner();
            signer.Init(true, key);
            BigInteger[] rs = signer.GenerateSignature(System.Security.Cryptography.SHA256.Create().ComputeHash(payload));
            writer.Write(BigIntegers.AsUnsignedByteArray(32, rs[0]));
            writer.Write(BigIntegers.AsUnsignedByteArray(32, rs[1]));
            return file.ToArray();
        }

        /// <summary>A P-256 key pair of the test's own and, for the duration of body, its self-signed
        /// certificate as DigitSigning.cer beside the program (the test host's folder).</summary>
        private static void WithTestCertificate(Action<ECPrivateKeyParameters> body)
        {
            var generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(Org.BouncyCastle.Asn1.X9.X9ObjectIdentifiers.Prime256v1, new SecureRandom()));
            AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(BigInteger.One);
            certificate.SetIssuerDN(new X509Name("CN=Test firmware signing"));
            certificate.SetSubjectDN(new X509Name("CN=Test firmware signing"));
            certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificate.SetNotAfter(DateTime.UtcNow.AddDays(1));
            certificate.SetPublicKey(pair.Public);
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DigitSigning.cer");
            File.WriteAllBytes(path, certificate.Generate(new Asn1SignatureFactory("SHA256WITHECDSA", pair.Private)).GetEncoded());
            try
            {
                body((ECPrivateKeyParameters)pair.Private);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SignedFirmwareIsUploadedInDownloadMode()
        {
            string file = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N") + ".bin");
            int mark = m_devices.Mark;
            var script = new Script().Then("FormPassword", f => Password(f, "00000000"));
            WithTestCertificate(key =>
            {
                File.WriteAllBytes(file, Firmware(System.Text.Encoding.ASCII.GetBytes("firmware A1.10"), key));
                try
                {
                    WithSearchPage(script, form =>
                    {
                        Select(form, 5);
                        Call(form, "firmwareUpgradeToolStripMenuItem_Click");
                    }, file);
                }
                finally
                {
                    File.Delete(file);
                }
            });
            Assert.Equal(new[] { "FISISHED.: Device will take some time to upgrade and reboot." }, script.Messages);
            string[] log = m_devices.Since(mark);
            Assert.Contains("127.0.1.5:5048 download mode on -> 0", log);
            Assert.Contains(log, l => l.StartsWith("127.0.1.5:443 POST /file_xfer -> 200 type=0 name=" + Path.GetFileName(file)));
        }

        [Fact]
        public void FirmwareThatTheCertificateDoesNotVerifyIsRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string unsigned = Path.Combine(dir, "unsigned.bin"), other = Path.Combine(dir, "other.bin"), tampered = Path.Combine(dir, "tampered.bin");
            int mark = m_devices.Mark;
            var script = new Script();
            try
            {
                var otherKey = new ECKeyPairGenerator();
                otherKey.Init(new ECKeyGenerationParameters(Org.BouncyCastle.Asn1.X9.X9ObjectIdentifiers.Prime256v1, new SecureRandom()));
                byte[] signedByOther = Firmware(new byte[] { 1, 2, 3 }, (ECPrivateKeyParameters)otherKey.GenerateKeyPair().Private);
                File.WriteAllBytes(unsigned, Firmware(new byte[] { 1, 2, 3 }, (ECPrivateKeyParameters)otherKey.GenerateKeyPair().Private, false));
                File.WriteAllBytes(other, signedByOther);
                // No certificate beside the program (as shipped): a signed file is refused too.
                WithSearchPage(script, form =>
                {
                    Select(form, 5);
                    Call(form, "firmwareUpgradeToolStripMenuItem_Click");
                    Call(form, "firmwareUpgradeToolStripMenuItem_Click");
                }, unsigned, other);
                WithTestCertificate(key =>
                {
                    byte[] file = Firmware(new byte[] { 1, 2, 3 }, key);
                    file[file.Length - 65]++; // the payload's last byte
                    File.WriteAllBytes(tampered, file);
                    WithSearchPage(script, form =>
                    {
                        Select(form, 5);
                        Call(form, "firmwareUpgradeToolStripMenuItem_Click");
                        Call(form, "firmwareUpgradeToolStripMenuItem_Click");
                    }, tampered, other);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
            Assert.Equal(4, script.Messages.Count);
            Assert.Equal("FAILED: Firmware File Signature Verify Failed.\r\n Signature Data Not Found.", script.Messages[0]);
            Assert.StartsWith("FAILED: Firmware File Signature Verify Failed.\r\n ", script.Messages[1]);
            Assert.Equal(new[] { "FAILED: Firmware File Signature Verify Failed.", "FAILED: Firmware File Signature Verify Failed." }, script.Messages.Skip(2).Take(2));
            Assert.DoesNotContain(m_devices.Since(mark), l => l.Contains("download mode"));
        }
    }
}
