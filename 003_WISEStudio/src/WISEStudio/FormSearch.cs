/*
 * Finds devices on one local network adapter by UDP broadcast, lists them, and opens settings,
 * web, firmware and configuration tools for the chosen row. Loading the form or pressing REFRESH
 * enables timer1. Its tick starts WaitMessageWorker and shows a modal wait form. The worker runs
 * UDPSearch, which sends a chain of queries through GetAdamInformation to fill m_WiseList; when it
 * completes, the wait form closes and UpdateDeviceList fills listView1. m_WiseList, m_WiseNetList
 * and the list view rows share one index, which the click handlers use to pick the device. Replies
 * are merged by MAC address, so the list stays in MAC order while queries run and is ordered by IP
 * only at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using Advantech.Adam;
using Advantech.AdamForm;
using MaterialSkin;
using MaterialSkin.Controls;

namespace WISEStudio
{
    public partial class FormSearch : Form
    {
        /// <summary>
        /// Size of the buffer each reply datagram is read into in GetAdamInformation.
        /// </summary>
        internal const int ADAMTCP_BUFSIZE = 1200;
        /// <summary>
        /// UDP port the search requests are broadcast to.
        /// </summary>
        internal const int ADAMCONFIG_PORT = 5048;

        /// <summary>
        /// One AdamNetInfo per row shown in listView1, in row order; ConnectBtn_Click reads it with
        /// the row index, so it has to be cleared whenever the rows are.
        /// </summary>
        private ArrayList m_WiseNetList;
        /// <summary>
        /// Every device found by the last search, in the row order of listView1, because
        /// UpdateDeviceList keeps the same device ID set that GetAdamInformation admits; handlers
        /// index it with the selected row index.
        /// </summary>
        private ArrayList m_WiseList;
        /// <summary>
        /// UDPSearch sends queries only while this is SearchType.UDPSearch, the value the
        /// constructor sets.
        /// </summary>
        private SearchType m_SearchType;
        /// <summary>
        /// Bound for the send and receive polling loops in GetAdamInformation: a loop runs while
        /// its counter times 50 is below this, so 1000 allows 20 empty rounds.
        /// </summary>
        private int m_iRecvTimeout;
        /// <summary>
        /// IPv4 address of the local adapter to search; it stays empty when no entry in
        /// EthernetInfo has SearchMac, and then UDPSearch matches no local address and finds
        /// nothing.
        /// </summary>
        private string SearchIP = string.Empty;
        private string SearchMac = string.Empty;
        /// <summary>
        /// Set by GetAdamInformation when a device reports wireless hardware, and read by UDPSearch
        /// to decide whether to ask for wireless settings.
        /// </summary>
        private bool m_bWirelessFound;
        private ArrayList EthernetInfo = new ArrayList();

        /// <summary>
        /// Four values handed to the setting and tool dialogs; the download-mode handlers pass only
        /// the second one.
        /// </summary>
        private int[] m_iTimeout;
        /// <summary>
        /// Hyphenated MAC text of the selected device, such as "00-11-22-33-44-55", used to
        /// reselect the same device after the rows are rebuilt.
        /// </summary>
        private string m_szDeviceMac = string.Empty;

        /// <summary>
        /// Modal wait dialog; non-null only between its creation and its disposal in timer1_Tick.
        /// </summary>
        private FormWait FWait = null;
        /// <summary>
        /// Passed by reference to the settings and tool dialogs; starts null.
        /// </summary>
        private AdamSocket m_WiseUDP;

        public MaterialSkinManager SkinManager { get { return MaterialSkinManager.Instance; } }

        /// <summary>
        /// Takes the MAC of the adapter to search and a list of CommonControl.EthInfo entries.
        /// EthernetInfo has to be set before SetSearchIP, because that method reads it.
        /// </summary>
        public FormSearch(string MACAddr, ArrayList EthList)
        {
            m_WiseNetList = new ArrayList();
            m_WiseList = new ArrayList();
            EthernetInfo = EthList;
            SearchMac = MACAddr;
            SetSearchIP(SearchMac);
            InitializeComponent();
            m_iRecvTimeout = 1000;
            m_SearchType = SearchType.UDPSearch;
            m_WiseUDP = null;
            m_iTimeout = new int[4];
            m_iTimeout[0] = 2000;
            m_iTimeout[1] = 2000;
            m_iTimeout[2] = 1000;
            m_iTimeout[3] = 1000;
        }

        /// <summary>
        /// Clears the system ARP cache with a hidden "arp -d", then enables timer1, whose first
        /// tick starts the search once the form is running. Errors from starting arp.exe are
        /// ignored, so the search goes ahead without it, and the call does not wait for arp to
        /// finish.
        /// </summary>
        private void FormSearch_Load(object sender, EventArgs e)
        {
            // Clear ARP cache
            try
            {
                ProcessStartInfo arpInfo = new ProcessStartInfo();
                arpInfo.FileName = "arp.exe";
                arpInfo.Arguments = "-d";
                arpInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(arpInfo);
            }
            catch { }

            timer1.Enabled = true;
        }

        private void FormSearch_Resize(object sender, EventArgs e)
        {
            // Repaints the docked panel so its contents redraw at the new size.
            metroPanel1.Refresh();
        }

        /// <summary>
        /// Sets the buttons and menu items for the selected device from its module status byte,
        /// using the row index directly in m_WiseList.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 1)
            {
                int i_iIndex = listView1.SelectedIndices[0];
                AdamInformation adamInfo = (AdamInformation)m_WiseList[i_iIndex];
                m_szDeviceMac = BitConverter.ToString(adamInfo.Mac);

                // Status 2 is the state UpdateDeviceList tags "(*Security)": CONNECT and SETTING
                // turn off and the firmware and configuration items show. It is tested first; 2
                // has bit 0 clear and would otherwise reach the last branch.
                if (adamInfo.ModuleStatus[1] == 2)
                {
                    SettingBtn.Enabled = ConnectBtn.Enabled = false;
                    connectToolStripMenuItem.Enabled = ConnectBtn.Enabled;
                    settingToolStripMenuItem.Enabled = SettingBtn.Enabled;
                    firmwareUpgradeToolStripMenuItem.Visible = true;
                    configurationExportToolStripMenuItem.Visible = true;
                    configurationImportToolStripMenuItem.Visible = true;
                    enterDownloadModeToolStripMenuItem.Enabled = true;
                    leaveDownloadModeToolStripMenuItem.Enabled = true;
                }
                else if ((adamInfo.ModuleStatus[1] & 1) == 1)
                {
                    // Bit 0 set is the state tagged "(*Init)": both buttons are on and the tool
                    // items are hidden.
                    SettingBtn.Enabled = true;
                    ConnectBtn.Enabled = true;
                    connectToolStripMenuItem.Enabled = ConnectBtn.Enabled;
                    settingToolStripMenuItem.Enabled = SettingBtn.Enabled;
                    firmwareUpgradeToolStripMenuItem.Visible = false;
                    configurationExportToolStripMenuItem.Visible = false;
                    configurationImportToolStripMenuItem.Visible = false;
                    enterDownloadModeToolStripMenuItem.Enabled = false;
                    leaveDownloadModeToolStripMenuItem.Enabled = false;
                }
                else if ((adamInfo.ModuleStatus[1] & 1) != 1)
                {
                    // Reached for every status not handled above, because this test is the
                    // negation of the previous one; the result matches the bit-0 branch apart from
                    // the device ID check below.
                    SettingBtn.Enabled = true;
                    ConnectBtn.Enabled = true;
                    connectToolStripMenuItem.Enabled = ConnectBtn.Enabled;
                    settingToolStripMenuItem.Enabled = SettingBtn.Enabled;
                    firmwareUpgradeToolStripMenuItem.Visible = false;
                    configurationExportToolStripMenuItem.Visible = false;
                    configurationImportToolStripMenuItem.Visible = false;
                    enterDownloadModeToolStripMenuItem.Enabled = false;
                    leaveDownloadModeToolStripMenuItem.Enabled = false;
                    if (adamInfo.DeviceID[0] == 0x42 && adamInfo.DeviceID[1] == 0x50)
                    {
                        SettingBtn.Enabled = false;
                    }
                }

                // Applies after whichever branch ran, so a device with these two ID bytes never
                // has SETTING enabled, whatever its status.
                if (adamInfo.DeviceID[0] == 0x66 && adamInfo.DeviceID[1] == 0x12)
                {
                    SettingBtn.Enabled = false;
                }
            }
            else
            {
                // With no row or several rows selected, no device is remembered for reselection;
                // the buttons keep their last state.
                m_szDeviceMac = string.Empty;
            }
        }

        /// <summary>
        /// Finds the IPv4 address of the adapter whose MAC text equals MAC. Every entry is checked,
        /// so if several match, the last one wins; with no match, SearchIP keeps its earlier value.
        /// </summary>
        private void SetSearchIP(string MAC)
        {
            CommonControl.EthInfo Eth = new CommonControl.EthInfo();

            for (int i = 0; i < EthernetInfo.Count; i++)
            {
                Eth = (CommonControl.EthInfo)EthernetInfo[i];
                if (MAC == Eth.MACAddress)
                {
                    SearchIP = Eth.IPAddress;
                }
            }
        }

        /// <summary>
        /// Starts a new search. It can clear the ARP cache first, then empties m_WiseNetList,
        /// m_WiseList and listView1 together so row indexes stay aligned, and enables timer1 so its
        /// tick reruns the search and rebuilds the rows. Here the arp process handle is disposed at
        /// once.
        /// </summary>
        private void RefreshWise(bool i_bClearArp)
        {
            if (i_bClearArp)
            {
                try
                {
                    ProcessStartInfo arpInfo = new ProcessStartInfo();
                    arpInfo.FileName = "arp.exe";
                    arpInfo.Arguments = "-d";
                    arpInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process.Start(arpInfo).Dispose();
                }
                catch { }
            }

            m_WiseNetList.Clear();
            m_WiseList.Clear();
            listView1.Items.Clear();
            SetSearchIP(SearchMac);
            timer1.Enabled = true;            
        }

        /// <summary>
        /// Forgets the selected MAC so no row is reselected after the rebuild, and searches again
        /// without clearing ARP.
        /// </summary>
        private void RefreshBtn_Click(object sender, EventArgs e)
        {
            m_szDeviceMac = string.Empty;
            RefreshWise(false);
        }

        /// <summary>
        /// Runs on WaitMessageWorker's thread, so it touches fields only, never controls. It
        /// queries the single local address equal to SearchIP, each step only if the one before
        /// returned true, and then orders the list by IP.
        /// </summary>
        private void UDPSearch()
        {
            if (m_SearchType == SearchType.UDPSearch)
            {
                bool bRet;
                string[] LocalIPList;

                // When GetLocalNetwork returns false, no query is sent and only the sort below
                // runs.
                if (AdamSocket.GetLocalNetwork(out LocalIPList))
                {
                    foreach (string item in LocalIPList)
                    {
                        if (item == SearchIP)
                        {                        
                            // Reset before the queries because only a device-info reply may set
                            // it.
                            m_bWirelessFound = false;
                            // Only commands 0x10 and 0x06 add devices in GetAdamInformation; the
                            // other commands update devices already listed, matched by MAC, and
                            // find nothing in an empty list.
                            bRet = GetAdamInformation(item, (int)UdpSearchCommandType.GetNetworkConfiguration, ref m_WiseList);
                            if (bRet)
                            {
                                bRet = GetAdamInformation(item, (int)UdpSearchCommandType.ClientDeviceInfoQuery, ref m_WiseList);
                            }
                            if (bRet)
                            {
                                bRet = GetAdamInformation(item, (int)UdpSearchCommandType.GetPortConfiguration, ref m_WiseList);
                            }
                            
                            // Wireless settings are requested only when a device-info reply marked
                            // some device as wireless.
                            if (bRet && m_bWirelessFound)
                            {
                                GetAdamInformation(item, (int)UdpSearchCommandType.GetWiseWirelessConfiguration, ref m_WiseList);
                            }
                            // Only the first local address that matches is searched.
                            break;
                        }
                    }
                }
                // The IP sort comes last because GetAdamInformation's BinarySearch needs the list
                // in MAC order while queries run; the rows then appear in IP order.
                SortAdamListByIP(ref m_WiseList);
            }
        }
        
        /// <summary>
        /// Builds one row per device in m_WiseList plus a parallel AdamNetInfo entry, reselects the
        /// row whose MAC equals m_szDeviceMac, and fits the columns. It runs on the UI thread after
        /// the worker has finished, so m_WiseList is no longer changing.
        /// </summary>
        private void UpdateDeviceList()
        {
            AdamNetInfo adamNetInfo;
            AdamInformation adamInfo;
            ListViewItem item;
            ListViewItem selectedItem = null;
            string szIP, szGW, szSubnet, szVersion;

            string szName = string.Empty;
            
            listView1.BeginUpdate();
            for (int i = 0; i < m_WiseList.Count; i++)
            {
                
                adamInfo = (AdamInformation)m_WiseList[i];
                // Same device ID set that GetAdamInformation admits, so every entry passes and
                // rows stay aligned with m_WiseList indexes.
                if (adamInfo.DeviceID[0] == 106 ||// 0x6A
                    adamInfo.DeviceID[0] == 107 ||// 0x6B
                    adamInfo.DeviceID[0] == 108 ||// 0x6C
                    adamInfo.DeviceID[0] == 66 || // 0x42
                    adamInfo.DeviceID[0] == 68 || // 0x44
                    adamInfo.DeviceID[0] == 70 || // 0x46
                    adamInfo.DeviceID[0] == 40 || // 0x28
                    adamInfo.DeviceID[0] == 102 || // 0x66
                    adamInfo.DeviceID[0] == 112 //0x70
                    )
                {
                    adamNetInfo = new AdamNetInfo();
                    adamNetInfo.Mac = adamInfo.Mac;
                    adamNetInfo.Password = adamInfo.Password;
                    adamNetInfo.UserType = AdamNetUserType.root;

                    // For a device with status bit 0 set, the IP column shows ClientIP, which
                    // GetAdamInformation takes from the reply's source address, instead of the
                    // configured IP.
                    if ((adamInfo.ModuleStatus[1] & 1) == 1)
                    {
                        szIP = String.Format("{0}.{1}.{2}.{3}", adamInfo.ClientIP[0], adamInfo.ClientIP[1], adamInfo.ClientIP[2], adamInfo.ClientIP[3]);
                    }
                    else
                    {
                        szIP = String.Format("{0}.{1}.{2}.{3}", adamInfo.IP[0], adamInfo.IP[1], adamInfo.IP[2], adamInfo.IP[3]);
                    }

                    szGW = String.Format("{0}.{1}.{2}.{3}", adamInfo.Gateway[0], adamInfo.Gateway[1], adamInfo.Gateway[2], adamInfo.Gateway[3]);
                    szSubnet = String.Format("{0}.{1}.{2}.{3}", adamInfo.Subnet[0], adamInfo.Subnet[1], adamInfo.Subnet[2], adamInfo.Subnet[3]);

                    // Example: FwVer {0x41, 0x01, 0x05, 0x0A} gives "A1.05 B0A". The first byte is
                    // shown as a character, the second in hex without padding and the last two as
                    // two hex digits each.
                    szVersion = String.Format("{0}{1:X}.{2:X2} B{3:X2}", Convert.ToChar(adamInfo.FwVer[0]), adamInfo.FwVer[1], adamInfo.FwVer[2], adamInfo.FwVer[3]);

                    szName = adamInfo.DeviceName;
                    // The suffix follows the same status tests as listView1_SelectedIndexChanged
                    // and also ends up in the CONNECT window title.
                    if ((adamInfo.ModuleStatus[1] & 1) == 1)
                    {
                        szName += " (*Init)";
                    }
                    else
                    {
                        if (adamInfo.ModuleStatus[1] == 2)
                        {
                            szName += " (*Security)";
                        }
                    }

                    // The last column holds the glyph that listView1_MouseUp treats as the menu
                    // cell.
                    item = new ListViewItem(new string[] { szName, szIP, szGW, szSubnet, BitConverter.ToString(adamInfo.Mac), szVersion ,"≡"});
                    listView1.Items.Add(item);
                    // Compared in the same BitConverter text form that
                    // listView1_SelectedIndexChanged stores.
                    if (m_szDeviceMac == BitConverter.ToString(adamInfo.Mac))
                    {
                        selectedItem = item;
                    }
                    // Added only for shown rows, so its index matches the row index
                    // ConnectBtn_Click uses.
                    m_WiseNetList.Add(adamNetInfo);
                }
            }

            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }

            // A width of -2 tells WinForms to size each column automatically to fit its header.
            foreach (ColumnHeader col in listView1.Columns)
                col.Width = -2;

            listView1.EndUpdate();

            // An empty result, including when no local address matched SearchIP, ends with a
            // message.
            if (m_WiseNetList.Count == 0)
            {
                UtClass.ShowMessage("Search Result", "No device was found, please try again!", BtnType.BtnOk, null);
            }
        }

        /// <summary>
        /// Turning timer1 off first makes each enabling produce one search. The wait dialog blocks
        /// here until RunWorkerCompleted closes it. That event is raised on the UI thread, so it
        /// cannot run before ShowDialog pumps messages, and by then FWait is set. UpdateDeviceList
        /// then shows the results.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            WaitMessageWorker.RunWorkerAsync();  
            FWait = new FormWait("Device Searching...");
            FWait.ShowDialog();
            FWait.Dispose();
            FWait = null;
            UpdateDeviceList();
        }

        /// <summary>
        /// Broadcasts one query with command code i_iCmd from szLocalIP and merges every matching
        /// reply into adamList. Returns true only when the request was sent and at least one
        /// datagram came back. A failed bind returns false at once, and exceptions during sending
        /// or receiving are swallowed.
        /// </summary>
        private bool GetAdamInformation(string szLocalIP, int i_iCmd, ref ArrayList adamList)
        {
            int iLen, i, iIndex;
            int iDLLen, iDescriptionLen;
            bool bFindDevice;
            byte[] TmpIP = null;
            byte[] byBuf = new byte[ADAMTCP_BUFSIZE];

            // Pause before every query, so each call from UDPSearch costs at least half a second.
            Thread.Sleep(500);

            // Fixed 60-byte request: apart from the header bytes set here, only byte 53 varies,
            // carrying the command code that replies echo at byte 53.
            byte[] SendBuf = new byte[60];
            SendBuf[0] = 0x4D;
            SendBuf[1] = 0x41;
            SendBuf[2] = 0x44;
            SendBuf[3] = 0x41;
            SendBuf[4] = 0x00;
            SendBuf[5] = 0x00;
            SendBuf[6] = 0x00;
            SendBuf[7] = 0x83;
            SendBuf[8] = 0x01;
            SendBuf[9] = 0x00;
            SendBuf[10] = 0x50;
            SendBuf[11] = 0x00;
            SendBuf[53] = (byte)i_iCmd;

            Socket socketSearchUDP = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The broadcast address comes from the application settings; IPAddress.Parse throws on
            // an invalid one, and this runs before any try block.
            IPEndPoint BroadCast = new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.SearchBroadcast), ADAMCONFIG_PORT);
            try
            {
                // Binding to the chosen local address with port 0 takes a free port on that
                // interface, so the broadcast leaves through it and replies return to this socket.
                IPEndPoint LocalAddress = new IPEndPoint(IPAddress.Parse(szLocalIP), 0);
                socketSearchUDP.Bind(LocalAddress);
            }
            catch
            {
                socketSearchUDP.Close();
                return false;
            }

            EndPoint epSender = new IPEndPoint(IPAddress.Any, 0);
            // Orders devices by MAC; used for the BinarySearch lookups and for the final sort.
            IComparer myComp = new AdamMacComparer();

            socketSearchUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);//允许使用广播UDP,传 1
            socketSearchUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);//If true, do not route: send directly to the local network host
            socketSearchUDP.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, (280 * 1024));// Receive buffer of 280 KB

            bFindDevice = false;
            try
            {
                #region UDPSend
                // Send loop: each round polls for writability for 10 microseconds. A busy socket
                // sleeps 30 ms and counts a round, so with m_iRecvTimeout 1000 it gives up after
                // 20 rounds. A send shorter than 60 bytes retries without counting.
                i = 0;
                while (i * 50 < m_iRecvTimeout)
                {
                    if (socketSearchUDP.Poll(10, SelectMode.SelectWrite))
                    {
                        if (socketSearchUDP.SendTo(SendBuf, SocketFlags.None, BroadCast) != 60)
                        {
                            continue;
                        }
                        bFindDevice = true;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(30);
                        i++;
                    }
                }
                #endregion UDPSend

                #region UDPReceive

                // Receive loop: every datagram resets the counter, so with m_iRecvTimeout 1000 it
                // ends only after 20 empty 40 ms rounds in a row, about 0.8 s of silence; a steady
                // stream of replies keeps it going.
                if (bFindDevice)
                {
                    bFindDevice = false;
                    i = 0;
                    while (i * 50 < m_iRecvTimeout)
                    {

                        if (socketSearchUDP.Poll(10, SelectMode.SelectRead))
                        {
                            // ReceiveFrom sets epSender to the replying device's address, which
                            // the web-capable branch stores as ClientIP.
                            iLen = socketSearchUDP.ReceiveFrom(byBuf, SocketFlags.None, ref epSender);
                            #region CMD == 16
                            // Byte 52 is 0x80 for commands 0x10 and 0x00 and 0x81 for 0x06 and
                            // 0x05, and byte 53 repeats the command code. This branch parses a
                            // full network record and adds devices not yet listed.
                            if ((i_iCmd == 0x10
                                && byBuf[52] == 0x80
                                && byBuf[53] == 0x10)
                                || (i_iCmd == 0x06
                                && byBuf[52] == 0x81
                                && byBuf[53] == 0x10))
                            {
                                // The last field read starts at 0x58, four bytes short of 92, so
                                // shorter replies are skipped.
                                if (iLen >= 92)
                                {
                                    AdamNetInfo adamNetInfo = new AdamNetInfo();
                                    AdamInformation adamInfo = new AdamInformation();
                                    AdamInformation tmpInfo;

                                    adamInfo.SetDeviceID(byBuf, 0x0A);
                                    adamInfo.SetMac(byBuf, 0x0C);
                                    adamInfo.SetPassword(byBuf, 0x14);
                                    adamInfo.SetEthernetMode(byBuf, 0x42);
                                    adamInfo.SetHostIdle(byBuf, 0x4A);
                                    adamInfo.SetHostIdleTime(byBuf, 0x4A);

                                    adamInfo.SetWebHttp(byBuf, 0x4C);
                                    // Port and protocol are read only for web-capable devices,
                                    // whose ClientIP is the source address of this reply.
                                    if (adamInfo.SupportWebHttp || adamInfo.SupportWebHttps)
                                    {
                                        adamInfo.SetNetConfigProtocol(byBuf, 0x4C);
                                        adamInfo.SetPortNumber(byBuf, 0x4E);
                                        TmpIP = ((IPEndPoint)epSender).Address.GetAddressBytes();
                                        adamInfo.SetClientIP(TmpIP, 0);
                                        adamNetInfo.Mac = adamInfo.Mac;
                                    }

                                    adamInfo.SetIP(byBuf, 0x50);
                                    adamInfo.SetSubnet(byBuf, 0x54);
                                    adamInfo.SetGateway(byBuf, 0x58);

                                    // Linear scan over the six MAC bytes; a match leaves iIndex
                                    // below adamList.Count, so a device that answers twice is
                                    // added once.
                                    for (iIndex = 0; iIndex < adamList.Count; iIndex++)
                                    {
                                        tmpInfo = (AdamInformation)adamList[iIndex];
                                        if (adamInfo.Mac[0] == tmpInfo.Mac[0] &&
                                            adamInfo.Mac[1] == tmpInfo.Mac[1] &&
                                            adamInfo.Mac[2] == tmpInfo.Mac[2] &&
                                            adamInfo.Mac[3] == tmpInfo.Mac[3] &&
                                            adamInfo.Mac[4] == tmpInfo.Mac[4] &&
                                            adamInfo.Mac[5] == tmpInfo.Mac[5])
                                        {
                                            tmpInfo = null;
                                            break;
                                        }
                                    }

                                    // A new device is added only if its first ID byte is in the
                                    // accepted set; any other is dropped.
                                    if (iIndex == adamList.Count)
                                    {
                                        if (adamInfo.DeviceID[0] == 106 ||// 0x6A
                                            adamInfo.DeviceID[0] == 107 ||// 0x6B
                                            adamInfo.DeviceID[0] == 108 ||// 0x6C
                                            adamInfo.DeviceID[0] == 66 || // 0x42
                                            adamInfo.DeviceID[0] == 68 || // 0x44
                                            adamInfo.DeviceID[0] == 70 || // 0x46
                                            adamInfo.DeviceID[0] == 40 || // 0x28
                                            adamInfo.DeviceID[0] == 102 || // 0x66
                                            adamInfo.DeviceID[0] == 112 //0x70
                                            )
                                        {
                                            adamList.Add(adamInfo);
                                        }
                                    }
                                    else
                                    {
                                        adamInfo = null;
                                    }
                                }
                            }
                            #endregion CMD == 16
                            #region 0x00
                            else if ((i_iCmd == 0x00
                                && byBuf[52] == 0x80
                                && byBuf[53] == 0x00)
                                || (i_iCmd == 0x05
                                && byBuf[52] == 0x81
                                && byBuf[53] == 0x00))
                            {
                                // Device-info reply: finds the device by MAC and adds hardware
                                // type, name, description, module status and firmware version. A
                                // MAC not yet listed gives a negative index, and the reply is
                                // ignored.
                                if (iLen >= 88)
                                {
                                    AdamInformation adamInfo = new AdamInformation();
                                    adamInfo.SetMac(byBuf, 0x0C);
                                    iIndex = adamList.BinarySearch(0, adamList.Count, adamInfo, myComp);
                                    if (iIndex >= 0 && iIndex != adamList.Count)
                                    {
                                        AdamInformation tmpInfo = (AdamInformation)adamList[iIndex];
                                        tmpInfo.SetHardwareType(byBuf, 0x3C);
                                        // Hardware type 2 is also what SettingBtn_Click uses to
                                        // choose the wireless settings dialog.
                                        if (tmpInfo.HardwareType[1] == 2)
                                        {
                                            m_bWirelessFound = true;
                                        }
                                        // The name length is at 0x4B and the description length at
                                        // 0x53. The name starts at 0x58 and the description right
                                        // after it, so a name length of 8 puts the description at
                                        // 0x60.
                                        iDLLen = Convert.ToInt32(byBuf[0x4B]);
                                        iDescriptionLen = Convert.ToInt32(byBuf[0x53]);

                                        tmpInfo.SetDeviceName(byBuf, 0x58, iDLLen);
                                        tmpInfo.SetDescription(byBuf, (0x58 + iDLLen), iDescriptionLen);
                                        tmpInfo.SetModuleStatus(byBuf, 0x46);

                                        tmpInfo.SetFwVer(byBuf, 0x38);
                                    }
                                    adamInfo = null;
                                }
                            }
                            #endregion 0x00
                            #region GetCmd == 32
                            else if (i_iCmd == 0x20 &&
                                byBuf[52] == 0x80 &&
                                byBuf[53] == 0x20)
                            {
                                // Serial port settings for a device already listed; a MAC not in
                                // the list is ignored.
                                if (iLen >= 104)
                                {
                                    AdamInformation adamInfo = new AdamInformation();
                                    adamInfo.SetMac(byBuf, 0x0C);
                                    iIndex = adamList.BinarySearch(0, adamList.Count, adamInfo, myComp);
                                    if (iIndex >= 0)
                                    {
                                        AdamInformation adamRInfo = (AdamInformation)adamList[iIndex];
                                        adamRInfo.SetDatabits(byBuf, 0x48);
                                        adamRInfo.SetParity(byBuf, 0x4A);
                                        adamRInfo.SetStopbits(byBuf, 0x4C);
                                        adamRInfo.SetFlowControl(byBuf, 0x4E);
                                        adamRInfo.SetBaudrate(byBuf, 0x5C);
                                    }
                                    adamInfo = null;
                                }
                            }
                            #endregion GetCmd == 32
                            #region 0x41
                            else if (i_iCmd == 0x41
                                && byBuf[52] == 0x80
                                && byBuf[53] == 0x41)
                            {
                                // Wireless settings reply. The minimum is 0x124 (292) bytes, four
                                // bytes past the start of the last field read, the AP gateway at
                                // 0xEC + 0x34.
                                if (iLen >= (0xF0 + 0x34))
                                {
                                    AdamInformation adamInfo = new AdamInformation();
                                    adamInfo.SetMac(byBuf, 0x0C);
                                    iIndex = adamList.BinarySearch(0, adamList.Count, adamInfo, myComp);
                                    if (iIndex >= 0)
                                    {
                                        AdamInformation adamRInfo = (AdamInformation)adamList[iIndex];

                                        // Offsets are written as a layout offset plus 0x34, the
                                        // position of the reply type byte, so the layout is
                                        // counted from byte 52.
                                        adamRInfo.SetWirelessMode(byBuf, (0x04 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSSIDLength(byBuf, (0x05 + 0x34));
                                        // iLen is reused for each length byte, since the datagram
                                        // length is not needed past the check above; each string
                                        // is read with the length byte stored just before it.
                                        iLen = Convert.ToInt32(byBuf[(0x05 + 0x34)]);
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSSID(byBuf, (0x06 + 0x34), iLen);
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSecurityType(byBuf, (0x26 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSecurityKeyLength(byBuf, (0x27 + 0x34));
                                        iLen = Convert.ToInt32(byBuf[(0x27 + 0x34)]);
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSecurityKey(byBuf, (0x28 + 0x34), iLen);
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeIP(byBuf, (0x68 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeSubnet(byBuf, (0x6C + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeGateway(byBuf, (0x70 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetInfrastructureModeDNS(byBuf, (0x74 + 0x34));

                                        adamRInfo.WiseWirelessInformation.SetApModeSSIDHiddenFlag(byBuf, (0x78 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetApModeSSIDLength(byBuf, (0x79 + 0x34));
                                        iLen = Convert.ToInt32(byBuf[(0x79 + 0x34)]);
                                        adamRInfo.WiseWirelessInformation.SetApModeSSID(byBuf, (0x7A + 0x34), iLen);
                                        adamRInfo.WiseWirelessInformation.SetApModeSecurityType(byBuf, (0x9A + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetApModeSecurityKeyLength(byBuf, (0x9B + 0x34));
                                        iLen = Convert.ToInt32(byBuf[(0x9B + 0x34)]);
                                        adamRInfo.WiseWirelessInformation.SetApModeSecurityKey(byBuf, (0x9C + 0x34), iLen);

                                        adamRInfo.SetWirelessRegion(byBuf, (0xDC + 0x34));
                                        adamRInfo.SetWirelessChannel(byBuf, (0xE0 + 0x34));

                                        adamRInfo.WiseWirelessInformation.SetApModeIP(byBuf, (0xE4 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetApModeSubnet(byBuf, (0xE8 + 0x34));
                                        adamRInfo.WiseWirelessInformation.SetApModeGateway(byBuf, (0xEC + 0x34));
                                    }
                                    adamInfo = null;
                                }
                            }
                            #endregion 0x41

                            // Any datagram counts as a reply and restarts the silence count, even
                            // one that matched no branch.
                            bFindDevice = true;
                            Thread.Sleep(50);
                            i = 0;
                        }
                        else
                        {
                            Thread.Sleep(40);
                            i++;
                        }
                    }
                }
                #endregion UDPReceive
            }
            catch
            {
            }

            // The replies taken before an error are sorted too.
            if (bFindDevice)
            {
                // Only the entry-creating commands sort; keeping the list in MAC order lets the
                // later commands find entries with BinarySearch.
                if (i_iCmd == 0x10 || i_iCmd == 0x06)
                    adamList.Sort(myComp);
            }

            myComp = null;
            BroadCast = null;
            socketSearchUDP.Close();
            socketSearchUDP = null;
            SendBuf = null;
            return bFindDevice;
        }

        /// <summary>
        /// Reorders list by IPv4 address in ascending numeric order, using an insertion sort over
        /// positions; lists of zero or one entry stay as they are.
        /// </summary>
        private void SortAdamListByIP(ref ArrayList list) 
        {
            int i,j;
            ArrayList tmpList;
            AdamInformation tmpInfo;
            ulong[] ListIP;
            byte[] TmpIP = new byte[4];

            if (list.Count > 1)
            {
                tmpList = new ArrayList();

                for (i = 0; i < list.Count; i++)
                {
                    tmpList.Add(list[i]);
                }

                ListIP = new ulong[list.Count];
                for (i = 0; i < list.Count; i++)
                {
                    tmpInfo = (AdamInformation)list[i];
                    TmpIP[0] = tmpInfo.IP[3];
                    TmpIP[1] = tmpInfo.IP[2];
                    TmpIP[2] = tmpInfo.IP[1];
                    TmpIP[3] = tmpInfo.IP[0];
                    ListIP[i] = (BitConverter.ToUInt32(TmpIP, 0));
                }

                // indexList holds list positions in sorted order. Each new position goes before
                // the first one with a strictly larger IP, so equal IPs keep discovery order: IPs
                // .20, .5, .20 give [1, 0, 2].
                ArrayList indexList = new ArrayList();
                indexList.Add(0);

                for (i = 1; i < list.Count; i++)
                {
                    bool bInsert = false;

                    for (j = 0; j < indexList.Count; j++)
                    {
                        if (ListIP[i] < ListIP[(int)indexList[j]])
                        {
                            indexList.Insert(j, i);
                            bInsert = true;
                            break;
                        }
                    }
                    if (!bInsert)
                    {
                        indexList.Add(i);
                    }
                }

                // The list is refilled from the copy in tmpList, so the caller's ArrayList object
                // stays the same one.
                list.Clear();

                for (i = 0; i < indexList.Count; i++)
                {
                    list.Add(tmpList[(int)indexList[i]]);
                }

                tmpList.Clear();
                tmpList = null;
            }
        }

        /// <summary>
        /// Runs the whole search off the UI thread while the wait dialog is shown.
        /// </summary>
        private void WaitMessageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UDPSearch();
        }

        /// <summary>
        /// Closing the wait dialog ends its ShowDialog call in timer1_Tick, which then fills the
        /// list.
        /// </summary>
        private void WaitMessageWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (FWait != null)
                FWait.Close();
        }

        /// <summary>
        /// Handler given to the settings dialogs; it does nothing, so the list is refreshed through
        /// RefreshWise after a dialog closes.
        /// </summary>
        private void CallBack_NetworkSettingChanged(byte[] byMac)
        {
        }

        /// <summary>
        /// Opens the settings dialog for the selected device. Wireless hardware (type 2) gets
        /// FormWiseUDPOther. Other devices get FormAdamTCPOther2, which is set up without m_WiseUDP
        /// for web-capable devices. Any result other than Cancel starts a new search with the ARP
        /// cache cleared, so the rows show settings the dialog may have changed.
        /// </summary>
        private void SettingBtn_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                int index = listView1.SelectedItems[0].Index;
                AdamInformation listAdamInfo = (AdamInformation)m_WiseList[index];
                DialogResult Ret;
                if (listAdamInfo.HardwareType[1] != 2)
                {
                    FormAdamTCPOther2 fAO = new FormAdamTCPOther2(SearchIP);
                    fAO.setFormAsDialog(true);
                    fAO.NetworkSettingChanged += new FormAdamTCPOther2.EventHandler_NetworkSettingChanged(CallBack_NetworkSettingChanged);
                    if (listAdamInfo.SupportWebHttp || listAdamInfo.SupportWebHttps)
                    {
                        fAO.ReInitialize(index, ref m_WiseList, m_iTimeout);
                    }
                    else
                    {
                        fAO.ReInitialize(index, ref m_WiseList, ref m_WiseUDP, m_iTimeout);
                    }
                    Ret = fAO.ShowDialog();
                    fAO.Dispose();
                    fAO = null;
                    listView1.Focus();
                    if (Ret != DialogResult.Cancel)
                        RefreshWise(true);
                }
                else
                {
                    FormWiseUDPOther fAU = new FormWiseUDPOther();
                    fAU.NetworkSettingChanged += new FormWiseUDPOther.EventHandler_NetworkSettingChanged(CallBack_NetworkSettingChanged);
                    fAU.ReInitialize(index, ref m_WiseList, ref m_WiseUDP, m_iTimeout, null);
                    Ret = fAU.ShowDialog();
                    fAU.Dispose();
                    listView1.Focus();
                    if (Ret != DialogResult.Cancel)
                        RefreshWise(true);
                }
            }
            else
            {
                UtClass.ShowMessage("SETTING", "Please select a device before pressing 'SETTING'!", BtnType.BtnOk, null);
            }
        }

        private void ConnectBtn_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                int index = listView1.SelectedItems[0].Index;
                DialogResult Ret;
                // The row index picks both the device and its AdamNetInfo; UpdateDeviceList fills
                // the two in the same order.
                FormAdamRESTfulEmbedHtml fAW = new FormAdamRESTfulEmbedHtml((AdamInformation)m_WiseList[index], (AdamNetInfo)m_WiseNetList[index], index);
                // The title uses the shown name, so it carries any "(*Init)" or "(*Security)"
                // suffix.
                fAW.Text = listView1.Items[listView1.SelectedIndices[0]].SubItems[0].Text + " Web Utility";
                fAW.Focus();
                Ret = fAW.ShowDialog();
                fAW.Dispose();
                listView1.Focus();
            }
            else
            {
                UtClass.ShowMessage("CONNECT", "Please select a device before pressing 'CONNECT'!", BtnType.BtnOk, null);
            }
        }

        /// <summary>
        /// Shows the engineering-mode items only while Shift is held. It opens the context menu
        /// only when exactly one row is selected and the click landed on the last column, which
        /// holds the menu glyph.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            enterDownloadModeToolStripMenuItem.Visible = (ModifierKeys & Keys.Shift) != 0;
            leaveDownloadModeToolStripMenuItem.Visible = (ModifierKeys & Keys.Shift) != 0;
            ListViewHitTestInfo info = listView1.HitTest(e.Location);
            if (listView1.SelectedIndices.Count == 1)
            {
                if (info.Item != null && info.SubItem != null)
                {
                    if (info.Item.SubItems.IndexOf(info.SubItem) == (listView1.Columns.Count - 1))
                    {
                        materialContextMenuStrip1.Show(listView1, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// The dialog is never shown; it is set up for the selected device and SearchIP only to run
        /// the upgrade steps, then disposed. The menu opens only with one row selected, so
        /// SelectedItems[0] exists here.
        /// </summary>
        private void firmwareUpgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormWiseUDPOther fAU = new FormWiseUDPOther())
            {
                fAU.ReInitialize(listView1.SelectedItems[0].Index, ref m_WiseList, ref m_WiseUDP, m_iTimeout, SearchIP);
                fAU.FirmwareUpgradePreProcess();
            }
        }

        /// <summary>
        /// Uses a hidden FormWiseUDPOther in the same way as the upgrade item.
        /// </summary>
        private void configurationExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormWiseUDPOther fAU = new FormWiseUDPOther())
            {
                fAU.ReInitialize(listView1.SelectedItems[0].Index, ref m_WiseList, ref m_WiseUDP, m_iTimeout, SearchIP);
                fAU.ConfigFileExportPreProcess();
            }
        }

        /// <summary>
        /// The two import items differ only in the mode value passed to ConfigFileImportPreProcess.
        /// </summary>
        private void withIPSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormWiseUDPOther fAU = new FormWiseUDPOther())
            {
                int Mode = 4;
                fAU.ReInitialize(listView1.SelectedItems[0].Index, ref m_WiseList, ref m_WiseUDP, m_iTimeout, SearchIP);
                fAU.ConfigFileImportPreProcess(Mode);
            }
        }

        private void withoutIPSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormWiseUDPOther fAU = new FormWiseUDPOther())
            {
                int Mode = 10;
                fAU.ReInitialize(listView1.SelectedItems[0].Index, ref m_WiseList, ref m_WiseUDP, m_iTimeout, SearchIP);
                fAU.ConfigFileImportPreProcess(Mode);
            }
        }

        /// <summary>
        /// Switches the selected device into download mode through a static call with the second
        /// timeout value; the outcome is only reported to the user.
        /// </summary>
        private void enterDownloadModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FormWiseUDPOther.DownloadModeEnable(listView1.SelectedItems[0].Index, ref m_WiseList, m_iTimeout[1], SearchIP, true))
            {
                UtClass.ShowMessage("OK", "Enter Download Mode.", BtnType.BtnOk, null);
            }
            else
            {
                UtClass.ShowMessage("FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
            }
        }

        /// <summary>
        /// Same call with false, to leave download mode.
        /// </summary>
        private void leaveDownloadModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FormWiseUDPOther.DownloadModeEnable(listView1.SelectedItems[0].Index, ref m_WiseList, m_iTimeout[1], SearchIP, false))
            {
                UtClass.ShowMessage("OK", "Leave Download Mode.", BtnType.BtnOk, null);
            }
            else
            {
                UtClass.ShowMessage("FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
            }
        }
    }
}
