/*
 * Receives a stream of byte packets from the web server on a background thread, cuts it into
 * frames at each CRLFCRLF delimiter, and plots each complete frame as three signed 16-bit traces
 * on the chart. Start launches DoReceive, and DoReceive gathers bytes in ByteTotal until a
 * delimiter closes a frame. A frame of exactly 19200 bytes is decoded by ToDataInt and handed to
 * the UI thread through Invoke, which adds the points, trims old ones, rescales the axes and can
 * append CSV rows. Stop aborts the thread, and any other way out of the loop leaves the buffered
 * state as it is.
 */
using Advantech.Adam;
using Advantech.Graph;
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using WebServer;
using Newtonsoft.Json;
using WISEStudio.Modules;
using MetroFramework;

namespace WISEStudio
{
    public class ChartRealTime
    {
        /// <summary>
        /// Same chart object as _chart once Init has run; DoReceive reads point counts through this
        /// field and adds points through _chart.
        /// </summary>
        public Chart chart1;

        WISEWebServer HTTPServer;
        public Chart _chart;
        Thread ThreadReceive;

        /// <summary>
        /// Accumulation buffer for the frame in progress; only the first PositionOfLastByte bytes
        /// are valid.
        /// </summary>
        public byte[] ByteTotal = new byte[60000];

        public byte[] pattern = new byte[] { 0x0d, 0x0a, 0x0d, 0x0a };  //注意，不要用字符串来表达
        public const int NotFound = -1;

        private string[] x = new string[3200 * 1];//x 轴 
        private int[] y = new int[3200 * 1];//y 轴 

        /// <summary>
        /// Count of valid bytes in ByteTotal, which is also the write offset for AppendToByteTotal.
        /// </summary>
        public int PositionOfLastByte;
        /// <summary>
        /// Number of delimiters seen so far; frames are only charted once it reaches 2.
        /// </summary>
        public int count;
        public bool Status;
        public bool RealtimeCSV;
        public string DirPath;
        private string szFileName;

        private FileStream fs;

        /// <summary>
        /// Per-series point cap: 32000 points, which is ten 3200-point frames.
        /// </summary>
        private int numberOfPointsAfterRemoval = 3200 * 10;
        int X_Interval = 3200; //x軸秒數(3200筆=1秒)

        private string TimeWriteTxt;

        private int[] XWriteTxt = new int[3200];
        private int[] YWriteTxt = new int[3200];
        private int[] ZWriteTxt = new int[3200];

        /// <summary>
        /// Set from outside to ask the next charted frame to reset the X zoom; it is cleared after
        /// use.
        /// </summary>
        public bool RealTimeZoomReset;

        /// <summary>
        /// Frame counter used as the X label of every point in a frame; it wraps to 0 after 999999.
        /// </summary>
        private long RealTime_cnt = 0;

        public ChartRealTime() { }
        /// <summary>
        /// Init runs at once, so any series and chart areas already on the supplied chart are
        /// removed.
        /// </summary>
        public ChartRealTime(WISEWebServer HTTPServer, Chart chart1) {
            this.HTTPServer = HTTPServer;
            this.chart1 = chart1;
            Init();

        }

        /// <summary>
        /// RealtimeCSV and DirPath are assigned before Thread.Start because DoReceive reads them as
        /// soon as it begins.
        /// </summary>
        public void Start(bool chb_realtimeCSV,string path)
        {
            ThreadReceive = new Thread(DoReceive);
            ThreadReceive.IsBackground = true;
            RealtimeCSV = chb_realtimeCSV;
            DirPath = path;
            ThreadReceive.Start();
            Status = true;
        }
        /// <summary>
        /// Only aborts the thread; count, ByteTotal and PositionOfLastByte keep their values, so a
        /// later Start resumes with that buffered state.
        /// </summary>
        public void Stop()
        {
            if (ThreadReceive != null)
            {
                ThreadReceive.Abort();
                Status = false;
            }
        }
        
        /// <summary>
        /// Builds one line series per axis, each in its own chart area, with a fixed -2000 to 2000
        /// Y range that DoReceive later replaces per frame.
        /// </summary>
        public void Init()
        {
            string[] axname = { "X", "Y", "Z" };

            for (int i = 0; i < 3200 * 1; i++)
            {
                x[i] = "";
            }
            chart1.Series.Clear();
            chart1.ChartAreas.Clear();

            for (int i = 0; i < 3; i++)
            {
                chart1.Series.Add(axname[i]);
                chart1.ChartAreas.Add("ChartArea" + axname[i]);

                chart1.Series[i].ChartArea = "ChartArea" + axname[i];
                chart1.Series[i].ChartType = SeriesChartType.Line;
                
                chart1.ChartAreas[i].AxisY.Minimum = -2000;
                chart1.ChartAreas[i].AxisY.Maximum = 2000;
                chart1.ChartAreas[i].AxisX.Interval = X_Interval;

                chart1.ChartAreas[i].AxisX.Title = "";
                chart1.ChartAreas[i].AxisY.Title = "mg";
                chart1.ChartAreas[i].AxisX.TitleFont = new Font("Arial", 10, FontStyle.Bold);
                chart1.ChartAreas[i].AxisY.TitleFont = new Font("Arial", 10, FontStyle.Bold);

                chart1.ChartAreas[i].AxisX.ScrollBar.BackColor = Color.White;
                chart1.ChartAreas[i].AxisX.ScrollBar.ButtonColor = Color.White;
                chart1.ChartAreas[i].AxisX.ScaleView.Zoomable = true;  //允许X轴缩放
                chart1.ChartAreas[i].CursorX.AutoScroll = true;
                chart1.ChartAreas[i].CursorX.IsUserSelectionEnabled = true;

                chart1.ChartAreas[i].BackColor= Color.Black;
                chart1.ChartAreas[i].AxisX.MajorGrid.LineColor = Color.DarkGreen;
                chart1.ChartAreas[i].AxisY.MajorGrid.LineColor = Color.DarkGreen;
            }
            _chart = chart1;
        }

        void DoReceive()
        {
            byte[] data = new byte[2048];
            bool Continue = true;

            if (RealtimeCSV)
            {
                // The file name changes every clock minute, so CSV output is split into one file
                // per minute.
                szFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + "realtimedata.csv";

                if (!File.Exists(DirPath.ToString() + @"\" + szFileName))
                { File.Create(DirPath.ToString() + @"\" + szFileName).Close(); }

                // The header row is appended even when the file already existed.
                using (fs = File.Open(DirPath.ToString() + @"\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                {

                    byte[] line = new UTF8Encoding(true).GetBytes("\"TIME\",\"AXIS_TYPE\",\"DATA\"" + "\r\n");
                    fs.Write(line, 0, line.Length);
                }
            }


            while (Continue)
            {
                // A false return ends the loop through the else branch below.
                Continue = HTTPServer.ContinueReceivePacket(out data);
                
                if (Continue)
                {
                    // Bytes before the delimiter finish the current frame, and bytes after it
                    // begin the next frame. The last bytes of the frame so far are searched with
                    // the packet, so a delimiter split across two packets is found too.
                    int carry = Math.Min(pattern.Length - 1, PositionOfLastByte);
                    // Example: with 100 buffered bytes, carry is 3, so 97 bytes stay in ByteTotal
                    // and the other 3 are put in front of the packet; with 2 buffered bytes carry
                    // is 2.
                    PositionOfLastByte -= carry;
                    data = CombineTwoArrays(BackDivideTwoArrays(ByteTotal, PositionOfLastByte, carry), data);
                    int DelimiterPosition = ByteSearch(data, pattern);
                    if (DelimiterPosition != NotFound)
                    {
                        if (RealtimeCSV)
                        {
                            // Checked again at every delimiter, so a frame that arrives in a new
                            // minute first creates that minute's file with its own header; the CSV
                            // writes below use this szFileName.
                            szFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + "realtimedata.csv";

                            if (!File.Exists(DirPath.ToString() + @"\" + szFileName))
                            {
                                File.Create(DirPath.ToString() + @"\" + szFileName).Close();
                                using (fs = File.Open(DirPath.ToString() + @"\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                                {

                                    byte[] line = new UTF8Encoding(true).GetBytes("\"TIME\",\"AXIS_TYPE\",\"DATA\"" + "\r\n");
                                    fs.Write(line, 0, line.Length);
                                }
                            }
                            
                        }

                        count++;

                        // The delimiter itself is dropped: the front part ends the current frame
                        // and the back part, whose length is what remains after the 4 delimiter
                        // bytes, starts the next one.
                        byte[] BufferOfLastPacket = FrontDivideTwoArrays(data, DelimiterPosition);
                        byte[] BufferOfNewPacket = BackDivideTwoArrays(data, DelimiterPosition + pattern.Length, data.Length - DelimiterPosition - pattern.Length);
                        AppendToByteTotal(BufferOfLastPacket);

                        // Bytes gathered before the first delimiter have no known frame start, so
                        // they are never charted.
                        if (count >= 2)
                        {

                            byte[] FinalChartData = new byte[PositionOfLastByte];
                            Array.Copy(ByteTotal, 0, FinalChartData, 0, PositionOfLastByte);
                            int[] CalData = ToDataInt(FinalChartData);

                            // 19200 bytes give 9600 16-bit values, which are 3200 samples of X, Y
                            // and Z interleaved; a frame of any other size is not drawn, and the
                            // buffer is still cleared below.
                            if (FinalChartData.Length == 19200) {
                                
                                    // Invoke runs the block on the UI thread and the worker waits
                                    // for it, so the next packet is not read until drawing and CSV
                                    // writing finish.
                                    _chart.Invoke(new MethodInvoker(() =>
                                    {

                                        _chart.Series[0].XValueType = ChartValueType.DateTime;
                                        _chart.Series[1].XValueType = ChartValueType.DateTime;
                                        _chart.Series[2].XValueType = ChartValueType.DateTime;
              
                                        // Whole seconds since 1970-01-01 UTC; one stamp is shared
                                        // by every CSV row of the frame.
                                        TimeWriteTxt = Convert.ToString((int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);

                                        for (int i = 0; i < 3200; i++)
                                        {
                                            // Sample i takes values 3i, 3i+1 and 3i+2; for example
                                            // sample 2 uses CalData[6], CalData[7] and CalData[8].
                                            _chart.Series[0].Points.AddXY(RealTime_cnt.ToString(), CalData[i * 3 + 0]);
                                            _chart.Series[1].Points.AddXY(RealTime_cnt.ToString(), CalData[i * 3 + 1]);
                                            _chart.Series[2].Points.AddXY(RealTime_cnt.ToString(), CalData[i * 3 + 2]);

                                            XWriteTxt[i] = CalData[i * 3 + 0];
                                            YWriteTxt[i] = CalData[i * 3 + 1];
                                            ZWriteTxt[i] = CalData[i * 3 + 2];

                                            // Once a series passes the cap, one oldest point is
                                            // removed for each point added, so each series holds
                                            // at most 32000 points after every step.
                                            if (chart1.Series[0].Points.Count > numberOfPointsAfterRemoval)
                                            {
                                                chart1.Series[0].Points.RemoveAt(0);
                                            }

                                            if (chart1.Series[1].Points.Count > numberOfPointsAfterRemoval)
                                            {
                                                chart1.Series[1].Points.RemoveAt(0);
                                            }
                                            if (chart1.Series[2].Points.Count > numberOfPointsAfterRemoval)
                                            {
                                                chart1.Series[2].Points.RemoveAt(0);
                                            }


                                        }

                                        // Bounds cover every point still held, not only this
                                        // frame. Example: max 950 and min -40 give a Y range of
                                        // -140 to 1050.
                                        var ax0_max =_chart.Series[0].Points.FindMaxByValue().YValues[0];
                                        var ax0_min=_chart.Series[0].Points.FindMinByValue().YValues[0];
                                        var ax1_max =_chart.Series[1].Points.FindMaxByValue().YValues[0];
                                        var ax1_min =_chart.Series[1].Points.FindMinByValue().YValues[0];
                                        var ax2_max =_chart.Series[2].Points.FindMaxByValue().YValues[0];
                                        var ax2_min =_chart.Series[2].Points.FindMinByValue().YValues[0];

                                            _chart.ChartAreas[0].AxisY.Maximum =Convert.ToInt32(ax0_max) + 100;
                                            _chart.ChartAreas[0].AxisY.Minimum =Convert.ToInt32(ax0_min) - 100;
                                            _chart.ChartAreas[1].AxisY.Maximum =Convert.ToInt32(ax1_max) + 100;
                                            _chart.ChartAreas[1].AxisY.Minimum =Convert.ToInt32(ax1_min) - 100;
                                            _chart.ChartAreas[2].AxisY.Maximum =Convert.ToInt32(ax2_max) + 100;
                                            _chart.ChartAreas[2].AxisY.Minimum =Convert.ToInt32(ax2_min) - 100;

                                        if (RealTimeZoomReset)
                                        {
                                            // Undoes up to 50 stacked zoom levels on each X axis.
                                            _chart.ChartAreas[0].AxisX.ScaleView.ZoomReset(50);
                                            _chart.ChartAreas[1].AxisX.ScaleView.ZoomReset(50);
                                            _chart.ChartAreas[2].AxisX.ScaleView.ZoomReset(50);

                                            RealTimeZoomReset = false;
                                        }

                                        if (RealtimeCSV)
                                        {
                                            // Writes three rows per sample in X, Y, Z order, each
                                            // as seconds, axis letter, value, so a frame adds 9600
                                            // rows.
                                            using (fs = File.Open(DirPath.ToString() + @"\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                                            {
                                                for (int i = 0; i < 3200; i++)
                                                {

                                                    byte[] lineX = new UTF8Encoding(true).GetBytes(TimeWriteTxt + ",X," + XWriteTxt[i].ToString() + "\r\n");
                                                    fs.Write(lineX, 0, lineX.Length);

                                                    byte[] lineY = new UTF8Encoding(true).GetBytes(TimeWriteTxt + ",Y," + YWriteTxt[i].ToString() + "\r\n");
                                                    fs.Write(lineY, 0, lineY.Length);

                                                    byte[] lineZ = new UTF8Encoding(true).GetBytes(TimeWriteTxt + ",Z," + ZWriteTxt[i].ToString() + "\r\n");
                                                    fs.Write(lineZ, 0, lineZ.Length);
                                                }
                                            }
                                            fs.Close();

                                            TimeWriteTxt = "";
                                            // The staging arrays and timestamp are reset after
                                            // writing, and they are only filled again in the next
                                            // charted frame.
                                            Array.Clear(XWriteTxt, 0, XWriteTxt.Length);
                                            Array.Clear(YWriteTxt, 0, YWriteTxt.Length);
                                            Array.Clear(ZWriteTxt, 0, ZWriteTxt.Length);
                                        }

                                    }));

                                RealTime_cnt = RealTime_cnt + 1;
                                if (RealTime_cnt > 999999) { RealTime_cnt = 0; }
                            }
                        }
                        // The buffer is emptied whether or not the frame was drawn, and the bytes
                        // after the delimiter become the start of the next frame.
                        PositionOfLastByte = 0;
                        Array.Clear(ByteTotal, 0, ByteTotal.Length);

                        AppendToByteTotal(BufferOfNewPacket);
                    }
                    else//not find pattern
                    {
                        // The whole combined array is appended, so the carried-back bytes return
                        // to ByteTotal along with the new packet.
                        AppendToByteTotal(data);

                    }

                }
                else/// Not Connect
                {
                    Continue = false;

                    // The message box is shown from the worker thread, and the thread then ends
                    // with Status still true.
                    MessageBox.Show("Connection failed. Please Restart WISE Module", "Error");
                }


            }
        }



        /// <summary>
        /// When src does not fit after PositionOfLastByte, the buffered bytes are dropped and
        /// writing restarts at 0. Example: at 59000 of 60000 bytes, a 2000-byte src resets the
        /// buffer and PositionOfLastByte becomes 2000; a src longer than 60000 bytes is discarded.
        /// </summary>
        private void AppendToByteTotal(byte[] src)
        {
            if (src.Length > ByteTotal.Length - PositionOfLastByte)
            {
                PositionOfLastByte = 0;
                Array.Clear(ByteTotal, 0, ByteTotal.Length);
                if (src.Length > ByteTotal.Length) return;
            }
            Array.Copy(src, 0, ByteTotal, PositionOfLastByte, src.Length);
            PositionOfLastByte = PositionOfLastByte + src.Length;
        }

        /// <summary>
        /// Reads the bytes as little-endian 16-bit two's-complement values, one int per byte pair;
        /// an odd final byte is ignored.
        /// </summary>
        public static int[] ToDataInt(byte[] bytes)
        {
            int[] iData = new int[bytes.Length / 2];

            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length / 2; i++)
                {
                    byte[] by = new byte[2];
                    Buffer.BlockCopy(bytes, i * 2, by, 0, 2);
                    int data1 = by[0] + (by[1] << 8);
                    ushort mask = 65535;
                    // Negative case: the magnitude is found by inverting the 16 bits and adding 1,
                    // and then negated. Example: bytes 0x18, 0xFC give 0xFC18; 0xFC18 xor 0xFFFF
                    // is 999, plus 1 is 1000, so the result is -1000.
                    if ((data1 & 0x8000) == 0x8000)
                    {
                        data1 = (ushort)((data1 ^ mask) + 1);
                        iData[i] = (short)(data1 - data1 * 2);
                    }
                    else
                        iData[i] = data1;

                }
                
            }
            return iData;
        }

        /// <summary>
        /// Returns a new array holding a1 followed by a2.
        /// </summary>
        static T[] CombineTwoArrays<T>(T[] a1, T[] a2)
        {
            T[] ret = new T[a1.Length + a2.Length];
            Array.Copy(a1, 0, ret, 0, a1.Length);
            Array.Copy(a2, 0, ret, a1.Length, a2.Length);
            return ret;
        }

        /// <summary>
        /// Returns a new array with the first end elements of a1.
        /// </summary>
        static T[] FrontDivideTwoArrays<T>(T[] a1, int end)
        {
            T[] ret = new T[end];
            Array.Copy(a1, 0, ret, 0, end);
            return ret;
        }

        /// <summary>
        /// The third parameter is a length, not an end index: the result holds that many elements
        /// of a1 starting at start.
        /// </summary>
        static T[] BackDivideTwoArrays<T>(T[] a1, int start, int end)
        {
            T[] ret = new T[end];
            Array.Copy(a1, start, ret, 0, end);
            return ret;
        }

        /// <summary>
        /// Returns the index of the first occurrence of searchBytes in searchIn at or after start,
        /// or NotFound. Example: searching 0D 0A 0D 0A in 41 0D 0A 0D 0A 42 returns 1.
        /// </summary>
        private static int ByteSearch(byte[] searchIn, byte[] searchBytes, int start = 0)
        {
            int found = NotFound;
            var endMatch = false;

            // Rejects empty inputs and any start that leaves too few bytes for a full match, so
            // the inner loop never reads past searchIn.
            if (searchIn.Length == 0 || searchBytes.Length == 0 || start > searchIn.Length - searchBytes.Length || searchIn.Length < searchBytes.Length) return NotFound;
            for (var index = start; index <= searchIn.Length - searchBytes.Length; index++)
            {
                // Only positions whose byte matches the first pattern byte are checked further.
                if (searchIn[index] != searchBytes[0]) continue;
                if (searchIn.Length > 1)
                {
                    endMatch = true;
                    for (var index2 = 1; index2 <= searchBytes.Length - 1; index2++)
                    {
                        if (searchIn[index + index2] == searchBytes[index2]) continue;
                        endMatch = false;
                        break;
                    }

                    if (endMatch == false) continue;
                    found = index;
                    break;

                }
                // Reached when searchIn is a single byte; the guard above then allows only a
                // one-byte pattern, so the first-byte match is already a full match.
                found = index;
                break;
            }

            return found;
        }



    }
}
