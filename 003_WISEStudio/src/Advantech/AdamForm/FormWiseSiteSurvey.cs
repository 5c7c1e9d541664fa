/*
 * Runs a Wi-Fi site survey against one WISE device and shows the results live. Start opens a local
 * UDP listener, sends the device a start command naming that port and a packet length, connects a
 * UDP socket to the device's survey port, and then starts a worker thread and a one-second timer.
 * The worker receives each echo packet into one shared buffer, has the UI thread fill the
 * statistics grid from it, and sends the same buffer back to the device. The timer reads that same
 * buffer to update the signal meter and the error rate. Stop, a run of receive timeouts, or
 * closing the form while a survey runs sends a text command to the device, waits briefly for the
 * worker, and releases the sockets.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;

using Advantech.Adam;
using Advantech.Common;

using MaterialSkin;
using MaterialSkin.Controls;
using WISEStudio;

namespace Advantech.AdamForm
{
    public partial class FormWiseSiteSurvey : MaterialForm
    {
        readonly MaterialSkinManager materialSkinManager;
        internal const int ADAM_MAX_MSGLEN = 1200;
        /// <summary>
        /// UDP port on the device. The survey text commands and the echoed packets both go to this
        /// port.
        /// </summary>
        internal const int WISE_SITE_SURVEY_PORT = 5050;
        /// <summary>
        /// Default local listen port. The constructor puts it in the port field, and Start falls
        /// back to it when that field is blank.
        /// </summary>
        internal const int PC_SITE_SURVEY_PORT = 8000;
        internal const int TEST_PERIOD = 3;
        /// <summary>
        /// Sent with a carriage return added when the survey stops or when the form closes while a
        /// survey runs.
        /// </summary>
        internal const string STOP_SITE_SURVEY_CMD = "@01RESTART";
        /// <summary>
        /// Sent by Restart. If the device accepts it, the local averages and rate sums start again
        /// from zero.
        /// </summary>
        internal const string AGAIN_SITE_SURVEY_CMD = "@01AGAIN";

        /// <summary>
        /// True only between a successful start and StopSiteSurvey. While it is false, the receive
        /// handler ignores packets and the worker posts no stop.
        /// </summary>
        bool mSiteSurveryInprogress = false;      
        /// <summary>
        /// Equals the number of DataRate members, which is 20.
        /// </summary>
        private const int DATA_RATE_AMOUNT = 20;
        /// <summary>
        /// Layout of the echo packet. The receive handler treats each value as the offset just past
        /// its field, so ResponseTime = 14 means the four bytes at offsets 10 through 13.
        /// </summary>
        public enum EchoPacketData : int
        {
            FormatVersion = 4,
            PacketLength = 6,
            SequenceID = 10,
            ResponseTime = 14,
            TestTime = 18,
            TotalCompleteRounds = 22,
            RecvOk = 26,
            RecvFail = 30,
            BSSID = 36,
            AvgDataCtrlRssi = 50,
            RateHistorgram = 92,
        }
        /// <summary>
        /// Holds one running sum per DataRate member, 20 in all. Each packet's rate histogram adds
        /// to it, and Start and Restart clear it.
        /// </summary>
        private int[] m_DataRateTable = new int[(int)DataRate.RATE_MCS_7 + 1];
        /// <summary>
        /// Created in the constructor. The timer calls it directly on the UI thread.
        /// </summary>
        private UpdateSignalStrengthIndicatorInfoCallback UpdateAvgSignalStrengthInfo;
        private UpdateUDPRecvWifiActivityInfoCallback UpdateUDPRecvWifiActivityInfo;
        
        /// <summary>
        /// Device under survey. Its IP gives the address for the UDP connection and its SSID fills
        /// the label.
        /// </summary>
        private AdamInformation m_adamObject = null;

        /// <summary>
        /// Local UDP listener on m_ListenPort. It is created on Start and terminated on every stop
        /// path.
        /// </summary>
        private UDPSocketServer m_udpServer = null;
        /// <summary>
        /// Wraps the listener's socket with 100 ms send and receive timeouts. The worker polls and
        /// receives through it.
        /// </summary>
        private SocketStream m_udpStream = null;
        private Thread m_StreamThread;
        /// <summary>
        /// UDP connection to the device's survey port, created on Start and set to null on stop.
        /// SendUdpASCIICommand and the worker's echo both need it to be set.
        /// </summary>
        private AdamSocket m_adamUDP = null;
        /// <summary>
        /// Stop request from the UI thread to the worker. The worker answers through
        /// m_bStreamThreadTerminate when it leaves its loop.
        /// </summary>
        private bool m_bStreamThreadStop;
        private bool m_bStreamThreadTerminate;
        private bool m_bReStart = false;
        private int m_ListenPort;
        private int m_UDPSendTimeout;
        private int m_UDPRecvTimeout;
        private int m_PacketLength;
        private int m_RecNumCount = 0;      //To count the number of successful received packets
        /// <summary>
        /// Number of timer ticks that added a signal reading. It is the divisor of the running
        /// signal average.
        /// </summary>
        private int m_TimerCount = 0;
        /// <summary>
        /// Sum of the RSSI readings the timer has counted since the last Start or Restart.
        /// </summary>
        private int m_SumOfAvgSignalStrength = 0;
        /// <summary>
        /// Sum of each packet's test time in seconds. It is divided by m_RecNumCount for the
        /// Execution Period row.
        /// </summary>
        private decimal m_SumOfResponseTime = 0.0M;
        /// <summary>
        /// Socket timeouts in ms. Entries 0 to 2 go to AdamSocket.SetTimeout, and entry 2 is also
        /// the wait for the start command.
        /// </summary>
        private int[] m_iTimeout;
        /// <summary>
        /// The one receive buffer shared by the worker, the grid handler, the echo and the timer.
        /// Its size is the packet length, which is 112 by default from the hidden label.
        /// </summary>
        private byte[] m_byUDPRecv;
        /// <summary>
        /// Count of consecutive receive timeouts. It is reset on each received packet and on Start
        /// or Restart.
        /// </summary>
        private int Fail_count = 0;
        /// <summary>
        /// Limit for Fail_count. It comes from the hidden field, which holds 5, or is 20 when that
        /// field is blank.
        /// </summary>
        private int TotalFail = 0;

        /// <summary>
        /// Device address as dotted text, built once from the four IP bytes.
        /// </summary>
        private string m_szClientIpAddr;
        /// <summary>
        /// Data rates listed in the same order as the histogram entries in the echo packet and as
        /// the grid rows that follow the eight fixed rows.
        /// </summary>
        private enum DataRate
        {
            RATE_1M = 0,
            RATE_2M,
            RATE_5_5M,
            RATE_11M,
            RATE_6M,
            RATE_9M,
            RATE_12M,
            RATE_18M,
            RATE_24M,
            RATE_36M,
            RATE_48M,
            RATE_54M,
            RATE_MCS_0,
            RATE_MCS_1,
            RATE_MCS_2,
            RATE_MCS_3,
            RATE_MCS_4,
            RATE_MCS_5,
            RATE_MCS_6,
            RATE_MCS_7,
        }
        /// <summary>
        /// The IP of i_adamObject must have at least four bytes, and its wireless information must
        /// be present, because both are read here without checks. The receive buffer is sized from
        /// the packet length label before any survey starts, so the timer always has a buffer to
        /// read.
        /// </summary>
        public FormWiseSiteSurvey( AdamInformation i_adamObject)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            SetSize(Width, Height);
            m_adamUDP = null;

            byte[] byIpAddr;
            string szIpAddr = string.Empty;

            m_adamObject = i_adamObject;

            byIpAddr = m_adamObject.IP;
            szIpAddr = m_szClientIpAddr = string.Format("{0}.{1}.{2}.{3}", byIpAddr[0], byIpAddr[1], byIpAddr[2], byIpAddr[3]);

            txtSSID.Text = m_adamObject.WiseWirelessInformation.InfrastructureModeSSID;
            txtClientIpAddr.Text = szIpAddr;
            labAvgSignalStrength.Text = string.Empty; ;
            m_UDPSendTimeout = 100;
            m_UDPRecvTimeout = 100;

            // Entries 0 to 2 feed SetTimeout, and entry 2 also bounds the start command.
            m_iTimeout = new int[4];
            m_iTimeout[0] = 2000;
            m_iTimeout[1] = 2000;
            m_iTimeout[2] = 1000;
            m_iTimeout[3] = 1000;

            // The grid rows must exist before any packet arrives, because the handler writes to
            // fixed row indexes.
            DgViewWifiActivityInfoInitial();

            // Set UDP receive buffer size
            m_byUDPRecv = new byte[int.Parse(numListenPacketLength.Text)];

            UpdateAvgSignalStrengthInfo = new UpdateSignalStrengthIndicatorInfoCallback(UpdateSignalStrengthIndicatorInfoFun);
            UpdateUDPRecvWifiActivityInfo = new UpdateUDPRecvWifiActivityInfoCallback(UDPRecvWifiActivityInfoFun);
            // The port field starts at the default listen port, and Start parses it from there.
            numListenPortNumber.Text = PC_SITE_SURVEY_PORT.ToString();
            adamCtrlWifiSignalIndicator.Value = 0;
            labAvgGoodPackets.Text = "";
            btnAgain.Visible = false;
            PortBar.Value = PC_SITE_SURVEY_PORT;
            Fail_count = 0;
        }

        /// <summary>
        /// Builds the 28 rows that the receive handler fills by index: eight fixed rows from
        /// response time to signal strength, then one row per DataRate member in enum order.
        /// Sorting is turned off for all columns, so a header click cannot reorder the rows and
        /// send later values into the wrong ones.
        /// </summary>
        private void DgViewWifiActivityInfoInitial()
        {
            dgViewWifiActivityInfo.Rows.Clear();
            DataGridViewRow dgvRow = new DataGridViewRow();

            DataGridViewCell dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Response Time (second)";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Execution Period (second)";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Total Packets";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Pass Packets";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Wrong Packets";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Lost Packets";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "BSSID";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            dgvRow = new DataGridViewRow();
            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = "Signal Strength (dBm)";
            dgvRow.Cells.Add(dgvCell);

            dgvCell = new DataGridViewTextBoxCell();
            dgvCell.Value = string.Empty;
            dgvRow.Cells.Add(dgvCell);

            dgViewWifiActivityInfo.Rows.Add(dgvRow);

            // Row labels come from the enum names, so renaming a member changes the text shown in
            // the grid.
            foreach (DataRate eDataRate in Enum.GetValues(typeof(DataRate)))
            {
                dgvRow = new DataGridViewRow();
                dgvCell = new DataGridViewTextBoxCell();
                dgvCell.Value = eDataRate.ToString();
                dgvRow.Cells.Add(dgvCell);

                dgvCell = new DataGridViewTextBoxCell();
                dgvCell.Value = string.Empty;
                dgvRow.Cells.Add(dgvCell);

                dgViewWifiActivityInfo.Rows.Add(dgvRow);
            }
            foreach (DataGridViewColumn dgvColumn in dgViewWifiActivityInfo.Columns)
            {
                dgvColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Fills the grid from one echo packet on the UI thread. Invoke is synchronous, so the
        /// worker waits here and cannot overwrite the shared buffer while it is being read. The
        /// length thresholds rise in row order from 14 to 50, so a short buffer leaves later rows
        /// untouched but never shifts values into the wrong row. The histogram threshold, 92, is
        /// checked last. The caller passes the whole allocated array, so each check tests the array
        /// size, not the count of bytes received.
        /// </summary>
        private void UDPRecvWifiActivityInfoFun(byte[] byUDPRecv)
        {
            if (dgViewWifiActivityInfo.InvokeRequired)
            {
                dgViewWifiActivityInfo.Invoke(new UpdateUDPRecvWifiActivityInfoCallback(UDPRecvWifiActivityInfoFun),new object[] { byUDPRecv });
                return;
            }
            int iRecvFail = 0;
            int iRecvOk = 0;
            int iTotalCompleteRounds = 0;
            
            int iRowIndex = 0;
            int iColumnIndex = 1;
            // Packets that arrive after StopSiteSurvey cleared the flag, or before Start set it,
            // change nothing in the grid or the sums.
            if (!mSiteSurveryInprogress)
            {
                return;
            }

            if (byUDPRecv.Length >= (int)EchoPacketData.ResponseTime)
            {
                // Response time arrives in ms and is shown in seconds, so 1500 becomes 1.5.
                // BitConverter reads the bytes in the host's byte order.
                byte[] byResponseTime = new byte[] {
                byUDPRecv[(int)EchoPacketData.ResponseTime - 4],
                byUDPRecv[(int)EchoPacketData.ResponseTime - 3],
                byUDPRecv[(int)EchoPacketData.ResponseTime - 2],
                byUDPRecv[(int)EchoPacketData.ResponseTime - 1]
                };

                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = (BitConverter.ToInt32(byResponseTime, 0) / 1000.0f).ToString();
            }
            if (byUDPRecv.Length >= (int)EchoPacketData.TestTime)
            {
                byte[] byTestTime = new byte[]
                {
                byUDPRecv[(int)EchoPacketData.TestTime - 4],
                byUDPRecv[(int)EchoPacketData.TestTime - 3],
                byUDPRecv[(int)EchoPacketData.TestTime - 2],
                byUDPRecv[(int)EchoPacketData.TestTime - 1],
                };

                // Each packet's test time is converted from ms to seconds and added to a running
                // sum. The row shows that sum divided by the packet count, with the fraction
                // dropped. For example, 3000 ms then 4000 ms give 7.0 / 2 = 3.5, shown as 3. The
                // pre-increment keeps the divisor at 1 or more.
                m_SumOfResponseTime += (decimal)BitConverter.ToInt32(byTestTime, 0)/1000M;
                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = decimal.Truncate(m_SumOfResponseTime / ++m_RecNumCount);
            }
            if (byUDPRecv.Length >= (int)EchoPacketData.TotalCompleteRounds)
            {
                iTotalCompleteRounds = BitConverter.ToInt32(
                    new byte[] {
                byUDPRecv[(int)EchoPacketData.TotalCompleteRounds - 4],
                byUDPRecv[(int)EchoPacketData.TotalCompleteRounds - 3],
                byUDPRecv[(int)EchoPacketData.TotalCompleteRounds - 2],
                byUDPRecv[(int)EchoPacketData.TotalCompleteRounds - 1]
                    }
                    ,0);
                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = iTotalCompleteRounds.ToString();
            }
            if (byUDPRecv.Length >= (int)EchoPacketData.RecvOk)
            {
                iRecvOk = BitConverter.ToInt32(
                    new byte[] {
        byUDPRecv[(int)EchoPacketData.RecvOk - 4],
        byUDPRecv[(int)EchoPacketData.RecvOk - 3],
        byUDPRecv[(int)EchoPacketData.RecvOk - 2],
        byUDPRecv[(int)EchoPacketData.RecvOk - 1]
        }
                    , 0);

                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = iRecvOk.ToString();
            }
            if (byUDPRecv.Length >= (int)EchoPacketData.RecvFail)
            {
                iRecvFail = BitConverter.ToInt32(new byte[]{
                        byUDPRecv[(int)EchoPacketData.RecvFail - 4],
                        byUDPRecv[(int)EchoPacketData.RecvFail - 3],
                        byUDPRecv[(int)EchoPacketData.RecvFail - 2],
                        byUDPRecv[(int)EchoPacketData.RecvFail - 1]
                        }, 0);

                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = iRecvFail.ToString();
            }
            
            if (byUDPRecv.Length >= (int)EchoPacketData.RecvFail)
            {
                // Lost packets are the rounds that counted neither as OK nor as failed. For
                // example, 100 rounds with 95 OK and 3 failed shows 2.
                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = (iTotalCompleteRounds- iRecvOk - iRecvFail).ToString();
            }

            if (byUDPRecv.Length >= (int)EchoPacketData.BSSID)
            {
                // The six bytes at offsets 30 through 35 are shown as two-digit uppercase hex
                // values separated by dashes.
                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value =
                byUDPRecv[(int)EchoPacketData.BSSID - 6].ToString("X02") + "-" +
                byUDPRecv[(int)EchoPacketData.BSSID - 5].ToString("X02") + "-" +
                byUDPRecv[(int)EchoPacketData.BSSID - 4].ToString("X02") + "-" +
                byUDPRecv[(int)EchoPacketData.BSSID - 3].ToString("X02") + "-" +
                byUDPRecv[(int)EchoPacketData.BSSID - 2].ToString("X02") + "-" +
                byUDPRecv[(int)EchoPacketData.BSSID - 1].ToString("X02");
            }
            if (byUDPRecv.Length >= (int)EchoPacketData.AvgDataCtrlRssi)
            {
                byte[] byAvgDataCtrlRssi = new byte[]{
     byUDPRecv[(int)EchoPacketData.AvgDataCtrlRssi - 2],
     byUDPRecv[(int)EchoPacketData.AvgDataCtrlRssi - 1]
     };

                // Reads bytes 48 and 49 as a signed 16-bit value and shows it in the dBm row.
                dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = BitConverter.ToInt16(byAvgDataCtrlRssi, 0).ToString();
            }

            // Responder Info
            // Data Rate distribution
            if (byUDPRecv.Length >= (int)EchoPacketData.RateHistorgram)
            {
                try
                {
                    byte[] byData = new byte[2];
                    // The 20 two-byte counts end at offset 92, so they start at 92 - 20 * 2 = 52,
                    // and entry i sits at 52 + 2i. RATE_1M is bytes 52 and 53, and RATE_MCS_7 is
                    // bytes 90 and 91.
                    int iPayload = Enum.GetNames(typeof(DataRate)).Length;
                    for (int iIndex = 0; iIndex < iPayload; ++iIndex)
                    {
                        byData[0] = byUDPRecv[(int)EchoPacketData.RateHistorgram - iPayload * sizeof(Int16) + (iIndex * sizeof(Int16))];
                        byData[1] = byUDPRecv[(int)EchoPacketData.RateHistorgram - iPayload * sizeof(Int16) + (iIndex * sizeof(Int16)) + 1];

                        int iData = BitConverter.ToInt16(byData, 0);
                        // Counts add up across packets instead of replacing the previous value.
                        // Start and Restart set the sums back to zero.
                        m_DataRateTable[iIndex] += iData;

                        dgViewWifiActivityInfo.Rows[iRowIndex++].Cells[iColumnIndex].Value = m_DataRateTable[iIndex].ToString();
                    }
                }
                catch
                {
                }
            }
            // Forces an immediate repaint, so the new values appear while the worker keeps
            // receiving.
            dgViewWifiActivityInfo.Update();
        }

        /// <summary>
        /// Sets the signal meter, the dBm label and the percentage label on the UI thread. The
        /// second argument is a fraction: the timer passes its error rate, so 0.05 shows as "5 %".
        /// </summary>
        private void UpdateSignalStrengthIndicatorInfoFun(double i_iAvgSignalStrength, double i_fGoodPacketsPercent)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateSignalStrengthIndicatorInfoCallback(UpdateSignalStrengthIndicatorInfoFun), new object[] { i_iAvgSignalStrength,i_fGoodPacketsPercent });
                return;
            }

            // Convert to new signal meter
            // These terms reduce to 181 + 2 * dBm. For example, -60 dBm gives 61, and -87 dBm
            // gives 7. The result reaches 0 at -90.5 dBm and 100 at -40.5 dBm, and the clamps
            // below keep it within 0 to 100.
            double fSSForPercentageResult = (87 + i_iAvgSignalStrength) / 8 * 16;
            double fSSForPercentageButNotValid = (10 - (87 + i_iAvgSignalStrength) / 8) * 8;
            float fNewWifiDisplaySignal = (float)(fSSForPercentageResult + (-i_iAvgSignalStrength - fSSForPercentageButNotValid));

            if (fNewWifiDisplaySignal > 100)
                fNewWifiDisplaySignal = 100;
            if (fNewWifiDisplaySignal < 0)
                fNewWifiDisplaySignal = 0;
            // A zero average is treated as no reading and overrides the formula, which would
            // otherwise give 181 before clamping.
            if (i_iAvgSignalStrength == 0)
            {
                fNewWifiDisplaySignal = 0;

            }
            adamCtrlWifiSignalIndicator.Value = fNewWifiDisplaySignal;
            // For example, -61.5 shows as "-61.5 dBm", and whole values drop the decimals.
            labAvgSignalStrength.Text = i_iAvgSignalStrength.ToString("0.##") + " dBm";
            labAvgGoodPackets.Text = (i_fGoodPacketsPercent * 100).ToString("0.##") + " %";
        }

        /// <summary>
        /// Sends one text command to the device's survey port and returns whether the transaction
        /// succeeded. m_adamUDP must already exist, which holds only between Start and a stop. If
        /// its connection has dropped, the method reconnects first; if that fails, it shows a
        /// message and returns false without sending.
        /// </summary>
        private bool SendUdpASCIICommand(string i_szCmd)
        {
            string szSend;
            string szReceive;
            bool bResult = false;

            if (!m_adamUDP.Connected)
            {
                m_adamUDP.Disconnect();
                bResult = m_adamUDP.Connect(m_szClientIpAddr, ProtocolType.Udp, WISE_SITE_SURVEY_PORT);
                if (bResult)
                {
                    m_adamUDP.SetTimeout(m_iTimeout[0], m_iTimeout[1], m_iTimeout[2]);
                }
                else
                {
                    UtClass.ShowMessage("CONNECT FAILED", "Failed to connect module.", BtnType.BtnOk);
                    return bResult;
                }

            }

            // Commands end with a carriage return, which is added here, so callers pass them
            // without it.
            szSend = i_szCmd + "\r";
            bResult = m_adamUDP.AdamTransaction(szSend, out szReceive);

            return bResult;
        }
        /// <summary>
        /// Asks the device to restart its counts. Only if that succeeds does it clear every local
        /// sum, the timeout count and the rate table, so the averages and rate rows describe the
        /// new run alone. A failed send changes nothing locally.
        /// </summary>
        private void btnAgain_Click(object sender, EventArgs e)
        {
            if (SendUdpASCIICommand(AGAIN_SITE_SURVEY_CMD))
            {
                Fail_count = 0;
                m_RecNumCount = 0;
                m_SumOfResponseTime = 0.0M;

                m_bReStart = true;
                m_SumOfAvgSignalStrength = 0;
                m_TimerCount = 0;

                for (int iIndex = 0; iIndex < (int)DataRate.RATE_MCS_7 + 1; iIndex++)
                {
                    this.m_DataRateTable[iIndex] = 0;
                }
            }
        }

        /// <summary>
        /// Acts only while a survey runs, which is when the button reads something other than
        /// Start. It repeats StopSiteSurvey's teardown: send the stop command, wait for the worker,
        /// then release the listener and the device connection. An ObjectDisposedException from
        /// controls that are already being disposed is swallowed.
        /// </summary>
        private void FormWiseSiteSurvey_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnStart.Text != "Start")
            {
                try
                {
                    this.SendUdpASCIICommand(STOP_SITE_SURVEY_CMD);

                    if (m_StreamThread != null)
                    {
                        m_bStreamThreadStop = true;
                        int iWaitTimes = 0;
                        // Waits at most about half a second, 51 checks 10 ms apart, for the worker
                        // to leave. After that the thread reference is dropped whether or not the
                        // worker has finished.
                        while (!m_bStreamThreadTerminate)
                        {
                            Thread.Sleep(10);
                            iWaitTimes++;
                            if (iWaitTimes > 50)
                                break;
                        }
                        m_StreamThread = null;
                    }

                    m_udpServer.Terminate();
                    m_udpServer = null;
                    m_udpStream = null;

                    btnStart.Text = "Start";
                    btnAgain.Visible = false;
                    btnExit.Visible = true;
                    numListenPortNumber.Enabled = true;
                    timer1.Stop();
                    adamCtrlWifiSignalIndicator.Value = 0;
                    labAvgSignalStrength.Text = string.Empty;
                    labAvgGoodPackets.Text = string.Empty;

                    m_adamUDP.Disconnect();
                    m_adamUDP = null;
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Starts or stops the survey depending on the button text. The fail limit, the port and
        /// the packet length are read, and the buffer is reallocated, on both paths before the
        /// branch.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (FailCount.Text.Length > 0)
            {
                // The hidden field holds 5 by default, so five receive timeouts in a row, each up
                // to one second, end the survey.
                TotalFail = int.Parse(FailCount.Text);
            }
            else
            {
                // A blank field falls back to 20 consecutive timeouts.
                TotalFail = (int)DataRate.RATE_MCS_7 + 1;
            }
            Fail_count = 0;
            // A blank port field falls back to the default port.
            if (numListenPortNumber.Text.Length == 0)
            {
                numListenPortNumber.Text = PC_SITE_SURVEY_PORT.ToString();
            }
            m_ListenPort = int.Parse(numListenPortNumber.Text);
            m_PacketLength = int.Parse(numListenPacketLength.Text);
            // The buffer is reallocated on every click, and the worker and timer read the new
            // array from their next access on.
            m_byUDPRecv = new byte[int.Parse(numListenPacketLength.Text)];

            // The timer is paused on both paths. Start restarts it only after the device accepts
            // the start command.
            if (timer1.Enabled)
            {
                timer1.Enabled = false;
            }
            
            if (btnStart.Text == "Start")
            {         
                adamCtrlWifiSignalIndicator.Value = 0;   
                labAvgSignalStrength.Text = string.Empty;
                labAvgGoodPackets.Text = string.Empty;

                m_TimerCount = 0;
                for (int iIndex = 0; iIndex < (int)DataRate.RATE_MCS_7 + 1; iIndex++)
                {
                    this.m_DataRateTable[iIndex] = 0;
                }

                try
                {
                    // Timeouts are set before any connect. SendUdpASCIICommand sets them again
                    // after a reconnect.
                    m_adamUDP = new AdamSocket();
                    m_adamUDP.SetTimeout(m_iTimeout[0], m_iTimeout[1], m_iTimeout[2]);

                    // Create Server Obj
                    try
                    {
                        m_udpServer = new UDPSocketServer();
                        // The listener is bound before the device learns the port, so a port that
                        // cannot be bound is reported before anything is sent.
                        m_udpServer.Create(m_ListenPort);
                    }
                    catch (Exception)
                    {
                        m_adamUDP.Disconnect();
                        m_udpServer.Terminate();
                        UtClass.ShowMessage("Error", "Port:" + m_ListenPort + " is occupied by other application.\n Please try another Port.", BtnType.BtnOk);
                        return;
                    }

                    // Send test packet to WISE device
                    byte[] cmd = new byte[10];
                    // The start command payload is ten bytes: 0 and 1, the listen port big-endian,
                    // four zero bytes, then the packet length big-endian. For example, port 8000
                    // (0x1F40) gives 0x1F, 0x40, and length 112 (0x0070) gives 0x00, 0x70.
                    cmd[0] = 0;
                    cmd[1] = 1;
                    cmd[2] = Convert.ToByte((m_ListenPort >> 8) & 0xFF);       // port high
                    cmd[3] = Convert.ToByte(m_ListenPort & 0xFF);   // port low
                    cmd[4] = 0;     // IP
                    cmd[5] = 0;
                    cmd[6] = 0;
                    cmd[7] = 0;
                    cmd[8] = Convert.ToByte((m_PacketLength >> 8) & 0xFF);
                    cmd[9] = Convert.ToByte(m_PacketLength & 0xFF);
                    // The command goes on a separate AdamInformation that CopyTo fills from the
                    // device object, and that separate object is what gets sent.
                    AdamInformation ai = new AdamInformation();
                    m_adamObject.CopyTo(ref ai);
                    ai.SetModuleControlCmd(cmd);

                    // Waits up to m_iTimeout[2] ms, which is 1000, for the device to accept. On
                    // refusal, only the listener is closed and the controls stay in the stopped
                    // state.
                    if (UtClass.SendModuleControlCmdEx(ModuleControlCmdType.UDP_SITE_SURVEY_START, m_iTimeout[2], ai))
                    {
                        if (!m_adamUDP.Connect(m_szClientIpAddr, ProtocolType.Udp, WISE_SITE_SURVEY_PORT))
                        {
                            UtClass.ShowMessage("CONNECT FAILED", "Failed to connect module.", BtnType.BtnOk);
                            m_adamUDP.Disconnect();
                            m_adamUDP = null;
                            m_udpServer.Terminate();
                            return;
                        }

                        // The listener's socket is wrapped with the 100 ms send and receive
                        // timeouts.
                        Socket serverSocket = m_udpServer.ServerSocket();
                        m_udpStream = new SocketStream(ref serverSocket, m_UDPSendTimeout, m_UDPRecvTimeout);

                        // The timer reads the shared buffer once a second. Until a packet arrives
                        // it reads zeros, and the tick skips those.
                        timer1.Start();

                        btnStart.Text = "Stop";
                        FailCount.Enabled = false;
                        btnAgain.Visible = true;
                        btnExit.Visible = false;
                        numListenPortNumber.Enabled = false;
                        ListenPortTrackBar.Enabled = false;
                        m_RecNumCount = 0;
                        m_bReStart = true;

                        m_SumOfAvgSignalStrength = 0;
                        // Set before the worker starts, so the in-progress check does not drop the
                        // first packet.
                        mSiteSurveryInprogress = true;
                        m_SumOfResponseTime = 0.0M;
                        {
                            m_bStreamThreadStop = false;
                            m_bStreamThreadTerminate = false;
                            // The worker starts last, after the stream and the flags it reads are
                            // in place.
                            m_StreamThread = new Thread(new ThreadStart(ThreadProc));
                            m_StreamThread.Start();
                        }
                    }
                    else
                    {
                        m_udpServer.Terminate();
                        UtClass.ShowMessage("SEND FAILED", "Failed to send starting command.", BtnType.BtnOk);
                    }
                }
                catch
                {
                    // Any failure after the sockets were created undoes the start: stop and wait
                    // for a worker if one exists, close the listener, return the controls to the
                    // stopped state, then report.
                    if (m_StreamThread != null)
                    {
                        m_bStreamThreadStop = true;
                        int iWaitTimes = 0;
                        while (!m_bStreamThreadTerminate)
                        {
                            Thread.Sleep(10);
                            iWaitTimes++;
                            if (iWaitTimes > 50)
                                break;
                        }
                        m_StreamThread = null;
                    }

                    m_udpServer.Terminate();
                    m_udpServer = null;
                    m_udpStream = null;

                    btnStart.Text = "Start";
                    FailCount.Enabled = true;
                    btnAgain.Visible = false;
                    btnExit.Visible = true;
                    numListenPortNumber.Enabled = true;
                    timer1.Stop();
                    adamCtrlWifiSignalIndicator.Value = 0;
                    labAvgSignalStrength.Text = string.Empty;
                    labAvgGoodPackets.Text = string.Empty;

                    UtClass.ShowMessage("START FAILED", "Failed to start site survey.", BtnType.BtnOk);
                }
            }
            else
            {
                StopSiteSurvey();
            }
        }

        /// <summary>
        /// Ends a running survey, either from the Stop button or from the worker through
        /// BeginInvoke after too many timeouts. It changes controls, so it must run on the UI
        /// thread. It first clears the in-progress flag, so no more packets are shown and no second
        /// stop is posted. Then it tells the device to stop and waits for the worker. Only after
        /// that does it close the listener and the device connection, which the worker uses until
        /// it leaves.
        /// </summary>
        public void StopSiteSurvey()
        {
            mSiteSurveryInprogress = false;
            try
            {
                // Send module back to original port
                if (!this.SendUdpASCIICommand(STOP_SITE_SURVEY_CMD))
                {
                    // A failed stop command is reported, but the teardown still continues.
                    MessageBox.Show("Failed to stop site survey process!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (m_StreamThread != null)
                {
                    m_bStreamThreadStop = true;
                    int iWaitTimes = 0;
                    while (!m_bStreamThreadTerminate)
                    {
                        Thread.Sleep(10);
                        iWaitTimes++;
                        if (iWaitTimes > 50)
                            break;
                    }
                    m_StreamThread = null;
                }

                m_udpServer.Terminate();
                m_udpServer = null;
                m_udpStream = null;

                FailCount.Enabled = true;
                btnStart.Text = "Start";
                btnAgain.Visible = false;
                btnExit.Visible = true;
                numListenPortNumber.Enabled = true;
                ListenPortTrackBar.Enabled = true;
                timer1.Stop();


                m_adamUDP.Disconnect();
                m_adamUDP = null;

                // The message appears when the consecutive timeouts reached the limit, which is
                // the condition the worker uses to trigger this stop.
                if (Fail_count >= TotalFail)
                {
                    UtClass.ShowMessage("STOP SURVEY", "The site survey stopped.", BtnType.BtnOk);
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Worker loop. It polls the listener for up to 1 s at a time. For each received packet it
        /// runs the grid handler, echoes the buffer to the device and resets the timeout count. It
        /// runs until m_bStreamThreadStop is set or an exception occurs, and it sets
        /// m_bStreamThreadTerminate on every way out so the waiting UI thread can continue.
        /// </summary>
        public void ThreadProc()
        {
            EndPoint endPoint;
            int recLen;
            int iTimeout = 1000;

            while (!m_bStreamThreadStop)
            {
                try
                {
                    // A 5 ms pause on each pass keeps the loop from spinning when DataArrive
                    // returns at once.
                    Thread.Sleep(5);

                    if (m_udpStream.DataArrive(iTimeout))
                    {
                        if (m_udpStream.RecvUDP(out endPoint, m_byUDPRecv, out recLen))
                        {
                            if (m_bReStart)
                            {
                                m_bReStart = false;
                            }

                            // The grid update runs before the echo and blocks on Invoke, so the
                            // echo sends the same bytes the grid has just read.
                            UDPRecvWifiActivityInfoFun(m_byUDPRecv);
                            UDPTransaction(m_adamUDP, m_byUDPRecv);
                            Fail_count = 0;
                        }
                    }
                    else
                    {
                        // Count the number of lost packets
                        Fail_count++;
                        // Each timeout lasts iTimeout ms, so with the default of 5 the survey
                        // stops after about 5 s of silence. The stop is posted once, when the
                        // count reaches the limit, and not while a stop is already under way.
                        if ((Fail_count == TotalFail) && mSiteSurveryInprogress && this.InvokeRequired)
                        {
                            // BeginInvoke does not wait, so the worker keeps looping until
                            // StopSiteSurvey sets the stop flag.
                            this.BeginInvoke(new DelegateSaftUpdate(StopSiteSurvey));
                        }
                    }
                }
                catch (ObjectDisposedException)
                {
                    m_bStreamThreadTerminate = true;
                    break;
                }
                catch (Exception)
                {
                    m_bStreamThreadTerminate = true;
                    break;
                }
            }
            m_bStreamThreadTerminate = true;
        }

        private delegate void DelegateSaftUpdate();

        /// <summary>
        /// Sends the whole buffer over the device connection, using its allocated length and not
        /// the received length, and returns the send result. The worker ignores that result.
        /// </summary>
        public bool UDPTransaction(AdamSocket i_adamUDP, byte[] i_bySend)
        {
            if (i_adamUDP.Send(i_bySend, i_bySend.Length))
            {
                return true;
            }
            return false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private delegate void UpdateSignalStrengthIndicatorInfoCallback(double i_iAvgSignalStrength, double i_fGoodPacketsPercent);
        private delegate void UpdateUDPRecvWifiActivityInfoCallback(byte[] byUDPRecv);

        /// <summary>
        /// Runs once a second on the UI thread and updates the meter and the error label from the
        /// latest packet in the shared buffer. It reads four bytes starting at offset 18 and four
        /// starting at 22, the ranges the grid shows as total rounds and pass packets, plus the
        /// RSSI bytes at 48 and 49. The rate it reports is (first - second) / first, so 100 and 95
        /// give 0.05.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            byte[] byTestTime = new byte[sizeof(Int32)];
            byte[] byTotalCompleteRounds = new byte[sizeof(Int32)];
            byte[] byAvgDataCtrlRssi = new byte[sizeof(Int16)];
            try
            {
                byTestTime = new byte[]
                                {
                            m_byUDPRecv[(int)EchoPacketData.TestTime],
                            m_byUDPRecv[(int)EchoPacketData.TestTime + 1],
                            m_byUDPRecv[(int)EchoPacketData.TestTime + 2],
                            m_byUDPRecv[(int)EchoPacketData.TestTime + 3],
                                };
                byTotalCompleteRounds = new byte[]
                                {
                            m_byUDPRecv[(int)EchoPacketData.TotalCompleteRounds],
                            m_byUDPRecv[(int)EchoPacketData.TotalCompleteRounds + 1],
                            m_byUDPRecv[(int)EchoPacketData.TotalCompleteRounds + 2],
                            m_byUDPRecv[(int)EchoPacketData.TotalCompleteRounds + 3],
                                };
                byAvgDataCtrlRssi = new byte[]{
                            m_byUDPRecv[(int)EchoPacketData.AvgDataCtrlRssi - 2],
                            m_byUDPRecv[(int)EchoPacketData.AvgDataCtrlRssi - 1]
                        };
            }
            catch { }
            int iTestTime = BitConverter.ToInt32(byTestTime, 0);
            int iTotalCompleteRounds = BitConverter.ToInt32(byTotalCompleteRounds, 0);
            int iRecvFail = iTestTime - iTotalCompleteRounds;
            Int16 iAvgDataCtrlRssi = BitConverter.ToInt16(byAvgDataCtrlRssi, 0);
            // Skips ticks with a zero count or zero RSSI, which also avoids dividing by zero. Only
            // counted ticks enter the average.
            if (iTestTime != 0 && iAvgDataCtrlRssi != 0)
            {
                // Keeps a running average over counted ticks. For example, -60 then -64 give -124
                // / 2 = -62.
                m_SumOfAvgSignalStrength += iAvgDataCtrlRssi;
                m_TimerCount++;
                double iEcho_PacketErrorRate =
                    Convert.ToDouble(iRecvFail) / Convert.ToDouble(iTestTime);
                // Called directly rather than marshalled, because the timer already runs on the UI
                // thread.
                UpdateAvgSignalStrengthInfo.Invoke(Convert.ToDouble(m_SumOfAvgSignalStrength) / Convert.ToDouble(m_TimerCount), iEcho_PacketErrorRate);
            }
        }

        /// <summary>
        /// Hidden step button. It moves the hidden bar up one port, keeps it at or below its 65535
        /// maximum, and copies the value to the port field.
        /// </summary>
        private void numListenPortNumberUp_Click(object sender, EventArgs e)
        {
            PortBar.Value++;
            if (PortBar.Value > PortBar.Maximum)
            {
                PortBar.Value = PortBar.Maximum;
            }
            numListenPortNumber.Text = PortBar.Value.ToString();
        }

        /// <summary>
        /// Hidden step button. It moves the hidden bar down one port, keeps it at or above its
        /// minimum, and copies the value to the port field.
        /// </summary>
        private void numListenPortNumberDown_Click(object sender, EventArgs e)
        {
            PortBar.Value--;
            if (PortBar.Value < PortBar.Minimum)
            {
                PortBar.Value = PortBar.Minimum;
            }
            numListenPortNumber.Text = PortBar.Value.ToString();
        }

        private void numListenPortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (8) reach the text. Enter is also suppressed but triggers
            // the range check below when the field holds a port.
            e.Handled = !(Char.IsNumber(e.KeyChar)||e.KeyChar==8);
            if (e.KeyChar == '\r' && numListenPortNumber.Text.Length > 0)
            {
                // Clamps the port to the track bar's range of 1 to 65535 before syncing the bar,
                // so 70000 becomes 65535 and 0 becomes 1. The field accepts at most five
                // characters.
                if (int.Parse(numListenPortNumber.Text) >= ListenPortTrackBar.Maximum)
                {
                    numListenPortNumber.Text = ListenPortTrackBar.Maximum.ToString();
                }
                else if(int.Parse(numListenPortNumber.Text) <= ListenPortTrackBar.Minimum)
                {
                    numListenPortNumber.Text = ListenPortTrackBar.Minimum.ToString();
                }
                ListenPortTrackBar.Value = int.Parse(numListenPortNumber.Text);
            }     
        }

        /// <summary>
        /// Keeps the text field in step with the bar. Start reads the field, not the bar.
        /// </summary>
        private void ListenPortTrackBar_Scroll(object sender, ScrollEventArgs e)
        {
            numListenPortNumber.Text = ListenPortTrackBar.Value.ToString();
        }
    }
}
