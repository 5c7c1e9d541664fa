/*
 * Shows and edits the wireless and IP settings of one module picked from a shared list, and sends
 * it control commands. ReInitialize must run before the form loads: it selects the module record,
 * decides whether enterprise security is offered and, for one device type, locks the editing
 * controls. Load then fills the combo boxes and picks the operation mode, whose change handler
 * fills every field from either the infrastructure or the AP values of that record. Apply checks
 * the entries on a CopyTo copy of the record, asks for the device password, then writes the
 * Network settings and a WriteToFlash request. Separate public methods switch the module into
 * download mode and move firmware or configuration files over HTTPS, while a one-shot timer
 * records the window size so that Resize can hold it.
 */
namespace Advantech.AdamForm
{
    using Advantech.Adam;
    using MaterialSkin;
    using MaterialSkin.Controls;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using WISEStudio;

    public class FormWiseUDPOther : MaterialForm
    {
        /// <summary>
        /// Skin manager singleton; the constructor registers this form with it so the Material
        /// controls take its theme.
        /// </summary>
        private readonly MaterialSkinManager materialSkinManager;
        /// <summary>
        /// The caller's module list, held by reference; m_iIndex selects the one record this form
        /// works on.
        /// </summary>
        private ArrayList adamList;
        private AdamSocket adamUDP;
        private IContainer components = null;
        /// <summary>
        /// Used with STR_EMPTY to make enum names readable in the mode list, e.g.
        /// Infrastructure_Mode is shown as "Infrastructure Mode".
        /// </summary>
        internal const string STR_UNDERSCORE = "_";
        internal const string STR_EMPTY = " ";
        /// <summary>
        /// Index into adamList of the module being edited, set by ReInitialize.
        /// </summary>
        private int m_iIndex;
        /// <summary>
        /// Timeouts supplied by the caller; index 2 is used for locate, reset and setting writes,
        /// and index 1 for the download mode command.
        /// </summary>
        private int[] m_iTimeout;
        /// <summary>
        /// Record of the selected module; the refresh methods read from it, while the apply and
        /// transfer methods work on copies made with CopyTo.
        /// </summary>
        private AdamInformation m_adamObject;
        /// <summary>
        /// Password dialog held only while an apply is running; it is disposed and set back to null
        /// before the apply method returns.
        /// </summary>
        private FormPassword frmPwd;
        /// <summary>
        /// Window width recorded by timer1_Tick; it stays 0 until then, and while it is 0 the
        /// Resize handler changes nothing.
        /// </summary>
        private int m_iWidth;
        /// <summary>
        /// Window height recorded together with m_iWidth and restored with it by the Resize
        /// handler.
        /// </summary>
        private int m_iHeight;
        /// <summary>
        /// True when the module may use WPA2 Enterprise; it adds the third security entry and makes
        /// stored keys be read as "identity:key".
        /// </summary>
        private bool m_bSupportEAP;
        /// <summary>
        /// Local address passed to the unicast download mode command; may be null when ReInitialize
        /// is called without it.
        /// </summary>
        private string m_szLocalIP;
        private Panel panel3;
        private TableLayoutPanel panelNetworkSettingInfo;
        private Label label4;
        private Label label7;
        private Label label6;
        private Label label5;
        private MaterialSingleLineTextField txtIPAddress;
        private MaterialSingleLineTextField txtSubnetAddress;
        private MaterialSingleLineTextField txtMacAddress;
        private Label labelPortNum;
        private MaterialFlatButton btnResetPasswordFun;
        private MaterialFlatButton btnLocateFun;
        private MaterialRadioButton rdobtDhcp;
        private MaterialRadioButton rdobtStatic;
        private MaterialFlatButton btnApplyNetwork;
        private MaterialSingleLineTextField numPortNumber;
        private Label label2;
        private Label label3;
        private Panel panel2;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox comboBoxOpMode;
        private Label label8;
        private Label labelSSID;
        private MaterialSingleLineTextField txtSsidOfAp;
        private ComboBox comboBoxSecureType;
        private TableLayoutPanel tableLayoutPanelSecureKey;
        private MaterialSingleLineTextField txtSecureKey;
        private Label label9;
        private TableLayoutPanel tableLayoutPanelAp;
        private Panel panel6;
        private ComboBox comboBoxOpChannel;
        private Label label12;
        private Panel panel5;
        private ComboBox comboBoxCountryCode;
        private Label label11;
        private Panel panel4;
        private LollipopToggle lollipopToggleSsidHidden;
        private Label label10;
        private MaterialSingleLineTextField txtDefaultGateway;
        private Timer timer1;
        private MaterialSingleLineTextField txtEapID;

        /// <summary>
        /// Raised with the module MAC after a successful password reset so the owner can react to
        /// the changed module.
        /// </summary>
        public event EventHandler_NetworkSettingChanged NetworkSettingChanged;

        /// <summary>
        /// Sizes the form from the designer values; m_iWidth and m_iHeight start at 0 so size
        /// locking waits for the timer.
        /// </summary>
        public FormWiseUDPOther()
        {
            this.InitializeComponent();
            this.materialSkinManager = MaterialSkinManager.Instance;
            this.materialSkinManager.AddFormToManage(this);
            base.SetSize(this.Width, this.Height);
            this.m_iWidth = 0;
            this.m_iHeight = 0;
            this.m_bSupportEAP = false;
        }

        /// <summary>
        /// Must be called before the form is shown, since Load and both refresh methods read
        /// m_adamObject. The list and socket are stored as given and the record at i_iIndex becomes
        /// the edited module. m_bSupportEAP is only ever set to true here, never back to false.
        /// </summary>
        public void ReInitialize(int i_iIndex, ref ArrayList adamList, ref AdamSocket adamUDP, int[] i_iTimeout, string i_szLocalIP = null)
        {
            this.adamList = adamList;
            this.adamUDP = adamUDP;
            this.m_iTimeout = i_iTimeout;
            this.m_iIndex = i_iIndex;
            this.m_szLocalIP = i_szLocalIP;
            this.m_adamObject = (AdamInformation)this.adamList[this.m_iIndex];
            // Bit 0 of ModuleStatus[1] decides whether the reset password button is shown;
            // ReInitializeForWise4250 reads the same bit.
            if ((this.m_adamObject.ModuleStatus[1] & 1) == 1)
            {
                this.btnResetPasswordFun.Visible = true;
            }
            else
            {
                this.btnResetPasswordFun.Visible = false;
            }
            // Enterprise security is enabled only for these device IDs, and only from firmware
            // A2.00 B03 and A1.10 B00 on, the version bytes compared as one number. The flag adds
            // a third security entry in Load.
            if ((this.m_adamObject.DeviceID[0] == 0x6b) || (this.m_adamObject.DeviceID[0] == 0x6c))
            {
                // FwVer[1..3] are packed into one 24-bit value; for example bytes 0x02, 0x01, 0x00
                // give 0x020100, which is at least 0x020003 and so enables EAP.
                if ((this.m_adamObject.FwVer[0] == 0x41) && (((this.m_adamObject.FwVer[1] << 16) | (this.m_adamObject.FwVer[2] << 8) | this.m_adamObject.FwVer[3]) >= 0x020003))
                {
                    this.m_bSupportEAP = true;
                }
            }
            else if (this.m_adamObject.DeviceID[0] == 0x42)
            {
                // Same packing with a lower threshold: bytes 0x01, 0x10, 0x00 give exactly
                // 0x011000 and pass.
                if ((this.m_adamObject.FwVer[0] == 0x41) && (((this.m_adamObject.FwVer[1] << 16) | (this.m_adamObject.FwVer[2] << 8) | this.m_adamObject.FwVer[3]) >= 0x011000))
                {
                    this.m_bSupportEAP = true;
                }
                // For this second ID byte the editing controls are locked, and the reset button
                // follows the init-mode bit.
                if (this.m_adamObject.DeviceID[1] == 80)
                {
                    this.ReInitializeForWise4250((this.m_adamObject.ModuleStatus[1] & 1) == 1);
                }
            }
        }

        /// <summary>
        /// Item order here sets the index mapping used everywhere else: mode 0 infrastructure and 1
        /// AP; security 0 open, 1 WPA/WPA2 and 2 enterprise; country 0 US, 1 JP, 2 EU.
        /// </summary>
        private void FormWiseUDPOther_Load(object sender, EventArgs e)
        {
            this.comboBoxOpMode.Items.Clear();
            this.comboBoxOpMode.Items.Add(new ComboItem(WifiOperationModeType.Infrastructure_Mode.ToString().Replace(STR_UNDERSCORE, STR_EMPTY), (ushort)WifiOperationModeType.Infrastructure_Mode));
            this.comboBoxOpMode.Items.Add(new ComboItem(WifiOperationModeType.Ap_Mode.ToString().Replace(STR_UNDERSCORE, STR_EMPTY), (ushort)WifiOperationModeType.Ap_Mode));
            this.comboBoxSecureType.Items.Clear();
            this.comboBoxSecureType.Items.Add(new ComboItem("Security Open", (ushort)WirelessSecurityType.Security_Open));
            this.comboBoxSecureType.Items.Add(new ComboItem("Security WPA/WPA2", (ushort)WirelessSecurityType.Security_WPA_WPA2));
            // Without EAP support the security list has only two items, so index 2 does not exist.
            if (this.m_bSupportEAP)
            {
                this.comboBoxSecureType.Items.Add(new ComboItem("Security WPA2 Enterprise", (ushort)WirelessSecurityType.Security_WPA2_Enterprise));
            }
            this.comboBoxCountryCode.Items.Clear();
            this.comboBoxCountryCode.Items.Add(new ComboItem(WirelessCountryCode.US.ToString(), (ushort)WirelessCountryCode.US));
            this.comboBoxCountryCode.Items.Add(new ComboItem(WirelessCountryCode.JP.ToString(), (ushort)WirelessCountryCode.JP));
            this.comboBoxCountryCode.Items.Add(new ComboItem(WirelessCountryCode.EU.ToString(), (ushort)WirelessCountryCode.EU));
            this.comboBoxOpChannel.Items.Clear();
            // Adds channels 1 through 11, so channel n sits at index n - 1, which RefreshApMode
            // relies on.
            for (int i = 1; i < 12; i++)
            {
                this.comboBoxOpChannel.Items.Add(i.ToString());
            }
            // Clearing the selection first makes the next assignment a real change, so
            // comboBoxOpMode_SelectedIndexChanged runs and fills the fields.
            this.comboBoxOpMode.SelectedIndex = -1;
            // Any wireless mode other than infrastructure is shown as AP mode.
            if (this.m_adamObject.WirelessMode == (byte)WifiOperationModeType.Infrastructure_Mode)
            {
                this.comboBoxOpMode.SelectedIndex = 0;
            }
            else
            {
                this.comboBoxOpMode.SelectedIndex = 1;
            }
            // Starts the one-shot timer that records the loaded window size after its interval.
            this.timer1.Enabled = true;
        }

        /// <summary>
        /// Reverses the "identity:key" form written by the apply methods. It splits at the first
        /// colon only, so "user0001:pa:ss" gives identity "user0001" and password "pa:ss"; a key
        /// without a colon becomes the password with an empty identity. Without EAP support the
        /// whole key is the password.
        /// </summary>
        private void SplitSecurityKey(string szKey, out string szID, out string szPassword)
        {
            szID = "";
            szPassword = "";
            if (this.m_bSupportEAP)
            {
                string[] parts = szKey.Split(new char[] { ':' }, 2);
                if (parts != null)
                {
                    if (parts.Length == 1)
                    {
                        szPassword = parts[0];
                    }
                    else if (parts.Length == 2)
                    {
                        szID = parts[0];
                        szPassword = parts[1];
                    }
                }
            }
            else
            {
                szPassword = szKey;
            }
        }

        /// <summary>
        /// Loads the infrastructure values of m_adamObject into the shared SSID, security, address
        /// and port controls and hides the AP-only row.
        /// </summary>
        private void RefreshInfraMode()
        {
            this.tableLayoutPanelAp.Visible = false;
            this.txtSsidOfAp.Text = this.m_adamObject.WiseWirelessInformation.InfrastructureModeSSID;
            SplitSecurityKey(this.m_adamObject.WiseWirelessInformation.InfrastructureModeSecurityKey, out string eapId, out string key);
            this.txtEapID.Text = eapId;
            this.txtSecureKey.Text = key;
            // Cleared first so that the assignment below raises
            // comboBoxSecureType_SelectedIndexChanged and the key row is laid out for the stored
            // type.
            this.comboBoxSecureType.SelectedIndex = -1;
            if (this.m_adamObject.WiseWirelessInformation.InfrastructureModeSecurityType == (byte)WirelessSecurityType.Security_WPA2_Enterprise)
            {
                // Index 2 is present only when Load added the enterprise item, which happens when
                // m_bSupportEAP is true.
                this.comboBoxSecureType.SelectedIndex = 2;
            }
            else if (this.m_adamObject.WiseWirelessInformation.InfrastructureModeSecurityType == (byte)WirelessSecurityType.Security_WPA_WPA2)
            {
                // For WPA/WPA2 the whole stored key replaces the split one, so a key such as
                // "ab:cdefgh" is shown intact rather than with "ab" taken as an identity.
                this.txtSecureKey.Text = this.m_adamObject.WiseWirelessInformation.InfrastructureModeSecurityKey;
                this.comboBoxSecureType.SelectedIndex = 1;
            }
            else
            {
                this.comboBoxSecureType.SelectedIndex = 0;
            }
            byte[] address = this.m_adamObject.Mac;
            // Each MAC byte becomes two uppercase hex digits joined by hyphens, e.g. bytes
            // 0x0A,0x1B,0x2C,0x3D,0x4E,0x5F give "0A-1B-2C-3D-4E-5F".
            this.txtMacAddress.Text = address[0].ToString("X02") + "-" + address[1].ToString("X02") + "-" + address[2].ToString("X02") + "-" + address[3].ToString("X02") + "-" + address[4].ToString("X02") + "-" + address[5].ToString("X02");
            address = this.m_adamObject.WiseWirelessInformation.InfrastructureModeIP;
            this.txtIPAddress.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            address = this.m_adamObject.WiseWirelessInformation.InfrastructureModeSubnet;
            this.txtSubnetAddress.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            address = this.m_adamObject.WiseWirelessInformation.InfrastructureModeGateway;
            this.txtDefaultGateway.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            this.rdobtStatic.Visible = true;
            // EthernetMode 0 means static, which is what ApplyInfrastructureSetting writes when
            // Static is checked, so the address fields are editable only in that case.
            if (this.m_adamObject.EthernetMode == 0)
            {
                this.rdobtStatic.Checked = true;
                this.txtIPAddress.Enabled = true;
                this.txtSubnetAddress.Enabled = true;
                this.txtDefaultGateway.Enabled = true;
            }
            else
            {
                this.rdobtDhcp.Checked = true;
                this.txtIPAddress.Enabled = false;
                this.txtSubnetAddress.Enabled = false;
                this.txtDefaultGateway.Enabled = false;
            }
            // HTTP wins over HTTPS; a stored port outside 1..65535 falls back to 80 or 443, and
            // with neither web mode the box shows 80 and is locked.
            this.numPortNumber.Enabled = true;
            if (this.m_adamObject.SupportWebHttp)
            {
                if ((this.m_adamObject.PortNumber >= 1) && (this.m_adamObject.PortNumber <= 0xffff))
                {
                    this.numPortNumber.Text = this.m_adamObject.PortNumber.ToString();
                }
                else
                {
                    this.numPortNumber.Text = "80";
                }
            }
            else if (this.m_adamObject.SupportWebHttps)
            {
                if ((this.m_adamObject.PortNumber >= 1) && (this.m_adamObject.PortNumber <= 0xffff))
                {
                    this.numPortNumber.Text = this.m_adamObject.PortNumber.ToString();
                }
                else
                {
                    this.numPortNumber.Text = "443";
                }
            }
            else
            {
                this.numPortNumber.Text = "80";
                this.numPortNumber.Enabled = false;
            }
        }

        /// <summary>
        /// Loads the AP values of m_adamObject into the shared controls, shows the AP row, and
        /// forces DHCP display since AP mode is always applied with EthernetMode 1.
        /// </summary>
        private void RefreshApMode()
        {
            this.tableLayoutPanelAp.Visible = true;
            // Any nonzero hidden flag turns the toggle on; ApplyApSetting writes back only 1 or 0.
            if (this.m_adamObject.WiseWirelessInformation.ApModeSSIDHiddenFlag > 0)
            {
                this.lollipopToggleSsidHidden.Checked = true;
            }
            else
            {
                this.lollipopToggleSsidHidden.Checked = false;
            }
            // The stored region value is used directly as the item index into the US, JP, EU list
            // built in Load.
            this.comboBoxCountryCode.SelectedIndex = Convert.ToInt32(this.m_adamObject.WirelessRegion);
            // Channel n selects index n - 1; for example channel 6 selects item 5, the "6" entry.
            this.comboBoxOpChannel.SelectedIndex = Convert.ToInt32(this.m_adamObject.WirelessChannel) - 1;
            this.txtSsidOfAp.Text = this.m_adamObject.WiseWirelessInformation.ApModeSSID;
            SplitSecurityKey(this.m_adamObject.WiseWirelessInformation.ApModeSecurityKey, out string eapId, out string key);
            this.txtEapID.Text = eapId;
            this.txtSecureKey.Text = key;
            // Cleared first for the same reason as in RefreshInfraMode: the following assignment
            // must raise the security change handler.
            this.comboBoxSecureType.SelectedIndex = -1;

            if (this.m_adamObject.WiseWirelessInformation.ApModeSecurityType == (byte)WirelessSecurityType.Security_WPA2_Enterprise)
            {
                this.comboBoxSecureType.SelectedIndex = 2;
            }
            else if (this.m_adamObject.WiseWirelessInformation.ApModeSecurityType == (byte)WirelessSecurityType.Security_WPA_WPA2)
            {
                // Same as infrastructure mode: a WPA/WPA2 key is shown whole, colons included.
                this.txtSecureKey.Text = this.m_adamObject.WiseWirelessInformation.ApModeSecurityKey;
                this.comboBoxSecureType.SelectedIndex = 1;
            }
            else
            {
                this.comboBoxSecureType.SelectedIndex = 0;
            }

            byte[] address = this.m_adamObject.Mac;
            this.txtMacAddress.Text = address[0].ToString("X02") + "-" + address[1].ToString("X02") + "-" + address[2].ToString("X02") + "-" + address[3].ToString("X02") + "-" + address[4].ToString("X02") + "-" + address[5].ToString("X02");

            address = this.m_adamObject.WiseWirelessInformation.ApModeIP;
            this.txtIPAddress.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            address = this.m_adamObject.WiseWirelessInformation.ApModeSubnet;
            this.txtSubnetAddress.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            address = this.m_adamObject.WiseWirelessInformation.ApModeGateway;
            this.txtDefaultGateway.Text = string.Format("{0}.{1}.{2}.{3}", new object[] { address[0], address[1], address[2], address[3] });
            // Static is hidden and DHCP forced, so the address fields are read-only in AP mode and
            // ApplyApSetting does not validate them.
            this.rdobtStatic.Visible = false;
            this.rdobtDhcp.Checked = true;
            this.txtIPAddress.Enabled = false;
            this.txtSubnetAddress.Enabled = false;
            this.txtDefaultGateway.Enabled = false;
            // Port handling is the same as in RefreshInfraMode.
            this.numPortNumber.Enabled = true;
            if (this.m_adamObject.SupportWebHttp)
            {
                if ((this.m_adamObject.PortNumber >= 1) && (this.m_adamObject.PortNumber <= 0xffff))
                {
                    this.numPortNumber.Text = this.m_adamObject.PortNumber.ToString();
                }
                else
                {
                    this.numPortNumber.Text = "80";
                }
            }
            else if (this.m_adamObject.SupportWebHttps)
            {
                if ((this.m_adamObject.PortNumber >= 1) && (this.m_adamObject.PortNumber <= 0xffff))
                {
                    this.numPortNumber.Text = this.m_adamObject.PortNumber.ToString();
                }
                else
                {
                    this.numPortNumber.Text = "443";
                }
            }
            else
            {
                this.numPortNumber.Text = "80";
                this.numPortNumber.Enabled = false;
            }
        }

        /// <summary>
        /// Index -1, set while Load or a refresh resets the box, matches neither branch and leaves
        /// the fields as they are.
        /// </summary>
        private void comboBoxOpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxOpMode.SelectedIndex == 0)
            {
                this.RefreshInfraMode();
            }
            else if (this.comboBoxOpMode.SelectedIndex == 1)
            {
                this.RefreshApMode();
            }
        }

        /// <summary>
        /// Lays out the key row of three equal columns: open hides it; WPA/WPA2 hides the identity
        /// box and widens the key over columns 1 and 2; enterprise puts the key in column 2 alone
        /// and shows the identity box in column 1.
        /// </summary>
        private void comboBoxSecureType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxSecureType.SelectedIndex == 0)
            {
                this.tableLayoutPanelSecureKey.Visible = false;
            }
            else if (this.comboBoxSecureType.SelectedIndex == 1)
            {
                this.tableLayoutPanelSecureKey.Visible = true;
                this.label9.Text = "Security Key :";
                this.txtEapID.Visible = false;
                // Column is moved before the span is widened, the reverse of the enterprise
                // branch, which narrows the span before moving the key.
                this.tableLayoutPanelSecureKey.SetColumn(this.txtSecureKey, 1);
                this.tableLayoutPanelSecureKey.SetColumnSpan(this.txtSecureKey, 2);
            }
            else if (this.comboBoxSecureType.SelectedIndex == 2)
            {
                this.comboBoxSecureType.SelectedIndex = 2;
                this.tableLayoutPanelSecureKey.Visible = true;
                this.label9.Text = "EAP Identity / Security Key :";
                this.tableLayoutPanelSecureKey.SetColumnSpan(this.txtSecureKey, 1);
                this.tableLayoutPanelSecureKey.SetColumn(this.txtSecureKey, 2);
                this.txtEapID.Visible = true;
            }
        }

        /// <summary>
        /// Only DHCP is wired; because both radio buttons share panel2, checking Static unchecks
        /// DHCP and this handler still runs.
        /// </summary>
        private void rdobtDhcp_CheckedChanged(object sender, EventArgs e)
        {
            bool editable = !this.rdobtDhcp.Checked;
            this.txtIPAddress.Enabled = editable;
            this.txtSubnetAddress.Enabled = editable;
            this.txtDefaultGateway.Enabled = editable;
        }

        /// <summary>
        /// The button text decides which command is sent, and the text flips only after the module
        /// accepts it, so a failed send leaves the button offering the same action again.
        /// </summary>
        private void btnLocateFun_Click(object sender, EventArgs e)
        {
            byte[] locateOn = new byte[] { 0, 1 };
            byte[] locateOff = new byte[2];
            AdamInformation information = new AdamInformation();
            // The command buffer is set on a copy made with CopyTo rather than on m_adamObject
            // itself.
            this.m_adamObject.CopyTo(ref information);
            if (this.btnLocateFun.Text.ToString().Contains("Enable"))
            {
                information.SetModuleControlCmd(locateOn);
                if (UtClass.SendModuleControlCmdEx(ModuleControlCmdType.LocateDevice, this.m_iTimeout[2], information))
                {
                    this.btnLocateFun.Text = "Locate Disable";
                }
                else
                {
                    UtClass.ShowMessage("LOCATE FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
                }
            }
            else
            {
                information.SetModuleControlCmd(locateOff);
                if (UtClass.SendModuleControlCmdEx(ModuleControlCmdType.LocateDevice, this.m_iTimeout[2], information))
                {
                    this.btnLocateFun.Text = "Locate Enable";
                }
                else
                {
                    UtClass.ShowMessage("LOCATE FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
                }
            }
            information = null;
        }

        /// <summary>
        /// Sends the reset password command built from a zero-filled two-byte buffer on a copy of
        /// the list record. On success it tells the user to power off the module, passes a separate
        /// copy of the MAC to NetworkSettingChanged and sets DialogResult to OK; on failure the
        /// form stays open.
        /// </summary>
        private void btnResetPasswordFun_Click(object sender, EventArgs e)
        {
            byte[] moduleControlCmd = new byte[2];
            byte[] byMac = new byte[6];
            AdamInformation information = (AdamInformation)this.adamList[this.m_iIndex];
            AdamInformation adamCopy = new AdamInformation();
            information.CopyTo(ref adamCopy);
            adamCopy.SetModuleControlCmd(moduleControlCmd);
            if (UtClass.SendModuleControlCmdEx(ModuleControlCmdType.ResetPassword, this.m_iTimeout[2], adamCopy))
            {
                UtClass.ShowMessage("RESET PASSWORD", "Please power-off the module within 10 seconds...", BtnType.BtnOk, null);
                // Only the first six MAC bytes are copied into the array given to the event.
                Array.Copy(adamCopy.Mac, byMac, 6);
                this.NetworkSettingChanged(byMac);
                // Setting DialogResult closes the form when it was opened with ShowDialog.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                UtClass.ShowMessage("RESET PASSWORD FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
            }
            adamCopy = null;
        }

        /// <summary>
        /// Index 0 applies infrastructure settings; any other value, including -1, applies AP
        /// settings.
        /// </summary>
        private void btnApplyNetwork_Click(object sender, EventArgs e)
        {
            if (this.comboBoxOpMode.SelectedIndex == 0)
            {
                this.ApplyInfrastructureSetting();
            }
            else
            {
                this.ApplyApSetting();
            }
        }

        /// <summary>
        /// Builds infrastructure settings on a copy of the module record. Checks run in a fixed
        /// order (SSID, security, then for static mode IP, subnet, class and gateway, then port)
        /// and each runs only while blnSendNetworkData is still true, so the first failure shows
        /// its own message and skips the rest. Only after a successful password check are the
        /// settings written.
        /// </summary>
        private void ApplyInfrastructureSetting()
        {
            AdamInformation information = new AdamInformation();
            string ssid = string.Empty;
            string key = string.Empty;
            bool blnSendNetworkData = true;
            this.m_adamObject.CopyTo(ref information);
            information.WirelessMode = (byte)WifiOperationModeType.Infrastructure_Mode;
            ssid = this.txtSsidOfAp.Text.ToString().Trim();
            // Length is counted in ASCII bytes; Encoding.ASCII turns each non-ASCII character into
            // one '?' byte, so the count equals the character count, e.g. "Plant-A" is 7 and
            // passes the 1 to 32 check.
            int bytes = Encoding.ASCII.GetBytes(ssid).Length;
            if ((bytes < 1) || (bytes > 0x20))
            {
                UtClass.ShowMessage("INVALID NETWORK NAME", "The Network Name must be 1 to 32 characters long!", BtnType.BtnOk, this);
                blnSendNetworkData = false;
            }
            else
            {
                information.WiseWirelessInformation.InfrastructureModeSSID = ssid;
                information.WiseWirelessInformation.InfrastructureModeSSIDLength = (byte) bytes;
            }
            if (blnSendNetworkData)
            {
                // With open security only the type is changed; key and key length stay as copied
                // from the module record.
                if (this.comboBoxSecureType.SelectedIndex == 0)
                {
                    information.WiseWirelessInformation.InfrastructureModeSecurityType = (byte)WirelessSecurityType.Security_Open;
                }
                else if (this.comboBoxSecureType.SelectedIndex == 1)
                {
                    key = this.txtSecureKey.Text.ToString().Trim();
                    bytes = Encoding.ASCII.GetBytes(key).Length;
                    // WPA/WPA2 key must be 8 to 63 bytes; a 7-character key is rejected with its
                    // own message.
                    if ((bytes < 8) || (bytes > 0x3f))
                    {
                        UtClass.ShowMessage("INVALID SECURITY KEY", "The Security Key must be 8 to 63 characters long!", BtnType.BtnOk, this);
                        blnSendNetworkData = false;
                    }
                    else
                    {
                        information.WiseWirelessInformation.InfrastructureModeSecurityKey = key;
                        information.WiseWirelessInformation.InfrastructureModeSecurityKeyLength = (byte) bytes;
                        information.WiseWirelessInformation.InfrastructureModeSecurityType = (byte)WirelessSecurityType.Security_WPA_WPA2;
                    }
                }
                else
                {
                    // This branch handles the enterprise item and any other index; the identity
                    // alone must first be 8 to 32 bytes.
                    key = this.txtEapID.Text.ToString().Trim();
                    bytes = Encoding.ASCII.GetBytes(key).Length;
                    if ((bytes < 8) || (bytes > 0x20))
                    {
                        UtClass.ShowMessage("INVALID EAP Identity", "EAP Identity is 8~32 characters long!", BtnType.BtnOk, this);
                        blnSendNetworkData = false;
                    }
                    else
                    {
                        // Stored as "identity:key" for SplitSecurityKey to undo. Since the
                        // identity is already at least 8 bytes, the combined length is at least 9,
                        // so only the upper limit of 74 can fail here; for example a 32-byte
                        // identity allows a key of at most 41 bytes.
                        key = this.txtEapID.Text.ToString().Trim() + ":" + this.txtSecureKey.Text.ToString().Trim();
                        bytes = Encoding.ASCII.GetBytes(key).Length;
                        if ((bytes < 8) || (bytes > 74))
                        {
                            UtClass.ShowMessage("Invalid Length", "Max length of EAP Identity is 32 characters. Total length of EAP Identity and Security Key can't be more than 74 characters!", BtnType.BtnOk, this);
                            blnSendNetworkData = false;
                        }
                        else
                        {
                            information.WiseWirelessInformation.InfrastructureModeSecurityKey = key;
                            information.WiseWirelessInformation.InfrastructureModeSecurityKeyLength = (byte) bytes;
                            information.WiseWirelessInformation.InfrastructureModeSecurityType = (byte)WirelessSecurityType.Security_WPA2_Enterprise;
                        }
                    }
                }
            }
            // Address fields are checked only in static mode; in DHCP mode the copied addresses
            // are left as they are.
            if (this.rdobtStatic.Checked)
            {
                if (blnSendNetworkData)
                {
                    // IsValidIP writes the parsed octets into the copy as it goes.
                    if (!this.IsValidIP(this.txtIPAddress.Text, ref information))
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", "Please check the IP Address format.", BtnType.BtnOk, null);
                        blnSendNetworkData = false;
                    }
                    else if ((information.ModuleStatus[0] == 0) && ((information.ModuleStatus[1] & 1) == 0))
                    {
                        for (int index = 0; index < information.IP.Length; index++)
                        {
                            information.ClientIP[index] = information.IP[index];
                        }
                    }
                }
                if (blnSendNetworkData && !this.IsValidSubnet(this.txtSubnetAddress.Text, ref information))
                {
                    UtClass.ShowMessage("INVALID SUBNET MASK", "Please check the Subnet Mask format.", BtnType.BtnOk, null);
                    blnSendNetworkData = false;
                }
                // This calls ClassBasicFcn.IsValidIPClass, not the private method of the same name
                // below; no message is shown from this method if it fails.
                if (blnSendNetworkData && !ClassBasicFcn.IsValidIPClass(this.txtIPAddress.Text, this.txtSubnetAddress.Text))
                {
                    blnSendNetworkData = false;
                }
                if (blnSendNetworkData && !this.IsValidGateway(this.txtDefaultGateway.Text, ref information))
                {
                    UtClass.ShowMessage("INVALID DEFAULT GATEWAY", "Please check the Default Gateway format.", BtnType.BtnOk, null);
                    blnSendNetworkData = false;
                }
            }
            // Port is checked in both DHCP and static mode and written into the copy only when it
            // is valid.
            if (blnSendNetworkData && !this.IsValidPortNumber(this.numPortNumber.Text, ref information))
            {
                UtClass.ShowMessage("INVALID PORT NUMBER", "Please check the Port Number!", BtnType.BtnOk, null);
                blnSendNetworkData = false;
            }
            // EthernetMode is written even after a failed check, but the copy is then discarded
            // without being sent.
            if (this.rdobtStatic.Checked)
            {
                information.EthernetMode = 0;
            }
            else
            {
                information.EthernetMode = 1;
            }
            if (blnSendNetworkData)
            {
                // Reset to false so that it ends true only when both writes below succeed.
                blnSendNetworkData = false;
                // The dialog is given the device password from the record, trimmed, to compare
                // against what the user types.
                this.frmPwd = new FormPassword(information.Password.Trim());
                this.frmPwd.ShowDialog();
                // PasswordOK is the accepted case. The other named results only show a message.
                if (this.frmPwd.LastResult == PasswordResult.PasswordOK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Short-circuit: WriteToFlash is sent only if the Network write succeeded;
                    // both use timeout index 2.
                    blnSendNetworkData = UtClass.SetAdamInformationEx(AdamInfoType.Network, this.m_iTimeout[2], information) && UtClass.SetAdamInformationEx(AdamInfoType.WriteToFlash, this.m_iTimeout[2], information);
                    if (blnSendNetworkData)
                    {
                        // Same status condition as for ClientIP above; the VerifyAccount result is
                        // not checked.
                        if ((information.ModuleStatus[0] == 0) && ((information.ModuleStatus[1] & 1) == 0))
                        {
                            UtClass.SetAdamInformationEx(AdamInfoType.VerifyAccount, this.m_iTimeout[2], information);
                        }
                        UtClass.ShowMessage("NETWORK SETTING DONE", "Please wait for a while, then press OK.", BtnType.BtnOk, null);
                    }
                    else
                    {
                        UtClass.ShowMessage("NETWORK SETTING FAILED", "Please check network data and try again.", BtnType.BtnOk, null);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else if (PasswordResult.PasswordInvalid == this.frmPwd.LastResult)
                {
                    UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk, null);
                }
                else if (PasswordResult.ConnectFail == this.frmPwd.LastResult)
                {
                    UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk, null);
                }
                this.frmPwd.Dispose();
                this.frmPwd = null;
            }
            information = null;
            // The dialog closes with OK only after both writes succeeded; any failure or rejected
            // password leaves it open for another try.
            if (blnSendNetworkData)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Builds AP settings on a copy of the module record: hidden flag, region, channel, SSID,
        /// security and port, in that order, each check gated on the previous ones. No IP fields
        /// are validated, and EthernetMode is always 1. The password check and the write steps are
        /// the same as in ApplyInfrastructureSetting.
        /// </summary>
        private void ApplyApSetting()
        {
            AdamInformation information = new AdamInformation();
            string ssid = string.Empty;
            string key = string.Empty;
            bool blnSendNetworkData = true;
            this.m_adamObject.CopyTo(ref information);
            information.WirelessMode = (byte)WifiOperationModeType.Ap_Mode;
            if (this.lollipopToggleSsidHidden.Checked)
            {
                information.WiseWirelessInformation.ApModeSSIDHiddenFlag = 1;
            }
            else
            {
                information.WiseWirelessInformation.ApModeSSIDHiddenFlag = 0;
            }
            // Index 0 gives US and 1 gives JP; every other index, including -1, gives EU.
            if (this.comboBoxCountryCode.SelectedIndex == 0)
            {
                information.WirelessRegion = (long)WirelessCountryCode.US;
            }
            else if (this.comboBoxCountryCode.SelectedIndex == 1)
            {
                information.WirelessRegion = (long)WirelessCountryCode.JP;
            }
            else
            {
                information.WirelessRegion = (long)WirelessCountryCode.EU;
            }
            // The channel item text "1" to "11" is parsed back to a byte, so the channel combo
            // must hold a selection here.
            information.WirelessChannel = byte.Parse(this.comboBoxOpChannel.Text.ToString().Trim());
            ssid = this.txtSsidOfAp.Text.ToString().Trim();
            int bytes = Encoding.ASCII.GetBytes(ssid).Length;
            // Same 1 to 32 byte SSID rule as in infrastructure mode.
            if ((bytes < 1) || (bytes > 0x20))
            {
                UtClass.ShowMessage("INVALID NETWORK NAME", "The Network Name must be 1 to 32 characters long!", BtnType.BtnOk, this);
                blnSendNetworkData = false;
            }
            else
            {
                information.WiseWirelessInformation.ApModeSSID = ssid;
                information.WiseWirelessInformation.ApModeSSIDLength = (byte) bytes;
            }
            if (blnSendNetworkData)
            {
                if (this.comboBoxSecureType.SelectedIndex == 0)
                {
                    information.WiseWirelessInformation.ApModeSecurityType = (byte)WirelessSecurityType.Security_Open;
                }
                else if (this.comboBoxSecureType.SelectedIndex == 1)
                {
                    key = this.txtSecureKey.Text.ToString().Trim();
                    bytes = Encoding.ASCII.GetBytes(key).Length;
                    // Same 8 to 63 byte WPA/WPA2 key rule as in infrastructure mode.
                    if ((bytes < 8) || (bytes > 0x3f))
                    {
                        UtClass.ShowMessage("INVALID SECURITY KEY", "The Security Key must be 8 to 63 characters long!", BtnType.BtnOk, this);
                        blnSendNetworkData = false;
                    }
                    else
                    {
                        information.WiseWirelessInformation.ApModeSecurityKey = key;
                        information.WiseWirelessInformation.ApModeSecurityKeyLength = (byte) bytes;
                        information.WiseWirelessInformation.ApModeSecurityType = (byte)WirelessSecurityType.Security_WPA_WPA2;
                    }
                }
                else
                {
                    // The identity and length rules are those of infrastructure mode.
                    key = this.txtEapID.Text.ToString().Trim();
                    bytes = Encoding.ASCII.GetBytes(key).Length;
                    if ((bytes < 8) || (bytes > 0x20))
                    {
                        UtClass.ShowMessage("INVALID EAP Identity", "EAP Identity is 8~32 characters long!", BtnType.BtnOk, this);
                        blnSendNetworkData = false;
                    }
                    else
                    {
                        key = this.txtEapID.Text.ToString().Trim() + ":" + this.txtSecureKey.Text.ToString().Trim();
                        bytes = Encoding.ASCII.GetBytes(key).Length;
                        if ((bytes < 8) || (bytes > 74))
                        {
                            UtClass.ShowMessage("Invalid Length", "Max length of EAP Identity is 32 characters. Total length of EAP Identity and Security Key can't be more than 74 characters!", BtnType.BtnOk, this);
                            blnSendNetworkData = false;
                        }
                        else
                        {
                            information.WiseWirelessInformation.ApModeSecurityKey = key;
                            information.WiseWirelessInformation.ApModeSecurityKeyLength = (byte) bytes;
                            information.WiseWirelessInformation.ApModeSecurityType = (byte)WirelessSecurityType.Security_WPA2_Enterprise;
                        }
                    }
                }
            }
            // Port is the only address setting checked in AP mode.
            if (blnSendNetworkData && !this.IsValidPortNumber(this.numPortNumber.Text, ref information))
            {
                UtClass.ShowMessage("INVALID PORT NUMBER", "Please check the Port Number!", BtnType.BtnOk, null);
                blnSendNetworkData = false;
            }
            // Always 1 in AP mode, matching the DHCP display forced by RefreshApMode.
            information.EthernetMode = 1;
            if (blnSendNetworkData)
            {
                blnSendNetworkData = false;
                this.frmPwd = new FormPassword(information.Password.Trim());
                this.frmPwd.ShowDialog();
                if (this.frmPwd.LastResult == PasswordResult.PasswordOK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Short-circuit as in infrastructure mode: flash write only after a successful
                    // Network write.
                    blnSendNetworkData = UtClass.SetAdamInformationEx(AdamInfoType.Network, this.m_iTimeout[2], information) && UtClass.SetAdamInformationEx(AdamInfoType.WriteToFlash, this.m_iTimeout[2], information);
                    if (blnSendNetworkData)
                    {
                        if ((information.ModuleStatus[0] == 0) && ((information.ModuleStatus[1] & 1) == 0))
                        {
                            UtClass.SetAdamInformationEx(AdamInfoType.VerifyAccount, this.m_iTimeout[2], information);
                        }
                        UtClass.ShowMessage("NETWORK SETTING DONE", "Please wait for a while, then press OK.", BtnType.BtnOk, null);
                    }
                    else
                    {
                        UtClass.ShowMessage("NETWORK SETTING FAILED", "Please check network data and try again.", BtnType.BtnOk, null);
                    }
                    Cursor.Current = Cursors.Default;
                }
                else if (PasswordResult.PasswordInvalid == this.frmPwd.LastResult)
                {
                    UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk, null);
                }
                else if (PasswordResult.ConnectFail == this.frmPwd.LastResult)
                {
                    UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk, null);
                }
                this.frmPwd.Dispose();
                this.frmPwd = null;
            }
            information = null;
            // OK only after both writes succeeded.
            if (blnSendNetworkData)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Key filter for the address boxes: digits, dots and backspace pass and every other typed
        /// key is swallowed; text pasted in is not filtered here.
        /// </summary>
        private void txtAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar.CompareTo('0') >= 0) && (e.KeyChar.CompareTo('9') <= 0)) || ((e.KeyChar == '\b') || (e.KeyChar.CompareTo('.') == 0)))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blocks ':' in the EAP identity because the identity and key are stored joined by the
        /// first colon; a colon in the identity would shift part of it into the key when
        /// SplitSecurityKey reads it back.
        /// </summary>
        private void txtEAP_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.CompareTo(':') == 0)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Digits and backspace only, so together with MaxLength 5 the typed port text is at most
        /// "99999".
        /// </summary>
        private void numPortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar.CompareTo('0') >= 0) && (e.KeyChar.CompareTo('9') <= 0)) || (e.KeyChar == '\b'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private bool IsValidIP(string i_szIP, ref AdamInformation adamObject)
        {
            string[] octets = i_szIP.Split(new char[] { '.' });
            if (octets.Length == 4)
            {
                for (int index = 0; index < 4; index++)
                {
                    if ((octets[index].Length > 0) && (octets[index].Length <= 3))
                    {
                        if (int.TryParse(octets[index], out int octet) && (octet >= 0) && (octet <= 0xff))
                        {
                            adamObject.IP[index] = Convert.ToByte(octet);
                            adamObject.WiseWirelessInformation.InfrastructureModeIP[index] = Convert.ToByte(octet);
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
                // All four octets parsed but all are zero, which is refused.
                if (((adamObject.IP[0] == 0) && (adamObject.IP[1] == 0)) && ((adamObject.IP[2] == 0) && (adamObject.IP[3] == 0)))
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

        private bool IsValidSubnet(string i_szSubnet, ref AdamInformation adamObject)
        {
            bool zeroBitSeen = false;
            string[] octets = i_szSubnet.Split(new char[] { '.' });
            if (octets.Length == 4)
            {
                for (int index = 0; index < 4; index++)
                {
                    if ((octets[index].Length > 0) && (octets[index].Length <= 3))
                    {
                        if (int.TryParse(octets[index], out int octet) && (octet >= 0) && (octet <= 0xff))
                        {
                            // A last octet of 255 is rejected before the bit scan, which also
                            // refuses 255.255.255.255.
                            if ((index == 3) && (octet == 0xff))
                            {
                                return false;
                            }
                            // Octets are written into Subnet and InfrastructureModeSubnet before
                            // their bits are checked, so a rejected mask can leave part of it in
                            // the copy.
                            adamObject.Subnet[index] = Convert.ToByte(octet);
                            adamObject.WiseWirelessInformation.InfrastructureModeSubnet[index] = Convert.ToByte(octet);
                            for (int i = 0; i < 8; i++)
                            {
                                if (((octet >> (7 - i)) & 1) > 0)
                                {
                                    if (zeroBitSeen)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Once a zero bit has been seen, any later one bit in this or
                                    // a following octet makes the mask invalid.
                                    zeroBitSeen = true;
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

        /// <summary>
        /// Parses an IP and mask in parallel, then checks the mask against the address class and
        /// the host bits against the mask, showing a specific message for each failure.
        /// </summary>
        private bool IsValidIPClass(string i_szIP, string i_szSubnet)
        {
            byte[] ipBytes = new byte[4];
            byte[] maskBytes = new byte[4];
            string[] ipOctets = i_szIP.Split(new char[] { '.' });
            string[] maskOctets = i_szSubnet.Split(new char[] { '.' });
            if ((ipOctets.Length == 4) && (maskOctets.Length == 4))
            {
                for (int i = 0; i < 4; i++)
                {
                    if (((ipOctets[i].Length > 0) && (ipOctets[i].Length <= 3)) && ((maskOctets[i].Length > 0) && (maskOctets[i].Length <= 3)))
                    {
                        int octet = Convert.ToInt32(ipOctets[i]);
                        if ((octet >= 0) && (octet <= 0xff))
                        {
                            ipBytes[i] = (byte)octet;
                        }
                        else
                        {
                            UtClass.ShowMessage("INVALID IP ADDRESS", "The number of the IP Address must be 0~255.", BtnType.BtnOk, null);
                            return false;
                        }
                        octet = Convert.ToInt32(maskOctets[i]);
                        if ((octet >= 0) && (octet <= 0xff))
                        {
                            maskBytes[i] = (byte)octet;
                        }
                        else
                        {
                            UtClass.ShowMessage("NVALID SUBNET MASK", "The number of the Subnet Mask must be 0~255.", BtnType.BtnOk, null);
                            return false;
                        }
                    }
                    else
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", "The format of the IP Address is invalid.", BtnType.BtnOk, null);
                        return false;
                    }
                }
            }
            else
            {
                UtClass.ShowMessage("INVALID ADDRESS", "The IP Address or Subnet Mask is invalid.", BtnType.BtnOk, null);
                return false;
            }
            uint ip = ipBytes[0];
            ip |= (uint)(ipBytes[1] << 8);
            ip |= (uint)(ipBytes[2] << 0x10);
            ip |= (uint)(ipBytes[3] << 0x18);
            uint mask = maskBytes[0];
            mask |= (uint)(maskBytes[1] << 8);
            mask |= (uint)(maskBytes[2] << 0x10);
            mask |= (uint)(maskBytes[3] << 0x18);
            // First octet 1 to 126, 10 included, needs a mask starting with "255"; the mask parts
            // are compared as text.
            if ((ipBytes[0] >= 1) && (ipBytes[0] <= 0x7e))
            {
                if (ipBytes[0] == 10)
                {
                    if (maskOctets[0] != "255")
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 10.0.0.0 ~ 10.255.255.255" + "\n" + "Subnet Mask should be : 255.X.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if (maskOctets[0] != "255")
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 1.0.0.0 ~ 126.255.255.255" + "\n" + "Subnet Mask should be : 255.X.X.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else if (ipBytes[0] == 0x7f)
            {
                UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 127.X.X.X reserved for loopback.", BtnType.BtnOk, null);
                return false;
            }
            else if ((ipBytes[0] >= 0x80) && (ipBytes[0] <= 0xbf))
            {
                // 172.16 to 172.31 (0xac with 0x10..0x1f) need a mask starting 255.240; any other
                // 128 to 191 address needs 255.255.
                if ((ipBytes[0] == 0xac) && ((ipBytes[1] >= 0x10) && (ipBytes[1] <= 0x1f)))
                {
                    if ((maskOctets[0] != "255") || (maskOctets[1] != "240"))
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 172.16.0.0 ~ 172.31.255.255" + "\n" + "Subnet Mask should be : 255.240.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if ((maskOctets[0] != "255") || (maskOctets[1] != "255"))
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 128.0.0.0 ~ 191.255.255.255" + "\n" + "Subnet Mask should be : 255.255.X.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else if ((ipBytes[0] >= 0xc0) && (ipBytes[0] <= 0xdf))
            {
                // 192.168 needs a mask starting 255.255; any other 192 to 223 address needs
                // 255.255.255.
                if ((ipBytes[0] == 0xc0) && (ipBytes[1] == 0xa8))
                {
                    if ((maskOctets[0] != "255") || (maskOctets[1] != "255"))
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 192.168.0.0 ~ 192.168.255.255" + "\n" + "Subnet Mask should be : 255.255.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if (((maskOctets[0] != "255") || (maskOctets[1] != "255")) || (maskOctets[2] != "255"))
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS", "IP Address : 192.0.0.0 ~ 223.255.255.255" + "\n" + "Subnet Mask should be : 255.255.255.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else
            {
                // First octet 0, or 224 and above, is refused here.
                UtClass.ShowMessage("INVALID IP ADDRESS", "The IP Address classification is invalid.", BtnType.BtnOk, null);
                return false;
            }
            if ((ip & ~mask) == 0)
            {
                UtClass.ShowMessage("INVALID ADDRESS", "The IP Address/Subnet Mask do not fit.", BtnType.BtnOk, null);
                return false;
            }
            if ((ip & ~mask) == ~mask)
            {
                UtClass.ShowMessage("INVALID ADDRESS", "The IP Address/Subnet Mask do not fit.", BtnType.BtnOk, null);
                return false;
            }
            if (((ipBytes[0] == 0xff) && (ipBytes[1] == 0xff)) && ((ipBytes[2] == 0xff) && (ipBytes[3] == 0xff)))
            {
                UtClass.ShowMessage("INVALID ADDRESS", "IP Address : 255.255.255.255 is reserved for broadcast.", BtnType.BtnOk, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same four-part parsing as IsValidIP, writing each octet into Gateway and
        /// InfrastructureModeGateway; unlike IsValidIP it does not reject 0.0.0.0.
        /// </summary>
        private bool IsValidGateway(string i_szGateway, ref AdamInformation adamObject)
        {
            string[] octets = i_szGateway.Split(new char[] { '.' });
            if (octets.Length == 4)
            {
                for (int index = 0; index < 4; index++)
                {
                    if ((octets[index].Length > 0) && (octets[index].Length <= 3))
                    {
                        if (int.TryParse(octets[index], out int octet) && (octet >= 0) && (octet <= 0xff))
                        {
                            adamObject.Gateway[index] = Convert.ToByte(octet);
                            adamObject.WiseWirelessInformation.InfrastructureModeGateway[index] = Convert.ToByte(octet);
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
        /// Writes PortNumber into the copy only when the text parses to 1..65535; otherwise the
        /// copy keeps its old port and false is returned.
        /// </summary>
        private bool IsValidPortNumber(string i_szPortNumber, ref AdamInformation adamObject)
        {
            int port;
            bool valid = false;
            if (i_szPortNumber != string.Empty)
            {
                // MaxLength is 5, so the number cannot overflow. An empty string, or text that is
                // not a number (pasted past the key filter), returns false.
                if (int.TryParse(i_szPortNumber, out port) && (port >= 1) && (port <= 0xffff))
                {
                    adamObject.PortNumber = port;
                    valid = true;
                }
            }
            return valid;
        }

        /// <summary>
        /// After timer1_Tick has recorded a size, any width change puts back both recorded width
        /// and height; a change of height alone is not undone.
        /// </summary>
        private void FormWiseUDPOther_Resize(object sender, EventArgs e)
        {
            if ((base.Width != this.m_iWidth) && (this.m_iWidth > 0))
            {
                base.Width = this.m_iWidth;
                base.Height = this.m_iHeight;
            }
        }

        /// <summary>
        /// One-shot: disables itself on the first tick, about 500 ms after Load, and stores the
        /// size that Resize then enforces.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            this.m_iWidth = base.Width;
            this.m_iHeight = base.Height;
        }

        /// <summary>
        /// Called from ReInitialize for one device type: turns off mode selection, the wireless and
        /// address panels, apply and locate, leaving only the reset button, which is shown and
        /// enabled when is_init_mode is true.
        /// </summary>
        private void ReInitializeForWise4250(bool is_init_mode)
        {
            // The chained assignment disables both the mode label and the mode combo.
            this.label2.Enabled = this.comboBoxOpMode.Enabled = false;
            this.tableLayoutPanelAp.Enabled = false;
            this.tableLayoutPanel1.Enabled = false;
            this.tableLayoutPanelSecureKey.Enabled = false;
            this.panelNetworkSettingInfo.Enabled = false;
            this.btnApplyNetwork.Enabled = false;
            this.btnLocateFun.Enabled = false;
            this.btnResetPasswordFun.Visible = is_init_mode;
            this.btnResetPasswordFun.Enabled = is_init_mode;
        }

        /// <summary>
        /// Static form for callers without an open dialog: builds the command on a copy of the
        /// record at i_iIndex and sends it unicast with the given timeout and local address. enable
        /// picks one of two fixed two-byte buffers.
        /// </summary>
        public static bool DownloadModeEnable(int i_iIndex, ref ArrayList adamList, int i_iTimeout, string i_szLocalIP, bool enable)
        {
            AdamInformation information = new AdamInformation();
            ((AdamInformation)adamList[i_iIndex]).CopyTo(ref information);
            byte[] buffer;
            if (enable)
            {
                buffer = new byte[] { 90, 90 };
            }
            else
            {
                buffer = new byte[] { 165, 165 };
            }
            information.SetModuleControlCmd(buffer);
            return UtClass.UnicastSendModuleControlCmd(ModuleControlCmdType.DownloadMode, i_iTimeout, information, i_szLocalIP);
        }

        /// <summary>
        /// Instance form: sets the command on the object passed in, not on a copy, and uses timeout
        /// index 1 with the stored local address.
        /// </summary>
        public bool DownloadModeEnable(ref AdamInformation adam_obj, bool enable)
        {
            byte[] moduleControlCmd;
            if (enable)
            {
                moduleControlCmd = new byte[] { 90, 90 };
            }
            else
            {
                moduleControlCmd = new byte[] { 165, 165 };
            }
            adam_obj.SetModuleControlCmd(moduleControlCmd);
            return UtClass.UnicastSendModuleControlCmd(ModuleControlCmdType.DownloadMode, this.m_iTimeout[1], adam_obj, this.m_szLocalIP);
        }

        /// <summary>
        /// Puts the module into download mode, then uploads the file over HTTPS to port 0x1bb (443)
        /// with the given type and "account:password" authorization; if the mode switch fails, only
        /// a message is shown.
        /// </summary>
        private void FileTransfer(AdamInformation adam_obj, string remote_ip, string file_name, int type, string authorization)
        {
            if (this.DownloadModeEnable(ref adam_obj, true))
            {
                UtClass.HttpsUploadFilesToRemoteUrl(remote_ip, 0x1bb, file_name, type, authorization);
            }
            else
            {
                UtClass.ShowMessage("FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
            }
        }

        /// <summary>
        /// Switches the module into download mode, downloads its configuration to save_file_name
        /// over port 0x1bb (443), and reports success. The finally block always sends the disable
        /// command, even when enabling failed or an exception was shown, and its result is not
        /// checked. A download that returns false shows no message.
        /// </summary>
        private void ConfigFileExport(AdamInformation adam_obj, string remote_ip, string save_file_name, string authorization)
        {
            try
            {
                if (this.DownloadModeEnable(ref adam_obj, true))
                {
                    if (UtClass.DownloadFile(remote_ip, 0x1bb, save_file_name, authorization))
                    {
                        UtClass.ShowMessage("FINISHED", "Configuration File Exported.", BtnType.BtnOk, null);
                    }
                }
                else
                {
                    UtClass.ShowMessage("FAILED", "Please check the connection and try again.", BtnType.BtnOk, null);
                }
            }
            catch (Exception exception)
            {
                UtClass.ShowMessage("FAILED", exception.Message, BtnType.BtnOk, null);
            }
            finally
            {
                this.DownloadModeEnable(ref adam_obj, false);
            }
        }

        /// <summary>
        /// Runs a firmware upgrade: the user picks a .bin file, its signature is checked, the
        /// password dialog verifies the account, and then a wait form runs FileTransfer with type
        /// 0. Cancelling the file dialog, a failed signature check or an exception during it ends
        /// the process with no transfer.
        /// </summary>
        public void FirmwareUpgradePreProcess()
        {
            AdamInformation adamCopy = new AdamInformation();
            this.m_adamObject.CopyTo(ref adamCopy);
            string remote_ip = new IPAddress(adamCopy.IP).ToString();

            string fw_file_name = string.Empty;
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.DefaultExt = "bin";
                fileDialog.Filter = "BIN file (*.bin)|*.bin";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    fw_file_name = fileDialog.FileName;
                }
            }

            try
            {
                byte[] sign;
                byte[] fw_ver;
                if (!UtClass.VerifyFirmwareSignature(fw_file_name, out fw_ver, out sign))
                {
                    UtClass.ShowMessage("FAILED", "Firmware File Signature Verify Failed.", BtnType.BtnOk, null);
                    return;
                }
            }
            catch (Exception exception)
            {
                UtClass.ShowMessage("FAILED", "Firmware File Signature Verify Failed." + "\r\n " + exception.Message, BtnType.BtnOk, null);
                return;
            }
            // Only the PasswordNeedVerify result goes on to the transfer; invalid password and
            // connect failure show messages, and any other result returns silently.
            using (FormPassword verify_pw = new FormPassword(AdamType.APAX5000, remote_ip, true))
            {
                verify_pw.ShowDialog();
                if (verify_pw.LastResult == PasswordResult.PasswordInvalid)
                {
                    UtClass.ShowMessage("FAILED", "Invalid Password. Please try again.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.ConnectFail)
                {
                    UtClass.ShowMessage("FAILED", "Please check the connection between PC and module.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.PasswordNeedVerify)
                {
                    // The authorization is the verified account and password joined by ':'; the
                    // wait form is shown and disposed inside the using block that owns verify_pw.
                    FormWait wait_form = new FormWait("Firmware Downloading...", () => this.FileTransfer(adamCopy, remote_ip, fw_file_name, 0, verify_pw.Account + ':' + verify_pw.LastPassword), ProgressBarStyle.Marquee);
                    // When the wait form reports completion it closes itself, whether or not the
                    // work succeeded.
                    wait_form.EvtWaitingCompelted += ((bool work_success) =>
                    {
                        wait_form.CloseForm();

                        return;
                    });
                    wait_form.ShowDialog();
                    wait_form.Dispose();
                }
            }
        }
        /// <summary>
        /// Same flow as the firmware upgrade but for a .cfg file and with no signature check;
        /// type_num is passed through as the upload type.
        /// </summary>
        public void ConfigFileImportPreProcess(int type_num)
        {
            AdamInformation adamCopy = new AdamInformation();
            this.m_adamObject.CopyTo(ref adamCopy);
            string remote_ip = new IPAddress(adamCopy.IP).ToString();

            string cfg_file_name = string.Empty;
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.DefaultExt = "cfg";
                fileDialog.Filter = "CONFIG file (*.cfg)|*.cfg";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    cfg_file_name = fileDialog.FileName;
                }
            }

            using (FormPassword verify_pw = new FormPassword(AdamType.APAX5000, remote_ip, true))
            {
                verify_pw.ShowDialog();
                if (verify_pw.LastResult == PasswordResult.PasswordInvalid)
                {
                    UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.ConnectFail)
                {
                    UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.PasswordNeedVerify)
                {
                    FormWait wait_form = new FormWait("Configuration File Importing...", () => this.FileTransfer(adamCopy, remote_ip, cfg_file_name, type_num, verify_pw.Account + ':' + verify_pw.LastPassword), ProgressBarStyle.Marquee);
                    wait_form.EvtWaitingCompelted += ((bool work_success) =>
                    {
                        wait_form.CloseForm();

                        return;
                    });
                    wait_form.ShowDialog();
                    wait_form.Dispose();
                }
            }
        }
        /// <summary>
        /// Same password flow, but the user picks a save path and the wait form runs
        /// ConfigFileExport, which downloads the configuration and switches download mode off
        /// afterwards.
        /// </summary>
        public void ConfigFileExportPreProcess()
        {
            AdamInformation adamCopy = new AdamInformation();
            this.m_adamObject.CopyTo(ref adamCopy);
            string remote_ip = new IPAddress(adamCopy.IP).ToString();

            string cfg_file_name = string.Empty;
            using (SaveFileDialog fileDialog = new SaveFileDialog())
            {
                fileDialog.DefaultExt = "cfg";
                fileDialog.Filter = "CONFIG file (*.cfg)|*.cfg";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                else
                {
                    cfg_file_name = fileDialog.FileName;
                }
            }

            using (FormPassword verify_pw = new FormPassword(AdamType.APAX5000, remote_ip, true))
            {
                verify_pw.ShowDialog();
                if (verify_pw.LastResult == PasswordResult.PasswordInvalid)
                {
                    UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.ConnectFail)
                {
                    UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk, null);
                    return;
                }
                if (verify_pw.LastResult == PasswordResult.PasswordNeedVerify)
                {
                    FormWait wait_form = new FormWait("Configuration File Exporting...", () => this.ConfigFileExport(adamCopy, remote_ip, cfg_file_name, verify_pw.Account + ':' + verify_pw.LastPassword), ProgressBarStyle.Marquee);
                    wait_form.EvtWaitingCompelted += ((bool work_success) =>
                    {
                        wait_form.CloseForm();

                        return;
                    });
                    wait_form.ShowDialog();
                    wait_form.Dispose();
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns timer1, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three equal-column rows for AP options, SSID and security, and the key
        /// row, plus a four-column address grid. It wires the key filters, the mode, security and
        /// DHCP handlers and the button clicks, sets timer1 to 500 ms, and sets MaxLength to 32 for
        /// the SSID, 64 for the keys, 15 for addresses and 5 for the port.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanelAp = new System.Windows.Forms.TableLayoutPanel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.comboBoxOpChannel = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.comboBoxCountryCode = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lollipopToggleSsidHidden = new Advantech.AdamForm.LollipopToggle();
            this.label10 = new System.Windows.Forms.Label();
            this.tableLayoutPanelSecureKey = new System.Windows.Forms.TableLayoutPanel();
            this.txtSecureKey = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtEapID = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.label9 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtSsidOfAp = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.label8 = new System.Windows.Forms.Label();
            this.labelSSID = new System.Windows.Forms.Label();
            this.comboBoxSecureType = new System.Windows.Forms.ComboBox();
            this.comboBoxOpMode = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panelNetworkSettingInfo = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdobtDhcp = new MaterialSkin.Controls.MaterialRadioButton();
            this.rdobtStatic = new MaterialSkin.Controls.MaterialRadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtIPAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.labelPortNum = new System.Windows.Forms.Label();
            this.txtSubnetAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtDefaultGateway = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtMacAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numPortNumber = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.btnResetPasswordFun = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnLocateFun = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnApplyNetwork = new MaterialSkin.Controls.MaterialFlatButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel3.SuspendLayout();
            this.tableLayoutPanelAp.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanelSecureKey.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelNetworkSettingInfo.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.tableLayoutPanelAp);
            this.panel3.Controls.Add(this.tableLayoutPanelSecureKey);
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            this.panel3.Controls.Add(this.comboBoxOpMode);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.panelNetworkSettingInfo);
            this.panel3.Controls.Add(this.btnResetPasswordFun);
            this.panel3.Controls.Add(this.btnLocateFun);
            this.panel3.Controls.Add(this.btnApplyNetwork);
            this.panel3.Location = new System.Drawing.Point(2, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(800, 374);
            this.panel3.TabIndex = 24;
            // 
            // tableLayoutPanelAp
            // 
            this.tableLayoutPanelAp.ColumnCount = 3;
            this.tableLayoutPanelAp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelAp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelAp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelAp.Controls.Add(this.panel6, 2, 0);
            this.tableLayoutPanelAp.Controls.Add(this.panel5, 1, 0);
            this.tableLayoutPanelAp.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanelAp.Location = new System.Drawing.Point(11, 37);
            this.tableLayoutPanelAp.Name = "tableLayoutPanelAp";
            this.tableLayoutPanelAp.RowCount = 1;
            this.tableLayoutPanelAp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelAp.Size = new System.Drawing.Size(772, 30);
            this.tableLayoutPanelAp.TabIndex = 38;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.comboBoxOpChannel);
            this.panel6.Controls.Add(this.label12);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(517, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(252, 24);
            this.panel6.TabIndex = 40;
            // 
            // comboBoxOpChannel
            // 
            this.comboBoxOpChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxOpChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpChannel.FormattingEnabled = true;
            this.comboBoxOpChannel.Location = new System.Drawing.Point(158, 0);
            this.comboBoxOpChannel.Name = "comboBoxOpChannel";
            this.comboBoxOpChannel.Size = new System.Drawing.Size(94, 20);
            this.comboBoxOpChannel.TabIndex = 44;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.White;
            this.label12.Dock = System.Windows.Forms.DockStyle.Left;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label12.Location = new System.Drawing.Point(0, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(158, 24);
            this.label12.TabIndex = 41;
            this.label12.Text = "Operational Channel:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.comboBoxCountryCode);
            this.panel5.Controls.Add(this.label11);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(260, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(251, 24);
            this.panel5.TabIndex = 39;
            // 
            // comboBoxCountryCode
            // 
            this.comboBoxCountryCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCountryCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountryCode.FormattingEnabled = true;
            this.comboBoxCountryCode.Location = new System.Drawing.Point(158, 0);
            this.comboBoxCountryCode.Name = "comboBoxCountryCode";
            this.comboBoxCountryCode.Size = new System.Drawing.Size(93, 20);
            this.comboBoxCountryCode.TabIndex = 44;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.Dock = System.Windows.Forms.DockStyle.Left;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(158, 24);
            this.label11.TabIndex = 41;
            this.label11.Text = "Country Code:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lollipopToggleSsidHidden);
            this.panel4.Controls.Add(this.label10);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(251, 24);
            this.panel4.TabIndex = 39;
            // 
            // lollipopToggleSsidHidden
            // 
            this.lollipopToggleSsidHidden.AutoSize = true;
            this.lollipopToggleSsidHidden.EllipseBorderColor = "#4B0838";
            this.lollipopToggleSsidHidden.EllipseColor = "#4B0838";
            this.lollipopToggleSsidHidden.Location = new System.Drawing.Point(162, 2);
            this.lollipopToggleSsidHidden.Name = "lollipopToggleSsidHidden";
            this.lollipopToggleSsidHidden.Size = new System.Drawing.Size(47, 19);
            this.lollipopToggleSsidHidden.TabIndex = 35;
            this.lollipopToggleSsidHidden.Text = "lollipopToggle1";
            this.lollipopToggleSsidHidden.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Dock = System.Windows.Forms.DockStyle.Left;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(134, 24);
            this.label10.TabIndex = 34;
            this.label10.Text = "SSID Hidden:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanelSecureKey
            // 
            this.tableLayoutPanelSecureKey.ColumnCount = 3;
            this.tableLayoutPanelSecureKey.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelSecureKey.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelSecureKey.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelSecureKey.Controls.Add(this.txtSecureKey, 2, 0);
            this.tableLayoutPanelSecureKey.Controls.Add(this.txtEapID, 1, 0);
            this.tableLayoutPanelSecureKey.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanelSecureKey.Location = new System.Drawing.Point(11, 129);
            this.tableLayoutPanelSecureKey.Name = "tableLayoutPanelSecureKey";
            this.tableLayoutPanelSecureKey.RowCount = 1;
            this.tableLayoutPanelSecureKey.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelSecureKey.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelSecureKey.Size = new System.Drawing.Size(772, 30);
            this.tableLayoutPanelSecureKey.TabIndex = 37;
            // 
            // txtSecureKey
            // 
            this.txtSecureKey.BackColor = System.Drawing.Color.White;
            this.txtSecureKey.Depth = 0;
            this.txtSecureKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSecureKey.Hint = "";
            this.txtSecureKey.Location = new System.Drawing.Point(517, 3);
            this.txtSecureKey.MaxLength = 64;
            this.txtSecureKey.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtSecureKey.Name = "txtSecureKey";
            this.txtSecureKey.NumberOnly = false;
            this.txtSecureKey.PasswordChar = '\0';
            this.txtSecureKey.SelectedText = "";
            this.txtSecureKey.SelectionLength = 0;
            this.txtSecureKey.SelectionStart = 0;
            this.txtSecureKey.Size = new System.Drawing.Size(252, 22);
            this.txtSecureKey.TabIndex = 45;
            this.txtSecureKey.TabStop = false;
            this.txtSecureKey.UseSystemPasswordChar = false;
            // 
            // txtEapID
            // 
            this.txtEapID.BackColor = System.Drawing.Color.White;
            this.txtEapID.Depth = 0;
            this.txtEapID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEapID.Hint = "";
            this.txtEapID.Location = new System.Drawing.Point(260, 3);
            this.txtEapID.MaxLength = 64;
            this.txtEapID.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtEapID.Name = "txtEapID";
            this.txtEapID.NumberOnly = false;
            this.txtEapID.PasswordChar = '\0';
            this.txtEapID.SelectedText = "";
            this.txtEapID.SelectionLength = 0;
            this.txtEapID.SelectionStart = 0;
            this.txtEapID.Size = new System.Drawing.Size(251, 22);
            this.txtEapID.TabIndex = 46;
            this.txtEapID.TabStop = false;
            this.txtEapID.UseSystemPasswordChar = false;
            this.txtEapID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEAP_KeyPress);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label9.Location = new System.Drawing.Point(3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(251, 30);
            this.label9.TabIndex = 42;
            this.label9.Text = "Security Key : ";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.txtSsidOfAp, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelSSID, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSecureType, 1, 1);
            this.tableLayoutPanel1.Font = new System.Drawing.Font("新細明體", 9F);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(11, 68);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32.45614F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.21053F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(772, 60);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // txtSsidOfAp
            // 
            this.txtSsidOfAp.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.txtSsidOfAp, 2);
            this.txtSsidOfAp.Depth = 0;
            this.txtSsidOfAp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSsidOfAp.Hint = "";
            this.txtSsidOfAp.Location = new System.Drawing.Point(260, 3);
            this.txtSsidOfAp.MaxLength = 32;
            this.txtSsidOfAp.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtSsidOfAp.Name = "txtSsidOfAp";
            this.txtSsidOfAp.NumberOnly = false;
            this.txtSsidOfAp.PasswordChar = '\0';
            this.txtSsidOfAp.SelectedText = "";
            this.txtSsidOfAp.SelectionLength = 0;
            this.txtSsidOfAp.SelectionStart = 0;
            this.txtSsidOfAp.Size = new System.Drawing.Size(509, 22);
            this.txtSsidOfAp.TabIndex = 42;
            this.txtSsidOfAp.TabStop = false;
            this.txtSsidOfAp.UseSystemPasswordChar = false;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label8.Location = new System.Drawing.Point(3, 29);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(251, 31);
            this.label8.TabIndex = 40;
            this.label8.Text = "Security Type : ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSSID
            // 
            this.labelSSID.BackColor = System.Drawing.Color.White;
            this.labelSSID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelSSID.Location = new System.Drawing.Point(3, 0);
            this.labelSSID.Name = "labelSSID";
            this.labelSSID.Size = new System.Drawing.Size(251, 29);
            this.labelSSID.TabIndex = 39;
            this.labelSSID.Text = "Network Name (SSID):";
            this.labelSSID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxSecureType
            // 
            this.comboBoxSecureType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSecureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSecureType.FormattingEnabled = true;
            this.comboBoxSecureType.Location = new System.Drawing.Point(260, 32);
            this.comboBoxSecureType.Name = "comboBoxSecureType";
            this.comboBoxSecureType.Size = new System.Drawing.Size(251, 20);
            this.comboBoxSecureType.TabIndex = 43;
            this.comboBoxSecureType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSecureType_SelectedIndexChanged);
            // 
            // comboBoxOpMode
            // 
            this.comboBoxOpMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpMode.FormattingEnabled = true;
            this.comboBoxOpMode.Location = new System.Drawing.Point(157, 10);
            this.comboBoxOpMode.Name = "comboBoxOpMode";
            this.comboBoxOpMode.Size = new System.Drawing.Size(183, 20);
            this.comboBoxOpMode.TabIndex = 36;
            this.comboBoxOpMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxOpMode_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(10, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(141, 24);
            this.label2.TabIndex = 33;
            this.label2.Text = "Operation Mode:";
            // 
            // panelNetworkSettingInfo
            // 
            this.panelNetworkSettingInfo.BackColor = System.Drawing.Color.White;
            this.panelNetworkSettingInfo.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.panelNetworkSettingInfo.ColumnCount = 4;
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panelNetworkSettingInfo.Controls.Add(this.label3, 2, 0);
            this.panelNetworkSettingInfo.Controls.Add(this.panel2, 3, 0);
            this.panelNetworkSettingInfo.Controls.Add(this.label4, 0, 0);
            this.panelNetworkSettingInfo.Controls.Add(this.label7, 0, 3);
            this.panelNetworkSettingInfo.Controls.Add(this.label6, 0, 2);
            this.panelNetworkSettingInfo.Controls.Add(this.label5, 0, 1);
            this.panelNetworkSettingInfo.Controls.Add(this.txtIPAddress, 1, 1);
            this.panelNetworkSettingInfo.Controls.Add(this.labelPortNum, 2, 1);
            this.panelNetworkSettingInfo.Controls.Add(this.txtSubnetAddress, 1, 2);
            this.panelNetworkSettingInfo.Controls.Add(this.txtDefaultGateway, 1, 3);
            this.panelNetworkSettingInfo.Controls.Add(this.txtMacAddress, 1, 0);
            this.panelNetworkSettingInfo.Controls.Add(this.panel1, 3, 1);
            this.panelNetworkSettingInfo.Location = new System.Drawing.Point(11, 176);
            this.panelNetworkSettingInfo.Name = "panelNetworkSettingInfo";
            this.panelNetworkSettingInfo.RowCount = 4;
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.Size = new System.Drawing.Size(772, 120);
            this.panelNetworkSettingInfo.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(389, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(154, 28);
            this.label3.TabIndex = 37;
            this.label3.Text = "IP Mode:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdobtDhcp);
            this.panel2.Controls.Add(this.rdobtStatic);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(550, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(218, 22);
            this.panel2.TabIndex = 36;
            // 
            // rdobtDhcp
            // 
            this.rdobtDhcp.BackColor = System.Drawing.Color.White;
            this.rdobtDhcp.Depth = 0;
            this.rdobtDhcp.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdobtDhcp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rdobtDhcp.Location = new System.Drawing.Point(86, 0);
            this.rdobtDhcp.Margin = new System.Windows.Forms.Padding(0);
            this.rdobtDhcp.MouseLocation = new System.Drawing.Point(-1, -1);
            this.rdobtDhcp.MouseState = MaterialSkin.MouseState.HOVER;
            this.rdobtDhcp.Name = "rdobtDhcp";
            this.rdobtDhcp.Ripple = true;
            this.rdobtDhcp.Size = new System.Drawing.Size(87, 22);
            this.rdobtDhcp.TabIndex = 22;
            this.rdobtDhcp.TabStop = true;
            this.rdobtDhcp.Text = "DHCP";
            this.rdobtDhcp.UseVisualStyleBackColor = false;
            this.rdobtDhcp.CheckedChanged += new System.EventHandler(this.rdobtDhcp_CheckedChanged);
            // 
            // rdobtStatic
            // 
            this.rdobtStatic.BackColor = System.Drawing.Color.White;
            this.rdobtStatic.Depth = 0;
            this.rdobtStatic.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdobtStatic.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rdobtStatic.Location = new System.Drawing.Point(0, 0);
            this.rdobtStatic.Margin = new System.Windows.Forms.Padding(0);
            this.rdobtStatic.MouseLocation = new System.Drawing.Point(-1, -1);
            this.rdobtStatic.MouseState = MaterialSkin.MouseState.HOVER;
            this.rdobtStatic.Name = "rdobtStatic";
            this.rdobtStatic.Ripple = true;
            this.rdobtStatic.Size = new System.Drawing.Size(86, 22);
            this.rdobtStatic.TabIndex = 22;
            this.rdobtStatic.TabStop = true;
            this.rdobtStatic.Text = "Static";
            this.rdobtStatic.UseVisualStyleBackColor = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(4, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(154, 28);
            this.label4.TabIndex = 19;
            this.label4.Text = "MAC Address :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label7.Location = new System.Drawing.Point(4, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(154, 31);
            this.label7.TabIndex = 16;
            this.label7.Text = "Default Gateway :";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new System.Drawing.Point(4, 59);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(154, 28);
            this.label6.TabIndex = 17;
            this.label6.Text = "Subnet Mask :";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(4, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(154, 28);
            this.label5.TabIndex = 18;
            this.label5.Text = "IP Address :";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.BackColor = System.Drawing.Color.White;
            this.txtIPAddress.Depth = 0;
            this.txtIPAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtIPAddress.Hint = "";
            this.txtIPAddress.Location = new System.Drawing.Point(165, 33);
            this.txtIPAddress.MaxLength = 15;
            this.txtIPAddress.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.NumberOnly = false;
            this.txtIPAddress.PasswordChar = '\0';
            this.txtIPAddress.SelectedText = "";
            this.txtIPAddress.SelectionLength = 0;
            this.txtIPAddress.SelectionStart = 0;
            this.txtIPAddress.Size = new System.Drawing.Size(217, 22);
            this.txtIPAddress.TabIndex = 20;
            this.txtIPAddress.TabStop = false;
            this.txtIPAddress.UseSystemPasswordChar = false;
            this.txtIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            // 
            // labelPortNum
            // 
            this.labelPortNum.BackColor = System.Drawing.Color.White;
            this.labelPortNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPortNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelPortNum.Location = new System.Drawing.Point(389, 30);
            this.labelPortNum.Name = "labelPortNum";
            this.labelPortNum.Size = new System.Drawing.Size(154, 28);
            this.labelPortNum.TabIndex = 16;
            this.labelPortNum.Text = "Port Number (1~65535):";
            this.labelPortNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSubnetAddress
            // 
            this.txtSubnetAddress.BackColor = System.Drawing.Color.White;
            this.txtSubnetAddress.Depth = 0;
            this.txtSubnetAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubnetAddress.Hint = "";
            this.txtSubnetAddress.Location = new System.Drawing.Point(165, 62);
            this.txtSubnetAddress.MaxLength = 15;
            this.txtSubnetAddress.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtSubnetAddress.Name = "txtSubnetAddress";
            this.txtSubnetAddress.NumberOnly = false;
            this.txtSubnetAddress.PasswordChar = '\0';
            this.txtSubnetAddress.SelectedText = "";
            this.txtSubnetAddress.SelectionLength = 0;
            this.txtSubnetAddress.SelectionStart = 0;
            this.txtSubnetAddress.Size = new System.Drawing.Size(217, 22);
            this.txtSubnetAddress.TabIndex = 21;
            this.txtSubnetAddress.TabStop = false;
            this.txtSubnetAddress.UseSystemPasswordChar = false;
            this.txtSubnetAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            // 
            // txtDefaultGateway
            // 
            this.txtDefaultGateway.BackColor = System.Drawing.Color.White;
            this.txtDefaultGateway.Depth = 0;
            this.txtDefaultGateway.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDefaultGateway.Hint = "";
            this.txtDefaultGateway.Location = new System.Drawing.Point(165, 91);
            this.txtDefaultGateway.MaxLength = 15;
            this.txtDefaultGateway.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtDefaultGateway.Name = "txtDefaultGateway";
            this.txtDefaultGateway.NumberOnly = false;
            this.txtDefaultGateway.PasswordChar = '\0';
            this.txtDefaultGateway.SelectedText = "";
            this.txtDefaultGateway.SelectionLength = 0;
            this.txtDefaultGateway.SelectionStart = 0;
            this.txtDefaultGateway.Size = new System.Drawing.Size(217, 22);
            this.txtDefaultGateway.TabIndex = 22;
            this.txtDefaultGateway.TabStop = false;
            this.txtDefaultGateway.UseSystemPasswordChar = false;
            this.txtDefaultGateway.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.BackColor = System.Drawing.Color.White;
            this.txtMacAddress.Depth = 0;
            this.txtMacAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMacAddress.Enabled = false;
            this.txtMacAddress.Hint = "";
            this.txtMacAddress.Location = new System.Drawing.Point(165, 4);
            this.txtMacAddress.MaxLength = 15;
            this.txtMacAddress.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.NumberOnly = false;
            this.txtMacAddress.PasswordChar = '\0';
            this.txtMacAddress.SelectedText = "";
            this.txtMacAddress.SelectionLength = 0;
            this.txtMacAddress.SelectionStart = 0;
            this.txtMacAddress.Size = new System.Drawing.Size(217, 22);
            this.txtMacAddress.TabIndex = 23;
            this.txtMacAddress.TabStop = false;
            this.txtMacAddress.UseSystemPasswordChar = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.numPortNumber);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(550, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(218, 22);
            this.panel1.TabIndex = 36;
            // 
            // numPortNumber
            // 
            this.numPortNumber.BackColor = System.Drawing.Color.White;
            this.numPortNumber.Depth = 0;
            this.numPortNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.numPortNumber.Hint = "";
            this.numPortNumber.Location = new System.Drawing.Point(0, 0);
            this.numPortNumber.MaxLength = 5;
            this.numPortNumber.MouseState = MaterialSkin.MouseState.HOVER;
            this.numPortNumber.Name = "numPortNumber";
            this.numPortNumber.NumberOnly = false;
            this.numPortNumber.PasswordChar = '\0';
            this.numPortNumber.SelectedText = "";
            this.numPortNumber.SelectionLength = 0;
            this.numPortNumber.SelectionStart = 0;
            this.numPortNumber.Size = new System.Drawing.Size(76, 22);
            this.numPortNumber.TabIndex = 4;
            this.numPortNumber.TabStop = false;
            this.numPortNumber.Text = "80";
            this.numPortNumber.UseSystemPasswordChar = false;
            this.numPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numPortNumber_KeyPress);
            // 
            // btnResetPasswordFun
            // 
            this.btnResetPasswordFun.AutoSize = true;
            this.btnResetPasswordFun.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnResetPasswordFun.BackColor = System.Drawing.Color.White;
            this.btnResetPasswordFun.Depth = 0;
            this.btnResetPasswordFun.Icon = null;
            this.btnResetPasswordFun.Location = new System.Drawing.Point(155, 325);
            this.btnResetPasswordFun.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnResetPasswordFun.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnResetPasswordFun.Name = "btnResetPasswordFun";
            this.btnResetPasswordFun.Primary = false;
            this.btnResetPasswordFun.Size = new System.Drawing.Size(139, 36);
            this.btnResetPasswordFun.TabIndex = 22;
            this.btnResetPasswordFun.Text = "Reset Password";
            this.btnResetPasswordFun.UseVisualStyleBackColor = false;
            this.btnResetPasswordFun.Click += new System.EventHandler(this.btnResetPasswordFun_Click);
            // 
            // btnLocateFun
            // 
            this.btnLocateFun.AutoSize = true;
            this.btnLocateFun.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnLocateFun.BackColor = System.Drawing.Color.White;
            this.btnLocateFun.Depth = 0;
            this.btnLocateFun.Icon = null;
            this.btnLocateFun.Location = new System.Drawing.Point(11, 326);
            this.btnLocateFun.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnLocateFun.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnLocateFun.Name = "btnLocateFun";
            this.btnLocateFun.Primary = false;
            this.btnLocateFun.Size = new System.Drawing.Size(126, 36);
            this.btnLocateFun.TabIndex = 22;
            this.btnLocateFun.Text = "Locate Enable";
            this.btnLocateFun.UseVisualStyleBackColor = false;
            this.btnLocateFun.Click += new System.EventHandler(this.btnLocateFun_Click);
            // 
            // btnApplyNetwork
            // 
            this.btnApplyNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyNetwork.AutoSize = true;
            this.btnApplyNetwork.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnApplyNetwork.BackColor = System.Drawing.Color.White;
            this.btnApplyNetwork.Depth = 0;
            this.btnApplyNetwork.Icon = null;
            this.btnApplyNetwork.Location = new System.Drawing.Point(657, 326);
            this.btnApplyNetwork.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnApplyNetwork.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnApplyNetwork.Name = "btnApplyNetwork";
            this.btnApplyNetwork.Primary = false;
            this.btnApplyNetwork.Size = new System.Drawing.Size(122, 36);
            this.btnApplyNetwork.TabIndex = 22;
            this.btnApplyNetwork.Text = "Apply change";
            this.btnApplyNetwork.UseVisualStyleBackColor = false;
            this.btnApplyNetwork.Click += new System.EventHandler(this.btnApplyNetwork_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormWiseUDPOther
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 416);
            this.Controls.Add(this.panel3);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWiseUDPOther";
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wireless Configuration";
            this.Load += new System.EventHandler(this.FormWiseUDPOther_Load);
            this.Resize += new System.EventHandler(this.FormWiseUDPOther_Resize);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanelAp.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tableLayoutPanelSecureKey.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelNetworkSettingInfo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Combo box entry pairing display text with a numeric code; ToString returns the text,
        /// which is what the ComboBox displays.
        /// </summary>
        protected class ComboItem
        {
            protected string m_Name;
            protected ushort m_Code;

            public ComboItem(string name, ushort code)
            {
                this.m_Name = name;
                this.m_Code = code;
            }

            /// <summary>
            /// Returns the code given to the constructor, e.g. the cast WirelessSecurityType value
            /// of a security entry.
            /// </summary>
            public ushort GetCode()
            {
                return this.m_Code;
            }

            public override string ToString()
            {
                return this.m_Name;
            }
        }

        /// <summary>
        /// Signature of NetworkSettingChanged; the argument is the six-byte MAC of the affected
        /// module.
        /// </summary>
        public delegate void EventHandler_NetworkSettingChanged(byte[] byMac);
    }
}
