using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.AdamForm;
using Advantech.Common;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using WebServer;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The serial page's jobs (the dialogs and views FormComPort opens) against the module
    /// stand-in.
    /// </summary>
    [Collection("Serial line")]
    public class SerialPageTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object o, Type type, string name)
        {
            return type.GetField(name, Private).GetValue(o);
        }

        private static void Call(object o, Type type, string name)
        {
            type.GetMethod(name, Private).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The search of the dialog at 115200 baud over addresses 1 to lastAddress.</summary>
        private static void Search(FormCOMSearch frm, int lastAddress)
        {
            ((ComboBox)Field(frm, typeof(FormCOMSearch), "cbxBaudrate")).SelectedIndex = 7;
            ((NumericUpDown)Field(frm, typeof(FormCOMSearch), "numEnd")).Value = lastAddress;
            Call(frm, typeof(FormCOMSearch), "btnSearch_Click");
        }

        [Fact]
        public void ModbusSearchFindsTheModulesOnTheLine()
        {
            var com = new AdamCom(0);
            var found = new ArrayList();
            using (var frm = new FormCOMSearch(SerialLine.Com, ref com, ref found))
                Search(frm, 3);

            Assert.Equal(new[] { SerialLine.Unit, SerialLine.OtherUnit }, found.Cast<SerialDeviceInfom>().Select(d => d.address));
            // the caller's link now holds the search's port settings, for FormS235Modbus
            com.GetComPortState(out Baudrate baudrate, out _, out _, out _);
            Assert.Equal(Baudrate.Baud_115200, baudrate);
            Assert.False(com.IsOpen);
        }

        [Fact]
        public void Rs485SearchFindsTheModulesByName()
        {
            var com = new AdamCom(0);
            var found = new ArrayList();
            using (var frm = new FormDeviceListSearch(SerialLine.Com, ref com, ref found))
            {
                Search(frm, 3);
                Assert.Equal(Baudrate.Baud_115200, frm.m_baudrate);
            }
            Assert.Equal(new[] { SerialLine.Unit, SerialLine.OtherUnit }, found.Cast<SerialDeviceInfom>().Select(d => d.address));
            Assert.All(found.Cast<SerialDeviceInfom>(), d => Assert.Equal("SL8-StandIn", d.moduleName));
        }

        [Fact]
        public void WebUtilityServesTheModuleAtTheChosenAddress()
        {
            using (var frm = new FormLTEHtml(SerialLine.Com, new ComSetting()))
            {
                frm.SearchRestfulModbus(SerialLine.OtherUnit, Baudrate.Baud_115200);
                string page = ((ChromiumWebBrowser)Field(frm, typeof(FormLTEHtml), "browser")).Address;
                Assert.EndsWith("/profile", page);
                Assert.Equal(HttpStatusCode.OK, SerialWebServerTests.Http("GET", page, null, out JObject profile));
                Assert.Equal("SL8-StandIn", (string)profile["Id"]);
                string server = page.Substring(0, page.Length - "profile".Length);
                SerialWebServerTests.Http("GET", server + "serial_config/slot_0", null, out JObject serial);
                Assert.Equal(SerialLine.OtherUnit, (int)serial["Id"]);

                frm.CloseVComPort();
                Assert.Throws<WebException>(() => SerialWebServerTests.Http("GET", page, null, out _));
            }
        }

        [Fact]
        public void S235ViewReadsTheChannelsAndExportsAndImportsTheCfg()
        {
            var com = new AdamCom(0);
            com.SetComPortState(Baudrate.Baud_115200, Databits.Eight, Parity.None, Stopbits.One);
            string dir = Path.Combine(Path.GetTempPath(), "s235-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Func<string, byte[]> read = name => File.ReadAllBytes(Path.Combine(dir, name));
            var dialogs = new ModalDialogs(null, "a.cfg", "b.cfg", "d.cfg", "e.cfg", "a.cfg", "c.cfg");
            try
            {
                ModalDialogs.Run(() =>
                {
                    using (var frm = new FormS235Modbus(SerialLine.Com, com))
                    {
                        Action<string> click = handler => dialogs.During(() => Call(frm, typeof(FormS235Modbus), handler));
                        try
                        {
                            // The user picks the folder; Mono's dialog otherwise opens in the one it last used.
                            foreach (string dialog in new[] { "saveFileDialog", "openFileDialog" })
                                ((FileDialog)Field(frm, typeof(FormS235Modbus), dialog)).InitialDirectory = dir;
                            Assert.True(frm.StartModbusQuery(SerialLine.Unit));
                            Call(frm, typeof(FormS235Modbus), "timerQuery_Tick");
                            var grid = (DataGridView)Field(frm, typeof(FormS235Modbus), "dataGridView");
                            Assert.Equal(8, grid.Rows.Count);
                            Assert.Equal("0x000001F4", grid.Rows[3].Cells[2].Value); // 500 lx

                            click("button_export_cfg_Click");
                            // change the config through the module's REST side; the next export differs
                            frm.CloseComPort();
                            var web = new WISEWebServer(SerialLine.Com, new ComSetting { Baudrate = Baudrate.Baud_115200 }) { Address = SerialLine.Unit };
                            Assert.True(web.Start());
                            SerialWebServerTests.Http("GET", web.Url + "profile", null, out _);
                            Assert.Equal(HttpStatusCode.OK, SerialWebServerTests.Http("PATCH", web.Url + "slsensor_config/slot_0/ch_0", "{\"Ch\":0,\"HiA\":700}", out _));
                            web.Stop();
                            Assert.True(frm.StartModbusQuery(SerialLine.Unit));
                            click("button_export_cfg_Click");

                            // a config of odd length whose registers fill whole pages of 112: the
                            // first file with channel 0's tag (block 1: 48 bytes of numbers, then the
                            // tag) 85 characters longer, 671 bytes in 336 registers
                            byte[] a = read("a.cfg");
                            byte[] tag = Encoding.ASCII.GetBytes("CH0".PadRight(88, '-'));
                            File.WriteAllBytes(Path.Combine(dir, "d.cfg"), new byte[] { 1, 0, 48 + 1 + 88 }.Concat(a.Skip(3).Take(48))
                                .Concat(new[] { (byte)tag.Length }).Concat(tag).Concat(a.Skip(3 + 48 + 1 + 3)).ToArray());
                            click("button_import_fig_Click");
                            click("button_export_cfg_Click");

                            // importing the first file brings its config back
                            click("button_import_fig_Click");
                            click("button_export_cfg_Click");
                        }
                        finally
                        {
                            frm.CloseComPort();
                        }
                    }
                });
                Assert.Equal(new[] { "EXPORT CFG FILE DONE", "EXPORT CFG FILE DONE", "IMPORT CFG FILE DONE", "EXPORT CFG FILE DONE", "IMPORT CFG FILE DONE", "EXPORT CFG FILE DONE" }, dialogs.Closed);
                Assert.NotEqual(read("a.cfg"), read("b.cfg"));
                Assert.Equal(671, read("d.cfg").Length);
                Assert.Equal(read("d.cfg"), read("e.cfg"));
                Assert.Equal(read("a.cfg"), read("c.cfg"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
