namespace Advantech.AdamForm
{
    partial class FormAdamRESTfulEmbedHtml
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdamRESTfulEmbedHtml));
            this.labMsg = new System.Windows.Forms.Label();
            this.timerTimeOut = new System.Windows.Forms.Timer(this.components);
            this.panelEmbedHtml = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new MaterialSkin.Controls.MaterialMenuStrip();
            this.accountDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemRootAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAdminAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUserAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLoginPw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTxtLoginPw = new System.Windows.Forms.ToolStripTextBox();
            this.deviceInfoDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripTxtDeviceName = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripTxtDeviceDescription = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripTxtFwVer = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTxtMacAddr = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripTxtIpAddr = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripTxtSubnetAddr = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripTxtGatewayAddr = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTxtWebConfigUri = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripBtnShowQR = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnWifiSiteSurvey = new System.Windows.Forms.ToolStripButton();
            this.ComDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelEmbedHtml.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labMsg
            // 
            this.labMsg.AutoSize = true;
            this.labMsg.BackColor = System.Drawing.Color.Transparent;
            this.labMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.labMsg.Location = new System.Drawing.Point(93, 61);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(353, 20);
            this.labMsg.TabIndex = 1;
            this.labMsg.Text = "Timeout on navigation, Please check the module!";
            this.labMsg.Visible = false;
            // 
            // timerTimeOut
            // 
            this.timerTimeOut.Tick += new System.EventHandler(this.timerTimeOut_Tick);
            // 
            // panelEmbedHtml
            // 
            this.panelEmbedHtml.BackColor = System.Drawing.SystemColors.Window;
            this.panelEmbedHtml.Controls.Add(this.pictureBox);
            this.panelEmbedHtml.Controls.Add(this.labMsg);
            this.panelEmbedHtml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEmbedHtml.Location = new System.Drawing.Point(0, 32);
            this.panelEmbedHtml.Margin = new System.Windows.Forms.Padding(0);
            this.panelEmbedHtml.Name = "panelEmbedHtml";
            this.panelEmbedHtml.Size = new System.Drawing.Size(1020, 262);
            this.panelEmbedHtml.TabIndex = 1;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.InitialImage = global::WISEStudio.Properties.Resources.Animation;
            this.pictureBox.Location = new System.Drawing.Point(35, 49);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 44);
            this.pictureBox.TabIndex = 4;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.toolStrip1.Depth = 0;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Font = new System.Drawing.Font("Roboto", 10F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.accountDropDownButton,
            this.deviceInfoDropDownButton,
            this.toolStripBtnShowQR,
            this.toolStripBtnWifiSiteSurvey,
            this.ComDropDownButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.MouseState = MaterialSkin.MouseState.HOVER;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1020, 32);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // accountDropDownButton
            // 
            this.accountDropDownButton.AutoToolTip = false;
            this.accountDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRootAccount,
            this.toolStripMenuItemAdminAccount,
            this.toolStripMenuItemUserAccount,
            this.toolStripMenuItemLoginPw});
            this.accountDropDownButton.ForeColor = System.Drawing.SystemColors.GrayText;
            this.accountDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("accountDropDownButton.Image")));
            this.accountDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.accountDropDownButton.Name = "accountDropDownButton";
            this.accountDropDownButton.Size = new System.Drawing.Size(111, 25);
            this.accountDropDownButton.Text = "Login Info ";
            // 
            // toolStripMenuItemRootAccount
            // 
            this.toolStripMenuItemRootAccount.Checked = true;
            this.toolStripMenuItemRootAccount.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemRootAccount.Name = "toolStripMenuItemRootAccount";
            this.toolStripMenuItemRootAccount.Size = new System.Drawing.Size(139, 22);
            this.toolStripMenuItemRootAccount.Text = "root";
            this.toolStripMenuItemRootAccount.Click += new System.EventHandler(this.toolStripMenuItemRootAccount_Click);
            // 
            // toolStripMenuItemAdminAccount
            // 
            this.toolStripMenuItemAdminAccount.Name = "toolStripMenuItemAdminAccount";
            this.toolStripMenuItemAdminAccount.Size = new System.Drawing.Size(139, 22);
            this.toolStripMenuItemAdminAccount.Text = "admin";
            this.toolStripMenuItemAdminAccount.Click += new System.EventHandler(this.toolStripMenuItemAdminAccount_Click);
            // 
            // toolStripMenuItemUserAccount
            // 
            this.toolStripMenuItemUserAccount.Name = "toolStripMenuItemUserAccount";
            this.toolStripMenuItemUserAccount.Size = new System.Drawing.Size(139, 22);
            this.toolStripMenuItemUserAccount.Text = "user";
            this.toolStripMenuItemUserAccount.Click += new System.EventHandler(this.toolStripMenuItemUserAccount_Click);
            // 
            // toolStripMenuItemLoginPw
            // 
            this.toolStripMenuItemLoginPw.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTxtLoginPw});
            this.toolStripMenuItemLoginPw.Name = "toolStripMenuItemLoginPw";
            this.toolStripMenuItemLoginPw.Size = new System.Drawing.Size(139, 22);
            this.toolStripMenuItemLoginPw.Text = "Password";
            this.toolStripMenuItemLoginPw.Visible = false;
            // 
            // toolStripTxtLoginPw
            // 
            this.toolStripTxtLoginPw.BackColor = System.Drawing.Color.LightCyan;
            this.toolStripTxtLoginPw.MaxLength = 8;
            this.toolStripTxtLoginPw.Name = "toolStripTxtLoginPw";
            this.toolStripTxtLoginPw.Size = new System.Drawing.Size(80, 23);
            this.toolStripTxtLoginPw.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTxtLoginPw_KeyPress);
            // 
            // deviceInfoDropDownButton
            // 
            this.deviceInfoDropDownButton.AutoToolTip = false;
            this.deviceInfoDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTxtDeviceName,
            this.toolStripTxtDeviceDescription,
            this.toolStripTxtFwVer,
            this.toolStripSeparator1,
            this.toolStripTxtMacAddr,
            this.toolStripTxtIpAddr,
            this.toolStripTxtSubnetAddr,
            this.toolStripTxtGatewayAddr,
            this.toolStripSeparator2,
            this.toolStripTxtWebConfigUri});
            this.deviceInfoDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("deviceInfoDropDownButton.Image")));
            this.deviceInfoDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deviceInfoDropDownButton.Name = "deviceInfoDropDownButton";
            this.deviceInfoDropDownButton.Size = new System.Drawing.Size(113, 25);
            this.deviceInfoDropDownButton.Text = "Device Info";
            this.deviceInfoDropDownButton.DropDownOpening += new System.EventHandler(this.deviceInfoDropDownButton_DropDownOpening);
            // 
            // toolStripTxtDeviceName
            // 
            this.toolStripTxtDeviceName.BackColor = System.Drawing.Color.White;
            this.toolStripTxtDeviceName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtDeviceName.Enabled = false;
            this.toolStripTxtDeviceName.Name = "toolStripTxtDeviceName";
            this.toolStripTxtDeviceName.ReadOnly = true;
            this.toolStripTxtDeviceName.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtDeviceName.Tag = "Device Name : ";
            this.toolStripTxtDeviceName.Text = "Device Name : ";
            // 
            // toolStripTxtDeviceDescription
            // 
            this.toolStripTxtDeviceDescription.BackColor = System.Drawing.Color.White;
            this.toolStripTxtDeviceDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtDeviceDescription.Enabled = false;
            this.toolStripTxtDeviceDescription.Name = "toolStripTxtDeviceDescription";
            this.toolStripTxtDeviceDescription.ReadOnly = true;
            this.toolStripTxtDeviceDescription.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtDeviceDescription.Tag = "Device Description : ";
            this.toolStripTxtDeviceDescription.Text = "Device Description : ";
            // 
            // toolStripTxtFwVer
            // 
            this.toolStripTxtFwVer.BackColor = System.Drawing.Color.White;
            this.toolStripTxtFwVer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtFwVer.Enabled = false;
            this.toolStripTxtFwVer.Name = "toolStripTxtFwVer";
            this.toolStripTxtFwVer.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtFwVer.Tag = "Firmware Version : ";
            this.toolStripTxtFwVer.Text = "Firmware Version : ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripTxtMacAddr
            // 
            this.toolStripTxtMacAddr.BackColor = System.Drawing.Color.White;
            this.toolStripTxtMacAddr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtMacAddr.Enabled = false;
            this.toolStripTxtMacAddr.Name = "toolStripTxtMacAddr";
            this.toolStripTxtMacAddr.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtMacAddr.Tag = "MAC Address : ";
            this.toolStripTxtMacAddr.Text = "MAC Address : ";
            // 
            // toolStripTxtIpAddr
            // 
            this.toolStripTxtIpAddr.BackColor = System.Drawing.Color.White;
            this.toolStripTxtIpAddr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtIpAddr.Enabled = false;
            this.toolStripTxtIpAddr.Name = "toolStripTxtIpAddr";
            this.toolStripTxtIpAddr.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtIpAddr.Tag = "IP Address : ";
            this.toolStripTxtIpAddr.Text = "IP Address : ";
            // 
            // toolStripTxtSubnetAddr
            // 
            this.toolStripTxtSubnetAddr.BackColor = System.Drawing.Color.White;
            this.toolStripTxtSubnetAddr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtSubnetAddr.Enabled = false;
            this.toolStripTxtSubnetAddr.Name = "toolStripTxtSubnetAddr";
            this.toolStripTxtSubnetAddr.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtSubnetAddr.Tag = "Subnet Address : ";
            this.toolStripTxtSubnetAddr.Text = "Subnet Address : ";
            // 
            // toolStripTxtGatewayAddr
            // 
            this.toolStripTxtGatewayAddr.BackColor = System.Drawing.Color.White;
            this.toolStripTxtGatewayAddr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtGatewayAddr.Enabled = false;
            this.toolStripTxtGatewayAddr.Name = "toolStripTxtGatewayAddr";
            this.toolStripTxtGatewayAddr.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtGatewayAddr.Tag = "Default Gateway : ";
            this.toolStripTxtGatewayAddr.Text = "Default Gateway : ";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripTxtWebConfigUri
            // 
            this.toolStripTxtWebConfigUri.BackColor = System.Drawing.Color.White;
            this.toolStripTxtWebConfigUri.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.toolStripTxtWebConfigUri.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Underline);
            this.toolStripTxtWebConfigUri.ForeColor = System.Drawing.Color.Blue;
            this.toolStripTxtWebConfigUri.HideSelection = false;
            this.toolStripTxtWebConfigUri.Name = "toolStripTxtWebConfigUri";
            this.toolStripTxtWebConfigUri.ReadOnly = true;
            this.toolStripTxtWebConfigUri.Size = new System.Drawing.Size(250, 16);
            this.toolStripTxtWebConfigUri.Tag = "Web Config Uri : ";
            this.toolStripTxtWebConfigUri.Click += new System.EventHandler(this.toolStripTxtWebConfigUri_Click);
            this.toolStripTxtWebConfigUri.MouseHover += new System.EventHandler(this.toolStripTxtWebConfigUri_MouseHover);
            // 
            // toolStripBtnShowQR
            // 
            this.toolStripBtnShowQR.AutoToolTip = false;
            this.toolStripBtnShowQR.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnShowQR.Image")));
            this.toolStripBtnShowQR.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnShowQR.Name = "toolStripBtnShowQR";
            this.toolStripBtnShowQR.Size = new System.Drawing.Size(55, 25);
            this.toolStripBtnShowQR.Text = "QR";
            this.toolStripBtnShowQR.Click += new System.EventHandler(this.toolStripBtnShowQR_Click);
            // 
            // toolStripBtnWifiSiteSurvey
            // 
            this.toolStripBtnWifiSiteSurvey.AutoToolTip = false;
            this.toolStripBtnWifiSiteSurvey.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnWifiSiteSurvey.Image")));
            this.toolStripBtnWifiSiteSurvey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnWifiSiteSurvey.Name = "toolStripBtnWifiSiteSurvey";
            this.toolStripBtnWifiSiteSurvey.Size = new System.Drawing.Size(104, 25);
            this.toolStripBtnWifiSiteSurvey.Text = "Site Survey";
            this.toolStripBtnWifiSiteSurvey.Click += new System.EventHandler(this.toolStripBtnWifiSiteSurvey_Click);
            // 
            // ComDropDownButton
            // 
            this.ComDropDownButton.AutoToolTip = false;
            this.ComDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("ComDropDownButton.Image")));
            this.ComDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ComDropDownButton.Name = "ComDropDownButton";
            this.ComDropDownButton.Size = new System.Drawing.Size(76, 25);
            this.ComDropDownButton.Text = "COM";
            this.ComDropDownButton.Visible = false;
            this.ComDropDownButton.Click += new System.EventHandler(this.ComDropDownButton_Click);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelEmbedHtml, 0, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 37);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1020, 294);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // FormAdamRESTfulEmbedHtml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1024, 630);
            this.Controls.Add(this.tableLayoutPanel);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormAdamRESTfulEmbedHtml";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormAdamRESTfulEmbedHtml";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAdamRESTfulEmbedHtml_FormClosing);
            this.Load += new System.EventHandler(this.FormAdamRESTfulEmbedHtml_Load);
            this.Resize += new System.EventHandler(this.FormAdamRESTfulEmbedHtml_Resize);
            this.panelEmbedHtml.ResumeLayout(false);
            this.panelEmbedHtml.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.Timer timerTimeOut;
        private System.Windows.Forms.Panel panelEmbedHtml;
        private MaterialSkin.Controls.MaterialMenuStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton accountDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRootAccount;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAdminAccount;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUserAccount;
        private System.Windows.Forms.ToolStripDropDownButton deviceInfoDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLoginPw;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtLoginPw;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtDeviceName;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtDeviceDescription;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtFwVer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtMacAddr;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtIpAddr;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtSubnetAddr;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtGatewayAddr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox toolStripTxtWebConfigUri;
        private System.Windows.Forms.ToolStripButton toolStripBtnShowQR;
        private System.Windows.Forms.ToolStripDropDownButton ComDropDownButton;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.ToolStripButton toolStripBtnWifiSiteSurvey;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    }
}
