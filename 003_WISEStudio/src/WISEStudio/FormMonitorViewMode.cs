/*
 * Shows a map of wireless devices loaded from XML files and polls each device over HTTP to keep
 * its signal level, parent access point and lost time up to date. Start begins a chain:
 * TopologyThread starts the BackgroundWorker, ThreadStart runs one StartTopology pass and then
 * sleeps TPPeriod, and the completion handler calls TopologyThread again for as long as StartScan
 * stays true. Refresh runs one pass directly on the UI thread. Each pass locks GNetwork, writes
 * changed Signal and root values back through ChangeNodeData, and then has ReDrawAll paint icons,
 * labels and links straight onto PanelTopology. Clicking a device fills the info panel, and its
 * link opens a web utility form built from the stored device data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.Win32;
using Advantech.Adam;
using Advantech.Common;
using Advantech.AdamForm;

using System.Net.Http;

using CefSharp;
using CefSharp.WinForms;
using MetroFramework;

using System.Web.Script.Serialization;

using System.Data;
using Newtonsoft.Json;

namespace WISEStudio
{
    public class FormMonitorViewMode : Form
    {
        /// <summary>
        /// Tells TopologyThread whether to start another pass. Start sets it and Stop clears it, so
        /// the chain ends after the pass that is running.
        /// </summary>
        bool StartScan = false;
        /// <summary>
        /// Number of slots GNetwork is sized to. OpenXmlBtn_Click writes loaded objects at index i
        /// + Obj.Total, so everything loaded from all files together must fit in these slots.
        /// </summary>
        const int Nmax = 255;
        /// <summary>
        /// Device map shared by the UI thread and the worker. Passes and Refresh hold its lock
        /// while they read or change it.
        /// </summary>
        public GScenario GNetwork;

        /// <summary>
        /// StartTopology polls only when one of the local network addresses equals this string.
        /// </summary>
        private string HostIPAddr;

        /// <summary>
        /// Object found by the last map click. WebSite_LinkClicked builds its device data from this
        /// object.
        /// </summary>
        GObject GContainer = new GObject();
        /// <summary>
        /// Set to the index of the pollable object under the cursor while the mouse moves.
        /// </summary>
        int CurrObjDragIndx = 0;
        int Xdown;
        int Ydown;
        /// <summary>
        /// Number of passes shown in ScanCount. The worker's error log also prints it.
        /// </summary>
        int TotalCount;

        /// <summary>
        /// Port used for every REST URL, and handed to the web utility form.
        /// </summary>
        int DefaultPort = 80;
        /// <summary>
        /// Number of REST attempts per device per pass. The net_basic request uses the same limit.
        /// </summary>
        int RESTful_Retry = 2;
        /// <summary>
        /// Applies only to the wlan_value request. The profile and net_basic requests take their
        /// read timeout from each object's RcvTimeout.
        /// </summary>
        int HTTPTimeout = 250; //millisecond
        /// <summary>
        /// Time the worker sleeps after each pass before the next one starts.
        /// </summary>
        int TPPeriod; //millisecond
        /// <summary>
        /// Credentials for the current pass. StartTopology resets them at the start of each pass
        /// and replaces them with a device's stored user name or password when those are set.
        /// Within a pass they carry over, so a device with no stored value uses the last one set.
        /// </summary>
        string account = "root";
        string password = "00000000";

        //object create
        CommonControl Common = new CommonControl();
        /// <summary>
        /// Runs ThreadStart off the UI thread. It supports cancellation, but a pass that has
        /// started always runs to its end.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Added to a label's position by AddText when UseOffset is true.
        /// </summary>
        public static int XTextPixelOffset = 5;
        public static int YTextPixelOffset = 5;
        /// <summary>
        /// Icon size AddGObject uses to compute an object's bounding box.
        /// </summary>
        public static int ImageWidth = 48;
        public static int ImageHeight = 48;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel WebSite;
        private MaterialSkin.Controls.MaterialLabel SignalTitle;
        private MaterialSkin.Controls.MaterialLabel materialLabel10;
        private MaterialSkin.Controls.MaterialLabel materialLabel9;
        private MaterialSkin.Controls.MaterialLabel Description;
        private MaterialSkin.Controls.MaterialLabel materialLabel8;
        private System.Windows.Forms.ImageList ObjImageList;
        private MaterialSkin.Controls.MaterialLabel DeviceName;
        private System.Windows.Forms.PictureBox DevicePic;
        private System.Windows.Forms.Panel PanelInfo;
        private System.Windows.Forms.ImageList BtnimageList;
        private System.Windows.Forms.PictureBox SignalImg;
        private System.Windows.Forms.Panel PanelRecord;
        private MaterialSkin.Controls.MaterialSingleLineTextField LastScanTime;
        private MaterialSkin.Controls.MaterialSingleLineTextField ScanCount;
        private MaterialSkin.Controls.MaterialLabel materialLabel5;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private System.Windows.Forms.Panel PanelTopology;
        private MaterialSkin.Controls.MaterialLabel materialLabel6;
        private MaterialSkin.Controls.MaterialLabel ModelName;
        private MaterialSkin.Controls.MaterialLabel FWVer;
        private MaterialSkin.Controls.MaterialLabel Signal;
        private MaterialSkin.Controls.MaterialLabel MACAddr;
        private MaterialSkin.Controls.MaterialLabel IPAddr;
        private System.Windows.Forms.ImageList SignalImageList;
        private MaterialSkin.Controls.MaterialLabel LostTime;
        private MaterialSkin.Controls.MaterialLabel LostTitle;
        private System.Windows.Forms.ImageList WISEImgList;
        private System.Windows.Forms.ToolTip toolTip1;
        private ModernUISample.metro.MetroToolStrip metroToolStrip1;
        private System.Windows.Forms.ToolStripButton OpenXmlBtn;
        private System.Windows.Forms.ToolStripButton StartBtn;
        private System.Windows.Forms.ToolStripButton RefreshBtn;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox IntervalText;

        public FormMonitorViewMode(IPAddress HostIP)
        {
            // Sets the dark style before the controls are built, so InitializeComponent creates
            // them with it.
            ModernUISample.metro.MetroUI.Style.DarkStyle = true;

            HostIPAddr = HostIP.ToString();
            InitializeComponent();
            PanelInfo.Visible = false;
			
            GNetwork = new GScenario();
            GNetwork.Clear();
            // Sizes the map to Nmax slots. Obj.Total then counts how many slots hold loaded
            // devices, and every pass loops over that many.
            GNetwork.SetTotalObj(Nmax, 0, 0);
            Obj.Total = 0;
            this.DoubleBuffered = true; //避免拖拉的時候會閃爍
            bgwWorker.WorkerSupportsCancellation = true;

            // The worker runs one pass per start. Its completion handler is what schedules the
            // next pass.
            bgwWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(ThreadStart);
            bgwWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgwWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// JavaScriptSerializer matches JSON property names to the public properties of T.
        /// Properties missing from the JSON keep their defaults.
        /// </summary>
        public static T ParserJsonToObj<T>(string jsonifyString)
        {
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            return jsonSerializer.Deserialize<T>(jsonifyString);
        }
		
        /// <summary>
        /// Toggles monitoring. When it is off, it validates the interval, resets the count and
        /// starts the first pass. When it is on, it stops the chain.
        /// </summary>
        private void StartBtn_Click(object sender, EventArgs e)
        {
			// No device has been loaded from a file yet, so there is nothing to poll.
			if (Obj.Total == 0)
			{
				MsgBox msg = new MsgBox("No Device", "Please re-open the xml file or check file content",
																BtnType.BtnOk, this);
				msg.ShowDialog();
				return;
			}

            if (StartScan == false)
            {
                int seconds;
                // Negative or non-numeric input is rejected. Zero is accepted and gives passes
                // with no wait between them. The box takes at most two characters, so the largest
                // interval is 99 seconds.
                if (!int.TryParse(IntervalText.Text, out seconds) || seconds < 0)
                {
                    MsgBox msg = new MsgBox("Invalid Interval", "Please enter the interval in seconds",
                                                            BtnType.BtnOk, this);
                    msg.ShowDialog();
                    return;
                }
                TotalCount = 0;
                StartScan = true;

                // BtnimageList index 1 is the Stop picture and index 0 the Start picture.
                StartBtn.Image = BtnimageList.Images[1];
                // The interval box takes seconds and TPPeriod is in milliseconds, e.g. "2" gives
                // 2000.
                TPPeriod = seconds * 1000;
                // The first pass starts at once. Later passes follow the sleep in ThreadStart.
                TopologyThread();
            }
            else if (StartScan == true)
            {
                // CancelAsync only sets CancellationPending. A pass that is running finishes, and
                // clearing StartScan stops TopologyThread from starting another.
                if (bgwWorker.IsBusy)
                {
                    bgwWorker.CancelAsync();
                }
                StartScan = false;
                StartBtn.Image = BtnimageList.Images[0];
            }
        }

        # region TopologyThreadScheduling
        /// <summary>
        /// Counts the pass and stamps its time before it runs, so LostTime values recorded during
        /// the pass use this stamp. If the worker is still busy, it only requests cancellation and
        /// starts nothing, which keeps to one worker run at a time.
        /// </summary>
        private void TopologyThread()
        {
            if (StartScan == true)
            {
                TotalCount++;
                ScanCount.Text = TotalCount.ToString();
                LastScanTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                if (bgwWorker.IsBusy)
                {
                    bgwWorker.CancelAsync();
                }
                else
                {
                    bgwWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Body of one worker run: one pass, then one period of sleep.
        /// </summary>
        private void ThreadStart(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Marks the run as cancelled when a stop was requested before it began. The pass below
            // still runs either way.
            if (bgwWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            StartTopology();

            // Waits one scan period here, off the UI thread, before the completion handler starts
            // the next pass.
            Thread.Sleep(TPPeriod);
        }

        private void bgwWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The worker has waited one scan period. TopologyThread starts a new pass only while
            // StartScan is true, so Stop ends the chain after the current pass.
            if (!bgwWorker.IsBusy)
            {
                bgwWorker.CancelAsync();
                TopologyThread();
            }
        }
        #endregion
        private void RefreshBtn_Click(object sender, EventArgs e)
        {
            // Runs one pass synchronously on the UI thread, outside the timer chain, and restarts
            // the displayed count at 1. A pass of the chain that is under way finishes first.
            TotalCount = 1;
            ScanCount.Text = TotalCount.ToString();
            LastScanTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            // clear cell info
            lock (GNetwork)
            {
                GNetwork.Clear();
            }
            // Resets the shared current-object index together with the cleared map.
            GScenario.CurrObjIndx = 0;

			#region PanelInfo
            // The panel may show a device from before the clear, so it is hidden and emptied.
            if (PanelInfo.Visible)
            {
                PanelInfo.Visible = false;
                ClearPanelInfo();
            }
			#endregion
            // Runs on the UI thread. When it finds changes, it redraws through Invalidate rather
            // than Invoke.
            StartTopology();
        }

        /// <summary>
        /// Appends the devices from a chosen XML file to the map after the ones already loaded,
        /// then applies an optional background image. Any failure in reading the file shows a
        /// message.
        /// </summary>
        private void OpenXmlBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            GScenario GTempNet = new GScenario();

            string szPath;

            // Starts the dialog in the folder saved by the last successful load, or in the default
            // folder when none is saved.
            GetxmlFileInitialPath(out szPath);
            openFileDialog1.InitialDirectory = szPath;
            openFileDialog1.Filter = "xml files (*.xml)|*.xml";
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;

            try
            {
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
                    // The serializer is built for GObject[], so the file's root must be an array
                    // of GObject.
                    XmlSerializer ser = new XmlSerializer(GNetwork.GObjects.GetType());
                    Stream xmlFile = File.Open(openFileDialog1.FileName, FileMode.Open);
					GTempNet.GObjects = (GObject[])ser.Deserialize(xmlFile);

					// Copies each loaded object into the slot after the ones already in use. For
					// example, with 3 devices loaded, the file's first object goes to slot 3.
					for (int i = 0; i < GTempNet.GObjects.Length; i++)
					{
						GNetwork.GObjects[i + Obj.Total] = GTempNet.GObjects[i];
					}

					xmlFile.Close();

					// Background
					XmlDocument doc = new XmlDocument();
					// With no resolver, external entities and DTDs in the file are not fetched.
					doc.XmlResolver = null;
					doc.Load(openFileDialog1.FileName);
					try
					{
						XmlNodeList nodes = doc.GetElementsByTagName("Background");
						// The first Background element's InnerXml is its escaped text. Removing
						// the escaped CDATA markers leaves the image file path.
						PanelTopology.BackgroundImage = Image.FromFile(nodes[0].InnerXml.Replace("&lt;![CDATA[", "").Replace("]]&gt;", ""));
						PanelTopology.BackgroundImageLayout = ImageLayout.None;

						System.IO.FileInfo fileInfo = new System.IO.FileInfo(openFileDialog1.FileName);
						// The folder is saved only after the background image has loaded.
						SetxmlFileInitialPath(fileInfo.DirectoryName);
					}
					catch
					{
						;
					}
					// Total grows only after the copy and the background step. A later pass or
					// load then sees the new devices.
					Obj.Total += GTempNet.GObjects.Length;
					// The repaint raises PanelTopology's Paint, which draws the new objects
					// through ReDrawAll.
					Refresh();
				}
			}
			catch (Exception ex)
			{
				MsgBox msg = new MsgBox("Open Xml File Fail", "Please check the xml file and try again",
					BtnType.BtnOk, this);
				msg.ShowDialog();
				Console.WriteLine(ex.Message);
			}
        }

        /// <summary>
        /// Reads the saved folder from the current user's registry. It returns false, with szPath
        /// empty, when the key or the value is missing or empty.
        /// </summary>
        private bool GetxmlFileInitialPath(out string szPath)
        {
            string szAppKey = @"Software\Advantech\WISE Studio";
            RegistryKey wisekey;

            szPath = "";
            wisekey = Registry.CurrentUser.OpenSubKey(szAppKey, false);
            if (wisekey != null)
            {
                szPath = (string)wisekey.GetValue("xmlFileInitialPath", "");
            }

            if (szPath.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the folder under the same key. It creates the key when it is missing and reopens
        /// it for writing, and returns false only if the key still cannot be opened.
        /// </summary>
        private bool SetxmlFileInitialPath(string szPath)
        {
            string szAppKey = @"Software\Advantech\WISE Studio";
            RegistryKey wisekey;

            wisekey = Registry.CurrentUser.OpenSubKey(szAppKey, true);
            if (wisekey != null)
            {
                wisekey.SetValue("xmlFileInitialPath", szPath);
                return true;
            }
            else
            {
                Registry.CurrentUser.CreateSubKey(szAppKey);
                wisekey = Registry.CurrentUser.OpenSubKey(szAppKey, true);
                if (wisekey != null)
                {
                    wisekey.SetValue("xmlFileInitialPath", szPath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private string GetURL(string ip, int port, string requestUri)
        {
            return "http://" + ip + ":" + port.ToString() + "/" + requestUri;
        }

        /// <summary>
        /// Reply of the wlan_value request. Rssi becomes the device's Signal, an index into
        /// SignalImageList and the SignalLevel names. ISSID becomes the device's root, the name of
        /// the object it links to.
        /// </summary>
        public class WISEwlanvalue
        {
            public int Rssi { get; set; }
            public string IWId { get; set; }
            public string AMac { get; set; }
            public string ISSID { get; set; }
        }

        /// <summary>
        /// Reads a device's wlan values with Basic authentication built from the Base64 text of
        /// "login:pwd" in ASCII. It returns true only on HTTP 200. In that case wlanvalue is
        /// replaced by the parsed reply, so fields missing from the reply become defaults, and the
        /// root preset by the caller is replaced too.
        /// </summary>
        private bool GetWlan(string WebIP, ref WISEwlanvalue wlanvalue, string login, string pwd)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetURL(WebIP, DefaultPort, "wlan_value"));
            request.Method = "GET";
            request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(login + ":" + pwd)));
            request.ContentType = "application/json";
            request.KeepAlive = false; // do not keep alive for distributed scan
            request.Credentials = CredentialCache.DefaultCredentials;

            // Both timeouts are 250 ms, so an unresponsive device costs at most about that long
            // per stage.
            request.ReadWriteTimeout = HTTPTimeout; // only read command as quick as possible
            request.Timeout = HTTPTimeout; // only read command as quick as possible
           
            // A null proxy sends the request directly, with no proxy lookup.
            request.Proxy = null;

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // 如果取得網頁成功時
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // 用StreamReader來讀取HttpWebRequest回傳的資料
                        // 並先以UTF-8進行編碼
                        var jsonifyString = reader.ReadToEnd();
                        response.Close();


                        // The ref parameter lets the caller's variable take this new object.
                        wlanvalue = ParserJsonToObj<WISEwlanvalue>(jsonifyString);
                        return true;
                    }
                    else if(response.StatusCode == HttpStatusCode.BadRequest)
                    {
                    //some devices return bad request http status code when disconnecting in wireless mode
                       wlanvalue.Rssi = 6;
                        return false;
                    }

                    else
                    {
                        Console.Write(string.Format("Http error with {0}", response.StatusCode.ToString()));

                        response.Close();
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.Write("{0} at {1}-{2}", ex.Message, TotalCount, WebIP);
                // Any exception marks the device with signal 5. StartTopology treats 5 as lost: it
                // stamps LostTime, and DrawObj draws no link for it.
                wlanvalue.Rssi = 5;
                return false;
            }
            finally
            {
                // Abort in finally releases the connection whichever branch returns.
                request.Abort();
            }
        }

        /// <summary>
        /// Entry of the profile reply's Dev array. Only Id and FwVer of the first entry are read
        /// here.
        /// </summary>
        public class WISEProfile
        {
            public int SL { get; set; }
            public string Id { get; set; }
            public string FwVer { get; set; }
            public string BVer { get; set; }
            public int AIn { get; set; }
            public int AOn { get; set; }
            public int DIn { get; set; }
            public int DOn { get; set; }
            public int UIn { get; set; }
            public int Cntn { get; set; }
            public int RLAn { get; set; }
        }
        public class ProfileData
        {
            public WISEProfile[] Dev { get; set; }
        }

        /// <summary>
        /// Fetches the profile and copies the first Dev entry's Id into Model and FwVer into FWVer.
        /// ReDrawAll draws only objects whose Model is not empty, so a device appears after its
        /// first successful profile read. Timeout is not set, so the connect stage uses the
        /// HttpWebRequest default of 100 seconds.
        /// </summary>
        private bool GetProfile(string web_ip, ref GObject GObj, string account, string pwd)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetURL(web_ip, DefaultPort, "profile"));
            request.Method = "GET";
            request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(account + ":" + pwd)));
            request.ContentType = "application/json";
            request.KeepAlive = true;
            request.Credentials = CredentialCache.DefaultCredentials;

            request.ReadWriteTimeout = GObj.RcvTimeout; // if the timeout doesnest reach, device disconnect

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // 如果取得網頁成功時
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // 用StreamReader來讀取HttpWebRequest回傳的資料
                        // 並先以UTF-8進行編碼
                        var jsonifyString = reader.ReadToEnd();
                        response.Close();

                        ProfileData profiles = ParserJsonToObj<ProfileData>(jsonifyString);
                        // An empty Dev array throws here, and the catch returns false.
                        GObj.Model = profiles.Dev[0].Id;
                        GObj.FWVer = profiles.Dev[0].FwVer;
                        return true;
                    }
                    else
                    {
                        string.Format("Http error with {0}", response.StatusCode.ToString());
                        MsgBox msg = new MsgBox("Get Profile fail", "Please check device connect status and try again",
                                                    BtnType.BtnOk, this);
                        msg.ShowDialog();
                    }

                    response.Close();
                }

            }
            catch
            {
                // Timeouts, connection errors and parse errors all return false, and the caller
                // marks the device lost.
                return false;
            }
            finally
            {
                request.Abort();
            }

            return false;
        }

        public class WISENetBasic
        {
            /// <summary>
            /// MAC Address
            /// </summary>
            public string MAC { get; set; }
            /// <summary>
            /// DHCP is enable or not
            /// </summary>
            public int DHCP { get; set; }
            /// <summary>
            /// IP Address
            /// </summary>
            public string IP { get; set; }
            /// <summary>
            /// IP subnet mask
            /// </summary>
            public string Msk { get; set; }
            /// <summary>
            /// Gateway IP
            /// </summary>
            public string GW { get; set; }
        }
        /// <summary>
        /// Fetches the net_basic values and copies the subnet mask and gateway into the object.
        /// WebSite_LinkClicked later parses both when they are not empty.
        /// </summary>
        private bool GetNetBasic(string web_ip, ref GObject GObj, string account, string pwd)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetURL(web_ip, DefaultPort, "net_basic"));
            request.Method = "GET";
            request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(account + ":" + pwd)));
            request.ContentType = "application/json";
            request.KeepAlive = true;
            request.Credentials = CredentialCache.DefaultCredentials;

            request.ReadWriteTimeout = GObj.RcvTimeout; // if the timeout doesnest reach, device disconnect

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // 如果取得網頁成功時
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // 用StreamReader來讀取HttpWebRequest回傳的資料
                        // 並先以UTF-8進行編碼
                        var jsonifyString = reader.ReadToEnd();
                        response.Close();


                        WISENetBasic basic = ParserJsonToObj<WISENetBasic>(jsonifyString);
                        GObj.SubnetMask = basic.Msk;
                        GObj.GateWay = basic.GW;

                        return true;
                    }
                    else
                    {
                        string.Format("Http error with {0}", response.StatusCode.ToString());
                        MsgBox msg = new MsgBox("Get MAC fail", "Please check device connect status and try again",
                                                    BtnType.BtnOk, this);
                        msg.ShowDialog();
                    }

                    response.Close();
                }

            }
            catch
            {
                return false;
            }
            finally
            {
                request.Abort();
            }

            return false;
        }

        /// <summary>
        /// Pings the host up to six times, 150 ms each, and returns true on the first success.
        /// Trace for a dead host: one send before the loop, then five more, each raising Retry.
        /// When Retry reaches 5, it returns false after 4 sleeps of 50 ms, about 1.1 seconds in
        /// all.
        /// </summary>
        private bool ConnectionCheck(string host)
        {
            Ping pingSender = new Ping();
            // Create a buffer of 32 bytes of data to be transmitted.
            byte[] buffer = new byte[32];
            int timeout = 150;
            // Use default Options (ttl:128)
            PingOptions options = new PingOptions();

            int Retry = 0;
            int MaxRetry = 5;
            // Send the ping
            PingReply reply = pingSender.Send(host, timeout, buffer, options);
            while (reply.Status != IPStatus.Success)
            {
                reply = pingSender.Send(host, timeout, buffer, options);
                if (Retry < MaxRetry)
                {
                    Retry++;
                }
                if (Retry >= MaxRetry)
                {
                    return false;
                }
                Thread.Sleep(50);
            }

            return true;
        }

        /// <summary>
        /// One polling pass over all loaded devices, run by the worker or by Refresh. It sets the
        /// wait cursor only if a local address matches HostIPAddr. A redraw follows only when some
        /// device's root or signal changed.
        /// </summary>
        private void StartTopology()
        {
            int objIndex;
            // Crate a topology
            bool Changed = false;
            WISEwlanvalue wlanvalue = new WISEwlanvalue();

            string[] localAddresses;
            GObject GChange = new GObject();
            // Each address the call reports is compared with HostIPAddr below.
            if (AdamSocket.GetLocalNetwork(out localAddresses) == true)
            {
                // One pass at a time: the chain's worker and Refresh both poll the map.
                lock (GNetwork)
                foreach (string address in localAddresses)
                {
                    if (address == HostIPAddr)
                    {
                        //Start to query wifi command
                        Cursor.Current = Cursors.WaitCursor;
                        // Each pass starts again from the fallback credentials.
                        account = "root";
                        password = "00000000";
                        for (objIndex = 0; objIndex < Obj.Total; objIndex++)
                        {
                            // The signal is reset to 0 for each device, so the range check below
                            // passes unless the ping has marked the device lost.
                            wlanvalue.Rssi = 0;
                            // A device that gives no wlan value keeps its own root.
                            wlanvalue.ISSID = GNetwork.GObjects[objIndex].root;

                            // Router and Root entries are never polled and keep their stored
                            // signal and root.
                            if (GNetwork.GObjects[objIndex].Series == "Router" || GNetwork.GObjects[objIndex].Series == "Root")
                                continue;

                            // any wifi device will response fast : default 250 ms
                            string web_ip = GNetwork.GObjects[objIndex].IPAddress;

                            // check connect status
                            if (ConnectionCheck(web_ip) == false)
                            {
                                wlanvalue.Rssi = 5;
                                GChange = GNetwork.GObjects[objIndex];
                            }
                            else
                            {
                                if (wlanvalue.Rssi >= 0 && wlanvalue.Rssi < 5)
                                {
                                    // Up to RESTful_Retry attempts. The loop leaves early only
                                    // when both the profile and the wlan reads succeed. A failed
                                    // wlan read after a good profile read retries both.
                                    for (int i = 0; i < RESTful_Retry; i++)
                                    {
                                        //requst device info with a certain retry time
                                        //use in case device is busy with other web interface connection

                                        //use new username and password if user change the profile, to solve the password change request issue
                                        if (GNetwork.GObjects[objIndex].UserName != "")
                                        {
                                            account = GNetwork.GObjects[objIndex].UserName;
                                        }
                                        if (GNetwork.GObjects[objIndex].Password != "")
                                        {
                                            password = GNetwork.GObjects[objIndex].Password;
                                        }


                                        // The profile comes first because it fills Model, which
                                        // decides whether the device is drawn.
                                        if (GetProfile(web_ip, ref GNetwork.GObjects[objIndex], account, password) == true)
                                        {
                                            if (GetWlan(web_ip, ref wlanvalue, account, password) == true)
                                            {
                                                // The subnet mask is fetched only while it is empty,
                                                // so each device makes this request until it
                                                // succeeds once.
                                                if (GNetwork.GObjects[objIndex].SubnetMask == string.Empty)
                                                {
                                                    //get new subnet, use with retry 
                                                    for (int q = 0; q < RESTful_Retry; q++)
                                                    {
                                                        if (GetNetBasic(web_ip, ref GNetwork.GObjects[objIndex], account, password) == true)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }

                                                GChange = GNetwork.GObjects[objIndex];
                                                break;
                                            }
                                            else
                                            {
                                                GChange = GNetwork.GObjects[objIndex];
                                            }
                                        }
                                        else
                                        {
                                            wlanvalue.Rssi = 5;
                                            GChange = GNetwork.GObjects[objIndex];
                                        }
                                    }
                                }
                            }

                            // redraw line
                            if (GNetwork.FindGObjectByName(GChange.Name, ref GChange) == true)
                            {
                                // change root field
                                if (wlanvalue.ISSID != GChange.root)
                                {
                                    // A lost device keeps its own root, because ISSID was preset
                                    // to it, so only a wlan reply can move its link.
                                    GChange.root = wlanvalue.ISSID;
                                    if (GNetwork.ChangeNodeData(GChange) == false)
                                    {
                                        Console.WriteLine("Change Fail");
                                    }
                                    Changed = true;
                                }

                                if (GChange.Signal != wlanvalue.Rssi)
                                {
                                    GChange.Signal = wlanvalue.Rssi;

                                    if (GChange.Signal == 5)
                                    {
                                        //if dev lost last stmap 
                                        GChange.LostTime = LastScanTime.Text;
                                    }

                                    if (GNetwork.ChangeNodeData(GChange) == false)
                                    {
                                        Console.WriteLine("Change Fail");
                                    }
                                    Changed = true;
                                }
                            }//if
                        }//for
                    } //host address    
                } // foreach

                Console.WriteLine("Search End");
            }

            // re-draw all infomration
            if (Changed == true)
            {
                // Drawn on the UI thread, also when the pass ran on the worker.
                this.Invoke(new MethodInvoker(ReDrawAll));

                // InvokeRequired is true only when the pass ran on the worker. Then Refresh is
                // marshalled to the UI thread. On the UI thread, Invalidate(true) queues a repaint
                // of the form and its child controls instead.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(SafeUpdateUI));               
                }
                else
                {
                    this.Invalidate(true);
                }

                Console.WriteLine("ReDraw");
            }

            Cursor.Current = Cursors.Default;
        }

        void SafeUpdateUI()
        {
            this.Refresh();
        }

        /// <summary>
        /// Draws every object up to GetTotalExistNode whose Model is set. Objects whose profile has
        /// not been read yet are left off the map.
        /// </summary>
        private void ReDrawAll()
        {
            // for all exsit device
            for (int i = 0; i < GNetwork.GetTotalExistNode(); i++)
            {
                // if MAC exist (sercah completely)
                if (GNetwork.GObjects[i].Model != string.Empty)
                {
                    DrawObj(i);
                }//if MAC exit
            } // for
        }

        /// <summary>
        /// Draws one object's icon at (x1, y1) and its label below at y2. It then draws a line to
        /// the object named by its root. The drawing goes straight onto the panel, so the next
        /// repaint erases it and Paint draws it again.
        /// </summary>
        private void DrawObj(int index)
        {
            Rectangle ObjImg = new Rectangle();
            Image img;
            Graphics g = PanelTopology.CreateGraphics();

            //Set High Potentialty Window
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            // Add Perser AP
            GObject RootObject = new GObject();
            Pen BluePen = new Pen(Color.Blue);
            string Msg;

            ObjImg.X = GNetwork.GObjects[index].x1;
            ObjImg.Y = GNetwork.GObjects[index].y1;
            ObjImg.Width = ObjImageList.ImageSize.Width;
            ObjImg.Height = ObjImageList.ImageSize.Height;

            img = FindGObjectTypeImage(GNetwork.GObjects[index].Series, false);
            g.DrawImage(img, ObjImg);

            if (GNetwork.GObjects[index].IPAddress != null && GNetwork.GObjects[index].IPAddress.Length > 0)
            {
                // Signal -1 means unknown and gives a label without a level. Any other value is
                // shown by name through the SignalLevel enum.
                if (GNetwork.GObjects[index].Signal > -1)
                {
                    Msg = string.Format(GNetwork.GObjects[index].Name + "(" + GNetwork.GObjects[index].IPAddress + ") - " + ((CommonControl.SignalLevel)GNetwork.GObjects[index].Signal).ToString());
                }
                else
                {
                    Msg = string.Format(GNetwork.GObjects[index].Name + "(" + GNetwork.GObjects[index].IPAddress + ")");
                }
            }
            else
            {
                Msg = GNetwork.GObjects[index].Name;
            }
            AddText(GNetwork.GObjects[index].x1, GNetwork.GObjects[index].y2, Msg, true);

            // link to the access point
            if (GNetwork.GObjects[index].Signal != 5 && GNetwork.GObjects[index].root != null && GNetwork.GObjects[index].root.Length > 0
                && GNetwork.FindGObjectByName(GNetwork.GObjects[index].root, ref RootObject))
            {
                // Each end is found by FindGObjectPosX/Y with the two objects swapped, one end on
                // each object.
                g.DrawLine(BluePen,
                    GNetwork.FindGObjectPosX(GNetwork.GObjects[index], RootObject), GNetwork.FindGObjectPosY(GNetwork.GObjects[index], RootObject),
                    GNetwork.FindGObjectPosX(RootObject, GNetwork.GObjects[index]), GNetwork.FindGObjectPosY(RootObject, GNetwork.GObjects[index]));
            }
            BluePen.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Builds a map object and adds it to GNetwork. For types other than "Line", the bounding
        /// box is the icon size from the top-left corner. For example, x1 100 and y1 50 give x2 148
        /// and y2 98. The type goes into Model, so ReDrawAll draws the object.
        /// </summary>
        public void AddGObject(int x1, int y1, int x2, int y2, string ObjType, string ObjName, string IPAddr, string MAC, string AP)
        {
            Graphics g = PanelTopology.CreateGraphics();
            GObject GObj = new GObject();
            Rectangle ObjImg = new Rectangle();
            Image img;
            // Create pen.
            Pen BluePen = new Pen(Color.Blue);
            if (ObjType == "Line")
            {
                int Xc, Yc;
                Xc = ((x2 + x1) / 2);
                Yc = ((y2 + y1) / 2);
            }
            else
            {

                img = FindGObjectTypeImage(ObjType, false);
                ObjImg.X = x1;
                ObjImg.Y = y1;
                ObjImg.Height = ImageHeight;
                ObjImg.Width = ImageWidth;
                GObj.x1 = x1;
                GObj.y1 = y1;
                GObj.x2 = x1 + ObjImg.Width;
                GObj.y2 = y1 + ObjImg.Height;
            }
            GObj.Name = ObjName;
            GObj.Model = ObjType;
            GObj.IPAddress = IPAddr;
            GObj.MAC = MAC;
            GObj.root = AP;
            GNetwork.AddGObject(ref GObj);
        }

        /// <summary>
        /// Maps a series name to a picture. InfoPic selects the four-picture WISEImgList for the
        /// info panel, and otherwise the six-picture ObjImageList of the map. An unknown series
        /// falls back to index 0.
        /// </summary>
        private Image FindGObjectTypeImage(string ObjType, bool InfoPic)
        {
            ImageList ImgList = null;
            if (InfoPic == true)
            {
                ImgList = WISEImgList;
            }
            else
            {
                ImgList = ObjImageList;
            }
            switch (ObjType)
            {
                case "WISE-4000":
                    return ImgList.Images[0];// "WISE-4000.png";
                case "WISE-4200":
                    return ImgList.Images[1];//"WISE-4200.png";
                case "WISE-4400":
                    return ImgList.Images[2];// "WISE-4400.png";
                case "WISE-4600":
                    return ImgList.Images[3];// "WISE-4600.png";
                case "Root":
                    // WISEImgList has no PC picture, so the panel shows the map's.
                    return ObjImageList.Images[4];// "pc.png";
                case "Router":
                    return ImgList.Images[5];// "Router.png";
                default:
                    return ImgList.Images[0];//"WISE-4000.png";
            }
        }

        /// <summary>
        /// Draws text onto the panel. With UseOffset, a base of (100, 98) puts the text at (105,
        /// 103).
        /// </summary>
        private void AddText(int Xbase, int Ybase, string Msg, bool UseOffset)
        {
            SolidBrush brush = new SolidBrush(Color.Black);
            Graphics g = PanelTopology.CreateGraphics();
            Font font = new Font("Roboto", 9.25F);
            int X, Y;
            if (UseOffset)
            {
                X = Xbase + XTextPixelOffset;
                Y = Ybase + YTextPixelOffset;
            }
            else
            {
                X = Xbase;
                Y = Ybase;
            }
            g.DrawString(Msg, font, brush, X, Y);
            brush.Dispose();
            font.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Objects are not retained drawings, so every paint of the panel redraws them all.
        /// </summary>
        private void PanelTopology_Paint(object sender, PaintEventArgs e)
        {
            ReDrawAll();
        }

        /// <summary>
        /// Shows the info panel for a clicked device and remembers it in GContainer for the web
        /// link. Router and Receiver objects, and clicks on empty space, hide and clear the panel.
        /// </summary>
        private void PanelTopology_MouseClick(object sender, MouseEventArgs e)
        {
            Xdown = e.X;
            Ydown = e.Y;

            if (GNetwork.FindContainerObject(Xdown, Ydown, ref GContainer, false) > -1
                && GContainer.Series != "Router" && GContainer.Series != "Receiver")
            {
                ShowInfoPanel(GContainer);
                PanelInfo.Visible = true;
            }
            else
            {
                PanelInfo.Visible = false;
                ClearPanelInfo();
            }
        }

        /// <summary>
        /// Fills the panel from one object. Signal -1 shows "Unknown" and hides the web link.
        /// Signal 5 shows the lost time and also hides the link. Any other signal shows the link.
        /// </summary>
        private void ShowInfoPanel(GObject ObjCurr)
        {
            DevicePic.Image = FindGObjectTypeImage(ObjCurr.Series, true);
            Description.Text = Common.GetWise4000DescriptString(ObjCurr.Model);
            DeviceName.Text = ObjCurr.Name;
            ModelName.Text = ObjCurr.Model;
            IPAddr.Text = ObjCurr.IPAddress;
            MACAddr.Text = ObjCurr.MAC;
            if (ObjCurr.Signal == -1)
            {
                Signal.Text = "Unknown";
            }
            else
            {
                Signal.Text = ((CommonControl.SignalLevel)ObjCurr.Signal).ToString();
            }

            if (ObjCurr.Signal == 5)
            {
                //WISE disconnect
                LostTitle.Visible = true;
                LostTime.Visible = true;
                LostTime.Text = ObjCurr.LostTime;
                WebSite.Visible = false;
            }
            else
            {
                if (ObjCurr.Signal == -1)
                {
                    WebSite.Visible = false;
                }
                else
                {
                    WebSite.Visible = true;
                }
                LostTitle.Visible = false;
                LostTime.Visible = false;
            }
            SignalImg.Image = GetSignalImage(ObjCurr.Signal);
            FWVer.Text = ObjCurr.FWVer;
        }

        /// <summary>
        /// Indexes 0 to 4 of SignalImageList run from very poor to very good, and 5 is no signal.
        /// Unknown (-1) is mapped to the no-signal picture.
        /// </summary>
        private System.Drawing.Image GetSignalImage(int RSSI)
        {
            if (RSSI == -1)
                RSSI = 5;
            return SignalImageList.Images[RSSI];
        }

        /// <summary>
        /// Only the model and IP labels are cleared. The other labels keep their text while the
        /// panel is hidden, and ShowInfoPanel overwrites them.
        /// </summary>
        private void ClearPanelInfo()
        {
            ModelName.Text = string.Empty;
            IPAddr.Text = string.Empty;
        }

        /// <summary>
        /// Builds the device data for the web utility from the last clicked object. Names and
        /// addresses are parsed from its stored text fields.
        /// </summary>
        private void WebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            #region LoadPopoverURL
            GObject GObj = GContainer;
            AdamInformation adamInfo = new AdamInformation();
            AdamNetInfo netInfo = new AdamNetInfo();

            // The user type is set only when the stored user name is exactly "root".
            if (GObj.UserName == "root")
            {
                netInfo.UserType = AdamNetUserType.root;
            }

            netInfo.Password = GObj.Password;
            if (GObj.IPAddress.Length > 0)
            {
                adamInfo.IP = System.Net.IPAddress.Parse(GObj.IPAddress).GetAddressBytes();
            }

            if (GObj.GateWay.Length > 0)
            {
                adamInfo.Gateway = System.Net.IPAddress.Parse(GObj.GateWay).GetAddressBytes();
            }

            if (GObj.SubnetMask.Length > 0)
            {
                adamInfo.Subnet = System.Net.IPAddress.Parse(GObj.SubnetMask).GetAddressBytes();
            }

            adamInfo.DeviceName = GObj.Name;
            // DeviceID[0] takes one of two values, depending on whether Model contains "LAN".
            if (GObj.Model.IndexOf("LAN") > -1)
            {
                adamInfo.DeviceID[0] = 106;
            }
            else
            {
                adamInfo.DeviceID[0] = 107;
            }
            // Reads the two characters after the length of the "WISE-40" prefix as hex. For
            // example, the name "WISE-4012" gives "12", which is 0x12 or 18.
            adamInfo.DeviceID[1] = Convert.ToByte(GObj.Name.Substring("WISE-40".Length, 2), 16);

            // Each dash-separated part is one hex byte. For example, "0A-1B" gives 10 and 27.
            string[] MacRaw = GObj.MAC.Split('-');
            for (int i = 0; i < MacRaw.Length; i++)
            {
                adamInfo.Mac[i] = Convert.ToByte(MacRaw[i], 16);
            }

            // After spaces and dots are removed, byte 0 is the ASCII code of the first character,
            // byte 1 the hex value of the second, byte 2 the hex pair at index 2, and byte 3 the
            // hex pair at index 5. For example, "A1020304" gives 65, 1, 2 and 0x30 (48). The
            // character at index 4 is not used.
            if (GObj.FWVer.Length > 0)
            {
                string szFWVer = GObj.FWVer.Replace(" ", "").Replace(".", "");
                Byte[] tempVer = System.Text.Encoding.ASCII.GetBytes(szFWVer.Substring(0, 1));
                adamInfo.FwVer[0] = tempVer[0];
                adamInfo.FwVer[1] = Convert.ToByte(szFWVer.Substring(1, 1), 16);
                adamInfo.FwVer[2] = (byte)Convert.ToUInt32(szFWVer.Substring(2, 2), 16);
                adamInfo.FwVer[3] = (byte)Convert.ToUInt32(szFWVer.Substring(5, 2), 16);
            }

            adamInfo.PortNumber = DefaultPort; // Web Port

            // The form opens without blocking, so monitoring continues while it is shown.
            FormAdamRESTfulEmbedHtml fEmbedForm = new FormAdamRESTfulEmbedHtml(adamInfo, netInfo, 0);
            fEmbedForm.Text = adamInfo.DeviceName + " Web Utility";
            fEmbedForm.Focus();
            fEmbedForm.Show();
            #endregion
            Console.WriteLine("Select");
        }

        /// <summary>
        /// Shows a hand cursor over devices that can be clicked for details, with Router and
        /// Receiver objects excluded, and records the index of the device under the cursor.
        /// </summary>
        private void PanelTopology_MouseMove(object sender, MouseEventArgs e)
        {
            Xdown = e.X;
            Ydown = e.Y;

            GObject GHover = new GObject();
            int ObjIndx = GNetwork.FindContainerObject(Xdown, Ydown, ref GHover, false);

            if (ObjIndx > -1 && GHover.Series != "Router" && GHover.Series != "Receiver")
            {
                Cursor.Current = Cursors.Hand;
                CurrObjDragIndx = ObjIndx;
                return;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Disposes the designer container, which owns the image lists and the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. FindGObjectTypeImage, GetSignalImage and the Start/Stop button rely
        /// on the key order of the image lists set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMonitorViewMode));
            this.WebSite = new System.Windows.Forms.LinkLabel();
            this.ObjImageList = new System.Windows.Forms.ImageList(this.components);
            this.PanelInfo = new System.Windows.Forms.Panel();
            this.SignalImg = new System.Windows.Forms.PictureBox();
            this.materialLabel6 = new MaterialSkin.Controls.MaterialLabel();
            this.LostTitle = new MaterialSkin.Controls.MaterialLabel();
            this.LostTime = new MaterialSkin.Controls.MaterialLabel();
            this.SignalTitle = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel10 = new MaterialSkin.Controls.MaterialLabel();
            this.FWVer = new MaterialSkin.Controls.MaterialLabel();
            this.Signal = new MaterialSkin.Controls.MaterialLabel();
            this.MACAddr = new MaterialSkin.Controls.MaterialLabel();
            this.IPAddr = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel9 = new MaterialSkin.Controls.MaterialLabel();
            this.Description = new MaterialSkin.Controls.MaterialLabel();
            this.ModelName = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel8 = new MaterialSkin.Controls.MaterialLabel();
            this.DeviceName = new MaterialSkin.Controls.MaterialLabel();
            this.DevicePic = new System.Windows.Forms.PictureBox();
            this.BtnimageList = new System.Windows.Forms.ImageList(this.components);
            this.PanelRecord = new System.Windows.Forms.Panel();
            this.LastScanTime = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.ScanCount = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.materialLabel5 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.PanelTopology = new System.Windows.Forms.Panel();
            this.metroToolStrip1 = new ModernUISample.metro.MetroToolStrip();
            this.OpenXmlBtn = new System.Windows.Forms.ToolStripButton();
            this.StartBtn = new System.Windows.Forms.ToolStripButton();
            this.RefreshBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.IntervalText = new System.Windows.Forms.ToolStripTextBox();
            this.SignalImageList = new System.Windows.Forms.ImageList(this.components);
            this.WISEImgList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PanelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignalImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DevicePic)).BeginInit();
            this.PanelRecord.SuspendLayout();
            this.metroToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WebSite
            // 
            this.WebSite.AutoSize = true;
            this.WebSite.Font = new System.Drawing.Font("Roboto", 10F);
            this.WebSite.Location = new System.Drawing.Point(30, 508);
            this.WebSite.Name = "WebSite";
            this.WebSite.Size = new System.Drawing.Size(100, 17);
            this.WebSite.TabIndex = 2;
            this.WebSite.TabStop = true;
            this.WebSite.Text = "Go To Web Site";
            this.WebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebSite_LinkClicked);
            // 
            // ObjImageList
            // 
            this.ObjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ObjImageList.ImageStream")));
            this.ObjImageList.TransparentColor = System.Drawing.SystemColors.Control;
            this.ObjImageList.Images.SetKeyName(0, "WISE4000.png");
            this.ObjImageList.Images.SetKeyName(1, "WISE4200.png");
            this.ObjImageList.Images.SetKeyName(2, "WISE4400.png");
            this.ObjImageList.Images.SetKeyName(3, "WISE4600.png");
            this.ObjImageList.Images.SetKeyName(4, "pc.png");
            this.ObjImageList.Images.SetKeyName(5, "Router.png");
            // 
            // PanelInfo
            // 
            this.PanelInfo.BackColor = System.Drawing.Color.White;
            this.PanelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelInfo.Controls.Add(this.SignalImg);
            this.PanelInfo.Controls.Add(this.WebSite);
            this.PanelInfo.Controls.Add(this.materialLabel6);
            this.PanelInfo.Controls.Add(this.LostTitle);
            this.PanelInfo.Controls.Add(this.LostTime);
            this.PanelInfo.Controls.Add(this.SignalTitle);
            this.PanelInfo.Controls.Add(this.materialLabel10);
            this.PanelInfo.Controls.Add(this.FWVer);
            this.PanelInfo.Controls.Add(this.Signal);
            this.PanelInfo.Controls.Add(this.MACAddr);
            this.PanelInfo.Controls.Add(this.IPAddr);
            this.PanelInfo.Controls.Add(this.materialLabel9);
            this.PanelInfo.Controls.Add(this.Description);
            this.PanelInfo.Controls.Add(this.ModelName);
            this.PanelInfo.Controls.Add(this.materialLabel8);
            this.PanelInfo.Controls.Add(this.DeviceName);
            this.PanelInfo.Controls.Add(this.DevicePic);
            this.PanelInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelInfo.Location = new System.Drawing.Point(670, 39);
            this.PanelInfo.Name = "PanelInfo";
            this.PanelInfo.Size = new System.Drawing.Size(169, 541);
            this.PanelInfo.TabIndex = 2;
            this.PanelInfo.Visible = false;
            // 
            // SignalImg
            // 
            this.SignalImg.Location = new System.Drawing.Point(6, 422);
            this.SignalImg.Name = "SignalImg";
            this.SignalImg.Size = new System.Drawing.Size(24, 24);
            this.SignalImg.TabIndex = 4;
            this.SignalImg.TabStop = false;
            // 
            // materialLabel6
            // 
            this.materialLabel6.AutoSize = true;
            this.materialLabel6.Depth = 0;
            this.materialLabel6.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel6.Location = new System.Drawing.Point(3, 352);
            this.materialLabel6.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel6.Name = "materialLabel6";
            this.materialLabel6.Size = new System.Drawing.Size(117, 17);
            this.materialLabel6.TabIndex = 1;
            this.materialLabel6.Text = "Firmware Version";
            // 
            // LostTitle
            // 
            this.LostTitle.AutoSize = true;
            this.LostTitle.Depth = 0;
            this.LostTitle.Font = new System.Drawing.Font("Roboto", 10F);
            this.LostTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LostTitle.Location = new System.Drawing.Point(3, 456);
            this.LostTitle.MouseState = MaterialSkin.MouseState.HOVER;
            this.LostTitle.Name = "LostTitle";
            this.LostTitle.Size = new System.Drawing.Size(104, 17);
            this.LostTitle.TabIndex = 1;
            this.LostTitle.Text = "ConnectLost at";
            this.LostTitle.Visible = false;
            // 
            // LostTime
            // 
            this.LostTime.AutoSize = true;
            this.LostTime.Depth = 0;
            this.LostTime.Enabled = false;
            this.LostTime.Font = new System.Drawing.Font("Roboto", 10F);
            this.LostTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LostTime.Location = new System.Drawing.Point(3, 473);
            this.LostTime.MouseState = MaterialSkin.MouseState.HOVER;
            this.LostTime.Name = "LostTime";
            this.LostTime.Size = new System.Drawing.Size(69, 17);
            this.LostTime.TabIndex = 1;
            this.LostTime.Text = "Lost Time";
            this.LostTime.Visible = false;
            // 
            // SignalTitle
            // 
            this.SignalTitle.AutoSize = true;
            this.SignalTitle.Depth = 0;
            this.SignalTitle.Font = new System.Drawing.Font("Roboto", 10F);
            this.SignalTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.SignalTitle.Location = new System.Drawing.Point(3, 402);
            this.SignalTitle.MouseState = MaterialSkin.MouseState.HOVER;
            this.SignalTitle.Name = "SignalTitle";
            this.SignalTitle.Size = new System.Drawing.Size(103, 17);
            this.SignalTitle.TabIndex = 1;
            this.SignalTitle.Text = "Signal Strength";
            // 
            // materialLabel10
            // 
            this.materialLabel10.AutoSize = true;
            this.materialLabel10.Depth = 0;
            this.materialLabel10.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel10.Location = new System.Drawing.Point(3, 295);
            this.materialLabel10.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel10.Name = "materialLabel10";
            this.materialLabel10.Size = new System.Drawing.Size(92, 17);
            this.materialLabel10.TabIndex = 1;
            this.materialLabel10.Text = "MAC Address";
            // 
            // FWVer
            // 
            this.FWVer.AutoSize = true;
            this.FWVer.Depth = 0;
            this.FWVer.Enabled = false;
            this.FWVer.Font = new System.Drawing.Font("Roboto", 10F);
            this.FWVer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FWVer.Location = new System.Drawing.Point(3, 369);
            this.FWVer.MouseState = MaterialSkin.MouseState.HOVER;
            this.FWVer.Name = "FWVer";
            this.FWVer.Size = new System.Drawing.Size(79, 17);
            this.FWVer.TabIndex = 1;
            this.FWVer.Text = "Text of F/W";
            // 
            // Signal
            // 
            this.Signal.AutoSize = true;
            this.Signal.Depth = 0;
            this.Signal.Enabled = false;
            this.Signal.Font = new System.Drawing.Font("Roboto", 10F);
            this.Signal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Signal.Location = new System.Drawing.Point(36, 426);
            this.Signal.MouseState = MaterialSkin.MouseState.HOVER;
            this.Signal.Name = "Signal";
            this.Signal.Size = new System.Drawing.Size(91, 17);
            this.Signal.TabIndex = 1;
            this.Signal.Text = "Text of Signal";
            // 
            // MACAddr
            // 
            this.MACAddr.AutoSize = true;
            this.MACAddr.Depth = 0;
            this.MACAddr.Enabled = false;
            this.MACAddr.Font = new System.Drawing.Font("Roboto", 10F);
            this.MACAddr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MACAddr.Location = new System.Drawing.Point(3, 312);
            this.MACAddr.MouseState = MaterialSkin.MouseState.HOVER;
            this.MACAddr.Name = "MACAddr";
            this.MACAddr.Size = new System.Drawing.Size(83, 17);
            this.MACAddr.TabIndex = 1;
            this.MACAddr.Text = "Text of MAC";
            // 
            // IPAddr
            // 
            this.IPAddr.AutoSize = true;
            this.IPAddr.Depth = 0;
            this.IPAddr.Enabled = false;
            this.IPAddr.Font = new System.Drawing.Font("Roboto", 10F);
            this.IPAddr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.IPAddr.Location = new System.Drawing.Point(3, 255);
            this.IPAddr.MouseState = MaterialSkin.MouseState.HOVER;
            this.IPAddr.Name = "IPAddr";
            this.IPAddr.Size = new System.Drawing.Size(66, 17);
            this.IPAddr.TabIndex = 1;
            this.IPAddr.Text = "Text of IP";
            // 
            // materialLabel9
            // 
            this.materialLabel9.AutoSize = true;
            this.materialLabel9.Depth = 0;
            this.materialLabel9.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel9.Location = new System.Drawing.Point(3, 238);
            this.materialLabel9.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel9.Name = "materialLabel9";
            this.materialLabel9.Size = new System.Drawing.Size(75, 17);
            this.materialLabel9.TabIndex = 1;
            this.materialLabel9.Text = "IP Address";
            // 
            // Description
            // 
            this.Description.Depth = 0;
            this.Description.Enabled = false;
            this.Description.Font = new System.Drawing.Font("Roboto", 10F);
            this.Description.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Description.Location = new System.Drawing.Point(6, 130);
            this.Description.MouseState = MaterialSkin.MouseState.HOVER;
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size(153, 36);
            this.Description.TabIndex = 1;
            this.Description.Text = "Discription\r\n\r\n\r\n";
            // 
            // ModelName
            // 
            this.ModelName.AutoSize = true;
            this.ModelName.Depth = 0;
            this.ModelName.Enabled = false;
            this.ModelName.Font = new System.Drawing.Font("Roboto", 10F);
            this.ModelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ModelName.Location = new System.Drawing.Point(3, 198);
            this.ModelName.MouseState = MaterialSkin.MouseState.HOVER;
            this.ModelName.Name = "ModelName";
            this.ModelName.Size = new System.Drawing.Size(91, 17);
            this.ModelName.TabIndex = 1;
            this.ModelName.Text = "Text of Model";
            // 
            // materialLabel8
            // 
            this.materialLabel8.AutoSize = true;
            this.materialLabel8.Depth = 0;
            this.materialLabel8.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel8.Location = new System.Drawing.Point(3, 181);
            this.materialLabel8.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel8.Name = "materialLabel8";
            this.materialLabel8.Size = new System.Drawing.Size(46, 17);
            this.materialLabel8.TabIndex = 1;
            this.materialLabel8.Text = "Model";
            // 
            // DeviceName
            // 
            this.DeviceName.AutoSize = true;
            this.DeviceName.Depth = 0;
            this.DeviceName.Font = new System.Drawing.Font("Roboto", 10F);
            this.DeviceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DeviceName.Location = new System.Drawing.Point(42, 107);
            this.DeviceName.MouseState = MaterialSkin.MouseState.HOVER;
            this.DeviceName.Name = "DeviceName";
            this.DeviceName.Size = new System.Drawing.Size(85, 17);
            this.DeviceName.TabIndex = 1;
            this.DeviceName.Text = "DeviceName";
            // 
            // DevicePic
            // 
            this.DevicePic.Location = new System.Drawing.Point(33, 8);
            this.DevicePic.Name = "DevicePic";
            this.DevicePic.Size = new System.Drawing.Size(96, 96);
            this.DevicePic.TabIndex = 0;
            this.DevicePic.TabStop = false;
            // 
            // BtnimageList
            // 
            this.BtnimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BtnimageList.ImageStream")));
            this.BtnimageList.TransparentColor = System.Drawing.Color.Transparent;
            this.BtnimageList.Images.SetKeyName(0, "Start.png");
            this.BtnimageList.Images.SetKeyName(1, "Stop.png");
            // 
            // PanelRecord
            // 
            this.PanelRecord.BackColor = System.Drawing.Color.White;
            this.PanelRecord.Controls.Add(this.LastScanTime);
            this.PanelRecord.Controls.Add(this.ScanCount);
            this.PanelRecord.Controls.Add(this.materialLabel5);
            this.PanelRecord.Controls.Add(this.materialLabel4);
            this.PanelRecord.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelRecord.Location = new System.Drawing.Point(0, 538);
            this.PanelRecord.Name = "PanelRecord";
            this.PanelRecord.Size = new System.Drawing.Size(670, 42);
            this.PanelRecord.TabIndex = 1;
            // 
            // LastScanTime
            // 
            this.LastScanTime.Depth = 0;
            this.LastScanTime.Enabled = false;
            this.LastScanTime.Hint = "";
            this.LastScanTime.Location = new System.Drawing.Point(484, 8);
            this.LastScanTime.MaxLength = 32767;
            this.LastScanTime.MouseState = MaterialSkin.MouseState.HOVER;
            this.LastScanTime.Name = "LastScanTime";
            this.LastScanTime.NumberOnly = false;
            this.LastScanTime.PasswordChar = '\0';
            this.LastScanTime.SelectedText = "";
            this.LastScanTime.SelectionLength = 0;
            this.LastScanTime.SelectionStart = 0;
            this.LastScanTime.Size = new System.Drawing.Size(129, 22);
            this.LastScanTime.TabIndex = 3;
            this.LastScanTime.TabStop = false;
            this.LastScanTime.UseSystemPasswordChar = false;
            // 
            // ScanCount
            // 
            this.ScanCount.Depth = 0;
            this.ScanCount.Enabled = false;
            this.ScanCount.Hint = "";
            this.ScanCount.Location = new System.Drawing.Point(149, 8);
            this.ScanCount.MaxLength = 32767;
            this.ScanCount.MouseState = MaterialSkin.MouseState.HOVER;
            this.ScanCount.Name = "ScanCount";
            this.ScanCount.NumberOnly = false;
            this.ScanCount.PasswordChar = '\0';
            this.ScanCount.SelectedText = "";
            this.ScanCount.SelectionLength = 0;
            this.ScanCount.SelectionStart = 0;
            this.ScanCount.Size = new System.Drawing.Size(75, 22);
            this.ScanCount.TabIndex = 3;
            this.ScanCount.TabStop = false;
            this.ScanCount.UseSystemPasswordChar = false;
            // 
            // materialLabel5
            // 
            this.materialLabel5.AutoSize = true;
            this.materialLabel5.Depth = 0;
            this.materialLabel5.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel5.Location = new System.Drawing.Point(349, 12);
            this.materialLabel5.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel5.Name = "materialLabel5";
            this.materialLabel5.Size = new System.Drawing.Size(129, 17);
            this.materialLabel5.TabIndex = 2;
            this.materialLabel5.Text = "The Last Scan Time";
            // 
            // materialLabel4
            // 
            this.materialLabel4.AutoSize = true;
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Roboto", 10F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel4.Location = new System.Drawing.Point(29, 10);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(114, 17);
            this.materialLabel4.TabIndex = 2;
            this.materialLabel4.Text = "Total Scan Count";
            // 
            // PanelTopology
            // 
            this.PanelTopology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelTopology.Location = new System.Drawing.Point(0, 39);
            this.PanelTopology.Margin = new System.Windows.Forms.Padding(0);
            this.PanelTopology.Name = "PanelTopology";
            this.PanelTopology.Size = new System.Drawing.Size(670, 541);
            this.PanelTopology.TabIndex = 2;
            this.PanelTopology.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelTopology_Paint);
            this.PanelTopology.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseClick);
            this.PanelTopology.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseMove);
            // 
            // metroToolStrip1
            // 
            this.metroToolStrip1.AutoSize = false;
            this.metroToolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(125)))), ((int)(((byte)(139)))));
            this.metroToolStrip1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.metroToolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.metroToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.metroToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenXmlBtn,
            this.StartBtn,
            this.RefreshBtn,
            this.toolStripLabel1,
            this.IntervalText});
            this.metroToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.metroToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.metroToolStrip1.Name = "metroToolStrip1";
            this.metroToolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.metroToolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.metroToolStrip1.Size = new System.Drawing.Size(839, 39);
            this.metroToolStrip1.TabIndex = 16;
            this.metroToolStrip1.Text = "metroToolStrip1";
            // 
            // OpenXmlBtn
            // 
            this.OpenXmlBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.OpenXmlBtn.Image = global::WISEStudio.Properties.Resources.Avosoft_Warm_Toolbar_Folder_open;
            this.OpenXmlBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.OpenXmlBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenXmlBtn.Name = "OpenXmlBtn";
            this.OpenXmlBtn.Padding = new System.Windows.Forms.Padding(10);
            this.OpenXmlBtn.Size = new System.Drawing.Size(161, 36);
            this.OpenXmlBtn.Text = "Open XML File";
            this.OpenXmlBtn.Click += new System.EventHandler(this.OpenXmlBtn_Click);
            // 
            // StartBtn
            // 
            this.StartBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.StartBtn.Image = global::WISEStudio.Properties.Resources.start_Small;
            this.StartBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.StartBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.StartBtn.Size = new System.Drawing.Size(137, 36);
            this.StartBtn.Text = "Start Monitor";
            this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // RefreshBtn
            // 
            this.RefreshBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.RefreshBtn.Image = global::WISEStudio.Properties.Resources.sync_01_128;
            this.RefreshBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.RefreshBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshBtn.Name = "RefreshBtn";
            this.RefreshBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.RefreshBtn.Size = new System.Drawing.Size(98, 36);
            this.RefreshBtn.Text = "Refresh";
            this.RefreshBtn.Click += new System.EventHandler(this.RefreshBtn_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(179, 36);
            this.toolStripLabel1.Text = "Period of Scan(1~60 Sec):";
            // 
            // IntervalText
            // 
            this.IntervalText.BackColor = System.Drawing.Color.White;
            this.IntervalText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.IntervalText.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.IntervalText.ForeColor = System.Drawing.Color.Black;
            this.IntervalText.MaxLength = 2;
            this.IntervalText.Name = "IntervalText";
            this.IntervalText.Size = new System.Drawing.Size(30, 39);
            this.IntervalText.Text = "2";
            // 
            // SignalImageList
            // 
            this.SignalImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SignalImageList.ImageStream")));
            this.SignalImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.SignalImageList.Images.SetKeyName(0, "VeryPoor.JPG");
            this.SignalImageList.Images.SetKeyName(1, "Poor.JPG");
            this.SignalImageList.Images.SetKeyName(2, "Fair.JPG");
            this.SignalImageList.Images.SetKeyName(3, "Good.JPG");
            this.SignalImageList.Images.SetKeyName(4, "VeryGood.JPG");
            this.SignalImageList.Images.SetKeyName(5, "NoSignal.JPG");
            // 
            // WISEImgList
            // 
            this.WISEImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("WISEImgList.ImageStream")));
            this.WISEImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.WISEImgList.Images.SetKeyName(0, "WISE4000.png");
            this.WISEImgList.Images.SetKeyName(1, "WISE4200.png");
            this.WISEImgList.Images.SetKeyName(2, "WISE4400.png");
            this.WISEImgList.Images.SetKeyName(3, "WISE4600.png");
            // 
            // FormMonitorViewMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(839, 580);
            this.Controls.Add(this.PanelRecord);
            this.Controls.Add(this.PanelTopology);
            this.Controls.Add(this.PanelInfo);
            this.Controls.Add(this.metroToolStrip1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMonitorViewMode";
            this.Text = "FormMonotorViewMode";
            this.PanelInfo.ResumeLayout(false);
            this.PanelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SignalImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DevicePic)).EndInit();
            this.PanelRecord.ResumeLayout(false);
            this.PanelRecord.PerformLayout();
            this.metroToolStrip1.ResumeLayout(false);
            this.metroToolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
