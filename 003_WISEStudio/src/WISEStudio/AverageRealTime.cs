/*
 * Turns a stream of received packets into windowed vibration measures per axis (ARMS, VRMS and
 * Dp-p). Three threads hand data along two queues. DoReceive splits packets into frames at each CR
 * LF CR LF marker, decodes 19200-byte frames into interleaved X/Y/Z samples and queues 2048-sample
 * windows per axis. A calculation thread runs the Vibration library on each window and queues the
 * results already divided by the window size. An averaging thread keeps a running sum over the
 * most recent entries, shows it on three labels and can append it to CSV files. Both worker
 * threads run only while the receive thread is alive.
 */
using Advantech.Vibration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WebServer;

namespace WISEStudio
{
    public class AverageRealTime
    {
        /// <summary>
        /// Packet source; DoReceive reads it through ContinueReceivePacket until that call reports
        /// failure.
        /// </summary>
        WISEWebServer HTTPServer;

        /// <summary>
        /// Both worker threads in Start loop on this thread's IsAlive, so ending it through Stop or
        /// a failed receive ends all processing.
        /// </summary>
        Thread ThreadReceive;
        public const int NotFound = -1;
        /// <summary>
        /// Frame marker: CR LF CR LF.
        /// </summary>
        public byte[] pattern = new byte[] { 13, 10, 13, 10 };
        /// <summary>
        /// Holds the frame being assembled. A valid frame is 19200 bytes, so a frame only overflows
        /// this 60000-byte buffer when markers are missed.
        /// </summary>
        public byte[] ByteTotal = new byte[60000];
        /// <summary>
        /// Number of bytes of ByteTotal filled so far; new bytes are appended here.
        /// </summary>
        public int PositionOfLastByte;
        /// <summary>
        /// Markers seen since DoReceive started; the bytes before the first marker are not a whole
        /// frame, so they are never decoded.
        /// </summary>
        public int count;
        /// <summary>
        /// Set true by Start and false by Stop.
        /// </summary>
        public bool Status;
        public bool RealtimeCSV;
        public string DirPath;
        /// <summary>
        /// Used as the sample rate passed to the library and also as the number of samples per axis
        /// in one frame (19200 bytes / 2 bytes / 3 axes = 3200).
        /// </summary>
        const int VIB_SAMPLE_RATE = 3200;
        string[] x = new string[3200];
        int[] y = new int[3200];
        /// <summary>
        /// Samples of the current frame split by axis, kept for the raw CSV rows.
        /// </summary>
        int[] XWriteTxt = new int[3200];
        int[] YWriteTxt = new int[3200];
        int[] ZWriteTxt = new int[3200];
        /// <summary>
        /// Raw CSV file name; it carries the current minute, so a new file starts each minute.
        /// </summary>
        string szFileName;
        FileStream fs;
        string TimeWriteTxt;

        /// <summary>
        /// FFT length and number of samples per axis in each queued window.
        /// </summary>
        const int RAW_DATA_WINDOW_SIZE = 2048;

        /// <summary>
        /// Number of calculated entries in the sliding average and the divisor applied to each
        /// entry.
        /// </summary>
        int CALCULATE_DATA_WINDOW_SIZE = 8;
        /// <summary>
        /// Number of new entries taken in per slide step once the window is full.
        /// </summary>
        int CALCULATE_DATA_OFFSET_SIZE = 1;

        /// <summary>
        /// RawDataQueue carries windows from DoReceive to the calculation thread;
        /// CalculateDataQueue carries results from that thread to the averaging thread.
        /// </summary>
        ConcurrentQueue<VibrationRawData> RawDataQueue = new ConcurrentQueue<VibrationRawData>();
        ConcurrentQueue<CalculateData> CalculateDataQueue = new ConcurrentQueue<CalculateData>();

        /// <summary>
        /// Samples that have not yet filled a 2048-sample window carry over here from one frame to
        /// the next.
        /// </summary>
        List<Int16> lisXAxisDataBuf = new List<Int16>();
        List<Int16> lisYAxisDataBuf = new List<Int16>();
        List<Int16> lisZAxisDataBuf = new List<Int16>();

        /// <summary>
        /// One 2048-sample window per axis, stamped with the Unix time in seconds of the frame that
        /// completed it.
        /// </summary>
        public struct VibrationRawData
        {
            public Int16[] AxisData_X;
            public Int16[] AxisData_Y;
            public Int16[] AxisData_Z;
            public string Time;
        }

        /// <summary>
        /// Calculated values for one window, one set per axis, with the window's Time.
        /// </summary>
        public struct CalculateData
        {
            public Calculate X;
            public Calculate Y;
            public Calculate Z;
            public string Time;

            /// <summary>
            /// The *_Average fields hold the plain value divided by CALCULATE_DATA_WINDOW_SIZE, so
            /// summing exactly that many of them gives their mean.
            /// </summary>
            public struct Calculate
            {
                public double ARMS;
                public double VRMS;
                public double Dpp;
                public double ARMS_Average;
                public double VRMS_Average;
                public double Dpp_Average;
            }
        }

        /// <summary>
        /// Init gives the label fields placeholder objects until SetLabel is called.
        /// </summary>
        public AverageRealTime(WISEWebServer HTTPServer)
        {
            this.HTTPServer = HTTPServer;
            Init();
        }

        /// <summary>
        /// Takes effect on the next pass of the threads; a new window size restarts the averaging
        /// with the warm-up, dropping the entries computed with the old divisor.
        /// </summary>
        public void SetConfig(int i_AvgWindowSize, int i_AvgOffsetSize)
        {
            CALCULATE_DATA_WINDOW_SIZE = i_AvgWindowSize;
            CALCULATE_DATA_OFFSET_SIZE = i_AvgOffsetSize;
        }

        private Label labXAvg, labYAvg, labZAvg;
        /// <summary>
        /// The averaging thread writes to these labels through Invoke on labXAvg, so all three must
        /// belong to the same UI thread.
        /// </summary>
        public void SetLabel(Label labXAvg, Label labYAvg, Label labZAvg)
        {
            this.labXAvg = labXAvg;
            this.labYAvg = labYAvg;
            this.labZAvg = labZAvg;
        }

        /// <summary>
        /// Starts the receive, calculation and averaging threads. RealtimeCSV and DirPath are set
        /// before the receive thread starts because DoReceive reads both as soon as it runs.
        /// </summary>
        public void Start(bool chb_realtimeCSV, string path)
        {
            ThreadReceive = new Thread(new ThreadStart(DoReceive));
            ThreadReceive.IsBackground = true;
            RealtimeCSV = chb_realtimeCSV;
            DirPath = path;
            ThreadReceive.Start();
            Status = true;

            // pAccValue, pFFTBuf and the three result variables are captured by the calculation
            // thread and used only there.
            Int16[] pAccValue = new Int16[RAW_DATA_WINDOW_SIZE];
            double[] pFFTBuf = new double[RAW_DATA_WINDOW_SIZE];

            double ARMS;
            double VRMS;
            double Dpp;

            ushort Total = RAW_DATA_WINDOW_SIZE;

            // Set up for a 2048-point FFT at 3200 samples per second before the calculation thread
            // that uses it starts.
            Vibration VibrationLib = new Vibration();
            VibrationLib.Init_FFT(Total);
            VibrationLib.Vib_Init(VIB_SAMPLE_RATE);
            
            // Calculate values per window
            Thread ThreadCalculate = new Thread(() =>
            {
                VibrationRawData vibrationRawData = new VibrationRawData();
                CalculateData calculateData = new CalculateData();

                // Polls every 10 ms; at most one window is processed per pass.
                while (ThreadReceive.IsAlive)
                {
                    if (RawDataQueue.Count > 0)
                    {
                        // This thread is the only reader of RawDataQueue, so after the Count check
                        // the dequeue succeeds.
                        RawDataQueue.TryDequeue(out vibrationRawData);

                        // X axis
                        pAccValue = vibrationRawData.AxisData_X;
                        // The velocity and displacement calls receive no samples, only sizes, so
                        // they follow Vib_Conv_FFT for the same axis; keep this order for each
                        // axis.
                        ARMS = VibrationLib.Vib_Conv_FFT(pAccValue, ref pFFTBuf, Total, VIB_SAMPLE_RATE);
                        VRMS = VibrationLib.Vib_Get_Velo_RMS(Total, VIB_SAMPLE_RATE);
                        Dpp = VibrationLib.Vib_Get_Disp_RMS(Total, VIB_SAMPLE_RATE);
                        calculateData.X.ARMS = ARMS;
                        // Pre-divided so the averaging thread can keep a running sum. For example,
                        // with window size 8 and ARMS 0.8, the entry contributes 0.1.
                        calculateData.X.ARMS_Average = ARMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.X.VRMS = VRMS;
                        calculateData.X.VRMS_Average = VRMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.X.Dpp = Dpp;
                        calculateData.X.Dpp_Average = Dpp / CALCULATE_DATA_WINDOW_SIZE;

                        // Y axis
                        pAccValue = vibrationRawData.AxisData_Y;
                        ARMS = VibrationLib.Vib_Conv_FFT(pAccValue, ref pFFTBuf, Total, VIB_SAMPLE_RATE);
                        VRMS = VibrationLib.Vib_Get_Velo_RMS(Total, VIB_SAMPLE_RATE);
                        Dpp = VibrationLib.Vib_Get_Disp_RMS(Total, VIB_SAMPLE_RATE);
                        calculateData.Y.ARMS = ARMS;
                        calculateData.Y.ARMS_Average = ARMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.Y.VRMS = VRMS;
                        calculateData.Y.VRMS_Average = VRMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.Y.Dpp = Dpp;
                        calculateData.Y.Dpp_Average = Dpp / CALCULATE_DATA_WINDOW_SIZE;

                        // Z axis
                        pAccValue = vibrationRawData.AxisData_Z;
                        ARMS = VibrationLib.Vib_Conv_FFT(pAccValue, ref pFFTBuf, Total, VIB_SAMPLE_RATE);
                        VRMS = VibrationLib.Vib_Get_Velo_RMS(Total, VIB_SAMPLE_RATE);
                        Dpp = VibrationLib.Vib_Get_Disp_RMS(Total, VIB_SAMPLE_RATE);
                        calculateData.Z.ARMS = ARMS;
                        calculateData.Z.ARMS_Average = ARMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.Z.VRMS = VRMS;
                        calculateData.Z.VRMS_Average = VRMS / CALCULATE_DATA_WINDOW_SIZE;
                        calculateData.Z.Dpp = Dpp;
                        calculateData.Z.Dpp_Average = Dpp / CALCULATE_DATA_WINDOW_SIZE;
                        
                        calculateData.Time = vibrationRawData.Time;

                        // CalculateData is a struct, so the queue receives a copy and reusing
                        // calculateData for the next window does not change queued entries.
                        CalculateDataQueue.Enqueue(calculateData);
                    }
                    Thread.Sleep(10);
                }
            });
            ThreadCalculate.Start();

            // Average
            Thread ThreadAverage = new Thread(() =>
            {
                // Running sum of the *_Average fields over the entries now in the window; Time is
                // the Time of the newest entry added.
                CalculateData calculateDataAverage = new CalculateData();

                bool isInit = false;
                int initCount = 0;
                CalculateData calculateData = new CalculateData();
                // Holds the entries that make up the current sum, oldest first, so the oldest can
                // be subtracted when a new one is added.
                ConcurrentQueue<CalculateData> CalculateDataWindowQueue = new ConcurrentQueue<CalculateData>();
                // Snapshot used to detect a change made through SetConfig.
                int windowSize = CALCULATE_DATA_WINDOW_SIZE;

                while (ThreadReceive.IsAlive)
                {
                    // Resets the sum, the window and the warm-up count, and drains pending results
                    // so no entry divided by the old size reaches the new sum.
                    if (windowSize != CALCULATE_DATA_WINDOW_SIZE)
                    {
                        windowSize = CALCULATE_DATA_WINDOW_SIZE;
                        isInit = false;
                        initCount = 0;
                        calculateDataAverage = new CalculateData();
                        CalculateDataWindowQueue = new ConcurrentQueue<CalculateData>();
                        while (CalculateDataQueue.TryDequeue(out calculateData)) { }
                    }
                    // This thread is the only reader of CalculateDataQueue once it has entries, so
                    // when Count is at least the offset, every dequeue below succeeds.
                    if (CalculateDataQueue.Count >= CALCULATE_DATA_OFFSET_SIZE)
                    {
                        // Warm-up: one entry per pass is added with nothing subtracted, until the
                        // window holds CALCULATE_DATA_WINDOW_SIZE entries.
                        if (!isInit)
                        {
                            Console.WriteLine("init..");
                            CalculateDataQueue.TryDequeue(out calculateData);
                            calculateDataAverage.X.ARMS_Average += calculateData.X.ARMS_Average;
                            calculateDataAverage.X.VRMS_Average += calculateData.X.VRMS_Average;
                            calculateDataAverage.X.Dpp_Average += calculateData.X.Dpp_Average;
                            calculateDataAverage.Y.ARMS_Average += calculateData.Y.ARMS_Average;
                            calculateDataAverage.Y.VRMS_Average += calculateData.Y.VRMS_Average;
                            calculateDataAverage.Y.Dpp_Average += calculateData.Y.Dpp_Average;
                            calculateDataAverage.Z.ARMS_Average += calculateData.Z.ARMS_Average;
                            calculateDataAverage.Z.VRMS_Average += calculateData.Z.VRMS_Average;
                            calculateDataAverage.Z.Dpp_Average += calculateData.Z.Dpp_Average;
                            calculateDataAverage.Time = calculateData.Time;

                            CalculateDataWindowQueue.Enqueue(calculateData);
                            initCount++;
                            // Invoke runs on the UI thread and waits for it to finish, so the
                            // labels show the count left to fill. For example, with window size 8
                            // after 3 entries they show 5.
                            labXAvg.Invoke(new MethodInvoker(() =>
                            {
                                int remaining = CALCULATE_DATA_WINDOW_SIZE - initCount;
                                labXAvg.Text = "X average:\n" + "ARMS: Initialize..." + remaining.ToString() + "\n" + "VRMS: Initialize..." + remaining.ToString() + "\n" + "Dp-p:   Initialize..." + remaining.ToString();
                                labYAvg.Text = "Y average:\n" + "ARMS: Initialize..." + remaining.ToString() + "\n" + "VRMS: Initialize..." + remaining.ToString() + "\n" + "Dp-p:   Initialize..." + remaining.ToString();
                                labZAvg.Text = "Z average:\n" + "ARMS: Initialize..." + remaining.ToString() + "\n" + "VRMS: Initialize..." + remaining.ToString() + "\n" + "Dp-p:   Initialize..." + remaining.ToString();
                            }));

                            // Once full, the sum equals the mean of the window, and the first
                            // average is written if CSV output is on.
                            if (initCount == CALCULATE_DATA_WINDOW_SIZE)
                            {
                                isInit = true;
                                if (RealtimeCSV)
                                {
                                    SaveCSV(calculateDataAverage);
                                }
                            }
                        }
                        else
                        {
                            // Slide step: each new entry is added and the oldest removed, so the
                            // window keeps exactly windowSize entries. For example, with size 8
                            // and offset 2, each update replaces the two oldest entries with the
                            // two newest.
                            for(int i = 0; i < CALCULATE_DATA_OFFSET_SIZE; i++)
                            {
                                CalculateDataQueue.TryDequeue(out calculateData);
                                calculateDataAverage.X.ARMS_Average += calculateData.X.ARMS_Average;
                                calculateDataAverage.X.VRMS_Average += calculateData.X.VRMS_Average;
                                calculateDataAverage.X.Dpp_Average += calculateData.X.Dpp_Average;
                                calculateDataAverage.Y.ARMS_Average += calculateData.Y.ARMS_Average;
                                calculateDataAverage.Y.VRMS_Average += calculateData.Y.VRMS_Average;
                                calculateDataAverage.Y.Dpp_Average += calculateData.Y.Dpp_Average;
                                calculateDataAverage.Z.ARMS_Average += calculateData.Z.ARMS_Average;
                                calculateDataAverage.Z.VRMS_Average += calculateData.Z.VRMS_Average;
                                calculateDataAverage.Z.Dpp_Average += calculateData.Z.Dpp_Average;
                                calculateDataAverage.Time = calculateData.Time;

                                CalculateDataWindowQueue.Enqueue(calculateData);
                                // Dequeuing after enqueuing removes the oldest entry. The value
                                // subtracted is the one that was added when that entry came in, so
                                // the sum never drifts from the window's contents.
                                CalculateDataWindowQueue.TryDequeue(out calculateData);
                                calculateDataAverage.X.ARMS_Average -= calculateData.X.ARMS_Average;
                                calculateDataAverage.X.VRMS_Average -= calculateData.X.VRMS_Average;
                                calculateDataAverage.X.Dpp_Average -= calculateData.X.Dpp_Average;
                                calculateDataAverage.Y.ARMS_Average -= calculateData.Y.ARMS_Average;
                                calculateDataAverage.Y.VRMS_Average -= calculateData.Y.VRMS_Average;
                                calculateDataAverage.Y.Dpp_Average -= calculateData.Y.Dpp_Average;
                                calculateDataAverage.Z.ARMS_Average -= calculateData.Z.ARMS_Average;
                                calculateDataAverage.Z.VRMS_Average -= calculateData.Z.VRMS_Average;
                                calculateDataAverage.Z.Dpp_Average -= calculateData.Z.Dpp_Average;
                            }
                            
                            // Invoke waits for the UI thread, so the labels show the sum as it
                            // stands after this step, with ten decimals.
                            labXAvg.Invoke(new MethodInvoker(() =>
                            {
                                labXAvg.Text = "X average:\n" + "ARMS:  " + calculateDataAverage.X.ARMS_Average.ToString("#0.0000000000") + "\n" + "VRMS:  " + calculateDataAverage.X.VRMS_Average.ToString("#0.0000000000") + "\n" + "Dp-p:    " + calculateDataAverage.X.Dpp_Average.ToString("#0.0000000000");
                                labYAvg.Text = "Y average:\n" + "ARMS:  " + calculateDataAverage.Y.ARMS_Average.ToString("#0.0000000000") + "\n" + "VRMS:  " + calculateDataAverage.Y.VRMS_Average.ToString("#0.0000000000") + "\n" + "Dp-p:    " + calculateDataAverage.Y.Dpp_Average.ToString("#0.0000000000");
                                labZAvg.Text = "Z average:\n" + "ARMS:  " + calculateDataAverage.Z.ARMS_Average.ToString("#0.0000000000") + "\n" + "VRMS:  " + calculateDataAverage.Z.VRMS_Average.ToString("#0.0000000000") + "\n" + "Dp-p:    " + calculateDataAverage.Z.Dpp_Average.ToString("#0.0000000000");
                            }));

                            if (RealtimeCSV)
                            {
                                SaveCSV(calculateDataAverage);
                            }
                        }
                    }
                    Thread.Sleep(10);
                }
            });
            ThreadAverage.Start();
        }
        /// <summary>
        /// Aborting the receive thread also ends the two worker threads on their next IsAlive
        /// check.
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
        /// All three fields refer to one new Label that is on no form until SetLabel replaces them.
        /// </summary>
        public void Init()
        {
            labXAvg = labYAvg = labZAvg = new Label();
        }
        /// <summary>
        /// Counts frames decoded to 3200 samples per axis, going back to 0 after 999999.
        /// </summary>
        Int64 RealTime_cnt;
        /// <summary>
        /// Receive loop that runs on ThreadReceive until ContinueReceivePacket returns false.
        /// </summary>
        void DoReceive()
        {
            VibrationRawData rawData = new VibrationRawData();

            byte[] ByteReceive = new byte[2048];
            bool rtn = true;
            // Set when the frame being assembled no longer fits in ByteTotal; that frame is then
            // not decoded, and the flag is cleared at the next marker.
            bool frameDropped = false;

            // Opens the current minute's raw file in append mode and writes the header row, even
            // when the file already exists.
            if (RealtimeCSV)
            {
                szFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + "realtimedata.csv";
                if (!File.Exists(DirPath.ToString() + "\\" + szFileName))
                {
                    File.Create(DirPath.ToString() + "\\" + szFileName).Close();
                }
                using (fs = File.Open(DirPath.ToString() + "\\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                {
                    Byte[] info = new UTF8Encoding(true).GetBytes("\"TIME\",\"AXIS_TYPE\",\"DATA\"" + "\r\n");
                    fs.Write(info, 0, info.Length);
                }
            }

            count = 0;
            PositionOfLastByte = 0;
            while (rtn)
            {
                // Returns false when receiving fails, which ends the loop below.
                rtn = HTTPServer.ContinueReceivePacket(out ByteReceive);

                if (rtn == true)
                {
                    // The CR LF CR LF sequence marks a frame boundary: bytes before it complete
                    // the frame being assembled and bytes after it begin the next one. The last
                    // bytes of the frame so far are searched with the packet, so a marker split
                    // across two packets is found too.
                    int carry = Math.Min(pattern.Length - 1, PositionOfLastByte);
                    // Steps back over up to 3 stored bytes (one less than the marker length) so
                    // they are searched again with the new packet. For example, a frame ending in
                    // 13,10,13 and a packet starting with 10 gives a match at the carried bytes.
                    PositionOfLastByte -= carry;
                    // The carried bytes are rewritten from the reduced position in either branch
                    // below, so no byte is stored twice.
                    ByteReceive = CombineTwoArrays(BackDivideTwoArrays(ByteTotal, PositionOfLastByte, carry), ByteReceive);
                    // ByteSearch returns the first marker in the packet, or -1.
                    int loc = ByteSearch(ByteReceive, pattern);
                    if (loc != NotFound)
                    {
                        // The file name is recomputed at each marker; a header is written only
                        // when a new minute's file is created.
                        if (RealtimeCSV)
                        {
                            szFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + "realtimedata.csv";
                            if (!File.Exists(DirPath.ToString() + "\\" + szFileName))
                            {
                                File.Create(DirPath.ToString() + "\\" + szFileName).Close();
                                using (fs = File.Open(DirPath.ToString() + "\\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                                {
                                    Byte[] info = new UTF8Encoding(true).GetBytes("\"TIME\",\"AXIS_TYPE\",\"DATA\"" + "\r\n");
                                    fs.Write(info, 0, info.Length);
                                }
                            }
                        }

                        count++;
                        // Bytes before the marker complete the current frame; bytes after it start
                        // the next.
                        byte[] BufferOfLastPacket = FrontDivideTwoArrays<byte>(ByteReceive, loc);
                        byte[] BufferOfNewPacket = BackDivideTwoArrays<byte>(ByteReceive, loc + pattern.Length, ByteReceive.Length - loc - pattern.Length);
                        // Appends only if the rest of the frame fits; otherwise the frame is
                        // marked as dropped.
                        if (BufferOfLastPacket.Length <= ByteTotal.Length - PositionOfLastByte)
                        {
                            Array.Copy(BufferOfLastPacket, 0, ByteTotal, PositionOfLastByte, BufferOfLastPacket.Length);
                            PositionOfLastByte += BufferOfLastPacket.Length;
                        }
                        else
                        {
                            frameDropped = true;
                        }

                        // Skips the partial frame that ends at the first marker and any frame that
                        // overflowed the buffer.
                        if (count >= 2 && !frameDropped)
                        {
                            byte[] BufferAll = new byte[PositionOfLastByte];
                            Array.Copy(ByteTotal, 0, BufferAll, 0, PositionOfLastByte);

                            // Two bytes per sample, so 19200 bytes give 9600 values.
                            int[] iBufferAll = ToDataInt(BufferAll);

                            // Only frames of exactly 3200 samples × 3 axes × 2 bytes are decoded;
                            // other lengths are discarded.
                            if (BufferAll.Length == 19200)
                            {
                                // Time
                                TimeWriteTxt = System.Convert.ToString((int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                                // Values are interleaved X, Y, Z; sample i of each axis is at 3i,
                                // 3i+1 and 3i+2.
                                for (int i = 0; i < VIB_SAMPLE_RATE; i++)
                                {
                                    XWriteTxt[i] = iBufferAll[i * 3];
                                    YWriteTxt[i] = iBufferAll[i * 3 + 1];
                                    ZWriteTxt[i] = iBufferAll[i * 3 + 2];

                                    // The three lists grow together, so all three reach 2048 in
                                    // the same iteration. Example: the first frame fills a window
                                    // at i = 2047 and leaves 1152 samples over; the next frame
                                    // fills windows at i = 895 and i = 2943 and leaves 256.
                                    lisXAxisDataBuf.Add(((Int16)XWriteTxt[i]));
                                    if (lisXAxisDataBuf.Count >= RAW_DATA_WINDOW_SIZE)
                                    {
                                        rawData.AxisData_X = lisXAxisDataBuf.GetRange(0, RAW_DATA_WINDOW_SIZE).ToArray();
                                        lisXAxisDataBuf.RemoveRange(0, RAW_DATA_WINDOW_SIZE);
                                    }

                                    lisYAxisDataBuf.Add(((Int16)YWriteTxt[i]));
                                    if (lisYAxisDataBuf.Count >= RAW_DATA_WINDOW_SIZE)
                                    {
                                        rawData.AxisData_Y = lisYAxisDataBuf.GetRange(0, RAW_DATA_WINDOW_SIZE).ToArray();
                                        lisYAxisDataBuf.RemoveRange(0, RAW_DATA_WINDOW_SIZE);
                                    }

                                    // Z is added last, so the window is queued only once X and Y
                                    // have also been filled in this iteration.
                                    lisZAxisDataBuf.Add(((Int16)ZWriteTxt[i]));
                                    if (lisZAxisDataBuf.Count >= RAW_DATA_WINDOW_SIZE)
                                    {
                                        rawData.AxisData_Z = lisZAxisDataBuf.GetRange(0, RAW_DATA_WINDOW_SIZE).ToArray();
                                        lisZAxisDataBuf.RemoveRange(0, RAW_DATA_WINDOW_SIZE);

                                        // A window spanning two frames takes the time of the frame
                                        // that completed it.
                                        rawData.Time = TimeWriteTxt;
                                        RawDataQueue.Enqueue(rawData);

                                        // A new struct gives the next window fresh arrays,
                                        // separate from the one just queued.
                                        rawData = new VibrationRawData();
                                    }
                                }

                                // Writes one row per sample and axis (9600 rows per frame) in the
                                // form time, axis, value.
                                if (RealtimeCSV)
                                {
                                    fs = File.Open(DirPath.ToString() + "\\" + szFileName, FileMode.Append, FileAccess.Write, FileShare.None);
                                    using (fs)
                                    {
                                        for (int i = 0; i < VIB_SAMPLE_RATE; i++)
                                        {
                                            Byte[] X_info = new UTF8Encoding(true).GetBytes(TimeWriteTxt + "," + "X" + "," + XWriteTxt[i].ToString() + "\r\n");
                                            fs.Write(X_info, 0, X_info.Length);
                                            Byte[] Y_info = new UTF8Encoding(true).GetBytes(TimeWriteTxt + "," + "Y" + "," + YWriteTxt[i].ToString() + "\r\n");
                                            fs.Write(Y_info, 0, Y_info.Length);
                                            Byte[] Z_info = new UTF8Encoding(true).GetBytes(TimeWriteTxt + "," + "Z" + "," + ZWriteTxt[i].ToString() + "\r\n");
                                            fs.Write(Z_info, 0, Z_info.Length);
                                        }
                                    }

                                    fs.Close();
                                    TimeWriteTxt = "";
                                    Array.Clear(XWriteTxt, 0, XWriteTxt.Length);
                                    Array.Clear(YWriteTxt, 0, YWriteTxt.Length);
                                    Array.Clear(ZWriteTxt, 0, ZWriteTxt.Length);
                                }

                                RealTime_cnt++;
                                if (RealTime_cnt > 999999)
                                {
                                    RealTime_cnt = 0;
                                }
                            }
                        }

                        // Starts the next frame with the bytes that followed the marker.
                        PositionOfLastByte = 0;
                        frameDropped = false;
                        Array.Clear(ByteTotal, 0, ByteTotal.Length);
                        // A remainder too large for the buffer marks the new frame as dropped from
                        // the start.
                        if (BufferOfNewPacket.Length <= ByteTotal.Length)
                        {
                            Array.Copy(BufferOfNewPacket, 0, ByteTotal, PositionOfLastByte, BufferOfNewPacket.Length);
                            PositionOfLastByte += BufferOfNewPacket.Length;
                        }
                        else
                        {
                            frameDropped = true;
                        }
                    }
                    else
                    {
                        // With no marker, the whole packet, including the carried bytes, is
                        // appended to the frame in progress.
                        if (ByteReceive.Length <= ByteTotal.Length - PositionOfLastByte)
                        {
                            Array.Copy(ByteReceive, 0, ByteTotal, PositionOfLastByte, ByteReceive.Length);
                            PositionOfLastByte += ByteReceive.Length;
                        }
                        else
                        {
                            // On overflow, collecting restarts at 0 but the frame stays marked as
                            // dropped, so it is discarded at the next marker.
                            PositionOfLastByte = 0;
                            frameDropped = true;
                        }
                    }
                }
                else
                {
                    // Ends the loop; once this thread returns, both worker threads stop.
                    rtn = false;
                    MessageBox.Show("Connection failed. Please Restart WISE Module", "Error");
                }
            }
        }

        /// <summary>
        /// Appends one row per axis with the current averages, 16 decimals each, to the current
        /// minute's average file. A new file gets a header row first.
        /// </summary>
        private void SaveCSV(CalculateData average)
        {
            Byte[] info;
            FileStream fs;
            string szAvgFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_") + "average.csv";
            string TimeWriteTxtAvg = average.Time;

            if (!File.Exists(DirPath.ToString() + "\\" + szAvgFileName))
            {
                File.Create(DirPath.ToString() + "\\" + szAvgFileName).Close();
                using (fs = File.Open(DirPath.ToString() + "\\" + szAvgFileName, FileMode.Append, FileAccess.Write, FileShare.None))
                {
                    info = new UTF8Encoding(true).GetBytes("\"TIME\",\"AXIS_TYPE\",\"ARMS_Average\",\"VRMS_Average\",\"Dp-p_Average\"" + "\r\n");
                    fs.Write(info, 0, info.Length);
                }
            }

            using (fs = File.Open(DirPath.ToString() + "\\" + szAvgFileName, FileMode.Append, FileAccess.Write, FileShare.None))
            {
                info = new UTF8Encoding(true).GetBytes(TimeWriteTxtAvg + "," + "X" + "," + average.X.ARMS_Average.ToString("#0.0000000000000000") + "," + average.X.VRMS_Average.ToString("#0.0000000000000000") + "," + average.X.Dpp_Average.ToString("#0.0000000000000000") + "\r\n");
                fs.Write(info, 0, info.Length);
                info = new UTF8Encoding(true).GetBytes(TimeWriteTxtAvg + "," + "Y" + "," + average.Y.ARMS_Average.ToString("#0.0000000000000000") + "," + average.Y.VRMS_Average.ToString("#0.0000000000000000") + "," + average.Y.Dpp_Average.ToString("#0.0000000000000000") + "\r\n");
                fs.Write(info, 0, info.Length);
                info = new UTF8Encoding(true).GetBytes(TimeWriteTxtAvg + "," + "Z" + "," + average.Z.ARMS_Average.ToString("#0.0000000000000000") + "," + average.Z.VRMS_Average.ToString("#0.0000000000000000") + "," + average.Z.Dpp_Average.ToString("#0.0000000000000000") + "\r\n");
                fs.Write(info, 0, info.Length);
            }
            fs.Close();
        }

        /// <summary>
        /// Decodes little-endian 16-bit two's-complement values. For example, bytes 0xFE, 0xFF give
        /// 0xFFFE; the high bit is set, (0xFFFE ^ 0xFFFF) + 1 = 2, and the result is -2.
        /// </summary>
        public static int[] ToDataInt(byte[] bytes)
        {
            // An odd trailing byte is ignored because the length is halved with integer division.
            int[] result = new int[bytes.Length / 2];

            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length / 2; i++)
                {
                    byte[] temp = new byte[2];
                    Buffer.BlockCopy(bytes, i * 2, temp, 0, 2);

                    int byteint = (int)temp[0] + ((int)temp[1] << 8);

                    ushort mask = 0xffff;
                    if ((byteint & 0x8000) == 0x8000)
                    {
                        byteint = (ushort)((byteint ^ mask) + 1);
                        short neg = (short)(0 - byteint);

                        result[i] = neg;
                    }
                    else
                    {
                        result[i] = byteint;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a new array holding a1 followed by a2.
        /// </summary>
        static T[] CombineTwoArrays<T>(T[] a1, T[] a2)
        {
            T[] result = new T[a1.Length + a2.Length];
            Array.Copy(a1, 0, result, 0, a1.Length);
            Array.Copy(a2, 0, result, a1.Length, a2.Length);
            return result;
        }

        /// <summary>
        /// Returns the first end elements of a1.
        /// </summary>
        static T[] FrontDivideTwoArrays<T>(T[] a1, int end)
        {
            T[] result = new T[end];
            Array.Copy(a1, 0, result, 0, end);
            return result;
        }

        /// <summary>
        /// The third argument is the number of elements copied starting at start, not an end index.
        /// </summary>
        static T[] BackDivideTwoArrays<T>(T[] a1, int start, int end)
        {
            T[] result = new T[end];
            Array.Copy(a1, start, result, 0, end);
            return result;
        }

        /// <summary>
        /// Naive scan that returns the index of the first occurrence of searchBytes at or after
        /// start, or -1.
        /// </summary>
        static int ByteSearch(byte[] searchIn, byte[] searchBytes, int start = 0)
        {
            int found = -1;
            bool matched = false;

            // Returns -1 when either array is empty, when searchIn is shorter than the pattern, or
            // when start leaves no room for a whole match.
            if (searchIn.Length == 0 || searchBytes.Length == 0 || start > searchIn.Length - searchBytes.Length || searchIn.Length < searchBytes.Length) return found;

            // The last possible starting index is searchIn.Length - searchBytes.Length, so
            // searchIn[i + y] stays in range.
            for (int i = start; i <= searchIn.Length - searchBytes.Length; i++)
            {
                if (searchIn[i] != searchBytes[0]) continue;

                if (searchIn.Length > 1)
                {
                    matched = true;
                    for (int y = 1; y <= searchBytes.Length - 1; y++)
                    {
                        if (searchIn[i + y] == searchBytes[y]) continue;

                        matched = false;
                        break;
                    }

                    if (!matched) continue;
                    found = i;
                    break;
                }
                else
                {
                    found = i;
                    break;
                }
            }
            return found;
        }
    }
}
