using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Advantech.AdamForm;
using WISEStudio;
using Xunit;

namespace Tests
{
    // 003's main window and its common dialogs.
    public class MainWindowTests
    {
        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string name)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Runs show on this thread while a UI timer presses buttons on the open MsgBox
        /// whose text is press (FormAPSelection shows one when no access point is in sight), and
        /// closes whatever modal form is still open after 15 s so that nothing hangs.</summary>
        static T WithDialogs<T>(Func<T> show, string press = "OK")
        {
            DateTime until = DateTime.Now.AddSeconds(15);
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        Button b = f.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>()).FirstOrDefault(x => x.Text == press);
                        if (f is MsgBox && b != null)
                            b.PerformClick();
                        else if (DateTime.Now > until && f.Modal)
                            f.Close();
                    }
                };
                timer.Start();
                return show();
            }
        }

        [Fact]
        public void MainWindowListsAdaptersAndOpensConfigurationForOne()
        {
            MainForm main = new MainForm();
            try
            {
                main.Show();
                CommonControl.EthInfo[] list = main.EthernetList.Cast<CommonControl.EthInfo>().ToArray();
                Assert.Contains(list, e => e.IPAddress == "127.0.0.1");

                FlowLayoutPanel tiles = Get<FlowLayoutPanel>(main, "panelTiles");
                Assert.Equal(list.Length, tiles.Controls.Count);
                WirePage lo = tiles.Controls.OfType<WirePage>().Single(t => t.IPaddress.ToString() == "127.0.0.1");

                WithDialogs(() => { lo.WireBtn.PerformClick(); return 0; });

                FormWireless page = Get<FormWireless>(main, "m_formWireless");
                Assert.False(page.TopLevel);
                Assert.Same(Get<Panel>(main, "panelConfig"), page.Parent);
                Assert.Equal(lo.MACAddress, page.MacAddress);
                Assert.Equal(MaterialSkin.MaterialSkinManager.Instance.GetFlatButtonPressedBackgroundColor(), lo.BackColor);
                Assert.All(tiles.Controls.Cast<Control>().Where(t => t != lo), t => Assert.Equal(System.Drawing.Color.White, t.BackColor));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ClosingTheMainWindowClosesTheSerialPage()
        {
            MainForm main = new MainForm();
            main.Show();
            TreeView tree = Get<TreeView>(main, "treeMain");
            Assert.Equal(new[] { "Serial", "Ethernet" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            tree.SelectedNode = tree.Nodes[0];
            FormComPort comPort = Get<FormComPort>(main, "m_formComPort");
            Assert.True(comPort.Visible);

            main.Close();
            Assert.True(comPort.IsDisposed);
        }

        /// <summary>The setting callers treat default(PasswordResult), PasswordOK, as accepted.</summary>
        [Theory]
        [InlineData("secret", PasswordResult.PasswordOK)]
        [InlineData("guess", PasswordResult.PasswordInvalid)]
        [InlineData(null, PasswordResult.PasswordCancel)]
        public void PasswordPromptChecksTheModulePassword(string typed, PasswordResult expected)
        {
            using (FormPassword pwd = new FormPassword("secret"))
            {
                pwd.Shown += (s, e) =>
                {
                    if (typed == null)
                    {
                        pwd.Close();
                        return;
                    }
                    Get<TextBox>(pwd, "txtPassword").Text = typed;
                    Get<Button>(pwd, "btnOK").PerformClick();
                };
                WithDialogs(() => pwd.ShowDialog());
                Assert.Equal(expected, pwd.LastResult);
            }
        }

        [Fact]
        public void AccountPromptLeavesTheCheckToTheModule()
        {
            using (FormPassword pwd = new FormPassword(Advantech.Adam.AdamType.APAX5000, "127.0.0.2", true))
            {
                Get<TextBox>(pwd, "txtPassword").Text = "pw";
                Call(pwd, "btnOK_Click");
                Assert.Equal(PasswordResult.PasswordNeedVerify, pwd.LastResult);
                Assert.Equal("root:pw", pwd.Account + ':' + pwd.LastPassword);
            }
        }

        [Theory]
        [InlineData("NO", DialogResult.No)]
        [InlineData("YES", DialogResult.Yes)]
        public void MessageBoxReturnsThePressedButton(string press, DialogResult expected)
        {
            Assert.Equal(expected, WithDialogs(() => UtClass.ShowMessage("WARNING", "Apply any way?", BtnType.BtnYesNo, null), press));
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void WaitDialogRunsTheWorkAndReportsTheOutcome(bool fail, bool expected)
        {
            bool? reported = null;
            FormWait wait = new FormWait("Working...", () => { if (fail) throw new InvalidOperationException(); }, ProgressBarStyle.Marquee);
            wait.EvtWaitingCompelted += ok => { reported = ok; wait.CloseForm(); };
            WithDialogs(() => wait.ShowDialog());
            Assert.Equal(expected, reported);
        }

        [Fact]
        public void EthernetSettingShowsTheAdapterOfTheMac()
        {
            using (FormEtherSetting page = new FormEtherSetting(""))
            {
                Assert.Equal("127.0.0.1", Get<Label>(page, "lblIP").Text);
                Assert.Equal("255.0.0.0", Get<Label>(page, "lblMask").Text);
            }
        }

        [Fact]
        public void WebPageResourcesAreReadWhateverTheirWrapper()
        {
            web_resource.sys_control control;
            Assert.True(web_resource.GetHttpUrlProfile("<control><MAC>00-D0-C9-01-02-03</MAC><Rst>1</Rst></control>", out control));
            Assert.Equal("00-D0-C9-01-02-03", control.MAC);
            Assert.Equal(1, control.Rst);
            web_resource.profile profile;
            Assert.True(web_resource.GetHttpUrlProfile("<profile><Dev><FwVer>A1.02 B03</FwVer></Dev></profile>", out profile));
            Assert.Equal("A1.02 B03", profile.Dev.FwVer);
            Assert.False(web_resource.GetHttpUrlProfile("{\"MAC\":1}", out profile));
        }

        /// <summary>FormMonitorViewMode turns Model back into DeviceID[0]: 106 when it holds "LAN".</summary>
        [Theory]
        [InlineData(0x6A12, "WISE-4012/LAN")]
        [InlineData(0x6B50, "WISE-4050")]
        public void ModuleNameFollowsTheDeviceId(int id, string module)
        {
            Assert.Equal(module, new CommonControl().GetWise4000ModuleString((CommonControl.Wise4000Type)id));
        }
    }
}
