using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WISEStudio.Wise246xRawData;

namespace WISEStudio
{
    /// <summary>
    /// Raw-data view of a WISE-246x vibration sensor behind a device: queries one waveform over
    /// Modbus/TCP with Wise246xRawData.DataProcessor when it opens (and again on Query), then shows
    /// the samples per axis in a table and as a plain line drawing, with the sample rate and time.
    /// The query runs on a worker thread; closing the view lets it finish and drops its result.
    /// </summary>
    public class FormWise2460PRawDataPresent : Form
    {
        private static readonly Color[] AxisColors = { Color.Red, Color.Green, Color.Blue };

        private string m_module;
        private string m_ip;
        private int m_modbus_idx;

        private List<Axis> m_axes = new List<Axis>();
        private List<double[]> m_values = new List<double[]>();
        private float[] m_times = new float[0];

        private Button btnQuery = new Button();
        private ProgressBar progressQuery = new ProgressBar();
        private Label lblStatus = new Label();
        private Label lblInfo = new Label();
        private PictureBox picWave = new PictureBox();
        private DataGridView gridSamples = new DataGridView();

        public FormWise2460PRawDataPresent(string module, string ip, int modbusIdx)
        {
            m_module = module;
            m_ip = ip;
            m_modbus_idx = modbusIdx;

            Text = module + " Data Query";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(900, 620);
            MinimumSize = new Size(500, 400);

            Panel top = new Panel { Dock = DockStyle.Top, Height = 64 };
            btnQuery.Text = "Query";
            btnQuery.SetBounds(10, 8, 90, 26);
            btnQuery.Click += (s, e) => StartQuery();
            progressQuery.SetBounds(110, 10, 250, 22);
            lblStatus.SetBounds(370, 13, 520, 20);
            lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblInfo.SetBounds(10, 40, 880, 20);
            lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            top.Controls.AddRange(new Control[] { btnQuery, progressQuery, lblStatus, lblInfo });

            picWave.Dock = DockStyle.Top;
            picWave.Height = 260;
            picWave.BackColor = Color.White;
            picWave.Resize += (s, e) => DrawWave();

            gridSamples.Dock = DockStyle.Fill;
            gridSamples.VirtualMode = true;
            gridSamples.ReadOnly = true;
            gridSamples.AllowUserToAddRows = false;
            gridSamples.AllowUserToDeleteRows = false;
            gridSamples.RowHeadersVisible = false;
            gridSamples.CellValueNeeded += gridSamples_CellValueNeeded;

            Controls.Add(gridSamples);
            Controls.Add(picWave);
            Controls.Add(top);

            Shown += (s, e) => StartQuery();
        }

        private void StartQuery()
        {
            btnQuery.Enabled = false;
            progressQuery.Value = 0;
            lblStatus.Text = "Querying " + m_ip + " ...";
            Thread worker = new Thread(Query) { IsBackground = true };
            worker.Start();
        }

        private void Query()
        {
            DataProcessor processor = null;
            try
            {
                processor = new DataProcessor(m_module, m_ip, m_modbus_idx);
                DataInfo info = processor.DataInfomation;
                processor.EvtShowMessage = msg => OnUi(() => lblStatus.Text = msg);
                processor.EvtQueryProgressUpdatd = value => OnUi(() =>
                {
                    progressQuery.Maximum = Math.Max(Math.Max(info.SampleNumber * info.EnabledAxisAmount, 1), value);
                    progressQuery.Value = value;
                });
                RawDataContainer data = processor.QueryRawData();
                OnUi(() => ShowData(info, data));
            }
            catch (Exception ex)
            {
                OnUi(() => lblStatus.Text = ex.Message);
            }
            finally
            {
                if (processor != null)
                    processor.Release();
                OnUi(() => btnQuery.Enabled = true);
            }
        }

        private void OnUi(Action action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            try
            {
                BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // Closed meanwhile.
            }
        }

        private void ShowData(DataInfo info, RawDataContainer data)
        {
            m_axes.Clear();
            m_values.Clear();
            m_times = new float[0];
            // The type each model's samples are kept as (RawDataContainer.ModbusRawToValue).
            if (info.Module.IndexOf("WISE-2460P") >= 0)
                Collect(data.ToChartData<float>());
            else if (info.Module.IndexOf("WISE-2461") >= 0)
                Collect(data.ToChartData<short>());
            else
                Collect(data.ToChartData<int>());

            List<string> axes = m_axes.ConvertAll(a => a.ToString());
            lblInfo.Text = string.Format("Sample rate: {0} Hz    Sample time: {1:0.###} s    Samples per axis: {2}    Axes: {3}    Unit: {4}",
                info.SampleRate, info.SampleTime, info.SampleNumber, string.Join(", ", axes), info.Unit);
            if (data.DataCount == 0)
                lblStatus.Text = "No data.";
            else if (!data.IsValid())
                lblStatus.Text = "Incomplete data: " + data.DataCount + " samples.";
            else
                lblStatus.Text = "Done: " + data.DataCount + " samples.";

            gridSamples.Columns.Clear();
            gridSamples.Columns.Add("No", "No.");
            gridSamples.Columns.Add("Time", "Time (ms)");
            foreach (string axis in axes)
                gridSamples.Columns.Add(axis, axis + " (" + info.Unit + ")");
            int rows = 0;
            foreach (double[] values in m_values)
                rows = Math.Max(rows, values.Length);
            gridSamples.RowCount = rows;
            gridSamples.Invalidate();
            DrawWave();
        }

        private void Collect<T>(IList<ChartData<T>> charts)
        {
            foreach (ChartData<T> chart in charts)
            {
                T[] y = chart.YAxisValues;
                if (y.Length == 0)
                    continue;
                m_axes.Add(chart.DataAxis);
                m_values.Add(Array.ConvertAll(y, v => Convert.ToDouble(v)));
                m_times = chart.XAxisValues;
            }
        }

        private void gridSamples_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
                e.Value = e.RowIndex + 1;
            else if (e.ColumnIndex == 1)
                e.Value = e.RowIndex < m_times.Length ? m_times[e.RowIndex].ToString("0.0000") : "";
            else if (e.ColumnIndex - 2 < m_values.Count && e.RowIndex < m_values[e.ColumnIndex - 2].Length)
                e.Value = m_values[e.ColumnIndex - 2][e.RowIndex].ToString("G7");
        }

        /// <summary>Each axis as a line over the samples, one pixel column showing the least and greatest sample under it.</summary>
        private void DrawWave()
        {
            int width = picWave.ClientSize.Width, height = picWave.ClientSize.Height;
            if (width < 80 || height < 40)
                return;
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                Rectangle plot = new Rectangle(70, 10, width - 80, height - 35);
                g.DrawRectangle(Pens.Gray, plot);
                double min = double.MaxValue, max = double.MinValue;
                foreach (double[] values in m_values)
                {
                    foreach (double v in values)
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }
                if (m_values.Count > 0 && m_times.Length > 0)
                {
                    if (max == min)
                    {
                        max += 1;
                        min -= 1;
                    }
                    g.DrawString(max.ToString("G5"), Font, Brushes.Black, 2, plot.Top);
                    g.DrawString(min.ToString("G5"), Font, Brushes.Black, 2, plot.Bottom - 14);
                    g.DrawString("0 ms", Font, Brushes.Black, plot.Left, plot.Bottom + 4);
                    string end = m_times[m_times.Length - 1].ToString("0.##") + " ms";
                    g.DrawString(end, Font, Brushes.Black, plot.Right - g.MeasureString(end, Font).Width, plot.Bottom + 4);
                    for (int a = 0; a < m_values.Count; a++)
                    {
                        double[] values = m_values[a];
                        List<PointF> points = new List<PointF>();
                        for (int px = 0; px < plot.Width; px++)
                        {
                            int from = (int)((long)values.Length * px / plot.Width);
                            int to = Math.Max(from + 1, (int)((long)values.Length * (px + 1) / plot.Width));
                            double lo = double.MaxValue, hi = double.MinValue;
                            for (int i = from; i < to && i < values.Length; i++)
                            {
                                lo = Math.Min(lo, values[i]);
                                hi = Math.Max(hi, values[i]);
                            }
                            if (lo > hi)
                                continue;
                            points.Add(new PointF(plot.Left + px, (float)(plot.Bottom - (lo - min) / (max - min) * plot.Height)));
                            points.Add(new PointF(plot.Left + px, (float)(plot.Bottom - (hi - min) / (max - min) * plot.Height)));
                        }
                        Color color = AxisColors[m_axes[a] == Axis.X ? 0 : m_axes[a] == Axis.Y ? 1 : 2];
                        using (Pen pen = new Pen(color))
                        {
                            if (points.Count > 1)
                                g.DrawLines(pen, points.ToArray());
                        }
                        using (Brush brush = new SolidBrush(color))
                            g.DrawString(m_axes[a].ToString(), Font, brush, plot.Right - 20 * (m_values.Count - a), plot.Top + 2);
                    }
                }
            }
            Image old = picWave.Image;
            picWave.Image = bmp;
            if (old != null)
                old.Dispose();
        }
    }
}
