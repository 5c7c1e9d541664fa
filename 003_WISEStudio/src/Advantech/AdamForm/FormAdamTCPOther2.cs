/*
 * Shows one network module's MAC, IP, subnet mask, gateway, Ethernet mode and port, taken from an
 * AdamInformation entry in a caller's list, and writes validated edits back to the module. One of
 * the two ReInitialize overloads must run before the form loads, because Load reads m_adamObject
 * and only ReInitialize sets it. ReInitialize picks the list entry, wires one of the two apply
 * handlers to the Apply button, shows or hides the port and locate controls, and fills the fields
 * through RefreshNetwork. Each apply handler validates the fields into a copy of the cached entry,
 * asks for the password, and sends the copy to the module. It then copies the result into the list
 * entry or raises NetworkSettingChanged with the MAC. The radio buttons set m_EthernetMode, which
 * enables or disables the address table, and a one-shot timer records the form size so Resize can
 * hold it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MaterialSkin.Controls;

using Advantech.Adam;
using WISEStudio;
using MaterialSkin;

namespace Advantech.AdamForm
{
	/// <summary>
	/// Summary description for FormAdamTCPOther.
	/// </summary>
	public class FormAdamTCPOther2 : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;
        private System.Windows.Forms.Panel panel3;
        private MaterialSkin.Controls.MaterialFlatButton btnApplyNetwork;
        private MaterialSkin.Controls.MaterialFlatButton btnResetPasswordFun;
        private MaterialSkin.Controls.MaterialFlatButton btnLocateFun;
        private MaterialSkin.Controls.MaterialRadioButton rdobtApipa;
        private MaterialSkin.Controls.MaterialRadioButton rdobtDhcp;
        private MaterialSkin.Controls.MaterialRadioButton rdobtStatic;
        private MaterialSkin.Controls.MaterialSingleLineTextField numPortNumber;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelPortNum;

		/// <summary>
		/// Starts as Static and changes only in the radio handlers. The apply handlers turn it into
		/// the numeric EthernetMode code they send.
		/// </summary>
		private EthernetMode m_EthernetMode = EthernetMode.Static;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel panelNetworkSettingInfo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private MaterialSkin.Controls.MaterialSingleLineTextField txtIPAddress;
		private MaterialSkin.Controls.MaterialSingleLineTextField txtSubnetAddress;
		private MaterialSkin.Controls.MaterialSingleLineTextField txtDefaultGateway;
		private MaterialSkin.Controls.MaterialSingleLineTextField txtMacAddress;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// The list entry at m_iIndex, set by ReInitialize. Load and RefreshNetwork read from it;
		/// the apply handlers fetch the entry from adamList again instead.
		/// </summary>
		private Advantech.Adam.AdamInformation m_adamObject;

        private FormPassword frmPwd = null;
		/// <summary>
		/// The caller's list. Writes made through CopyTo into an entry here change that shared
		/// entry in place.
		/// </summary>
		private System.Collections.ArrayList adamList;
		/// <summary>
		/// Only the first ReInitialize overload sets this, so it can be null.
		/// </summary>
		private Advantech.Adam.AdamSocket adamUDP;
		private int m_iIndex;
		/// <summary>
		/// Only index 2 is read; it is the timeout passed to every send to the module.
		/// </summary>
		private int[] m_iTimeout;

		//Data for ReInitialize each form time.
		private string m_szLocalIP;

		//Data for keep Real Width and Height.     
		private int m_iWidth;
		private int m_iHeight;

        /// <summary>
        /// Raised with the module's MAC when the list entry was not updated here, so the subscriber
        /// can refresh that module.
        /// </summary>
        public event EventHandler_NetworkSettingChanged NetworkSettingChanged;

        public FormAdamTCPOther2(string i_szLocalIP)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //Material Skin Stuff
            materialSkinManager = MaterialSkinManager.Instance;
            // Registers this form with the shared MaterialSkin manager so the skin's theme is
            // applied to it.
            materialSkinManager.AddFormToManage(this);
            SetSize(Width, Height);

            // Used as the local address argument in every SetAdamInformation call.
            m_szLocalIP = i_szLocalIP;
            m_iWidth = 0;
            m_iHeight = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelNetworkSettingInfo = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtIPAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtSubnetAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtDefaultGateway = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.txtMacAddress = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.labelPortNum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnResetPasswordFun = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnLocateFun = new MaterialSkin.Controls.MaterialFlatButton();
            this.rdobtApipa = new MaterialSkin.Controls.MaterialRadioButton();
            this.rdobtDhcp = new MaterialSkin.Controls.MaterialRadioButton();
            this.rdobtStatic = new MaterialSkin.Controls.MaterialRadioButton();
            this.btnApplyNetwork = new MaterialSkin.Controls.MaterialFlatButton();
            this.numPortNumber = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel3.SuspendLayout();
            this.panelNetworkSettingInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.panelNetworkSettingInfo);
            this.panel3.Controls.Add(this.labelPortNum);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.btnResetPasswordFun);
            this.panel3.Controls.Add(this.btnLocateFun);
            this.panel3.Controls.Add(this.rdobtApipa);
            this.panel3.Controls.Add(this.rdobtDhcp);
            this.panel3.Controls.Add(this.rdobtStatic);
            this.panel3.Controls.Add(this.btnApplyNetwork);
            this.panel3.Controls.Add(this.numPortNumber);
            this.panel3.Location = new System.Drawing.Point(2, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(647, 357);
            this.panel3.TabIndex = 23;
            // 
            // panelNetworkSettingInfo
            // 
            this.panelNetworkSettingInfo.BackColor = System.Drawing.Color.White;
            this.panelNetworkSettingInfo.ColumnCount = 2;
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 192F));
            this.panelNetworkSettingInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelNetworkSettingInfo.Controls.Add(this.label4, 0, 0);
            this.panelNetworkSettingInfo.Controls.Add(this.label7, 0, 3);
            this.panelNetworkSettingInfo.Controls.Add(this.label6, 0, 2);
            this.panelNetworkSettingInfo.Controls.Add(this.label5, 0, 1);
            this.panelNetworkSettingInfo.Controls.Add(this.txtIPAddress, 1, 1);
            this.panelNetworkSettingInfo.Controls.Add(this.txtSubnetAddress, 1, 2);
            this.panelNetworkSettingInfo.Controls.Add(this.txtDefaultGateway, 1, 3);
            this.panelNetworkSettingInfo.Controls.Add(this.txtMacAddress, 1, 0);
            this.panelNetworkSettingInfo.Location = new System.Drawing.Point(29, 65);
            this.panelNetworkSettingInfo.Name = "panelNetworkSettingInfo";
            this.panelNetworkSettingInfo.RowCount = 4;
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.panelNetworkSettingInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.panelNetworkSettingInfo.Size = new System.Drawing.Size(499, 164);
            this.panelNetworkSettingInfo.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(186, 41);
            this.label4.TabIndex = 19;
            this.label4.Text = "MAC Address :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label7.Location = new System.Drawing.Point(3, 123);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(186, 41);
            this.label7.TabIndex = 16;
            this.label7.Text = "Default Gateway :";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new System.Drawing.Point(3, 82);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(186, 41);
            this.label6.TabIndex = 17;
            this.label6.Text = "Subnet Mask :";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(3, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(186, 41);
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
            this.txtIPAddress.Location = new System.Drawing.Point(195, 44);
            this.txtIPAddress.MaxLength = 15;
            this.txtIPAddress.MouseState = MaterialSkin.MouseState.OUT;
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.NumberOnly = false;
            this.txtIPAddress.PasswordChar = '\0';
            this.txtIPAddress.SelectedText = "";
            this.txtIPAddress.SelectionLength = 0;
            this.txtIPAddress.SelectionStart = 0;
            this.txtIPAddress.Size = new System.Drawing.Size(301, 26);
            this.txtIPAddress.TabIndex = 20;
            this.txtIPAddress.TabStop = false;
            this.txtIPAddress.UseSystemPasswordChar = false;
            this.txtIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            // 
            // txtSubnetAddress
            // 
            this.txtSubnetAddress.BackColor = System.Drawing.Color.White;
            this.txtSubnetAddress.Depth = 0;
            this.txtSubnetAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubnetAddress.Hint = "";
            this.txtSubnetAddress.Location = new System.Drawing.Point(195, 85);
            this.txtSubnetAddress.MaxLength = 15;
            this.txtSubnetAddress.MouseState = MaterialSkin.MouseState.OUT;
            this.txtSubnetAddress.Name = "txtSubnetAddress";
            this.txtSubnetAddress.NumberOnly = false;
            this.txtSubnetAddress.PasswordChar = '\0';
            this.txtSubnetAddress.SelectedText = "";
            this.txtSubnetAddress.SelectionLength = 0;
            this.txtSubnetAddress.SelectionStart = 0;
            this.txtSubnetAddress.Size = new System.Drawing.Size(301, 26);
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
            this.txtDefaultGateway.Location = new System.Drawing.Point(195, 126);
            this.txtDefaultGateway.MaxLength = 15;
            this.txtDefaultGateway.MouseState = MaterialSkin.MouseState.OUT;
            this.txtDefaultGateway.Name = "txtDefaultGateway";
            this.txtDefaultGateway.NumberOnly = false;
            this.txtDefaultGateway.PasswordChar = '\0';
            this.txtDefaultGateway.SelectedText = "";
            this.txtDefaultGateway.SelectionLength = 0;
            this.txtDefaultGateway.SelectionStart = 0;
            this.txtDefaultGateway.Size = new System.Drawing.Size(301, 26);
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
            this.txtMacAddress.Location = new System.Drawing.Point(195, 3);
            this.txtMacAddress.MaxLength = 32767;
            this.txtMacAddress.MouseState = MaterialSkin.MouseState.OUT;
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.NumberOnly = false;
            this.txtMacAddress.PasswordChar = '\0';
            this.txtMacAddress.SelectedText = "";
            this.txtMacAddress.SelectionLength = 0;
            this.txtMacAddress.SelectionStart = 0;
            this.txtMacAddress.Size = new System.Drawing.Size(301, 26);
            this.txtMacAddress.TabIndex = 23;
            this.txtMacAddress.TabStop = false;
            this.txtMacAddress.UseSystemPasswordChar = false;
            // 
            // labelPortNum
            // 
            this.labelPortNum.BackColor = System.Drawing.Color.White;
            this.labelPortNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.labelPortNum.Location = new System.Drawing.Point(29, 266);
            this.labelPortNum.Name = "labelPortNum";
            this.labelPortNum.Size = new System.Drawing.Size(188, 29);
            this.labelPortNum.TabIndex = 16;
            this.labelPortNum.Text = "Port Number (1~65535):";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(29, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(227, 29);
            this.label1.TabIndex = 16;
            this.label1.Text = "Ethernet Mode Configured:";
            // 
            // btnResetPasswordFun
            // 
            this.btnResetPasswordFun.AutoSize = true;
            this.btnResetPasswordFun.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnResetPasswordFun.BackColor = System.Drawing.Color.White;
            this.btnResetPasswordFun.Depth = 0;
            this.btnResetPasswordFun.Icon = null;
            this.btnResetPasswordFun.Location = new System.Drawing.Point(181, 304);
            this.btnResetPasswordFun.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnResetPasswordFun.MouseState = MaterialSkin.MouseState.OUT;
            this.btnResetPasswordFun.Name = "btnResetPasswordFun";
            this.btnResetPasswordFun.Primary = false;
            this.btnResetPasswordFun.Size = new System.Drawing.Size(169, 36);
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
            this.btnLocateFun.Location = new System.Drawing.Point(20, 304);
            this.btnLocateFun.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnLocateFun.MouseState = MaterialSkin.MouseState.OUT;
            this.btnLocateFun.Name = "btnLocateFun";
            this.btnLocateFun.Primary = false;
            this.btnLocateFun.Size = new System.Drawing.Size(153, 36);
            this.btnLocateFun.TabIndex = 22;
            this.btnLocateFun.Text = "Locate Enable";
            this.btnLocateFun.UseVisualStyleBackColor = false;
            this.btnLocateFun.Click += new System.EventHandler(this.btnLocateFun_Click);
            // 
            // rdobtApipa
            // 
            this.rdobtApipa.AutoSize = true;
            this.rdobtApipa.BackColor = System.Drawing.Color.White;
            this.rdobtApipa.Depth = 0;
            this.rdobtApipa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rdobtApipa.Location = new System.Drawing.Point(440, 12);
            this.rdobtApipa.Margin = new System.Windows.Forms.Padding(0);
            this.rdobtApipa.MouseLocation = new System.Drawing.Point(-1, -1);
            this.rdobtApipa.MouseState = MaterialSkin.MouseState.OUT;
            this.rdobtApipa.Name = "rdobtApipa";
            this.rdobtApipa.Ripple = true;
            this.rdobtApipa.Size = new System.Drawing.Size(80, 30);
            this.rdobtApipa.TabIndex = 22;
            this.rdobtApipa.TabStop = true;
            this.rdobtApipa.Text = "Auto IP";
            this.rdobtApipa.UseVisualStyleBackColor = false;
            this.rdobtApipa.Visible = false;
            this.rdobtApipa.CheckedChanged += new System.EventHandler(this.rdobtApipa_CheckedChanged);
            // 
            // rdobtDhcp
            // 
            this.rdobtDhcp.AutoSize = true;
            this.rdobtDhcp.BackColor = System.Drawing.Color.White;
            this.rdobtDhcp.Depth = 0;
            this.rdobtDhcp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rdobtDhcp.Location = new System.Drawing.Point(353, 12);
            this.rdobtDhcp.Margin = new System.Windows.Forms.Padding(0);
            this.rdobtDhcp.MouseLocation = new System.Drawing.Point(-1, -1);
            this.rdobtDhcp.MouseState = MaterialSkin.MouseState.OUT;
            this.rdobtDhcp.Name = "rdobtDhcp";
            this.rdobtDhcp.Ripple = true;
            this.rdobtDhcp.Size = new System.Drawing.Size(73, 30);
            this.rdobtDhcp.TabIndex = 22;
            this.rdobtDhcp.TabStop = true;
            this.rdobtDhcp.Text = "DHCP";
            this.rdobtDhcp.UseVisualStyleBackColor = false;
            this.rdobtDhcp.CheckedChanged += new System.EventHandler(this.rdobtDhcp_CheckedChanged);
            // 
            // rdobtStatic
            // 
            this.rdobtStatic.AutoSize = true;
            this.rdobtStatic.BackColor = System.Drawing.Color.White;
            this.rdobtStatic.Depth = 0;
            this.rdobtStatic.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.rdobtStatic.Location = new System.Drawing.Point(268, 12);
            this.rdobtStatic.Margin = new System.Windows.Forms.Padding(0);
            this.rdobtStatic.MouseLocation = new System.Drawing.Point(-1, -1);
            this.rdobtStatic.MouseState = MaterialSkin.MouseState.OUT;
            this.rdobtStatic.Name = "rdobtStatic";
            this.rdobtStatic.Ripple = true;
            this.rdobtStatic.Size = new System.Drawing.Size(68, 30);
            this.rdobtStatic.TabIndex = 22;
            this.rdobtStatic.TabStop = true;
            this.rdobtStatic.Text = "Static";
            this.rdobtStatic.UseVisualStyleBackColor = false;
            this.rdobtStatic.CheckedChanged += new System.EventHandler(this.rdobtStatic_CheckedChanged);
            // 
            // btnApplyNetwork
            // 
            this.btnApplyNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyNetwork.AutoSize = true;
            this.btnApplyNetwork.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnApplyNetwork.BackColor = System.Drawing.Color.White;
            this.btnApplyNetwork.Depth = 0;
            this.btnApplyNetwork.Icon = null;
            this.btnApplyNetwork.Location = new System.Drawing.Point(474, 304);
            this.btnApplyNetwork.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnApplyNetwork.MouseState = MaterialSkin.MouseState.OUT;
            this.btnApplyNetwork.Name = "btnApplyNetwork";
            this.btnApplyNetwork.Primary = false;
            this.btnApplyNetwork.Size = new System.Drawing.Size(148, 36);
            this.btnApplyNetwork.TabIndex = 22;
            this.btnApplyNetwork.Text = "Apply change";
            this.btnApplyNetwork.UseVisualStyleBackColor = false;
            // 
            // numPortNumber
            // 
            this.numPortNumber.BackColor = System.Drawing.Color.White;
            this.numPortNumber.Depth = 0;
            this.numPortNumber.Hint = "";
            this.numPortNumber.Location = new System.Drawing.Point(224, 269);
            this.numPortNumber.MaxLength = 5;
            this.numPortNumber.MouseState = MaterialSkin.MouseState.OUT;
            this.numPortNumber.Name = "numPortNumber";
            this.numPortNumber.NumberOnly = false;
            this.numPortNumber.PasswordChar = '\0';
            this.numPortNumber.SelectedText = "";
            this.numPortNumber.SelectionLength = 0;
            this.numPortNumber.SelectionStart = 0;
            this.numPortNumber.Size = new System.Drawing.Size(70, 26);
            this.numPortNumber.TabIndex = 4;
            this.numPortNumber.TabStop = false;
            this.numPortNumber.Text = "21";
            this.numPortNumber.UseSystemPasswordChar = false;
            this.numPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numPortNumber_KeyPress);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FormAdamTCPOther2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 18);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(652, 409);
            this.Controls.Add(this.panel3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdamTCPOther2";
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormAdamTCPOther";
            this.Load += new System.EventHandler(this.FormAdamTCPOther2_Load);
            this.Resize += new System.EventHandler(this.FormAdamTCPOther2_Resize);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelNetworkSettingInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
		#endregion

		//Usage: Open from Network 4-12 EtherIO modules
		public void ReInitialize(int i_iIndex, ref ArrayList adamList, ref Advantech.Adam.AdamSocket adamUDP, 
			int[] i_iTimeout)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			this.adamList = adamList;
			this.adamUDP = adamUDP;
			this.m_iTimeout = i_iTimeout;
			this.m_iIndex = i_iIndex;
			// Throws if the index is out of range or the entry is not an AdamInformation.
			this.m_adamObject = (Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];

			//Only for 5000 series
			this.labelPortNum.Visible = false;
			this.numPortNumber.Visible = false;
			this.btnLocateFun.Visible = false;

			// Both handlers are removed before one is added, so repeated ReInitialize calls leave
			// exactly one Click handler. Removing a handler that is not attached does nothing, and
			// new delegates match the old ones by target and method.
			this.btnApplyNetwork.Click -= new System.EventHandler(this.btnApplyNetwork_Click);
			this.btnApplyNetwork.Click -= new System.EventHandler(this.btnApplyNetwork2_Click);
			this.btnApplyNetwork.Click += new System.EventHandler(this.btnApplyNetwork_Click);
			// Setting a radio button's Checked here fires its CheckedChanged handler, which
			// updates m_EthernetMode and the address table state.
			this.RefreshNetwork();
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		//Usage: Open from Other Network modules
		public void ReInitialize(int i_iIndex, ref ArrayList adamList, 
			int[] i_iTimeout)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			this.adamList = adamList;
			this.m_iTimeout = i_iTimeout;
			this.m_iIndex = i_iIndex;
			this.m_adamObject = (Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];

			//For 6000 series. 6000 series has port number: 80/81/502
			this.labelPortNum.Visible = true;
			this.numPortNumber.Visible = true;
			this.btnLocateFun.Visible = true;

			this.btnApplyNetwork.Click -= new System.EventHandler(this.btnApplyNetwork_Click);
			this.btnApplyNetwork.Click -= new System.EventHandler(this.btnApplyNetwork2_Click);
			// This overload wires btnApplyNetwork2_Click, which also validates the port and can
			// send Auto IP mode.
			this.btnApplyNetwork.Click += new System.EventHandler(this.btnApplyNetwork2_Click);
			this.RefreshNetwork();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void FormAdamTCPOther2_Load(object sender, System.EventArgs e)
		{
			String szName;

			// A name longer than 23 characters is cut to its first 20 plus "...", making 23 in
			// total. A 25-character name shows 20 characters and "...", while a 23-character name
			// is shown whole.
			if(this.m_adamObject.DeviceName.Length > 23)
			{
				//Abandon the words after 20 letters
				szName = this.m_adamObject.DeviceName.Substring(0, 20) + "...";
			}
			else
			{
				szName = this.m_adamObject.DeviceName;
			}

			// Bit 0 of ModuleStatus[1] marks the module's init state. The same bit makes
			// btnApplyNetwork2_Click skip the ClientIP update and the USERDEFINE save.
			if((this.m_adamObject.ModuleStatus[1] & 0x01) == 0x01)
			{
				this.btnResetPasswordFun.Visible = true;
				this.Text = szName + " (*Init) Setting";
			}
			else 
			{
				this.btnResetPasswordFun.Visible = false;
				this.Text = szName + " Setting";
			}

			//Get Real Width and Height
			this.timer1.Enabled = true;
		}

		private void txtAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Digits, backspace (char 8) and '.' pass through; every other key is swallowed. The
			// IsValid checks still parse the text on Apply.
			if(e.KeyChar.CompareTo('0') >= 0 && e.KeyChar.CompareTo('9') <= 0)
			{
				e.Handled = false;
			}
			else if(e.KeyChar == 8 || e.KeyChar.CompareTo('.') == 0)
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		private bool IsValidIP(string i_szIP, ref Advantech.Adam.AdamInformation adamObject)
		{
			//Check IP format correct or not
			string[] szSplit = i_szIP.Split(new Char[] { '.' });
			int i;
			int octet;

			// Needs exactly four parts of one to three characters, each between 0 and 255. "1.2.3"
			// and "1..2.3" both fail here.
			if(szSplit.Length == 4)
			{
				for(i = 0; i < 4; i++)
				{
					if(szSplit[i].Length > 0 && szSplit[i].Length <= 3)
					{
						if(Int32.TryParse(szSplit[i], out octet) && octet >= 0 && octet <= 255)
						{
							adamObject.IP[i] = Convert.ToByte(octet);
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

				if(adamObject.IP[0] == 0 && adamObject.IP[1] == 0
					 && adamObject.IP[2] == 0 && adamObject.IP[3] == 0)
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

		private bool IsValidSubnet(string i_szSubnet, ref Advantech.Adam.AdamInformation adamObject)
		{
			//Check Subnet format correct or not
			string[] szSplit = i_szSubnet.Split(new Char[] { '.' });
			int i;
			int octet;
			int k;
			bool zeroBitSeen = false;

			if(szSplit.Length == 4)
			{
				for(i = 0; i < 4; i++)
				{
					if(szSplit[i].Length > 0 && szSplit[i].Length <= 3)
					{
						if(Int32.TryParse(szSplit[i], out octet) && octet >= 0 && octet <= 255)
						{
							if(i == 3 && octet == 255)
							{
								return false;
							}

							adamObject.Subnet[i] = Convert.ToByte(octet);

							//We have to check Subnet rule.
							for(k = 0; k < 8; k++)
							{
								// Bits are read from most to least significant, so a 1 bit after
								// any 0 bit breaks the contiguous-mask rule.
								if(((octet >> (7 - k)) & 0x01) > 0)
								{
									if(zeroBitSeen)
									{
										return false;
									}
								}
								else
								{
									// zeroBitSeen is never reset between octets; that is what makes the
									// rule span the whole mask rather than each byte alone.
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

		private bool IsValidGateway(string i_szGateway, ref Advantech.Adam.AdamInformation adamObject)
		{
			//Check Gateway format correct or not
			string[] szSplit = i_szGateway.Split(new Char[] { '.' });
			int i;
			int octet;

			if(szSplit.Length == 4)
			{
				for(i = 0; i < 4; i++)
				{
					if(szSplit[i].Length > 0 && szSplit[i].Length <= 3)
					{
						if(Int32.TryParse(szSplit[i], out octet) && octet >= 0 && octet <= 255)
						{
							adamObject.Gateway[i] = Convert.ToByte(octet);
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
		/// Reads the port text box directly, not a parameter. An empty box fails, and so does
		/// "70000", which parses but is out of the 1–65535 range.
		/// </summary>
		private bool IsValidPortNumber(ref Advantech.Adam.AdamInformation adamObject)
		{
			bool isValid = false;
			int iNumber;

			if(numPortNumber.Text != string.Empty)
			{
				if(Int32.TryParse(numPortNumber.Text, out iNumber) && iNumber >= 1 && iNumber <= 65535)
				{
					adamObject.PortNumber = iNumber;
					isValid = true;
				}
			}

			return isValid;
		}

		private void RefreshNetwork()
		{
			byte[] byNetwork;
			
			byNetwork = this.m_adamObject.Mac;
			// Each MAC byte becomes two uppercase hex digits joined by '-'. A byte of 10 shows as
			// "0A".
			txtMacAddress.Text = byNetwork[0].ToString("X02") + "-" +
				byNetwork[1].ToString("X02") + "-" +
				byNetwork[2].ToString("X02") + "-" +
				byNetwork[3].ToString("X02") + "-" +
				byNetwork[4].ToString("X02") + "-" +
				byNetwork[5].ToString("X02");

			byNetwork = this.m_adamObject.IP;
			txtIPAddress.Text = String.Format("{0}.{1}.{2}.{3}", byNetwork[0], byNetwork[1], byNetwork[2], byNetwork[3]);

			byNetwork = this.m_adamObject.Subnet;
			txtSubnetAddress.Text = String.Format("{0}.{1}.{2}.{3}", byNetwork[0], byNetwork[1], byNetwork[2], byNetwork[3]);

			byNetwork = this.m_adamObject.Gateway;
			txtDefaultGateway.Text = String.Format("{0}.{1}.{2}.{3}", byNetwork[0], byNetwork[1], byNetwork[2], byNetwork[3]);

			// Mode 0 checks Static. Any other value checks DHCP, because the Auto IP button is
			// hidden.
			if(m_adamObject.EthernetMode == 0)
			{
				this.rdobtStatic.Checked = true;
			}
			else
			{
				this.rdobtDhcp.Checked = true;
			}

			// Re-enabled first, since an earlier call may have disabled it in the last branch
			// below.
			numPortNumber.Enabled = true;
			// HTTP support takes precedence over HTTPS. A stored port outside 1–65535 falls back
			// to 80 for HTTP or 443 for HTTPS.
			if(m_adamObject.SupportWebHttp)
			{
				if(m_adamObject.PortNumber >= 1 && m_adamObject.PortNumber <= 65535)
				{
					numPortNumber.Text = m_adamObject.PortNumber.ToString();
				}
				else
				{
					numPortNumber.Text = "80";
				}
			}
			else
			{
				if(m_adamObject.SupportWebHttps)
				{
					if(m_adamObject.PortNumber >= 1 && m_adamObject.PortNumber <= 65535)
					{
						numPortNumber.Text = m_adamObject.PortNumber.ToString();
					}
					else
					{
						numPortNumber.Text = "443";
					}
				}
				else
				{
					//For this case, we give "80" value, and don't let user change it.
					numPortNumber.Text = "80";
					numPortNumber.Enabled = false;
				}
			}
		}

		//Usage: Modify 5000 series
		private void btnApplyNetwork_Click(object sender, System.EventArgs e)
		{
			// cachedAdam is the list entry itself. Every edit goes into newAdamInfo, so failed
			// validation or a failed send leaves the cached entry unchanged.
			Advantech.Adam.AdamInformation cachedAdam =
				(Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];
			Advantech.Adam.AdamInformation newAdamInfo =
				new Advantech.Adam.AdamInformation();
			Advantech.Adam.AdamType iAdamSeriesType;
			String szConnectingIP;
			bool isAllValid = true;

			cachedAdam.CopyTo(ref newAdamInfo);

			//Backup IP before clients connect
			szConnectingIP = this.txtIPAddress.Text;

			if(this.IsValidIP(this.txtIPAddress.Text, ref newAdamInfo) == false)
			{
				UtClass.ShowMessage("INVALID IP ADDRESS", "Please check the IP Address format.", BtnType.BtnOk);
				isAllValid = false;
			}

			// Checks run in order (IP, subnet, IP class, gateway), and the first failure skips the
			// rest. The class helper reports nothing here when it returns false.
			if(isAllValid == true)
			{
				if(this.IsValidSubnet(this.txtSubnetAddress.Text, ref newAdamInfo) == false)
				{
					UtClass.ShowMessage("INVALID SUBNET MASK", "Please check the Subnet Mask format.", BtnType.BtnOk);
					isAllValid = false;
				}
			}

			if(isAllValid == true)
			{
				//Check that the IP class is A, B or C
				if(!WISEStudio.ClassBasicFcn.IsValidIPClassWithYesNoQuestion(this.txtIPAddress.Text, this.txtSubnetAddress.Text))
				{
					isAllValid = false;
				}
			}

			if(isAllValid == true)
			{
				if(this.IsValidGateway(this.txtDefaultGateway.Text, ref newAdamInfo) == false)
				{
					UtClass.ShowMessage("INVALID DEFAULT GATEWAY", "Please check the Default Gateway format.", BtnType.BtnOk);
					isAllValid = false;
				}
			}

			// This switch has no Auto IP case, so in that mode the copied EthernetMode is sent
			// unchanged.
			switch(this.m_EthernetMode)
			{
				case EthernetMode.Static:
					newAdamInfo.EthernetMode = 0;
					break;
				case EthernetMode.DHCP:
					newAdamInfo.EthernetMode = 1;
					break;
			}

			if(isAllValid == true)
			{
				// From here, isAllValid means the network write succeeded. A wrong password or a
				// failed connection leaves it false, so DialogResult is not set and the form stays
				// open.
				isAllValid = false;
				this.frmPwd = new FormPassword(newAdamInfo.Password.Trim());
				this.frmPwd.ShowDialog();
				if(this.frmPwd.LastResult == PasswordResult.PasswordOK)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// The USERDEFINE call below runs only after this NETWORK write succeeds, and
					// its own result is not checked.
					isAllValid = Advantech.Adam.AdamSocket.SetAdamInformation(Advantech.Adam.AdamInfoType.NETWORK, 
						m_iTimeout[2], newAdamInfo, m_szLocalIP); 
					if(isAllValid)
					{
						//This function will save data to flash rom
						Advantech.Adam.AdamSocket.SetAdamInformation(Advantech.Adam.AdamInfoType.USERDEFINE, 
							m_iTimeout[2], newAdamInfo, m_szLocalIP); 
						UtClass.ShowMessage("NETWORK SETTING DONE", "Please change module mode and refresh device list.", BtnType.BtnOk);

						//We have to send "Reconnect"/"NetworkSettingChanged"
						if(newAdamInfo.IP[0] != cachedAdam.IP[0] ||
							newAdamInfo.IP[1] != cachedAdam.IP[1] ||
							newAdamInfo.IP[2] != cachedAdam.IP[2] ||
							newAdamInfo.IP[3] != cachedAdam.IP[3])
						{
							//[Important]This case IP is changed, we let user refresh by himself
							newAdamInfo.CopyTo(ref cachedAdam);

							// The series type is read before Disconnect so the reconnect uses the
							// same type. The search page opens this form with no link (null).
							if(adamUDP != null)
							{
							// The series type is read before Disconnect so that Connect reuses it.
							iAdamSeriesType = adamUDP.AdamSeriesType;
							adamUDP.Disconnect();
							//[Important]If you use "Auto IP", you must have IP with value "0.0.0.0" 
							//is valid to connect firstly
							adamUDP.Connect(iAdamSeriesType, szConnectingIP, System.Net.Sockets.ProtocolType.Udp);
							}
						}
						else
						{
							byte[] byMac=new byte[6]; 
							Array.Copy(newAdamInfo.Mac,byMac,6);
							this.NetworkSettingChanged(byMac);
						}
					}
					else
					{
						UtClass.ShowMessage("NETWORK SETTING FAILED", "Please check network data and try again.", BtnType.BtnOk);
					}

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
				else if(this.frmPwd.LastResult == PasswordResult.PasswordInvalid)
				{
					UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk);
				}
				else if(this.frmPwd.LastResult == PasswordResult.ConnectFail)
				{
					UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk);
				}

				// The password form is disposed after each attempt, so every Apply click builds a
				// new one.
				this.frmPwd.Dispose();
				this.frmPwd = null;
			}

			newAdamInfo = null;

			if(isAllValid == true)
			{
				// Setting DialogResult closes the form when it was shown modally.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		//Usage: Modify 4000, 6000 series
		private void btnApplyNetwork2_Click(object sender, System.EventArgs e)
		{
			int i;
			Advantech.Adam.AdamInformation cachedAdam =
				(Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];
			Advantech.Adam.AdamInformation newAdamInfo =
				new Advantech.Adam.AdamInformation();
			bool isAllValid = true;

			// Works on a copy, so the cached entry changes only through the CopyTo calls after a
			// successful write.
			cachedAdam.CopyTo(ref newAdamInfo);

			if(this.IsValidIP(this.txtIPAddress.Text, ref newAdamInfo) == false)
			{
				UtClass.ShowMessage("INVALID IP ADDRESS", "Please check the IP Address format.", BtnType.BtnOk);
				isAllValid = false;
			}
			else
			{
				//We don't assign IP value to ClientIP if this module is in init mode.
				//[Note]This function can support "Auto IP" mode also.
				//Update ClientIP
				if(newAdamInfo.ModuleStatus[0] == 0x00 &&
					(newAdamInfo.ModuleStatus[1] & 0x01) == 0x00)
				{
					for(i = 0; i < newAdamInfo.IP.Length; i++)
					{
						newAdamInfo.ClientIP[i] = newAdamInfo.IP[i];
					}
				}
			}

			if(isAllValid == true)
			{
				if(this.IsValidSubnet(this.txtSubnetAddress.Text, ref newAdamInfo) == false)
				{
					UtClass.ShowMessage("INVALID SUBNET MASK", "Please check the Subnet Mask format.", BtnType.BtnOk);
					isAllValid = false;
				}
			}

			if(isAllValid == true)
			{
				//Check that the IP class is A, B or C
				if(!WISEStudio.ClassBasicFcn.IsValidIPClass(this.txtIPAddress.Text, this.txtSubnetAddress.Text))
				{
					isAllValid = false;
				}
			}

			if(isAllValid == true)
			{
				if(this.IsValidGateway(this.txtDefaultGateway.Text, ref newAdamInfo) == false)
				{
					UtClass.ShowMessage("INVALID DEFAULT GATEWAY", "Please check the Default Gateway format.", BtnType.BtnOk);
					isAllValid = false;
				}
			}

			if(isAllValid == true)
			{
				if(this.IsValidPortNumber(ref newAdamInfo) == false)
				{
					UtClass.ShowMessage("INVALID PORT NUMBER", "Please check the Port Number!", BtnType.BtnOk);
					isAllValid = false;
				}
			}

			// Unlike the other apply handler, this one can send Auto IP as mode 2.
			switch(this.m_EthernetMode)
			{
				case EthernetMode.Static:
					newAdamInfo.EthernetMode = 0;
					break;
				case EthernetMode.DHCP:
					newAdamInfo.EthernetMode = 1;
					break;
				case EthernetMode.AutoIP:
					newAdamInfo.EthernetMode = 2;
					break;
			}

			if(isAllValid == true)
			{
				isAllValid = false;
				this.frmPwd = new FormPassword(newAdamInfo.Password.Trim());
				this.frmPwd.ShowDialog();
				if(this.frmPwd.LastResult == PasswordResult.PasswordOK)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					
					isAllValid = Advantech.Adam.AdamSocket.SetAdamInformation(Advantech.Adam.AdamInfoType.NETWORK, 
						m_iTimeout[2], newAdamInfo, m_szLocalIP);

					if(isAllValid)
					{
						//This function will save data to flash rom
						if(newAdamInfo.ModuleStatus[0] == 0x00 &&
							(newAdamInfo.ModuleStatus[1] & 0x01) == 0x00)
						{
							Advantech.Adam.AdamSocket.SetAdamInformation(Advantech.Adam.AdamInfoType.USERDEFINE, 
								m_iTimeout[2], newAdamInfo, m_szLocalIP); 
						}

						UtClass.ShowMessage("NETWORK SETTING DONE", "Please wait for a while, then press OK.", BtnType.BtnOk);

						//We have to send "NetworkSettingChanged"
						if(newAdamInfo.IP[0] != cachedAdam.IP[0] ||
							newAdamInfo.IP[1] != cachedAdam.IP[1] ||
							newAdamInfo.IP[2] != cachedAdam.IP[2] ||
							newAdamInfo.IP[3] != cachedAdam.IP[3])
						{
							newAdamInfo.CopyTo(ref cachedAdam);
						}
						else
						{
							if(newAdamInfo.ModuleStatus[0] == 0x00 &&
								(newAdamInfo.ModuleStatus[1] & 0x01) == 0x00)
							{
								byte[] byMac = new byte[6];
								Array.Copy(newAdamInfo.Mac,byMac,6);
								this.NetworkSettingChanged(byMac);
							}
							else
							{
								newAdamInfo.CopyTo(ref cachedAdam);
							}
						}
					}
					else
					{
						UtClass.ShowMessage("NETWORK SETTING FAILED", "Please check network data and try again.", BtnType.BtnOk);
					}

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
				else if(this.frmPwd.LastResult == PasswordResult.PasswordInvalid)
				{
					UtClass.ShowMessage("INVALID PASSWORD", "Please try again.", BtnType.BtnOk);
				}
				else if(this.frmPwd.LastResult == PasswordResult.ConnectFail)
				{
					UtClass.ShowMessage("CONNECT FAILED", "Please check the connection between PC and module.", BtnType.BtnOk);
				}

				this.frmPwd.Dispose();
				this.frmPwd = null;
			}
			
			newAdamInfo = null;

			if(isAllValid == true)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		/// <summary>
		/// Static enables the whole address table, including the already disabled MAC box. DHCP and
		/// Auto IP disable it, because the module is not given fixed addresses in those modes.
		/// </summary>
		private void ChangeIpConfigOption()
		{
			switch(m_EthernetMode)
			{
				case EthernetMode.Static:
				{
					this.panelNetworkSettingInfo.Enabled = true;
					break;
				}
				case EthernetMode.DHCP:
				{
					this.panelNetworkSettingInfo.Enabled = false;
					break;
				}
				case EthernetMode.AutoIP:
				{
					this.panelNetworkSettingInfo.Enabled = false;
					break;
				}
				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// CheckedChanged fires on both check and uncheck. The mode changes only on check, and
		/// ChangeIpConfigOption reads whatever mode is current.
		/// </summary>
		private void rdobtStatic_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdobtStatic.Checked == true)
			{
				this.m_EthernetMode = EthernetMode.Static;
			}

			ChangeIpConfigOption();
		}

		private void rdobtDhcp_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdobtDhcp.Checked == true)
			{
				this.m_EthernetMode = EthernetMode.DHCP;
			}

			ChangeIpConfigOption();
		}

		private void rdobtApipa_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rdobtApipa.Checked == true)
			{
				this.m_EthernetMode = EthernetMode.AutoIP;
			}

			ChangeIpConfigOption();
		}

		private void btnResetPasswordFun_Click(object sender, System.EventArgs e)
		{
			// The two-byte control command is attached to a copy of the entry before the
			// RestoreFactDefault command is sent.
			byte[] byCmd = new byte[] { 0x00, 0x00 };
			Advantech.Adam.AdamInformation cachedAdam =
				(Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];

			Advantech.Adam.AdamInformation newAdamInfo =
				new Advantech.Adam.AdamInformation();

			cachedAdam.CopyTo(ref newAdamInfo);
			newAdamInfo.SetModuleControlCmd(byCmd);

			if(UtClass.SendModuleControlCmdEx(ModuleControlCmdType.RestoreFactDefault, m_iTimeout[2], 
				newAdamInfo) == true)
			{
				//[Important]We should tell client user that the IP is different with 
				//original one. The original IP will be restored after he refresh his 
				//device list.
				UtClass.ShowMessage("RESET PASSWORD", "Please power-off the module within 10 seconds...", BtnType.BtnOk);

				//We have to disconnect at first before send Mac address to client
				//New Mac will force client to disconnect the original module
				byte[] byMac = cachedAdam.Mac;
				// Raised with the cached entry's MAC; the form then closes with OK.
				this.NetworkSettingChanged(byMac);

				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			else
			{
				UtClass.ShowMessage("RESET PASSWORD FAILED", "Please check the connection and try again.", BtnType.BtnOk);
			}

			newAdamInfo = null;
		}

		/// <summary>
		/// The button text is the only record of the locate state. "Enable" in the text sends
		/// {0x00, 0x01} to turn locating on, and otherwise {0x00, 0x00} turns it off.
		/// </summary>
		private void btnLocateFun_Click(object sender, System.EventArgs e)
		{
			byte[] byCmd1 = new byte[] { 0x00, 0x01 };
			byte[] byCmd2 = new byte[] { 0x00, 0x00 };
			Advantech.Adam.AdamInformation cachedAdam =
				(Advantech.Adam.AdamInformation)this.adamList[this.m_iIndex];
			
			Advantech.Adam.AdamInformation newAdamInfo =
				new Advantech.Adam.AdamInformation();

			cachedAdam.CopyTo(ref newAdamInfo);

			//Only for 6000 series

			//locate on, Status: [0] on [1] off
			//locate off, Status: [1] off

			if(this.btnLocateFun.Text.Contains("Enable"))
			{	
				newAdamInfo.SetModuleControlCmd(byCmd1);

				if(UtClass.SendModuleControlCmdEx(ModuleControlCmdType.SetLocateStatus, m_iTimeout[2], 
					newAdamInfo) == true)
				{
					// The label flips only after the command succeeds; a failure keeps the old
					// text, so the next click sends the same command again.
					this.btnLocateFun.Text = "Locate Disable";
				}
				else
				{
					UtClass.ShowMessage("LOCATE FAILED", "Please check the connection and try again.", BtnType.BtnOk);
				}
			}
			else
			{
				newAdamInfo.SetModuleControlCmd(byCmd2);

				if(UtClass.SendModuleControlCmdEx(ModuleControlCmdType.SetLocateStatus, m_iTimeout[2], 
					newAdamInfo) == true)
				{
					this.btnLocateFun.Text = "Locate Enable";
				}
				else
				{
					UtClass.ShowMessage("LOCATE FAILED", "Please check the connection and try again.", BtnType.BtnOk);
				}
			}

			newAdamInfo = null;
		}

		private void numPortNumber_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and backspace get through; IsValidPortNumber enforces the range on
			// Apply.
			if(e.KeyChar.CompareTo('0') >= 0 && e.KeyChar.CompareTo('9') <= 0)
			{
				e.Handled = false;
			}
			else if(e.KeyChar == 8)
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		private void FormAdamTCPOther2_Resize(object sender, System.EventArgs e)
		{
			//Note: In XP + .Net 1.0, regardless set FormBorderStyle 
			//to "FormBorderStyle.FixedDialog" or "Sizable=False",
			//there is no border and user still can resize window.
			//I hope both of 2 properties can restrict user from resizing window 
			//but it seems that there is only 1 property effective (or both 
			//properties are effective).
			//So in this function, we force specific size to be original size.
			//No matter "Sizable" is "True" or "False", user can not change
			//window size.
			//After compare result between XP + .Net 1.0 and Win7 + .Net 4.0,
			//we found that "Sizable = False" is useless. Only "FormBorderStyle"
			//is needed.

			if(this.Width != m_iWidth && m_iWidth > 0)
			{
				this.Width = m_iWidth;
				this.Height = m_iHeight;
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the size is captured only once after each Load.
			timer1.Enabled = false;
			//Get Real Width and Height
			m_iWidth = this.Width;
			m_iHeight = this.Height;
		}

        /// <summary>
        /// Subscribers receive the affected module's MAC as six bytes.
        /// </summary>
        public delegate void EventHandler_NetworkSettingChanged(byte[] byMac);
    }
}
