/*
 * Lists the Wi-Fi networks seen by the first wireless interface and connects to the one the user
 * picks. The constructor subscribes to that interface's notifications and calls ListAP, which
 * clears the list and requests a scan. The ScanComplete notification then leads to FinishScan,
 * which moves to the UI thread and fills the list view. Connect takes the selected row, creates an
 * open profile if none is stored under the row's name, connects, polls until connected or timed
 * out, then rescans. ScanStart and pendingScans are shared by ListAP and the notification handler
 * so that each requested scan leads to one list refresh.
 */
using MaterialSkin;
using MaterialSkin.Controls;
using MetroFramework.Controls;
using NativeWifi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WISEStudio
{
    public class FormAPSelection : Form
    {
        /// <summary>
        /// Created once in the constructor; ListAP, FinishScan and the notification subscription
        /// all use its first interface.
        /// </summary>
        WlanClient client;
        /// <summary>
        /// True from the moment ListAP requests a scan until FinishScan has filled the list.
        /// </summary>
        bool ScanStart;
        /// <summary>
        /// Set on the first ConnectionComplete notification and not reset in this class.
        /// </summary>
        bool ConnectWISE;
        /// <summary>
        /// Holds the code of the most recent notification seen by the handler.
        /// </summary>
        int privousStatus = -1;
        /// <summary>
        /// -1 means no scan is awaited; ListAP sets 1, and the handler counts down to 0, then sets
        /// it back to -1 before refreshing.
        /// </summary>
        int pendingScans = -1;

        private IContainer components = null;
        private MaterialFlatButton BtnConnect;
        private MaterialFlatButton BtnRefresh;
        private MaterialDivider materialDivider1;
        private MaterialDivider materialDivider2;
        private MaterialLabel APTitle;
        private MetroPanel metroPanel1;
        private Label label1;
        private Label label2;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        public FormAPSelection()
        {
            InitializeComponent();

            client = new WlanClient();

            // Returning here skips both the subscription and ListAP, so the form opens with an
            // empty list.
            if (client.Interfaces == null)
            {
                UtClass.ShowMessage("Error", $"No WIFI AP is found. Please refresh WIFI. AP", BtnType.BtnOk);
                return;
            }

            foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
            {
                // Only the first interface's notifications are handled, which matches ListAP and
                // FinishScan, as both also stop after the first interface.
                wlanIface.WlanNotification += new WlanClient.WlanInterface.WlanNotificationEventHandler(wlaninterface_WlanNotification);
                break;
            }
            ListAP();
        }

        private void wlaninterface_WlanNotification(Wlan.WlanNotificationData notifyData)
        {
            // ConnectAP does its own polling, so this only records that some connection has
            // completed.
            if (notifyData.notificationCode == (int)Wlan.WlanNotificationCodeAcm.ConnectionComplete)
            {
                if (ConnectWISE == false)
                {
                    ConnectWISE = true;
                    Console.Write("Connection OK\n\r");
                }
            }
            else if (notifyData.notificationCode == (int)Wlan.WlanNotificationCodeAcm.ScanComplete)
            {
                // pendingScans counts down the ScanComplete notifications still expected after ListAP
                // sets it to the number of interfaces it scans (the first only).
                if (pendingScans > 0)
                {
                    pendingScans--;
                }
                if (pendingScans == 0)
                {
                    // pendingScans is reset to -1 before FinishScan runs, so further ScanComplete
                    // events are ignored until ListAP starts another scan.
                    if (ScanStart == true)
                    {
                        pendingScans = -1;
                        FinishScan(notifyData);
                    }
                }
            }

            privousStatus = notifyData.notificationCode;
        }

        delegate void FinishScanCallback(Wlan.WlanNotificationData notifyData);

        private void FinishScan(Wlan.WlanNotificationData notifyData)
        {
            // The check allows for notifications arriving off the UI thread; BeginInvoke posts the
            // same call to the list view's thread and returns without waiting.
            if (listView1.InvokeRequired)
            {
                FinishScanCallback d = new FinishScanCallback(FinishScan);
                listView1.BeginInvoke(d, new object[] { notifyData });
            }
            else
            {
                foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
                {
                    // With flags 0 the list may hold one entry per stored profile plus entries for
                    // SSIDs with no profile, so one SSID can appear more than once.
                    Wlan.WlanAvailableNetwork[] wlanNetworks = wlanIface.GetAvailableNetworkList(0);
                    if (wlanNetworks.Length == 0)
                    {
                        // Resets the wait cursor that ListAP set.
                        Cursor = Cursors.Default;
                        UtClass.ShowMessage("NO WIRELESS", "Can not found any wireless card, please check wireless status", BtnType.BtnOk);
                        return;
                    }
                    foreach (Wlan.WlanAvailableNetwork network in wlanNetworks)
                    {
                        Wlan.Dot11Ssid ssid = network.dot11Ssid;
                        bool connectable = false;
                        // Only the first SSIDLength bytes of the SSID buffer belong to the name,
                        // read as UTF-8, the encoding StringToHex turns it back into bytes with.
                        string ssidName = Encoding.UTF8.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
                        string key = network.profileName;
                        string SSIDinfo;

                        // Example: profile "Office" on SSID "Office-5G" is shown as "Office (SSID
                        // : Office-5G)" with row name "Office"; with no profile, both the text and
                        // the name are the SSID.
                        if (key != string.Empty && key != ssidName)
                        {
                            SSIDinfo = key;
                            key = key + " (SSID : " + ssidName + ")";
                        }
                        else
                        {
                            key = ssidName;
                            SSIDinfo = ssidName;
                        }

                        // Rows are keyed by Name, so only the first entry for each profile name or
                        // bare SSID is kept; this relies on ListAP clearing the list first.
                        if (listView1.Items.ContainsKey(SSIDinfo) == false)
                        {
                            // A network counts as connectable if it is open or has a stored
                            // profile; a secured "Cafe" with no profile gets "(X)" and Checked
                            // false.
                            if (!network.securityEnabled || network.profileName != string.Empty)
                                connectable = true;
                            else
                                connectable = false;

                            string Status;
                            if ((network.flags & Wlan.WlanAvailableNetworkFlags.Connected) == Wlan.WlanAvailableNetworkFlags.Connected)
                                Status = "Connected";
                            else
                            {
                                if (connectable == true)
                                    Status = ""; // Connectible
                                else
                                    Status = "(X)";
                            }

                            string signalQuality;
                            // Example: quality 39 is Poor, 40 and 59 are Fair, and 60 is Good.
                            if (network.wlanSignalQuality < 40)
                                signalQuality = "(*) Poor";
                            else if ((network.wlanSignalQuality >= 40) && (network.wlanSignalQuality < 60))
                                signalQuality = "(**) Fair";
                            else
                                signalQuality = "(***) Good";

                            string[] Info = { key, Status, signalQuality };
                            ListViewItem Apinfo = new ListViewItem(Info);
                            // Name carries the profile name ConnectAP connects with; the tooltip
                            // keeps the raw SSID, which ConnectAP hex-encodes and shows in its
                            // messages.
                            Apinfo.Name = SSIDinfo;
                            Apinfo.ToolTipText = ssidName;

                            // Checked stores the connectable flag for BtnConnect_Click to read;
                            // InitializeComponent does not turn on list check boxes.
                            Apinfo.Checked = connectable;

                            listView1.Items.Add(Apinfo);
                        }
                    }
                    if (listView1.Items.Count == 0)
                    {
                        UtClass.ShowMessage("NO AP", "Please check AP status or wireless card", BtnType.BtnOk);
                    }
                    else
                    {
                        APTitle.Text = "Available Access Point : " + listView1.Items.Count;
                    }
                    // Ends the scan started by ListAP and restores the cursor.
                    ScanStart = false;
                    Cursor = Cursors.Default;
                    return;
                }
            }
        }

        /// <summary>
        /// Maps quality linearly onto dBm with integer division: 0 gives -100, 100 gives -50, and
        /// 61 gives -100 + 30 = -70.
        /// </summary>
        private int GetRSSI(uint SignalQuality)
        {
            int rss;

            if (SignalQuality == 0)
            {
                rss = -100;
            }
            else if (SignalQuality == 100)
            {
                rss = -50;
            }
            else
            {
                rss = -100 + ((int)(SignalQuality) / 2);
            }

            return rss;
        }

        public MaterialSkinManager SkinManager
        {
            // Returns the shared MaterialSkin singleton rather than a per-form manager.
            get { return MaterialSkinManager.Instance; }
        }
        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            ListAP();
        }

        private void ListAP()
        {
            // With no Wi-Fi interface there is nothing to scan; the constructor has said so.
            if (client.Interfaces == null)
                return;

            Cursor = Cursors.WaitCursor;

            // Only the first interface is scanned below, so one ScanComplete is expected.
            pendingScans = 1;

            // Clearing is required because FinishScan skips names already present; Update repaints
            // at once, so the emptied list is visible while the scan runs.
            if (listView1.Items.Count > 0)
            {
                listView1.Items.Clear();
                Update();
            }

            ScanStart = true;

            APTitle.Text = "Available Access Point";

            foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
            {
                wlanIface.Scan();
                return;
            }
        }

        private void BtnConnect_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                UtClass.ShowMessage("CONNECT", "Please select an AP before pressing the 'CONNECT'!", BtnType.BtnOk);
                return;
            }

            // An unchecked row is a secured network with no stored profile, and this form has no
            // way to supply a key.
            if (listView1.SelectedItems[0].Checked == false)
            {
                UtClass.ShowMessage("CONNECT", "The scured AP has no profile.\nPlease try to connect from Windows first!", BtnType.BtnOk);
                return;
            }

            // Uses a fresh client rather than the field; only its first interface is passed on.
            WlanClient client = new WlanClient();
            foreach (WlanClient.WlanInterface wlanIface in client.Interfaces)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                ConnectAP(wlanIface);
                return;
            }
        }

        private void ConnectAP(WlanClient.WlanInterface wlanIface)
        {
            Cursor = Cursors.WaitCursor;
            bool ProfileExist;
            // Name is the profile name, or the SSID when there is no profile; ToolTipText is
            // always the SSID.
            string sProfileName = listView1.SelectedItems[0].Name;
            string ShowText = listView1.SelectedItems[0].ToolTipText;

            ProfileExist = false;
            foreach (Wlan.WlanProfileInfo profileInfo in wlanIface.GetProfiles())
            {
                if (sProfileName == profileInfo.profileName)
                {
                    ProfileExist = true;
                    break;
                }
            }

            // Under the connectable rule, only open networks can reach this point without a
            // profile, so the generated profile uses open authentication and no encryption. The
            // name is XML-escaped, and the SSID is also written as hex so its exact bytes are
            // kept. SetProfile stores it for all users and overwrites any profile of the same
            // name.
            if (ProfileExist == false)
            {
                string hex = StringToHex(ShowText);
                String ProfileXml = string.Format("<?xml version=\"1.0\"?><WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\"><name>{0}</name><SSIDConfig><SSID><hex>{1}</hex><name>{2}</name></SSID></SSIDConfig><connectionType>ESS</connectionType><connectionMode>manual</connectionMode><MSM><security><authEncryption><authentication>open</authentication><encryption>none</encryption><useOneX>false</useOneX></authEncryption></security></MSM></WLANProfile>", SecurityElement.Escape(sProfileName), hex, SecurityElement.Escape(ShowText));
                wlanIface.SetProfile(Wlan.WlanProfileFlags.AllUser, ProfileXml, true);
            }

            // Connects by profile name, accepting any BSS type.
            wlanIface.Connect(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, sProfileName);

            // Polls up to 3000 ms in 100 ms steps on the UI thread, so the dialog does not respond
            // while it waits. The interface may still be connected to the network it was on, so
            // the wait lasts until the selected profile's network is the connected one.
            int countdown = 3000;
            while (wlanIface.InterfaceState.ToString() != "Connected" ||
                !Array.Exists(wlanIface.GetAvailableNetworkList(0), n => n.profileName == sProfileName && (n.flags & Wlan.WlanAvailableNetworkFlags.Connected) == Wlan.WlanAvailableNetworkFlags.Connected))
            {
                if (countdown <= 0)
                {
                    break;
                }
                Thread.Sleep(100);
                countdown -= 100;
            }
            Cursor = Cursors.Default;
            // A positive countdown means the loop ended because the selected network became
            // connected, not because the 3000 ms ran out.
            if (countdown > 0)
            {
                UtClass.ShowMessage("AP CONNECT", $"Connect to '{ShowText}' OK!", BtnType.BtnOk);
            }
            else
            {
                UtClass.ShowMessage("AP FAILED", $"Cannot connect to '{ShowText}', please try to connect from Windows!", BtnType.BtnOk);
            }
            // Rescans so the list shows the new Connected state.
            ListAP();
        }
        /// <summary>
        /// Turns each byte of the UTF-8 encoding (the one the SSID is read with) into two hex digits
        /// and uppercases them, e.g. "Hi" → 48 69 → "4869", "\t" → 09 → "09".
        /// </summary>
        public static string StringToHex(string str)
        {
            var sb = new StringBuilder();

            var bytes = Encoding.UTF8.GetBytes(str);
            for (var i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X2")); // 16从进制转换（结果就是数字字符串）
            }

            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Disposes the designer container along with the form.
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
        /// Builds a single-select, full-row list view in Details view with AP Name, State and
        /// Signal columns, matching the three strings FinishScan puts in each row, and wires the
        /// Connect and Refresh buttons to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.metroPanel1 = new MetroPanel();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.label1 = new Label();
            this.label2 = new Label();
            this.BtnRefresh = new MaterialFlatButton();
            this.BtnConnect = new MaterialFlatButton();
            this.APTitle = new MaterialLabel();
            this.materialDivider2 = new MaterialDivider();
            this.materialDivider1 = new MaterialDivider();
            this.metroPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // metroPanel1
            // 
            this.metroPanel1.Controls.Add(this.listView1);
            this.metroPanel1.Controls.Add(this.label1);
            this.metroPanel1.Controls.Add(this.label2);
            this.metroPanel1.Controls.Add(this.BtnRefresh);
            this.metroPanel1.Controls.Add(this.BtnConnect);
            this.metroPanel1.Controls.Add(this.APTitle);
            this.metroPanel1.Controls.Add(this.materialDivider2);
            this.metroPanel1.Controls.Add(this.materialDivider1);
            this.metroPanel1.Dock = DockStyle.Fill;
            this.metroPanel1.HorizontalScrollbar = true;
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = true;
            this.metroPanel1.HorizontalScrollbarSize = 15;
            this.metroPanel1.Location = new Point(0, 0);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new Size(674, 480);
            this.metroPanel1.TabIndex = 5;
            this.metroPanel1.VerticalScrollbar = true;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = true;
            this.metroPanel1.VerticalScrollbarSize = 15;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(15, 44);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(594, 340);
            this.listView1.TabIndex = 20;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "AP Name";
            this.columnHeader1.Width = 320;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "State";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Signal";
            this.columnHeader3.Width = 120;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(614, 44);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "        ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 440);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "        ";
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.AutoSize = true;
            this.BtnRefresh.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtnRefresh.Depth = 0;
            this.BtnRefresh.Icon = null;
            this.BtnRefresh.Location = new Point(107, 405);
            this.BtnRefresh.Margin = new Padding(4, 6, 4, 6);
            this.BtnRefresh.MouseState = MaterialSkin.MouseState.HOVER;
            this.BtnRefresh.Name = "BtnRefresh";
            this.BtnRefresh.Primary = false;
            this.BtnRefresh.Size = new Size(79, 36);
            this.BtnRefresh.TabIndex = 1;
            this.BtnRefresh.Text = "Refresh";
            this.BtnRefresh.UseVisualStyleBackColor = true;
            this.BtnRefresh.Click += new EventHandler(this.BtnRefresh_Click);
            // 
            // BtnConnect
            // 
            this.BtnConnect.AutoSize = true;
            this.BtnConnect.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BtnConnect.Depth = 0;
            this.BtnConnect.Icon = null;
            this.BtnConnect.Location = new Point(15, 405);
            this.BtnConnect.Margin = new Padding(4, 6, 4, 6);
            this.BtnConnect.MouseState = MaterialSkin.MouseState.HOVER;
            this.BtnConnect.Name = "BtnConnect";
            this.BtnConnect.Primary = false;
            this.BtnConnect.Size = new Size(84, 36);
            this.BtnConnect.TabIndex = 1;
            this.BtnConnect.Text = "Connect";
            this.BtnConnect.UseVisualStyleBackColor = true;
            this.BtnConnect.Click += new EventHandler(this.BtnConnect_Click);
            // 
            // APTitle
            // 
            this.APTitle.AutoSize = true;
            this.APTitle.Depth = 0;
            this.APTitle.Font = new Font("Microsoft Sans Serif", 9.25F);
            this.APTitle.ForeColor = Color.FromArgb(222, 0, 0, 0);
            this.APTitle.Location = new Point(12, 10);
            this.APTitle.MouseState = MaterialSkin.MouseState.HOVER;
            this.APTitle.Name = "APTitle";
            this.APTitle.Size = new Size(146, 16);
            this.APTitle.TabIndex = 4;
            this.APTitle.Text = "Available Access Point";
            // 
            // materialDivider2
            // 
            this.materialDivider2.BackColor = Color.FromArgb(31, 0, 0, 0);
            this.materialDivider2.Depth = 0;
            this.materialDivider2.Location = new Point(0, 393);
            this.materialDivider2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider2.Name = "materialDivider2";
            this.materialDivider2.Size = new Size(936, 3);
            this.materialDivider2.TabIndex = 3;
            this.materialDivider2.Text = "materialDivider2";
            // 
            // materialDivider1
            // 
            this.materialDivider1.BackColor = Color.FromArgb(31, 0, 0, 0);
            this.materialDivider1.Depth = 0;
            this.materialDivider1.Location = new Point(0, 35);
            this.materialDivider1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider1.Name = "materialDivider1";
            this.materialDivider1.Size = new Size(768, 3);
            this.materialDivider1.TabIndex = 2;
            this.materialDivider1.Text = "materialDivider1";
            // 
            // FormAPSelection
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(674, 480);
            this.Controls.Add(this.metroPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormAPSelection";
            this.Text = "FormAPSelection";
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
