using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Advantech.Adam;
using Microsoft.Win32;
using WISEStudio;
using Xunit;

namespace Tests
{
    public class MonitorDevices : DeviceStandIn
    {
        public MonitorDevices() : base("127.0.0.12,model=WISE-4012,fw=A1.10,rssi=4,ssid=LabAP",
            "127.0.0.13,model=WISE-4220,fw=B2.00,account=admin,password=secret,rssi=1,ssid=Office")
        {
        }
    }

    /// <summary>
    /// The monitor pages of 003 driven through their own handlers: the edit page saves a map and
    /// opens it again, the view page polls the devices of a map (the device stand-in plays them).
    /// </summary>
    public class MonitorPageTests : IClassFixture<MonitorDevices>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const string XmlPathKey = @"Software\Advantech\WISE Studio";
        private readonly MonitorDevices m_devices;

        public MonitorPageTests(MonitorDevices devices)
        {
            m_devices = devices;
        }

        private static void Click(Form page, string handler)
        {
            page.GetType().GetMethod(handler, Private).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        private static void Mouse(Form page, string handler, int x, int y)
        {
            page.GetType().GetMethod(handler, Private).Invoke(page, new object[] { page, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private static T Field<T>(Form page, string name)
        {
            return (T)page.GetType().GetField(name, Private).GetValue(page);
        }

        [Fact]
        public void EditPageSavesMapAndOpensItAgain()
        {
            string dir = Path.Combine(Path.GetTempPath(), "monitor-map-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The file dialogs open in the folder the pages remember.
            Registry.CurrentUser.CreateSubKey(XmlPathKey).SetValue("xmlFileInitialPath", dir);
            try
            {
                ModalDialogs.Run(() =>
                {
                    var edit = new FormMonitorEditMode(IPAddress.Loopback);
                    edit.AddGObject(400, 100, "Router", null, "LabAP", null, null, null, null);
                    edit.AddGObject(300, 250, "WISE-4000", "WISE-4012", "WISE-4012_A", "127.0.0.12", "00-D0-C9-00-00-12", "LabAP", "A1.10 B02");
                    var save = new ModalDialogs(null, "map.xml");
                    save.During(() => Click(edit, "SaveXmlBtn_Click"));
                    Assert.Single(save.Closed);

                    var again = new FormMonitorEditMode(IPAddress.Loopback);
                    new ModalDialogs(null, "map.xml").During(() => Click(again, "OpenXmlBtn_Click"));
                    Assert.Equal(2, Obj.Total);
                    GObject[] objects = again.GNetwork.GObjects.Take(again.GNetwork.GetTotalExistNode()).ToArray();
                    Assert.Equal(new[] { "LabAP", "WISE-4012_A" }, objects.Select(o => o.Name).ToArray());
                    Assert.Equal(new[] { "Router", "WISE-4000" }, objects.Select(o => o.Series).ToArray());
                    Assert.Equal("LabAP", objects[1].root);
                    Assert.Equal(new[] { 300, 250 }, new[] { objects[1].x1, objects[1].y1 });
                    Assert.Equal("127.0.0.12", objects[1].IPAddress);
                    Assert.Equal("00-D0-C9-00-00-12", objects[1].MAC);
                    Assert.Equal("WISE-4012", objects[1].Model);
                    Assert.Equal("A1.10 B02", objects[1].FWVer);

                    // A map with a background keeps it when it is saved again.
                    string picture = Path.Combine(dir, "floor.png");
                    using (var bitmap = new System.Drawing.Bitmap(8, 8))
                        bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
                    File.WriteAllText(Path.Combine(dir, "floor.xml"), "<?xml version=\"1.0\"?><ArrayOfGObject><Background>&lt;![CDATA[" + picture + "]]&gt;</Background></ArrayOfGObject>");
                    var floor = new FormMonitorEditMode(IPAddress.Loopback);
                    new ModalDialogs(null, "floor.xml").During(() => Click(floor, "OpenXmlBtn_Click"));
                    new ModalDialogs(null, "floor2.xml").During(() => Click(floor, "SaveXmlBtn_Click"));
                    var reopened = new FormMonitorEditMode(IPAddress.Loopback);
                    new ModalDialogs(null, "floor2.xml").During(() => Click(reopened, "OpenXmlBtn_Click"));
                    Assert.NotNull(Field<Panel>(reopened, "PanelTopology").BackgroundImage);
                });
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(XmlPathKey, false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EditPageMovesTheObjectDragged()
        {
            ModalDialogs.Run(() =>
            {
                var edit = new FormMonitorEditMode(IPAddress.Loopback);
                edit.AddGObject(100, 100, "WISE-4000", "WISE-4012", "A", "127.0.0.12", "00-D0-C9-00-00-12", null, null);
                edit.AddGObject(300, 100, "WISE-4000", "WISE-4012", "B", "127.0.0.13", "00-D0-C9-00-00-13", null, null);
                GObject a = edit.GNetwork.GObjects[0], b = edit.GNetwork.GObjects[1];

                // A is dragged across B and dropped on a free spot.
                Mouse(edit, "PanelTopology_MouseDown", 105, 105);
                Mouse(edit, "PanelTopology_MouseMove", 305, 105);
                Mouse(edit, "PanelTopology_MouseMove", 500, 300);
                System.Threading.Thread.Sleep(200);
                Mouse(edit, "PanelTopology_MouseUp", 500, 300);
                Assert.Equal(new[] { 500, 300, 300, 100 }, new[] { a.x1, a.y1, b.x1, b.y1 });

                // A quick click on B is no drag, nor is a later slow click on a free spot.
                Mouse(edit, "PanelTopology_MouseDown", 305, 105);
                Mouse(edit, "PanelTopology_MouseUp", 305, 105);
                Mouse(edit, "PanelTopology_MouseDown", 600, 400);
                System.Threading.Thread.Sleep(200);
                Mouse(edit, "PanelTopology_MouseUp", 600, 400);
                Assert.Equal(new[] { 500, 300, 300, 100 }, new[] { a.x1, a.y1, b.x1, b.y1 });
            });
        }

        [Fact]
        public void ViewPagePollsDevicesAndShowsTheirState()
        {
            string[] local;
            Assert.True(AdamSocket.GetLocalNetwork(out local));
            ModalDialogs.Run(() =>
            {
                // The page polls only when its adapter's address is one of the host's.
                var view = new FormMonitorViewMode(IPAddress.Parse(local[0]));
                view.Show();
                GObject[] map =
                {
                    new GObject { Name = "LabAP", Series = "Router", x1 = 300, y1 = 20, x2 = 348, y2 = 68 },
                    new GObject { Name = "A", Series = "WISE-4000", IPAddress = "127.0.0.12", x1 = 100, y1 = 200, x2 = 148, y2 = 248 },
                    new GObject { Name = "B", Series = "WISE-4200", IPAddress = "127.0.0.13", UserName = "admin", Password = "secret", x1 = 300, y1 = 200, x2 = 348, y2 = 248 },
                    // Nothing answers there.
                    new GObject { Name = "C", Series = "WISE-4000", IPAddress = "127.0.0.19", x1 = 500, y1 = 200, x2 = 548, y2 = 248 },
                    new GObject { Name = "PC", Series = "Root", x1 = 500, y1 = 20, x2 = 548, y2 = 68 },
                };
                map.CopyTo(view.GNetwork.GObjects, 0);
                Obj.Total = map.Length;
                int mark = m_devices.Mark;
                var dialogs = new ModalDialogs();
                dialogs.During(() => Click(view, "RefreshBtn_Click"));
                Assert.Empty(dialogs.Closed);
                // A device that answers is asked once a pass.
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.13:80 GET /net_basic"));
                Assert.Single(m_devices.Since(mark), l => l.StartsWith("127.0.0.12:80 GET /profile"));

                Assert.Equal(new[] { "WISE-4012", "A1.10", "LabAP", "255.0.0.0" }, new[] { map[1].Model, map[1].FWVer, map[1].root, map[1].SubnetMask });
                Assert.Equal(4, map[1].Signal);
                Assert.Equal(new[] { "WISE-4220", "B2.00", "Office" }, new[] { map[2].Model, map[2].FWVer, map[2].root });
                Assert.Equal(1, map[2].Signal);
                Assert.Equal(5, map[3].Signal);
                Assert.NotEqual("", map[3].LostTime);

                // The next pass reaches A with the same account as the first.
                dialogs.During(() => Click(view, "RefreshBtn_Click"));
                Assert.Equal(new[] { 4, 1 }, new[] { map[1].Signal, map[2].Signal });

                // Clicking a device shows its panel.
                view.GetType().GetMethod("PanelTopology_MouseClick", Private).Invoke(view, new object[] { view, new MouseEventArgs(MouseButtons.Left, 1, 310, 210, 0) });
                Func<string, string> text = name => ((Control)typeof(FormMonitorViewMode).GetField(name, Private).GetValue(view)).Text;
                Assert.Equal(new[] { "B", "WISE-4220", "127.0.0.13", ((CommonControl.SignalLevel)1).ToString() },
                    new[] { text("DeviceName"), text("ModelName"), text("IPAddr"), text("Signal") });
                Mouse(view, "PanelTopology_MouseClick", 510, 30);
                Assert.Equal("PC", text("DeviceName"));
                view.Close();
            });
        }

        [Fact]
        public void ViewPageMonitorsWhileTheWindowKeepsAnswering()
        {
            string[] local;
            Assert.True(AdamSocket.GetLocalNetwork(out local));
            ModalDialogs.Run(() =>
            {
                // The worker reports each pass's end through Mono's WindowsFormsSynchronizationContext,
                // which posts to a control made on the first thread that used it (an earlier test's):
                // it is made again on this thread, as in a run it lives on the program's UI thread.
                var marshal = new Control();
                marshal.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, marshal);
                var view = new FormMonitorViewMode(IPAddress.Parse(local[0]));
                view.Show();
                view.GNetwork.GObjects[0] = new GObject { Name = "A", Series = "WISE-4000", IPAddress = "127.0.0.12", x1 = 100, y1 = 200, x2 = 148, y2 = 248 };
                Obj.Total = 1;
                var interval = Field<ToolStripTextBox>(view, "IntervalText");
                var worker = Field<System.ComponentModel.BackgroundWorker>(view, "bgwWorker");

                // An interval that is no number of seconds starts nothing.
                interval.Text = "";
                var dialogs = new ModalDialogs();
                dialogs.During(() => Click(view, "StartBtn_Click"));
                Assert.Single(dialogs.Closed);
                Assert.False(Field<bool>(view, "StartScan"));

                // Between passes the window goes on handling its messages.
                interval.Text = "2";
                Click(view, "StartBtn_Click");
                var clock = System.Diagnostics.Stopwatch.StartNew();
                long last = 0, longest = 0;
                using (var tick = new Timer { Interval = 50 })
                {
                    tick.Tick += (s, e) => { longest = Math.Max(longest, clock.ElapsedMilliseconds - last); last = clock.ElapsedMilliseconds; };
                    tick.Start();
                    while (clock.ElapsedMilliseconds < 5000)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                Click(view, "StartBtn_Click");
                while (worker.IsBusy)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.InRange(longest, 0, 1000);
                Assert.True(int.Parse(Field<Control>(view, "ScanCount").Text) >= 2);
                view.Close();
            });
        }
    }
}
