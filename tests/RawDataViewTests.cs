using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Advantech.Adam;
using WISEStudio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The sensor menu's "Query Raw Data" of 003 against a device stand-in that holds a WISE-2461
    /// waveform of two axes, loaded over Modbus/TCP before the view opens.
    /// </summary>
    public class RawDataViewTests : IDisposable
    {
        private const string Ip = "127.0.0.14";
        private const int Samples = 16384;
        private readonly DeviceStandIn m_device = new DeviceStandIn(Ip);

        public void Dispose()
        {
            m_device.Dispose();
        }

        private static void WriteFile(Modbus modbus, int file, short[] registers)
        {
            for (int at = 0; at < registers.Length; at += 100)
            {
                int count = Math.Min(100, registers.Length - at);
                byte[] data = new byte[count * 2];
                for (int i = 0; i < count; i++)
                {
                    data[2 * i] = (byte)(registers[at + i] >> 8);
                    data[2 * i + 1] = (byte)registers[at + i];
                }
                Assert.True(modbus.WriteFileRecord(new[] { new Modbus.WriteFileSubRequest { FileNumber = (ushort)file, RecordNumber = (ushort)at, RecordLength = (ushort)count, RecordData = data } }));
            }
        }

        [Fact]
        public void QueryRawDataShowsTheSamplesTheDeviceHolds()
        {
            short[] x = Enumerable.Range(0, Samples).Select(i => (short)(1000 * Math.Sin(i / 50.0))).ToArray();
            short[] y = Enumerable.Range(0, Samples).Select(i => (short)(i % 400 - 200)).ToArray();
            var socket = new AdamSocket(AdamType.Adam5000TCP);
            Assert.True(socket.Connect(Ip, System.Net.Sockets.ProtocolType.Tcp, 502));
            Modbus modbus = socket.Modbus(1);
            WriteFile(modbus, 5, new short[] { 26667 });                 // sample rate
            Assert.True(modbus.PresetSingleReg(9901, 3));                // axes X and Y
            Assert.True(modbus.ForceSingleCoil(9901, 1));                // data ready
            WriteFile(modbus, 2, new short[] { 0, 1 });                  // 65536 bytes, low word first
            WriteFile(modbus, 1, x.Concat(y).ToArray());
            socket.Disconnect();

            string[] rows = null;
            string info = null, far = null;
            ModalDialogs.Run(() =>
            {
                Type shortcut = typeof(FormMonitorViewMode).Assembly.GetType("WISEStudio.WISE246xModbusFunctionShortcut");
                object provider = Activator.CreateInstance(shortcut, "WISE-2461", Ip, 1);
                var items = (System.Collections.Generic.IList<ToolStripMenuItem>)shortcut.GetMethod("GetMenuItems").Invoke(provider, null);
                var dialogs = new ModalDialogs(form =>
                {
                    if (!(form is FormWise2460PRawDataPresent))
                        return false;
                    Control[] all = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).ToArray();
                    var grid = all.OfType<DataGridView>().Single();
                    if (!all.OfType<Button>().Single().Enabled || grid.RowCount == 0)
                        return true;
                    info = string.Join(" | ", all.OfType<Label>().Select(l => l.Text));
                    rows = new[] { 0, 1, 16383 }.Select(r => string.Join(" ", Enumerable.Range(0, grid.ColumnCount).Select(c => grid[c, r].Value))).ToArray();
                    // Moving to a cell far down, as a click or the keyboard does, scrolls the table; the
                    // values it then draws for that row are that sample's.
                    var drawn = new System.Collections.Generic.Dictionary<Tuple<int, int>, object>();
                    grid.CellValueNeeded += (s, e) => drawn[Tuple.Create(e.RowIndex, e.ColumnIndex)] = e.Value;
                    grid.CurrentCell = grid[0, 1000];
                    drawn.Clear();
                    grid.Refresh();
                    far = string.Join(" ", Enumerable.Range(0, grid.ColumnCount).Select(c => drawn[Tuple.Create(1000, c)]));
                    form.Close();
                    return true;
                });
                dialogs.During(() => items.Single(i => i.Text == "Query Raw Data").PerformClick());
            }, 90000);

            Assert.Contains("26667 Hz", info);
            Assert.Contains("Axes: X, Y", info);
            Assert.Contains("Done: 32768 samples", info);
            Assert.Equal(new[] { "1 0.0000 0 -200", "2 0.0375 19 -199", "16384 614.3549 " + x[16383] + " " + y[16383] }, rows);
            Assert.Equal("1001 37.4995 " + x[1000] + " " + y[1000], far);
        }
    }
}
