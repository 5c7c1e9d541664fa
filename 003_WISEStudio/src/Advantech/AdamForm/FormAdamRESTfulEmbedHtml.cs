/*
 * Shows a device's web configuration page in an embedded Chromium browser under a toolbar, and
 * keeps a local device record in step with the changes the page reports. The constructor builds
 * the page URL from the record's address and port, then LoadHtmlPage picks the login account and
 * starts the background worker. The worker loads the URL and waits until the browser's
 * loading-state handler sets mCompleted, or until the timeout timer cancels it. UtSyncCallBackFun
 * takes a resource name and a body, wraps them as XML and passes them to an updater. Each updater
 * checks the MAC, copies changed values into the record and the shared list entry, and can raise
 * NetworkSettingChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CefSharp;
using WISEStudio;
using CefSharp.WinForms;
using Advantech.Adam;
using Advantech.IOUserCtl;
using MaterialSkin;
using Newtonsoft.Json;

namespace Advantech.AdamForm
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public partial class FormAdamRESTfulEmbedHtml : MaterialSkin.Controls.MaterialForm
    {
        /// <summary>
        /// Timer interval in milliseconds. The timer starts once a non-blank page begins loading,
        /// and its tick ends the worker's wait.
        /// </summary>
        private readonly MaterialSkinManager materialSkinManager;
        /// <summary>
        /// Both lists are indexed by m_iIndex. The updaters write changed values into the WiseList
        /// entry, and a system-control reply clears the password held in the WiseNetList entry.
        /// </summary>
        private ArrayList WiseList, WiseNetList;
        private int m_iIndex;
        /// <summary>
        /// The constructor sets the port to 80 when bit 0 of ModuleStatus[1] is set; otherwise it
        /// uses the record's PortNumber.
        /// </summary>
        private int m_iPortNumber, m_iNavigateTimeout = 20000;
        /// <summary>
        /// Dotted address string used for the page URL, the Modbus connection on port 502, the
        /// device-list query and the sensor shortcuts.
        /// </summary>
        private string m_szDeviceIP;
        /// <summary>
        /// The URL is built once in the constructor, and the worker loads it with a fresh query
        /// value. m_szLoginId holds the account name that is written into the page's FIELD_ID
        /// element.
        /// </summary>
        private string m_szDeviceConfigWebSiteUrl, m_szLoginId;
        /// <summary>
        /// Set only by the timer tick and cleared at the start of each DoWork run.
        /// RunWorkerCompleted reads it to tell a timeout from a normal finish.
        /// </summary>
        private bool m_bTimeoutOnNavigation;

        private AdamInformation m_WiseObject;
        private AdamNetInfo m_WiseNetInfoObject;
        private ChromiumWebBrowser browser;
        /// <summary>
        /// The browser starts on this page. The loading handler returns early for it because the
        /// address has no slash, and it is loaded again after a timeout to clear the view.
        /// </summary>
        private const string EMPTY_URL = "about:blank";
        /// <summary>
        /// Element ids on the device's config page. insertInfoToinnerHtml sets their values through
        /// script.
        /// </summary>
        const string FIELD_ID = "ACT0";
        const string FIELD_PW = "PWD0";
        const string FIELD_APY = "APY0";
        /// <summary>
        /// Account names written into the FIELD_ID element. LoadHtmlPage and the account menu
        /// handlers choose one of them.
        /// </summary>
        const string FIELD_ROOT = "root";
        const string FIELD_ADMIN = "admin";
        const string FIELD_USER = "user";

        /// <summary>
        /// Resource names compared with the callback URI after its slashes are removed.
        /// </summary>
        private const string CALLBACK_NET_BASIC = "net_basic";
        private const string CALLBACK_NET_CONFIG = "net_config";
        private const string CALLBACK_PROFILE = "profile";
        private const string CALLBACK_SYS_INFO = "sys_info";
        private const string CALLBACK_SYS_CONTROL = "control";
        private const string CALLBACK_WLAN_CONFIG = "wlan_config";

        /// <summary>
        /// Compared with HardwareType[1]. For this type the net updaters raise the event at once
        /// instead of comparing and copying values.
        /// </summary>
        private const int HW_WIFI_TYPE_MODULE = 2;
        /// <summary>
        /// Handlers get a six-byte copy of the module's MAC whenever an update suggests that its
        /// network identity may have changed.
        /// </summary>
        public delegate void EventHandler_NetworkSettingChanged(byte[] byMac);
        public event EventHandler_NetworkSettingChanged NetworkSettingChanged;
        public enum EthernetMode {Static, DHCP};
        /// <summary>
        /// LoadHtmlPage clears this flag, and the loading handler sets it once a page with a slash
        /// in its address finishes loading. It ends the worker's wait loop and decides whether
        /// FormClosing cancels the worker.
        /// </summary>
        private bool mCompleted;
        /// <summary>
        /// Each value is a single bit. Enum.IsDefined in ComDropDownButton_Click accepts only these
        /// four exact values, so a register value with two bits set, such as 0x03, is not listed.
        /// </summary>
        private enum AdvSensorType
        {
            WISE2460P = 0x01,
            WISES100 = 0x02,
            WISE2460 = 0x04,
            WISE2461 = 0x08,
        }
        /// <summary>
        /// Set from the firmware check in the constructor. It is applied to the COM button's
        /// visibility once the index page has loaded.
        /// </summary>
        private bool m_adv_sensor_support;
        /// <summary>
        /// The int index goes into Tag, and ComDropDownButton_Click unboxes it with (int). Another
        /// tag type there would throw.
        /// </summary>
        private ToolStripMenuItem AddComSubMenuItme(int com_index)
        {
            ToolStripMenuItem com_item = new ToolStripMenuItem("COM " + com_index)
            {
                Tag = com_index,
            };
            return com_item;
        }
        /// <summary>
        /// Builds a menu item for a known sensor type and registers a shortcut provider for it,
        /// keyed by that item. It then adds the provider's menu items as its children. The port
        /// index reaches only the three providers that take one.
        /// </summary>
        private ToolStripItem CreatSensorItem(AdvSensorType sensor_type, int modbus_idx)
        {
            ToolStripMenuItem sensor_item = null;
            switch(sensor_type)
            {
                case AdvSensorType.WISE2460P:
                    sensor_item = new ToolStripMenuItem();
                    this.m_shortcut_proivder.Add(sensor_item, new WISE246xModbusFunctionShortcut("WISE-2460P", this.m_szDeviceIP, modbus_idx));
                    sensor_item.Name = "toolStripMenuItemWISE2460P";
                    sensor_item.Size = new System.Drawing.Size(153, 22);
                    sensor_item.Text = "WISE-2460P";
                    break;
                case AdvSensorType.WISES100:
                    sensor_item = new ToolStripMenuItem();
                    this.m_shortcut_proivder.Add(sensor_item, new WISES100ModbusFuncShortcut(this.m_szDeviceIP));
                    sensor_item.Name = "toolStripMenuItemWISES100";
                    sensor_item.Size = new System.Drawing.Size(153, 22);
                    sensor_item.Text = "WISE-S100";
                    break;
                case AdvSensorType.WISE2460:
                    sensor_item = new ToolStripMenuItem();
                    this.m_shortcut_proivder.Add(sensor_item, new WISE246xModbusFunctionShortcut("WISE-2460", this.m_szDeviceIP, modbus_idx));
                    sensor_item.Name = "toolStripMenuItemWISE2460";
                    sensor_item.Size = new System.Drawing.Size(153, 22);
                    sensor_item.Text = "WISE-2460";
                    break;
                case AdvSensorType.WISE2461:
                    sensor_item = new ToolStripMenuItem();
                    this.m_shortcut_proivder.Add(sensor_item, new WISE246xModbusFunctionShortcut("WISE-2461", this.m_szDeviceIP, modbus_idx));
                    sensor_item.Name = "toolStripMenuItemWISE2461";
                    sensor_item.Size = new System.Drawing.Size(153, 22);
                    sensor_item.Text = "WISE-2461";
                    break;
                default:
                    break;
            }
            // The default case leaves the item null, so nothing is looked up and the caller
            // receives null.
            if (sensor_item != null)
            {
                foreach (ToolStripMenuItem item in m_shortcut_proivder[sensor_item].GetMenuItems())
                {
                    sensor_item.DropDownItems.Add(item);
                }
            }
            return sensor_item;
        }
        /// <summary>
        /// Maps each sensor menu item to the provider that built its sub-items.
        /// ComDropDownButton_Click clears the map before rebuilding the menu.
        /// </summary>
        private Dictionary<System.Windows.Forms.ToolStripMenuItem, IMenuItemProvider> m_shortcut_proivder = new Dictionary<System.Windows.Forms.ToolStripMenuItem, IMenuItemProvider>();
        string m_http_protocol = string.Empty;
        /// <summary>
        /// Wires the browser, works out the address, port and URL, starts loading the page, and
        /// decides which toolbar buttons show.
        /// </summary>
        public FormAdamRESTfulEmbedHtml(AdamInformation WiseInfo, AdamNetInfo WiseLoginInfo, int i_iIndex)
        {
            InitializeComponent();
            this.materialSkinManager = MaterialSkinManager.Instance;
            this.materialSkinManager.AddFormToManage(this);

            this.browser = new ChromiumWebBrowser(EMPTY_URL, null);
            this.panelEmbedHtml.Controls.Add(this.browser);
            this.browser.Dock = DockStyle.Fill;

            // The handler must be attached before LoadHtmlPage starts the worker below; otherwise
            // the first load could finish without mCompleted being set.
            browser.LoadingStateChanged += OnLoadingStateChanged;
            browser.MenuHandler = new WISEStudio.CustomCefSharpMenuHandler();
            browser.DownloadHandler = new CefSharpDownloadHandler();

            this.timerTimeOut.Interval = m_iNavigateTimeout;

            m_iIndex = i_iIndex;
            m_WiseObject = WiseInfo;
            m_WiseNetInfoObject = WiseLoginInfo;
            m_http_protocol = WiseInfo.SupportWebHttps? "https://":"http://";
            if ((m_WiseObject.ModuleStatus[1] & 0x01) == 0x01)
            {
                m_szDeviceIP = m_WiseObject.ClientIP[0] + "." + m_WiseObject.ClientIP[1] + "." + m_WiseObject.ClientIP[2] + "." + m_WiseObject.ClientIP[3];
                m_iPortNumber = 80;
            }
            else
            {
                m_szDeviceIP = m_WiseObject.IP[0] + "." + m_WiseObject.IP[1] + "." + m_WiseObject.IP[2] + "." + m_WiseObject.IP[3];
                m_iPortNumber = m_WiseObject.PortNumber;
            }
            if (m_WiseObject.DeviceID[0] == 40)
                m_szDeviceConfigWebSiteUrl = "https://" + m_szDeviceIP + ":" + m_iPortNumber + "/config";
            else if (m_WiseObject.DeviceID[0] == 102 || m_WiseObject.DeviceID[0] == 112)
                m_szDeviceConfigWebSiteUrl = "https://" + m_szDeviceIP + ":" + m_iPortNumber;
            else
                m_szDeviceConfigWebSiteUrl = m_http_protocol + m_szDeviceIP + ":" + m_iPortNumber + "/config";
            // Loading starts here, inside the constructor, so the worker is already running before
            // the form is shown.
            LoadHtmlPage(m_szDeviceConfigWebSiteUrl);
            ((TextBox)this.toolStripTxtLoginPw.Control).PasswordChar = '*';
            this.pictureBox.Image = global::WISEStudio.Properties.Resources.Animation;
            this.toolStripMenuItemLoginPw.Tag = "Right";

            // Site survey shows only for the wireless hardware type when WirelessMode is 0 and bit
            // 0 of ModuleStatus[1] is clear.
            if ((this.m_WiseObject.HardwareType[1] == HW_WIFI_TYPE_MODULE) &&
                (this.m_WiseObject.WirelessMode == 0) &&
                (this.m_WiseObject.ModuleStatus[1] & 0x01) == 0x00)
            {
                this.toolStripBtnWifiSiteSurvey.Visible = true;
            }
            else
            {
                this.toolStripBtnWifiSiteSurvey.Visible = false;
            }

            // Kept hidden until the index page loads; the loading handler then shows it if
            // m_adv_sensor_support is true.
            this.ComDropDownButton.Visible = false;

            if (m_WiseObject.DeviceName.Equals("WISE-4051"))
            {
                // Firmware bytes 1 to 3 are packed one per byte for an ordered comparison. The
                // threshold is 2<<16 | 19<<8 | 6 = 135942, and FwVer {_,2,20,0} packs to 136192,
                // which passes.
                int com_miniginal_fw_ver = (2 << 16) | (19 << 8) | 6;
                int fw_ver = (m_WiseObject.FwVer[1] << 16) | (m_WiseObject.FwVer[2] << 8) | m_WiseObject.FwVer[3];
                this.m_adv_sensor_support = fw_ver >= com_miniginal_fw_ver;
                this.ComDropDownButton.DropDownItems.Add(AddComSubMenuItme(1));
            }
            else if (m_WiseObject.DeviceName.IndexOf("WISE-4250") >= 0)
            {
                // This branch uses a substring match and a lower threshold of 1<<16 | 1<<8 | 6 =
                // 65798. A second COM entry is added only when the name also contains the further
                // substring.
                int com_miniginal_fw_ver = (1 << 16) | (1 << 8) | 6;
                int fw_ver = (m_WiseObject.FwVer[1] << 16) | (m_WiseObject.FwVer[2] << 8) | m_WiseObject.FwVer[3];
                this.m_adv_sensor_support = fw_ver >= com_miniginal_fw_ver;
                this.ComDropDownButton.DropDownItems.Add(AddComSubMenuItme(1));
                if (m_WiseObject.DeviceName.IndexOf("S472") >= 0)
                {
                    this.ComDropDownButton.DropDownItems.Add(AddComSubMenuItme(2));
                }
            }
        }
        private void FormAdamRESTfulEmbedHtml_Load(object sender, EventArgs e)
        {
            base.MaximizeWindow(true);
        }
        void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
        {
            //Wait for the page to finish loading (all resources will have been loaded).
            if (!args.IsLoading)
            {
                string cur_path;
                int last_slash_pos = browser.Address.LastIndexOf("/");
                if (last_slash_pos < 0)
                {
                    return;
                }
                cur_path = browser.Address.Substring(last_slash_pos);
                // Set before the path checks, so any loaded page with a slash in its address ends
                // the worker's wait, not only the two paths below.
                mCompleted = true;
                if (cur_path.StartsWith("/config"))
                {
                    insertInfoToinnerHtml(FIELD_ID, m_szLoginId);
                }
                else if (cur_path.StartsWith("/index.html"))
                {
                    // The COM menu is shown only after the index page loads, and only when the
                    // firmware check in the constructor passed. The browser reports on its own
                    // thread, so the change is posted to the form's.
                    this.BeginInvoke(new Action(() => this.ComDropDownButton.Visible = m_adv_sensor_support));
                }
            }
            else if (browser != null && browser.Address != EMPTY_URL)
                timerTimeOut.Start();
        }
        /// <summary>
        /// Removes slashes from the URI and wraps the body in an element of that name. For example,
        /// "/net_basic" with body B becomes "&lt;net_basic&gt;B&lt;/net_basic&gt;", which goes to
        /// the net-basic updater. Names that match no constant are ignored.
        /// </summary>
        public void UtSyncCallBackFun(string strURI, string strJson2Xml)
        {
            strURI = strURI.Replace("/", "");
            strJson2Xml = "<" + strURI + ">" + strJson2Xml + "</" + strURI + ">";
            if (strURI.Trim() == CALLBACK_NET_BASIC)
            {
                UpdateAdamObjectNetBasicInfo(strJson2Xml, ref m_WiseObject);
            }
            else if (strURI.Trim() == CALLBACK_NET_CONFIG)
            {
                UpdateAdamObjectNetAppInfo(strJson2Xml, ref m_WiseObject);
            }
            else if (strURI.Trim() == CALLBACK_PROFILE)
            {
                UpdateAdamObjectFwVer(strJson2Xml, ref m_WiseObject);
            }
            else if (strURI.Trim() == CALLBACK_SYS_INFO)
            {
                UpdateAdamObjectDeviceInfo(strJson2Xml, ref m_WiseObject);
            }
            else if (strURI.Trim() == CALLBACK_SYS_CONTROL)
            {
                UpdateAdamObjectSysControl(strJson2Xml, ref m_WiseObject);
            }
            else if (strURI.Trim() == CALLBACK_WLAN_CONFIG)
            {
                UpdateAdamObjectWlanConfig(strJson2Xml, ref m_WiseObject);
            }
        }
        /// <summary>
        /// Formats the record's MAC as upper-case hex pairs joined by dashes, such as
        /// "00-1A-2B-3C-4D-5E", and compares it exactly with the trimmed input. Lower-case letters
        /// or colon separators therefore do not match.
        /// </summary>
        private bool CheckMacAddr(string iMacAddress, AdamInformation WiseObject)
        {
            bool bFindMacAddr = false;
            byte[] szMacTemp = WiseObject.Mac;
            string szCurrentMacAddress = string.Empty;
            szCurrentMacAddress = szMacTemp[0].ToString("X02") + "-" + szMacTemp[1].ToString("X02") + "-" + szMacTemp[2].ToString("X02") + "-" + szMacTemp[3].ToString("X02") + "-" + szMacTemp[4].ToString("X02") + "-" + szMacTemp[5].ToString("X02");
            if (iMacAddress.Trim() == szCurrentMacAddress)
                bFindMacAddr = true;
            return bFindMacAddr;
        }
        private void UpdateAdamObjectWlanConfig(string strResourceXml, ref AdamInformation WiseObject)
        {
            int i_iTimeout = 10000; // 10 secs
            web_resource.wlan_config parameters = new web_resource.wlan_config();
            // Only a parsed reply for this module's MAC raises the network-changed event.
            if (web_resource.GetHttpUrlProfile<web_resource.wlan_config>(strResourceXml, out parameters) && this.CheckMacAddr(parameters.MAC, WiseObject))
            {
                this.InvokeUdpSearchWithMacInfo(WiseObject, i_iTimeout);
            }
        }
        /// <summary>
        /// Checks the fields in order RFD, Rst, then Pw, and only the first that applies acts. A
        /// positive RFD or Rst raises the network event. A non-empty Pw clears the stored password
        /// of this device's list entry.
        /// </summary>
        private void UpdateAdamObjectSysControl(string strResourceXml, ref AdamInformation adamObject)
        {
            int i_iTimeout = 10000;//10 seconds
            web_resource.sys_control parameters = new web_resource.sys_control();
            if (web_resource.GetHttpUrlProfile<web_resource.sys_control>(strResourceXml, out parameters))
            {
                if (!CheckMacAddr(parameters.MAC, adamObject))
                    return;
                if (parameters.RFD > 0)
                {
                    i_iTimeout = 20000;//20 seconds
                    this.InvokeUdpSearchWithMacInfo(adamObject, i_iTimeout);
                    return;
                }
                else if (parameters.Rst > 0)
                {
                    i_iTimeout = 10000;//10 secs
                    this.InvokeUdpSearchWithMacInfo(adamObject, i_iTimeout);
                    return;
                }
                else if (parameters.Pw != null && parameters.Pw != string.Empty)
                {
                    ((AdamNetInfo)WiseNetList[m_iIndex]).Password = string.Empty;
                    return;
                }
            }
        }
        /// <summary>
        /// Compares the reported version with the record formatted as "{char}{hex}.{hex2} B{hex2}".
        /// For example, 'A',1,2,5 gives "A1.02 B05". When they differ, the reported text is parsed
        /// back into four bytes and stored in the record and the list entry.
        /// </summary>
        private void UpdateAdamObjectFwVer(string strResourceXml, ref AdamInformation WISEObject)
        {
            web_resource.profile parameters = new web_resource.profile();
            if (web_resource.GetHttpUrlProfile<web_resource.profile>(strResourceXml, out parameters))
            {
                if (!CheckMacAddr(parameters.MAC, WISEObject))
                    return;

                string szFwVer = parameters.Dev.FwVer;
                if (string.Format("{0}{1:X}.{2:X2} B{3:X2}", ((char)WISEObject.FwVer[0]).ToString(), WISEObject.FwVer[1], WISEObject.FwVer[2], WISEObject.FwVer[3]) != szFwVer)
                {
                    try
                    {
                        byte[] szFwVerTemp = new byte[4];
                        // Parse trace for "A1.02 B05": removing spaces gives "A1.02B05"; "05"
                        // becomes byte 3, then "A1.02" is kept; "02" becomes byte 2, then "A1" is
                        // kept; 'A' becomes byte 0 as its character code; "1" parsed as hex
                        // becomes byte 1.
                        szFwVer = szFwVer.Replace(" ", "");
                        szFwVerTemp[3] = Convert.ToByte(szFwVer.Substring(szFwVer.Length - 2, 2), 16);
                        szFwVer = szFwVer.Substring(0, szFwVer.Length - 3);
                        szFwVerTemp[2] = Convert.ToByte(szFwVer.Substring(szFwVer.Length - 2, 2), 16);
                        szFwVer = szFwVer.Substring(0, szFwVer.Length - 3);
                        char[] szFwVerPrefix = szFwVer.Substring(0, 1).ToCharArray();
                        szFwVerTemp[0] = Convert.ToByte(szFwVerPrefix[0]);
                        szFwVer = szFwVer.Substring(1);
                        szFwVerTemp[1] = Convert.ToByte(szFwVer, 16);
                        WISEObject.FwVer = szFwVerTemp;
                        ((AdamInformation)(WiseList[m_iIndex])).FwVer = WISEObject.FwVer;
                    }
                    catch
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the reported name and description into the record and the list entry, each only
        /// when it differs from the current value.
        /// </summary>
        private void UpdateAdamObjectDeviceInfo(string strResourceXml, ref AdamInformation WiseObject)
        {
            web_resource.sys_info parameters = new web_resource.sys_info();
            if (web_resource.GetHttpUrlProfile<web_resource.sys_info>(strResourceXml, out parameters))
            {
                if (!CheckMacAddr(parameters.MAC, WiseObject))
                    return;

                if (parameters.Nm != WiseObject.DeviceName)
                {
                    WiseObject.DeviceName = parameters.Nm;
                    ((AdamInformation)(WiseList[m_iIndex])).DeviceName = WiseObject.DeviceName;
                }
                if (parameters.Des != WiseObject.Description)
                {
                    WiseObject.Description = parameters.Des;
                    ((AdamInformation)(WiseList[m_iIndex])).Description = WiseObject.Description;
                }
            }
        }
        /// <summary>
        /// A wireless module raises the network event without copying anything. Otherwise the host
        /// idle time and web port are copied when they differ. The Device Info link and the QR code
        /// read PortNumber each time they are used, so they show a new port.
        /// </summary>
        private void UpdateAdamObjectNetAppInfo(string strResourceXml, ref AdamInformation WiseObject)
        {
            int i_iTimeout = 10000;//10 seconds
            web_resource.net_config parameters = new web_resource.net_config();
            if (web_resource.GetHttpUrlProfile<web_resource.net_config>(strResourceXml, out parameters))
            {
                if (!CheckMacAddr(parameters.MAC, WiseObject))
                    return;

                if (WiseObject.HardwareType[1] == HW_WIFI_TYPE_MODULE)
                {
                    this.InvokeUdpSearchWithMacInfo(WiseObject, i_iTimeout);
                    return;
                }
                if (parameters.Idl != WiseObject.HostIdleTime)
                {
                    WiseObject.HostIdleTime = parameters.Idl;
                    ((AdamInformation)(WiseList[m_iIndex])).HostIdleTime = WiseObject.HostIdleTime;
                }
                if (parameters.PWeb != WiseObject.PortNumber)
                {
                    WiseObject.PortNumber = parameters.PWeb;
                    ((AdamInformation)(WiseList[m_iIndex])).PortNumber = WiseObject.PortNumber;
                }
            }
        }
        /// <summary>
        /// The IP is cloned first because UpdateIPInfo writes octets into WiseObject.IP in place;
        /// the clone is the only record of the old address for the final comparison. A wireless
        /// module or DHCP mode raises the event at once, since the address cannot be taken from the
        /// reply.
        /// </summary>
        private void UpdateAdamObjectNetBasicInfo(string strResourceXml, ref AdamInformation WiseObject)
        {
            
            byte[] szOldIPAddress = (byte[])WiseObject.IP.Clone();
            int i_iTimeout = 10000;//10 seconds
            web_resource.net_basic parameters = new web_resource.net_basic();
            if (web_resource.GetHttpUrlProfile<web_resource.net_basic>(strResourceXml, out parameters))
            {
                if (!CheckMacAddr(parameters.MAC, WiseObject))
                    return;

                if (WiseObject.HardwareType[1] == HW_WIFI_TYPE_MODULE)
                {
                    this.InvokeUdpSearchWithMacInfo(WiseObject, i_iTimeout);
                    return;
                }                
                if (parameters.DHCP == (int)EthernetMode.DHCP)
                {
                    this.InvokeUdpSearchWithMacInfo(WiseObject, i_iTimeout);
                    return;
                }
                // Each of these helpers writes octets into the record as they pass its checks, and
                // the list entry is updated only when it returns true.
                if (UpdateIPInfo(parameters.IP, ref WiseObject))
                {
                    ((AdamInformation)(WiseList[m_iIndex])).IP = WiseObject.IP;
                }
                if (UpdateSubnet(parameters.Msk, ref WiseObject))
                {
                    ((AdamInformation)(WiseList[m_iIndex])).Subnet = WiseObject.Subnet;
                }
                if (UpdateGateway(parameters.GW, ref WiseObject))
                {
                    ((AdamInformation)(WiseList[m_iIndex])).Gateway = WiseObject.Gateway;
                }
                byte[] szNewIPAddress = WiseObject.IP;
                if ((szNewIPAddress[0] != szOldIPAddress[0]) || (szNewIPAddress[1] != szOldIPAddress[1]) || (szNewIPAddress[2] != szOldIPAddress[2]) || (szNewIPAddress[3] != szOldIPAddress[3]))
                {
                    InvokeUdpSearchWithMacInfo(WiseObject, i_iTimeout);
                }
            }
        }
        /// <summary>
        /// Copies the first six MAC bytes into a new array, so handlers do not share the record's
        /// array, and raises NetworkSettingChanged with it.
        /// </summary>
        private void InvokeUdpSearchWithMacInfo(AdamInformation WiseObject, int i_iTimeout)
        {
            byte[] szMacAddr = new byte[6];
            Array.Copy(WiseObject.Mac, szMacAddr, 6);
            this.NetworkSettingChanged(szMacAddr);

        }

        private bool UpdateIPInfo(string i_szIP, ref AdamInformation WiseObject)
        {
            int i, iIPAddr;
            string[] szTempIPArray;
            szTempIPArray = i_szIP.Split('.');
            if (szTempIPArray.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (szTempIPArray[i].Length > 0 && szTempIPArray[i].Length <= 3)
                    {
                        iIPAddr = Convert.ToInt32(szTempIPArray[i]);
                        if (iIPAddr >= 0 && iIPAddr <= 255)
                        {
                            WiseObject.IP[i] = Convert.ToByte(iIPAddr);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                if (WiseObject.IP[0] == 0 &&
                    WiseObject.IP[1] == 0 &&
                    WiseObject.IP[2] == 0 &&
                    WiseObject.IP[3] == 0)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        private bool UpdateSubnet(string i_szSubnet, ref AdamInformation WiseObject)
        {
            int i, iSubnet, j;
            string[] szTempSubnetArray;
            Boolean bFindFirstZero = false;
            szTempSubnetArray = i_szSubnet.Split('.');
            if (szTempSubnetArray.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (szTempSubnetArray[i].Length > 0 && szTempSubnetArray[i].Length <= 3)
                    {
                        iSubnet = Convert.ToInt32(szTempSubnetArray[i]);
                        if (iSubnet >= 0 && iSubnet <= 255)
                        {
                            if (i == 3 && iSubnet == 255)
                            {
                                return false;
                            }
                            WiseObject.Subnet[i] = Convert.ToByte(iSubnet);
                            for (j = 0; j < 8; j++)
                            {
                                if (((iSubnet >> (7 - j)) & 0x1) > 0)
                                {
                                    if (bFindFirstZero)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    bFindFirstZero = true;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        private bool UpdateGateway(string i_szGateway, ref AdamInformation WiseObject)
        {
            int i, iGateway;
            string[] szTempGatewayArray;
            szTempGatewayArray = i_szGateway.Split('.');
            if (szTempGatewayArray.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (szTempGatewayArray[i].Length > 0 && szTempGatewayArray[i].Length <= 3)
                    {
                        iGateway = Convert.ToInt32(szTempGatewayArray[i]);
                        if (iGateway >= 0 && iGateway <= 255)
                        {
                            WiseObject.Gateway[i] = Convert.ToByte(iGateway);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the check marks and the login id from the stored user type, with any type other
        /// than root or admin treated as user. It then shows the loading label and animation and
        /// disables the toolbar until RunWorkerCompleted enables it again. That keeps menu clicks
        /// from calling RunWorkerAsync while the worker is busy, which would throw.
        /// </summary>
        public void LoadHtmlPage(string strURL)
        {
            if (m_WiseNetInfoObject.UserType == AdamNetUserType.root)
            {
                toolStripMenuItemRootAccount.Checked = true;
                toolStripMenuItemAdminAccount.Checked = false;
                toolStripMenuItemUserAccount.Checked = false;
                m_szLoginId = FIELD_ROOT;
            }
            else if (m_WiseNetInfoObject.UserType == AdamNetUserType.admin)
            {
                toolStripMenuItemRootAccount.Checked = false;
                toolStripMenuItemAdminAccount.Checked = true;
                toolStripMenuItemUserAccount.Checked = false;
                m_szLoginId = FIELD_ADMIN;
            }
            else
            {
                toolStripMenuItemRootAccount.Checked = false;
                toolStripMenuItemAdminAccount.Checked = false;
                toolStripMenuItemUserAccount.Checked = true;
                m_szLoginId = FIELD_USER;
            }

            labMsg.Visible = true;
            pictureBox.Visible = true;
            mCompleted = false;
            this.toolStrip1.Enabled = false;
            bgWorker.RunWorkerAsync();
        }
        /// <summary>
        /// When Enter is pressed with text in the box, writes the trimmed password into the page's
        /// PWD0 field and the record. The field is filled only on a /config page, but the record is
        /// updated either way.
        /// </summary>
        private void toolStripTxtLoginPw_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && toolStripTxtLoginPw.Text != null && toolStripTxtLoginPw.Text != string.Empty)
            {
                insertInfoToinnerHtml(FIELD_PW, toolStripTxtLoginPw.Text.ToString().Trim());
                this.m_WiseNetInfoObject.Password = toolStripTxtLoginPw.Text.ToString().Trim();
            }
        }
        /// <summary>
        /// Sets the user type before calling LoadHtmlPage, because that method sets the check marks
        /// and login id again from UserType. The password is cleared in both the box and the record
        /// so the old password does not carry over to the new account.
        /// </summary>
        private void toolStripMenuItemRootAccount_Click(object sender, EventArgs e)
        {
            toolStripMenuItemRootAccount.Checked = true;
            toolStripMenuItemAdminAccount.Checked = false;
            toolStripMenuItemUserAccount.Checked = false;
            m_szLoginId = FIELD_ROOT;
            toolStripTxtLoginPw.Text = string.Empty;
            m_WiseNetInfoObject.UserType = AdamNetUserType.root;
            m_WiseNetInfoObject.Password = string.Empty;
            LoadHtmlPage(m_szDeviceConfigWebSiteUrl);
        }

        private void toolStripMenuItemAdminAccount_Click(object sender, EventArgs e)
        {
            toolStripMenuItemRootAccount.Checked = false;
            toolStripMenuItemAdminAccount.Checked = true;
            toolStripMenuItemUserAccount.Checked = false;
            m_szLoginId = FIELD_ADMIN;
            toolStripTxtLoginPw.Text = string.Empty;
            m_WiseNetInfoObject.UserType = AdamNetUserType.admin;
            m_WiseNetInfoObject.Password = string.Empty;
            LoadHtmlPage(m_szDeviceConfigWebSiteUrl);
        }

        private void toolStripMenuItemUserAccount_Click(object sender, EventArgs e)
        {
            toolStripMenuItemRootAccount.Checked = false;
            toolStripMenuItemAdminAccount.Checked = false;
            toolStripMenuItemUserAccount.Checked = true;
            m_szLoginId = FIELD_USER;
            toolStripTxtLoginPw.Text = string.Empty;
            m_WiseNetInfoObject.UserType = AdamNetUserType.user;
            m_WiseNetInfoObject.Password = string.Empty;
            LoadHtmlPage(m_szDeviceConfigWebSiteUrl);
        }

        public void insertInfoToinnerHtml(string elementId, string strVal)
        {
            // The address is read before the null check, so a null browser fails on this line. An
            // address with no slash (the blank page) is taken whole and matches no path.
            string cur_path = browser.Address.Substring(Math.Max(browser.Address.LastIndexOf("/"), 0));
            if (browser != null && cur_path.StartsWith("/config"))
            {
                // JsonConvert.ToString with a single-quote delimiter escapes the value as a
                // JavaScript string literal, so quotes and backslashes cannot break the script.
                // For example, it's becomes 'it\'s'. The element id is inserted as given.
                browser.ExecuteScriptAsync("document.getElementById('" + elementId + "').value =" + JsonConvert.ToString(strVal ?? string.Empty, '\'') + ";");
            }
        }
        private void CheckInternetExplorerVersion()
        {
            int ieVersion = 8;
            try
            {
                string strVersion = new WebBrowser().Version.ToString();
                int i = strVersion.IndexOf('.');
                ieVersion = Int32.Parse(strVersion.Substring(0, i));
            }
            catch
            {
                ieVersion = 8;
            }
        }

        /// <summary>
        /// Cancels the worker only while a load is still pending. The handler is detached before
        /// disposal so that no loading callback reaches the form while the browser is being
        /// disposed, and errors during disposal are ignored.
        /// </summary>
        private void FormAdamRESTfulEmbedHtml_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!mCompleted)
            {
                bgWorker.CancelAsync();
            }
            try
            {
                browser.LoadingStateChanged -= OnLoadingStateChanged;
                browser.Dispose();
            }
            catch { }
            GC.Collect();
        }

        /// <summary>
        /// Runs on the worker thread. It loads the URL with "?s=" and a new GUID, so every load has
        /// a distinct address, then loops every millisecond reporting "Loading, please wait..."
        /// until cancellation is pending or mCompleted is set.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.bgWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            m_bTimeoutOnNavigation = false;
            this.browser.Load(m_szDeviceConfigWebSiteUrl + "?s=" + System.Guid.NewGuid().ToString());
            while (!bgWorker.CancellationPending && !mCompleted)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1);
                this.bgWorker.ReportProgress(-1, "Loading, please wait...");
            }
        }

        /// <summary>
        /// Runs on the UI thread and replaces the label text, which starts as the timeout message
        /// in the designer, with the loading message.
        /// </summary>
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is string)
            {
                labMsg.Text = (string)e.UserState;
            }
        }

        /// <summary>
        /// DoWork's loop ends on cancellation without setting e.Cancel, so a timer timeout arrives
        /// here as m_bTimeoutOnNavigation. e.Cancelled is true only when cancellation was already
        /// pending as DoWork began. Both failure branches show the timeout text, load the blank
        /// page and stop the timer.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                labMsg.Text = "Timeout on navigation, Please check the module!";
                pictureBox.Visible = false;
                browser.Load(EMPTY_URL);
                timerTimeOut.Stop();
            }
            else if (m_bTimeoutOnNavigation)
            {
                labMsg.Text = "Timeout on navigation, Please check the module!";
                pictureBox.Visible = false;
                browser.Load(EMPTY_URL);
                timerTimeOut.Stop();
            }
            else
            {
                labMsg.Visible = false;
                pictureBox.Visible = false;

            }
            this.toolStrip1.Enabled = true;
        }

        /// <summary>
        /// Stops the timer so it fires once, and sets the flag before cancelling so that
        /// RunWorkerCompleted sees it when the worker's loop exits.
        /// </summary>
        private void timerTimeOut_Tick(object sender, EventArgs e)
        {
            timerTimeOut.Stop();
            this.m_bTimeoutOnNavigation = true;
            bgWorker.CancelAsync();
        }

        /// <summary>
        /// Rebuilds each field from its Tag prefix and the record's current values every time the
        /// menu opens, so it reflects updates that the callbacks have applied. The address, port
        /// and link follow the same rules as in the constructor.
        /// </summary>
        private void deviceInfoDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            string szIpAddress = string.Empty;

            this.toolStripTxtDeviceName.Text = this.toolStripTxtDeviceName.Tag.ToString() + m_WiseObject.DeviceName;
            this.toolStripTxtDeviceDescription.Text = this.toolStripTxtDeviceDescription.Tag.ToString() + m_WiseObject.Description;
            this.toolStripTxtFwVer.Text = this.toolStripTxtFwVer.Tag.ToString() + string.Format("{0}{1:X}.{2:X2} B{3:X2}", ((char)m_WiseObject.FwVer[0]).ToString(), m_WiseObject.FwVer[1], m_WiseObject.FwVer[2], m_WiseObject.FwVer[3]);
            byte[] szMacTemp = m_WiseObject.Mac;
            this.toolStripTxtMacAddr.Text = this.toolStripTxtMacAddr.Tag.ToString() + szMacTemp[0].ToString("X02") + "-" + szMacTemp[1].ToString("X02") + "-" + szMacTemp[2].ToString("X02") + "-" + szMacTemp[3].ToString("X02") + "-" + szMacTemp[4].ToString("X02") + "-" + szMacTemp[5].ToString("X02");

            int port;
            if ((m_WiseObject.ModuleStatus[1] & 0x01) == 0x01)
            {
                szMacTemp = m_WiseObject.ClientIP;
                port = 80;
            }
            else
            {
                szMacTemp = m_WiseObject.IP;
                port = m_WiseObject.PortNumber;
            }
            szIpAddress = szMacTemp[0] + "." + szMacTemp[1] + "." + szMacTemp[2] + "." + szMacTemp[3];
            this.toolStripTxtIpAddr.Text = this.toolStripTxtIpAddr.Tag.ToString() + (szIpAddress);
            szMacTemp = m_WiseObject.Subnet;
            this.toolStripTxtSubnetAddr.Text = this.toolStripTxtSubnetAddr.Tag.ToString() + (szMacTemp[0] + "." + szMacTemp[1] + "." + szMacTemp[2] + "." + szMacTemp[3]);
            szMacTemp = m_WiseObject.Gateway;
            this.toolStripTxtGatewayAddr.Text = this.toolStripTxtGatewayAddr.Tag.ToString() + (szMacTemp[0] + "." + szMacTemp[1] + "." + szMacTemp[2] + "." + szMacTemp[3]);
            if (m_WiseObject.DeviceID[0] == 40)
                this.toolStripTxtWebConfigUri.Text = "https://" + szIpAddress + ":" + port.ToString() + "/config";
            else if(m_WiseObject.DeviceID[0] == 102 || m_WiseObject.DeviceID[0] == 112)
                this.toolStripTxtWebConfigUri.Text = "https://" + szIpAddress + ":" + port.ToString();
            else
                this.toolStripTxtWebConfigUri.Text = m_http_protocol + szIpAddress + ":" + port + "/config";
        }

        /// <summary>
        /// Sets the whole form's cursor to a hand while the pointer is over the link box.
        /// </summary>
        private void toolStripTxtWebConfigUri_MouseHover(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Passes the link text to the shell, which opens the URL in the system's default handler.
        /// Errors from starting the process are ignored.
        /// </summary>
        private void toolStripTxtWebConfigUri_Click(object sender, EventArgs e)
        {
            string szWebConfigUri = this.toolStripTxtWebConfigUri.Text.ToString().Trim();
            Process P = new Process();
            try
            {
                P.StartInfo.UseShellExecute = true;
                P.StartInfo.FileName = szWebConfigUri;
                P.Start();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Uses the same address and port rules as the constructor, but the URL has no "/config"
        /// path: DeviceID[0] 40 gives https, and any other value uses m_http_protocol. The dialog
        /// is disposed once it closes.
        /// </summary>
        private void toolStripBtnShowQR_Click(object sender, EventArgs e)
        {
            byte[] szIpTemp;
            string szIpAddress = string.Empty;
            string url = string.Empty;
            int port;
            if ((m_WiseObject.ModuleStatus[1] & 0x01) == 0x01)
            {
                szIpTemp = m_WiseObject.ClientIP;
                port = 80;
            }
            else
            {
                szIpTemp = m_WiseObject.IP;
                port = m_WiseObject.PortNumber;
            }
            szIpAddress = szIpTemp[0] + "." + szIpTemp[1] + "." + szIpTemp[2] + "." + szIpTemp[3];

            if (m_WiseObject.DeviceID[0] != 40)
            {
                url = m_http_protocol + szIpAddress + ":" + port;
            }
            else
            {
                url = "https://" + szIpAddress + ":" + port;
            }

            FormQRCoder frmQRCoder = new FormQRCoder(m_WiseObject.DeviceName, url);
            frmQRCoder.ShowDialog();
            frmQRCoder.Dispose();
        }

        /// <summary>
        /// When the record has no infrastructure SSID, queries the device list from the device's
        /// address with a 2000 timeout and uses the first entry. An SSID found there is copied into
        /// the record before the survey opens. A failed query or a missing SSID shows an error
        /// message instead.
        /// </summary>
        private void toolStripBtnWifiSiteSurvey_Click(object sender, EventArgs e)
        {
            bool ssid_exist = true;

            if ((m_WiseObject.WiseWirelessInformation.InfrastructureModeSSIDLength <= 0) ||
                m_WiseObject.WiseWirelessInformation.InfrastructureModeSSID.Trim() == string.Empty)
            {
                ArrayList WiseList = new ArrayList();
                if (AdamSocket.GetAdamDeviceList(this.m_szDeviceIP, 2000, out WiseList))
                {
                    if ((((AdamInformation)(WiseList[0])).WiseWirelessInformation.InfrastructureModeSSIDLength <= 0) ||
                        ((AdamInformation)(WiseList[0])).WiseWirelessInformation.InfrastructureModeSSID.Trim() == string.Empty)
                    {
                        ssid_exist = false;
                    }
                    else
                    {
                        this.m_WiseObject.WiseWirelessInformation.InfrastructureModeSSIDLength = ((AdamInformation)(WiseList[0])).WiseWirelessInformation.InfrastructureModeSSIDLength;
                        this.m_WiseObject.WiseWirelessInformation.InfrastructureModeSSID = ((AdamInformation)(WiseList[0])).WiseWirelessInformation.InfrastructureModeSSID;
                        ssid_exist = true;
                    }
                }
                else
                {
                    ssid_exist = false;
                }
            }
            else
            {
                ssid_exist = true;
            }

            if (ssid_exist)
            {
                Form frmSiteSurvey = new FormWiseSiteSurvey(m_WiseObject);
                frmSiteSurvey.StartPosition = FormStartPosition.CenterScreen;
                frmSiteSurvey.ShowDialog();
            }
            else
            {
                UtClass.ShowMessage("GET SSID FAILED", "Failed to get SSID.", BtnType.BtnOk, this);
            }
        }

        /// <summary>
        /// Keeps the table below a strip of STATUS_BAR_HEIGHT and sizes it to the form's width and
        /// to its height less that strip.
        /// </summary>
        private void FormAdamRESTfulEmbedHtml_Resize(object sender, EventArgs e)
        {
            int parent_width = this.Width;
            int parent_height = this.Height - STATUS_BAR_HEIGHT;

            this.tableLayoutPanel.Location = new Point(0, STATUS_BAR_HEIGHT);
            this.tableLayoutPanel.Size = new Size(parent_width, parent_height);
        }
        /// <summary>
        /// Connects over Modbus TCP on port 502 and throws if the connection fails, before anything
        /// is cleared. Each COM entry's children are then rebuilt from one input register read
        /// through the Modbus unit for that entry's tagged port index. An entry whose read fails
        /// stays empty.
        /// </summary>
        private void ComDropDownButton_Click(object sender, EventArgs e)
        {
            AdamSocket client = new AdamSocket(AdamType.Adam5000TCP);
            if (client.Connect(m_szDeviceIP, System.Net.Sockets.ProtocolType.Tcp, 502) == false)
            {
                throw new Exception("Can not connect to device.");
            }
            // The map is cleared before rebuilding so that providers for the old sensor items do
            // not stay in it beside the new ones.
            m_shortcut_proivder.Clear();
            foreach (ToolStripMenuItem com_sub_item in (sender as ToolStripDropDownButton).DropDownItems)
            {
                com_sub_item.DropDownItems.Clear();
                int com_index = (int)com_sub_item.Tag;
                byte[] rd;
                if (client.Modbus(com_index).ReadInputRegs(0xFFE1, 1, out rd))
                {
                    // The register holds the sensor type big-endian in two bytes; only a value that
                    // names an AdvSensorType gets a sub-item (CreatSensorItem returns null for any
                    // other), so no sensor (0) and unknown types leave that COM entry empty.
                    AdvSensorType card_type = (AdvSensorType)((rd[0] << 8) | rd[1]);
                    if (Enum.IsDefined(typeof(AdvSensorType), card_type))
                    {
                        com_sub_item.DropDownItems.Add(CreatSensorItem(card_type, com_index));
                    }
                }
            }
            client.Disconnect();
        }
    }
}
