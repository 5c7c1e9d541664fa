using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Advantech.Adam;
using WISE_FW_Upgrade;
using Xunit;

namespace Tests
{
    public class FwUpgradeDevices : DeviceStandIn
    {
        public FwUpgradeDevices() : base("127.0.0.2,fw=B1.01",
            "127.0.0.3,model=WISE-4051,profile=flat,sensor=4,fw=A2.03",
            "127.0.0.4,model=WISE-1000,profile=slot,fw=C3.00,port=8080",
            "127.0.0.6,model=WISE-4051,profile=flat,sensor=2,password=secret,port=8080")
        {
        }
    }

    /// <summary>
    /// Form1 of 002 on a UI thread of its own, driven through its own handlers, against the device
    /// stand-in. File dialogs are skipped by doing what the handlers do with the chosen file.
    /// </summary>
    public class FwUpgradeTests : IClassFixture<FwUpgradeDevices>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const string Dev2 = "127.0.0.2,root,00000000", Dev3 = "127.0.0.3,root,00000000";
        private readonly FwUpgradeDevices m_devices;

        public FwUpgradeTests(FwUpgradeDevices devices)
        {
            m_devices = devices;
        }

        private sealed class Host : IDisposable
        {
            public Form1 Form;
            private readonly Thread m_thread;

            public Host()
            {
                var shown = new ManualResetEventSlim();
                m_thread = new Thread(() =>
                {
                    Form = new Form1();
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                });
                m_thread.SetApartmentState(ApartmentState.STA);
                m_thread.IsBackground = true;
                m_thread.Start();
                Assert.True(shown.Wait(30000), "Form1 did not show");
            }

            public DataGridView Grid { get { return Field<DataGridView>("deviceGridView"); } }

            public T Field<T>(string name)
            {
                return (T)typeof(Form1).GetField(name, Private).GetValue(Form);
            }

            public T Do<T>(Func<T> f)
            {
                return (T)Form.Invoke(f);
            }

            public void Do(Action a)
            {
                Form.Invoke(a);
            }

            /// <summary>Runs a handler of Form1 on the UI thread, then waits for the workers it started.</summary>
            public void Click(string handler)
            {
                Do(() => typeof(Form1).GetMethod(handler, Private).Invoke(Form, new object[] { Form, EventArgs.Empty }));
                WaitIdle();
            }

            public void WaitIdle()
            {
                for (int i = 0; i < 600 && Field<Thread[]>("m_taskThreads").Any(t => t != null && t.IsAlive); i++)
                    Thread.Sleep(100);
                Assert.DoesNotContain(Field<Thread[]>("m_taskThreads"), t => t != null && t.IsAlive);
            }

            /// <summary>What btnBrowseCsvFile_Click does with the file chosen, then ticks "select all".</summary>
            public void LoadCsv(params string[] lines)
            {
                string path = Path.GetTempFileName();
                File.WriteAllLines(path, lines);
                Do(() =>
                {
                    var table = (DataTable)Type.GetType("WISE_FW_Upgrade.CsvDataGridView, WISEFWUpgrade")
                        .GetMethod("ReadCsvToDataTable").Invoke(null, new object[] { path, false });
                    typeof(Form1).GetField("m_dt", Private).SetValue(Form, table);
                    Grid.DataSource = table;
                    Field<CheckBox>("chkBoxSelectAll").Checked = true;
                });
            }

            /// <summary>Picks the mode in the combo box and, as btnBrowseFwFile_Click does, the file.</summary>
            public void Mode(int mode, byte[] file)
            {
                string path = Path.GetTempFileName();
                File.WriteAllBytes(path, file);
                Do(() =>
                {
                    Field<ComboBox>("dispatchType").SelectedIndex = mode;
                    typeof(Form1).GetField("m_FwUpgradeFilePath", Private).SetValue(Form, path);
                });
            }

            public string Cell(int row, int column)
            {
                return Do(() => Convert.ToString(Grid.Rows[row].Cells[column].Value));
            }

            public bool Exited(int ms)
            {
                return m_thread.Join(ms);
            }

            public void Dispose()
            {
                if (!m_thread.IsAlive)
                    return;
                WaitIdle();
                Do(() => Form.Close());
                Assert.True(m_thread.Join(30000), "Form1 did not close");
            }
        }

        [Fact]
        public void LoadSelectAndMaskPasswords()
        {
            using (var host = new Host())
            {
                host.LoadCsv(Dev2, "", "127.0.0.3:8080,admin,secret");
                Assert.Equal(2, host.Do(() => host.Grid.RowCount));
                Assert.Equal("127.0.0.3:8080", host.Cell(1, 2));
                Assert.Equal("admin", host.Cell(1, 3));
                Assert.Equal("secret", host.Cell(1, 4));
                Assert.Equal("********", host.Do(() => host.Grid.Rows[1].Cells[4].FormattedValue));
                Assert.Equal("True True", host.Cell(0, 0) + " " + host.Cell(1, 0));

                host.Do(() => host.Field<CheckBox>("chkBoxSelectAll").Checked = false);
                Assert.Equal("False False", host.Cell(0, 0) + " " + host.Cell(1, 0));

                // Editing the password starts from the real value, not the mask.
                string editing = host.Do(() =>
                {
                    host.Grid.CurrentCell = host.Grid.Rows[1].Cells[4];
                    host.Grid.BeginEdit(false);
                    string text = host.Grid.EditingControl.Text;
                    host.Grid.EditingControl.Text = "changed";
                    host.Grid.EndEdit();
                    return text;
                });
                Assert.Equal("secret", editing);
                Assert.Equal("changed", host.Cell(1, 4));
            }
        }

        [Fact]
        public void ScanFillsModelFirmwareAndSensor()
        {
            using (var host = new Host())
            {
                int mark = m_devices.Mark;
                host.LoadCsv(Dev2, Dev3);
                host.Click("btnScan_Click");
                Assert.Equal("WISE-4012|B1.01|Success", host.Cell(0, 5) + "|" + host.Cell(0, 6) + "|" + host.Cell(0, 7));
                Assert.Equal("WISE-4051 (sensor : WISE2460)|A2.03|Success", host.Cell(1, 5) + "|" + host.Cell(1, 6) + "|" + host.Cell(1, 7));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.3:80 PATCH /serial_config/com_1 -> 200 BR=3"));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.3:502 unit 1 fc 4 read input registers FFE1h count 1"));
                Assert.True(host.Field<Button>("btnExportCsv").Enabled);
            }
        }

        [Fact]
        public void UploadSendsTheFileWithTheModesType()
        {
            using (var host = new Host())
            {
                host.LoadCsv(Dev2, Dev3);
                foreach (var mode in new[] { new { Index = 0, Type = "type=0 name=wise_fw.bin" }, new { Index = 2, Type = "type=10 name=config_file.cfg" } })
                {
                    int mark = m_devices.Mark;
                    host.Mode(mode.Index, new byte[3000]);
                    host.Click("btnStart_Click");
                    Assert.Equal("Upload Finish|Upload Finish", host.Cell(0, 7) + "|" + host.Cell(1, 7));
                    foreach (string ip in new[] { "127.0.0.2", "127.0.0.3" })
                        m_devices.Logged(mark, l => l == ip + ":80 POST /file_xfer -> 200 " + mode.Type + " length=3000 received=3000");
                }
            }
        }

        [Fact]
        public void SensorUploadWritesTheFileRecords()
        {
            using (var host = new Host())
            {
                int mark = m_devices.Mark;
                host.LoadCsv(Dev3, "127.0.0.6:8080,root,secret", Dev2);
                host.Click("btnScan_Click");
                // Each device is probed on its row's own port and account and keeps its own sensor.
                Assert.Equal("WISE-4051 (sensor : WISES100)|Success", host.Cell(1, 5) + "|" + host.Cell(1, 7));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.6:8080 PATCH /serial_config/com_1 -> 200 BR=3"));
                // 301 bytes: one slice of 122 registers, then 29 registers whose last byte is padding.
                byte[] file = Enumerable.Range(0, 301).Select(i => (byte)(i * 7)).ToArray();
                host.Mode(3, file);
                host.Click("btnStart_Click");
                Assert.Equal("Upload Finish|Upload Finish|Error: No Sensor Detected.", host.Cell(0, 7) + "|" + host.Cell(1, 7) + "|" + host.Cell(2, 7));

                var socket = new AdamSocket(AdamType.AdamModbus);
                Assert.True(socket.Connect("127.0.0.3", System.Net.Sockets.ProtocolType.Tcp, 502));
                var read = new[] { new Modbus.ReadFileSubRequest { FileNumber = 4, RecordNumber = 0, RecordLength = 2 } };
                Assert.True(socket.Modbus(1).ReadFileRecord(read, out byte[] header));
                Assert.Equal(new byte[] { 5, 6, 0x01, 0x2D, 0, 0 }, header);
                byte[] data = new byte[0];
                for (ushort record = 0; record < 151; record += 100)
                {
                    read = new[] { new Modbus.ReadFileSubRequest { FileNumber = 3, RecordNumber = record, RecordLength = (ushort)Math.Min(100, 151 - record) } };
                    Assert.True(socket.Modbus(1).ReadFileRecord(read, out byte[] part));
                    data = data.Concat(part.Skip(2)).ToArray();
                }
                socket.Disconnect();
                Assert.Equal(file.Concat(new byte[1]), data);

                // The WISE-S100 takes its header in file 2.
                Assert.True(socket.Connect("127.0.0.6", System.Net.Sockets.ProtocolType.Tcp, 502));
                read = new[] { new Modbus.ReadFileSubRequest { FileNumber = 2, RecordNumber = 0, RecordLength = 2 } };
                Assert.True(socket.Modbus(1).ReadFileRecord(read, out header));
                socket.Disconnect();
                Assert.Equal(new byte[] { 5, 6, 0x01, 0x2D, 0, 0 }, header);
            }
        }

        [Fact]
        public void RestartPatchesEachSelectedDevice()
        {
            using (var host = new Host())
            {
                int mark = m_devices.Mark;
                host.LoadCsv(Dev2, Dev3);
                host.Click("btnRestart_Click");
                Assert.Equal("Restart Finish|Restart Finish", host.Cell(0, 7) + "|" + host.Cell(1, 7));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.2:80 PATCH /control -> 200 Rst=1"));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.3:80 PATCH /control -> 200 Rst=1"));
            }
        }

        [Fact]
        public void StopLeavesTheRowsNotYetStarted()
        {
            using (var host = new Host())
            {
                host.LoadCsv(Enumerable.Repeat(Dev2, 8).ToArray());
                host.Mode(0, new byte[10]);
                foreach (var pair in new[] { new[] { "btnStart_Click", "btnStop_Click" }, new[] { "btnScan_Click", "btnStopScan_Click" }, new[] { "btnRestart_Click", "btnStopRestart_Click" } })
                {
                    host.Do(() =>
                    {
                        typeof(Form1).GetMethod(pair[0], Private).Invoke(host.Form, new object[] { null, EventArgs.Empty });
                        typeof(Form1).GetMethod(pair[1], Private).Invoke(host.Form, new object[] { null, EventArgs.Empty });
                    });
                    host.WaitIdle();
                    // Each of the three workers finishes at most the row it holds.
                    Assert.InRange(Enumerable.Range(0, 8).Count(row => host.Cell(row, 7) != ""), 0, 3);
                    Assert.True(host.Field<Button>("btnStart").Enabled);
                }
            }
        }

        [Fact]
        public void ExportWritesTheGrid()
        {
            using (var host = new Host())
            {
                host.LoadCsv(Dev2, "127.0.0.3,admin,x");
                host.Do(() => host.Field<CheckBox>("chkBoxSelectAll").Checked = false);
                host.Do(() => host.Grid[0, 0].Value = true);
                host.Click("btnScan_Click");
                string path = Path.GetTempFileName();
                // What btnExportCsv_Click does with the file chosen in its dialog.
                host.Do(() => Type.GetType("WISE_FW_Upgrade.CsvDataGridView, WISEFWUpgrade").GetMethod("ExportDatagridToCsv")
                    .Invoke(null, new object[] { host.Grid, path, null, false }));
                Assert.Equal("127.0.0.2,root,00000000,WISE-4012,B1.01,Success\r\n127.0.0.3,admin,x,,,", File.ReadAllText(path));

                // A password with a comma or a quote is written quoted and loads back whole.
                host.Do(() => host.Grid[4, 1].Value = "a,\"b");
                host.Do(() => Type.GetType("WISE_FW_Upgrade.CsvDataGridView, WISEFWUpgrade").GetMethod("ExportDatagridToCsv")
                    .Invoke(null, new object[] { host.Grid, path, null, false }));
                host.LoadCsv(File.ReadAllLines(path));
                Assert.Equal("127.0.0.3|admin|a,\"b", host.Cell(1, 2) + "|" + host.Cell(1, 3) + "|" + host.Cell(1, 4));
            }
        }

        [Fact]
        public void ExitClosesAndAsksWhileTasksRun()
        {
            var idle = new Host();
            idle.Do(() => idle.Field<Button>("btnExit").PerformClick());
            Assert.True(idle.Exited(10000), "Exit did not close the window");

            // A device that takes the connection and never answers keeps a scan running.
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse("127.0.0.5"), 80);
            silent.Start();
            using (var busy = new Host())
            {
                busy.LoadCsv("127.0.0.5,root,00000000");
                busy.Do(() => busy.Field<Button>("btnScan").PerformClick());
                int asked = 0;
                Action<string, Action> answer = (button, close) => busy.Do(() =>
                {
                    var timer = new System.Windows.Forms.Timer { Interval = 300 };
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != busy.Form).ToList())
                            foreach (Button b in dialog.Controls.OfType<Button>().Where(b => b.Text.Contains(button)))
                            {
                                asked++;
                                timer.Stop();
                                b.PerformClick();
                            }
                    };
                    timer.Start();
                    close();
                });
                answer("No", () => busy.Form.Close());
                Assert.False(busy.Exited(500), "the window closed although the tasks were kept");
                answer("Yes", () => busy.Field<Button>("btnExit").PerformClick());
                Assert.Equal(2, asked);
                Assert.True(busy.Exited(30000), "Exit did not close the window after Yes");
            }
            silent.Stop();
        }

        [Fact]
        public void ErrorPathsReportPerRow()
        {
            using (var host = new Host())
            {
                host.LoadCsv("127.0.0.2,root,wrong", "127.0.0.9,root,00000000", "127.0.0.4:8080,root,00000000");
                int mark = m_devices.Mark;
                host.Click("btnScan_Click");
                Assert.StartsWith("Error: ", host.Cell(0, 7));
                Assert.Contains("401", host.Cell(0, 7));
                Assert.StartsWith("Error: ", host.Cell(1, 7));
                // The device without /profile answers on /profile/slot_0, asked on the row's own port.
                Assert.Equal("WISE-1000|C3.00|Success", host.Cell(2, 5) + "|" + host.Cell(2, 6) + "|" + host.Cell(2, 7));
                m_devices.Logged(mark, l => l.StartsWith("127.0.0.4:8080 GET /profile/slot_0 -> 200"));

                host.Mode(0, new byte[10]);
                host.Click("btnStart_Click");
                Assert.Contains("401", host.Cell(0, 7));
                Assert.StartsWith("Error: ", host.Cell(1, 7));

                // A line with fewer than three fields makes the load fail (the handler then shows its error).
                string path = Path.GetTempFileName();
                File.WriteAllLines(path, new[] { Dev2, "127.0.0.3,root" });
                var ex = Assert.Throws<TargetInvocationException>(() => Type.GetType("WISE_FW_Upgrade.CsvDataGridView, WISEFWUpgrade")
                    .GetMethod("ReadCsvToDataTable").Invoke(null, new object[] { path, false }));
                Assert.IsType<IndexOutOfRangeException>(ex.InnerException);
            }
        }
    }
}
