namespace Advantech.AdamForm
{
    partial class FormWiseSiteSurvey
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWiseSiteSurvey));
            this.adamCtrlWifiSignalIndicator = new Advantech.Graph.AdamSignalIndicator();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.txtSSID = new MaterialSkin.Controls.MaterialLabel();
            this.txtClientIpAddr = new MaterialSkin.Controls.MaterialLabel();
            this.numListenPortNumberUp = new MaterialSkin.Controls.MaterialRaisedButton();
            this.materialRaisedButton3 = new MaterialSkin.Controls.MaterialRaisedButton();
            this.materialRaisedButton2 = new MaterialSkin.Controls.MaterialRaisedButton();
            this.numListenPortNumberDown = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnExit = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnStart = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnAgain = new MaterialSkin.Controls.MaterialFlatButton();
            this.materialProgressBar2 = new MaterialSkin.Controls.MaterialProgressBar();
            this.PortBar = new MaterialSkin.Controls.MaterialProgressBar();
            this.materialLabel5 = new MaterialSkin.Controls.MaterialLabel();
            this.labAvgGoodPackets = new MaterialSkin.Controls.MaterialLabel();
            this.labAvgSignalStrength = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel8 = new MaterialSkin.Controls.MaterialLabel();
            this.numListenPacketLength = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel7 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel3 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.materialDivider3 = new MaterialSkin.Controls.MaterialDivider();
            this.panel3 = new System.Windows.Forms.Panel();
            this.materialDivider1 = new MaterialSkin.Controls.MaterialDivider();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgViewWifiActivityInfo = new System.Windows.Forms.DataGridView();
            this.colWifiActivityInfoItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWifiActivityInfoContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.materialDivider2 = new MaterialSkin.Controls.MaterialDivider();
            this.FailCount = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.materialLabel6 = new MaterialSkin.Controls.MaterialLabel();
            this.ListenPortTrackBar = new MetroFramework.Controls.MetroTrackBar();
            this.numListenPortNumber = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.panelContent.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewWifiActivityInfo)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // adamCtrlWifiSignalIndicator
            // 
            this.adamCtrlWifiSignalIndicator.BackColor = System.Drawing.Color.White;
            this.adamCtrlWifiSignalIndicator.IndicatorOffColor = System.Drawing.Color.Gray;
            this.adamCtrlWifiSignalIndicator.IndicatorOnColor = System.Drawing.Color.Lime;
            this.adamCtrlWifiSignalIndicator.Location = new System.Drawing.Point(309, 24);
            this.adamCtrlWifiSignalIndicator.Margin = new System.Windows.Forms.Padding(4);
            this.adamCtrlWifiSignalIndicator.Maximum = 100F;
            this.adamCtrlWifiSignalIndicator.Minimum = 0F;
            this.adamCtrlWifiSignalIndicator.Name = "adamCtrlWifiSignalIndicator";
            this.adamCtrlWifiSignalIndicator.Shape = Advantech.Graph.Shape.Triangle;
            this.adamCtrlWifiSignalIndicator.Size = new System.Drawing.Size(176, 58);
            this.adamCtrlWifiSignalIndicator.TabIndex = 6;
            this.adamCtrlWifiSignalIndicator.Value = 0F;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // txtSSID
            // 
            this.txtSSID.AutoSize = true;
            this.txtSSID.BackColor = System.Drawing.Color.White;
            this.txtSSID.Depth = 0;
            this.txtSSID.Enabled = false;
            this.txtSSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txtSSID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.txtSSID.Location = new System.Drawing.Point(277, 51);
            this.txtSSID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.txtSSID.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtSSID.Name = "txtSSID";
            this.txtSSID.Size = new System.Drawing.Size(65, 20);
            this.txtSSID.TabIndex = 13;
            this.txtSSID.Text = "txtSSID";
            // 
            // txtClientIpAddr
            // 
            this.txtClientIpAddr.AutoSize = true;
            this.txtClientIpAddr.BackColor = System.Drawing.Color.White;
            this.txtClientIpAddr.Depth = 0;
            this.txtClientIpAddr.Enabled = false;
            this.txtClientIpAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txtClientIpAddr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.txtClientIpAddr.Location = new System.Drawing.Point(277, 21);
            this.txtClientIpAddr.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.txtClientIpAddr.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtClientIpAddr.Name = "txtClientIpAddr";
            this.txtClientIpAddr.Size = new System.Drawing.Size(114, 20);
            this.txtClientIpAddr.TabIndex = 13;
            this.txtClientIpAddr.Text = "txtClientIpAddr";
            // 
            // numListenPortNumberUp
            // 
            this.numListenPortNumberUp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.numListenPortNumberUp.Depth = 0;
            this.numListenPortNumberUp.Icon = null;
            this.numListenPortNumberUp.Location = new System.Drawing.Point(152, 83);
            this.numListenPortNumberUp.Margin = new System.Windows.Forms.Padding(4);
            this.numListenPortNumberUp.MouseState = MaterialSkin.MouseState.HOVER;
            this.numListenPortNumberUp.Name = "numListenPortNumberUp";
            this.numListenPortNumberUp.Primary = true;
            this.numListenPortNumberUp.Size = new System.Drawing.Size(19, 16);
            this.numListenPortNumberUp.TabIndex = 12;
            this.numListenPortNumberUp.Text = "+";
            this.numListenPortNumberUp.UseVisualStyleBackColor = true;
            this.numListenPortNumberUp.Visible = false;
            this.numListenPortNumberUp.Click += new System.EventHandler(this.numListenPortNumberUp_Click);
            // 
            // materialRaisedButton3
            // 
            this.materialRaisedButton3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.materialRaisedButton3.Depth = 0;
            this.materialRaisedButton3.Icon = null;
            this.materialRaisedButton3.Location = new System.Drawing.Point(258, 541);
            this.materialRaisedButton3.Margin = new System.Windows.Forms.Padding(4);
            this.materialRaisedButton3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialRaisedButton3.Name = "materialRaisedButton3";
            this.materialRaisedButton3.Primary = true;
            this.materialRaisedButton3.Size = new System.Drawing.Size(19, 16);
            this.materialRaisedButton3.TabIndex = 12;
            this.materialRaisedButton3.Text = "+";
            this.materialRaisedButton3.UseVisualStyleBackColor = true;
            this.materialRaisedButton3.Visible = false;
            // 
            // materialRaisedButton2
            // 
            this.materialRaisedButton2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.materialRaisedButton2.Depth = 0;
            this.materialRaisedButton2.Icon = null;
            this.materialRaisedButton2.Location = new System.Drawing.Point(157, 541);
            this.materialRaisedButton2.Margin = new System.Windows.Forms.Padding(4);
            this.materialRaisedButton2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialRaisedButton2.Name = "materialRaisedButton2";
            this.materialRaisedButton2.Primary = true;
            this.materialRaisedButton2.Size = new System.Drawing.Size(19, 16);
            this.materialRaisedButton2.TabIndex = 12;
            this.materialRaisedButton2.Text = "-";
            this.materialRaisedButton2.UseVisualStyleBackColor = true;
            this.materialRaisedButton2.Visible = false;
            // 
            // numListenPortNumberDown
            // 
            this.numListenPortNumberDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.numListenPortNumberDown.Depth = 0;
            this.numListenPortNumberDown.Icon = null;
            this.numListenPortNumberDown.Location = new System.Drawing.Point(126, 83);
            this.numListenPortNumberDown.Margin = new System.Windows.Forms.Padding(4);
            this.numListenPortNumberDown.MouseState = MaterialSkin.MouseState.HOVER;
            this.numListenPortNumberDown.Name = "numListenPortNumberDown";
            this.numListenPortNumberDown.Primary = true;
            this.numListenPortNumberDown.Size = new System.Drawing.Size(19, 16);
            this.numListenPortNumberDown.TabIndex = 12;
            this.numListenPortNumberDown.Text = "-";
            this.numListenPortNumberDown.UseVisualStyleBackColor = true;
            this.numListenPortNumberDown.Visible = false;
            this.numListenPortNumberDown.Click += new System.EventHandler(this.numListenPortNumberDown_Click);
            // 
            // btnExit
            // 
            this.btnExit.AutoSize = true;
            this.btnExit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExit.Depth = 0;
            this.btnExit.Icon = null;
            this.btnExit.Location = new System.Drawing.Point(568, 528);
            this.btnExit.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnExit.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnExit.Name = "btnExit";
            this.btnExit.Primary = false;
            this.btnExit.Size = new System.Drawing.Size(58, 36);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnStart
            // 
            this.btnStart.AutoSize = true;
            this.btnStart.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnStart.Depth = 0;
            this.btnStart.Icon = null;
            this.btnStart.Location = new System.Drawing.Point(472, 528);
            this.btnStart.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnStart.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnStart.Name = "btnStart";
            this.btnStart.Primary = false;
            this.btnStart.Size = new System.Drawing.Size(75, 36);
            this.btnStart.TabIndex = 10;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnAgain
            // 
            this.btnAgain.AutoSize = true;
            this.btnAgain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAgain.Depth = 0;
            this.btnAgain.Icon = null;
            this.btnAgain.Location = new System.Drawing.Point(355, 528);
            this.btnAgain.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnAgain.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnAgain.Name = "btnAgain";
            this.btnAgain.Primary = false;
            this.btnAgain.Size = new System.Drawing.Size(96, 36);
            this.btnAgain.TabIndex = 10;
            this.btnAgain.Text = "Restart";
            this.btnAgain.UseVisualStyleBackColor = true;
            this.btnAgain.Click += new System.EventHandler(this.btnAgain_Click);
            // 
            // materialProgressBar2
            // 
            this.materialProgressBar2.Depth = 0;
            this.materialProgressBar2.Location = new System.Drawing.Point(184, 544);
            this.materialProgressBar2.Margin = new System.Windows.Forms.Padding(4);
            this.materialProgressBar2.Maximum = 1460;
            this.materialProgressBar2.Minimum = 10;
            this.materialProgressBar2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialProgressBar2.Name = "materialProgressBar2";
            this.materialProgressBar2.Size = new System.Drawing.Size(67, 5);
            this.materialProgressBar2.Step = 1;
            this.materialProgressBar2.TabIndex = 9;
            this.materialProgressBar2.Value = 112;
            this.materialProgressBar2.Visible = false;
            // 
            // PortBar
            // 
            this.PortBar.Depth = 0;
            this.PortBar.Location = new System.Drawing.Point(179, 90);
            this.PortBar.Margin = new System.Windows.Forms.Padding(4);
            this.PortBar.Maximum = 65535;
            this.PortBar.MouseState = MaterialSkin.MouseState.HOVER;
            this.PortBar.Name = "PortBar";
            this.PortBar.Size = new System.Drawing.Size(52, 5);
            this.PortBar.Step = 1;
            this.PortBar.TabIndex = 8;
            this.PortBar.Value = 5050;
            this.PortBar.Visible = false;
            // 
            // materialLabel5
            // 
            this.materialLabel5.AutoSize = true;
            this.materialLabel5.BackColor = System.Drawing.Color.White;
            this.materialLabel5.Depth = 0;
            this.materialLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel5.Location = new System.Drawing.Point(26, 97);
            this.materialLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel5.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel5.Name = "materialLabel5";
            this.materialLabel5.Size = new System.Drawing.Size(136, 20);
            this.materialLabel5.TabIndex = 3;
            this.materialLabel5.Text = "Packet Error Rate";
            // 
            // labAvgGoodPackets
            // 
            this.labAvgGoodPackets.AutoSize = true;
            this.labAvgGoodPackets.BackColor = System.Drawing.Color.White;
            this.labAvgGoodPackets.Depth = 0;
            this.labAvgGoodPackets.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.labAvgGoodPackets.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labAvgGoodPackets.Location = new System.Drawing.Point(305, 97);
            this.labAvgGoodPackets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labAvgGoodPackets.MouseState = MaterialSkin.MouseState.HOVER;
            this.labAvgGoodPackets.Name = "labAvgGoodPackets";
            this.labAvgGoodPackets.Size = new System.Drawing.Size(154, 20);
            this.labAvgGoodPackets.TabIndex = 3;
            this.labAvgGoodPackets.Text = "labAvgGoodPackets";
            // 
            // labAvgSignalStrength
            // 
            this.labAvgSignalStrength.AutoSize = true;
            this.labAvgSignalStrength.BackColor = System.Drawing.Color.White;
            this.labAvgSignalStrength.Depth = 0;
            this.labAvgSignalStrength.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.labAvgSignalStrength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labAvgSignalStrength.Location = new System.Drawing.Point(493, 53);
            this.labAvgSignalStrength.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labAvgSignalStrength.MouseState = MaterialSkin.MouseState.HOVER;
            this.labAvgSignalStrength.Name = "labAvgSignalStrength";
            this.labAvgSignalStrength.Size = new System.Drawing.Size(27, 20);
            this.labAvgSignalStrength.TabIndex = 3;
            this.labAvgSignalStrength.Text = "db";
            // 
            // materialLabel4
            // 
            this.materialLabel4.AutoSize = true;
            this.materialLabel4.BackColor = System.Drawing.Color.White;
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel4.Location = new System.Drawing.Point(26, 43);
            this.materialLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(182, 20);
            this.materialLabel4.TabIndex = 3;
            this.materialLabel4.Text = "Average Signal Strength";
            // 
            // materialLabel8
            // 
            this.materialLabel8.AutoSize = true;
            this.materialLabel8.Depth = 0;
            this.materialLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel8.Location = new System.Drawing.Point(13, 532);
            this.materialLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel8.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel8.Name = "materialLabel8";
            this.materialLabel8.Size = new System.Drawing.Size(112, 20);
            this.materialLabel8.TabIndex = 3;
            this.materialLabel8.Text = "Packet Length";
            this.materialLabel8.Visible = false;
            // 
            // numListenPacketLength
            // 
            this.numListenPacketLength.AutoSize = true;
            this.numListenPacketLength.Depth = 0;
            this.numListenPacketLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.numListenPacketLength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.numListenPacketLength.Location = new System.Drawing.Point(184, 520);
            this.numListenPacketLength.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.numListenPacketLength.MouseState = MaterialSkin.MouseState.HOVER;
            this.numListenPacketLength.Name = "numListenPacketLength";
            this.numListenPacketLength.Size = new System.Drawing.Size(36, 20);
            this.numListenPacketLength.TabIndex = 3;
            this.numListenPacketLength.Text = "112";
            this.numListenPacketLength.Visible = false;
            // 
            // materialLabel7
            // 
            this.materialLabel7.AutoSize = true;
            this.materialLabel7.BackColor = System.Drawing.Color.White;
            this.materialLabel7.Depth = 0;
            this.materialLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel7.Location = new System.Drawing.Point(20, 81);
            this.materialLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel7.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel7.Name = "materialLabel7";
            this.materialLabel7.Size = new System.Drawing.Size(71, 20);
            this.materialLabel7.TabIndex = 3;
            this.materialLabel7.Text = "Use Port";
            // 
            // materialLabel3
            // 
            this.materialLabel3.AutoSize = true;
            this.materialLabel3.BackColor = System.Drawing.Color.White;
            this.materialLabel3.Depth = 0;
            this.materialLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel3.Location = new System.Drawing.Point(20, 21);
            this.materialLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel3.Name = "materialLabel3";
            this.materialLabel3.Size = new System.Drawing.Size(131, 20);
            this.materialLabel3.TabIndex = 3;
            this.materialLabel3.Text = "Client IP Address";
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.BackColor = System.Drawing.Color.White;
            this.materialLabel2.Depth = 0;
            this.materialLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel2.Location = new System.Drawing.Point(20, 51);
            this.materialLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(162, 20);
            this.materialLabel2.TabIndex = 3;
            this.materialLabel2.Text = "Network Name(SSID)";
            // 
            // panelContent
            // 
            this.panelContent.AutoScroll = true;
            this.panelContent.BackColor = System.Drawing.SystemColors.Window;
            this.panelContent.Controls.Add(this.materialDivider3);
            this.panelContent.Controls.Add(this.panel3);
            this.panelContent.Controls.Add(this.panel2);
            this.panelContent.Controls.Add(this.panel1);
            this.panelContent.Controls.Add(this.numListenPacketLength);
            this.panelContent.Controls.Add(this.materialLabel8);
            this.panelContent.Controls.Add(this.materialRaisedButton3);
            this.panelContent.Controls.Add(this.materialRaisedButton2);
            this.panelContent.Controls.Add(this.btnExit);
            this.panelContent.Controls.Add(this.materialProgressBar2);
            this.panelContent.Controls.Add(this.btnStart);
            this.panelContent.Controls.Add(this.btnAgain);
            this.panelContent.Location = new System.Drawing.Point(3, 49);
            this.panelContent.Margin = new System.Windows.Forms.Padding(4);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(651, 570);
            this.panelContent.TabIndex = 14;
            // 
            // materialDivider3
            // 
            this.materialDivider3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider3.Depth = 0;
            this.materialDivider3.Location = new System.Drawing.Point(0, 512);
            this.materialDivider3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider3.Name = "materialDivider3";
            this.materialDivider3.Size = new System.Drawing.Size(650, 1);
            this.materialDivider3.TabIndex = 26;
            this.materialDivider3.Text = "materialDivider3";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.materialDivider1);
            this.panel3.Controls.Add(this.adamCtrlWifiSignalIndicator);
            this.panel3.Controls.Add(this.materialLabel5);
            this.panel3.Controls.Add(this.labAvgGoodPackets);
            this.panel3.Controls.Add(this.labAvgSignalStrength);
            this.panel3.Controls.Add(this.materialLabel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 382);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(651, 124);
            this.panel3.TabIndex = 25;
            // 
            // materialDivider1
            // 
            this.materialDivider1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider1.Depth = 0;
            this.materialDivider1.Location = new System.Drawing.Point(0, 4);
            this.materialDivider1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider1.Name = "materialDivider1";
            this.materialDivider1.Size = new System.Drawing.Size(651, 1);
            this.materialDivider1.TabIndex = 7;
            this.materialDivider1.Text = "materialDivider1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgViewWifiActivityInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 133);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(651, 249);
            this.panel2.TabIndex = 24;
            // 
            // dgViewWifiActivityInfo
            // 
            this.dgViewWifiActivityInfo.AllowUserToAddRows = false;
            this.dgViewWifiActivityInfo.AllowUserToDeleteRows = false;
            this.dgViewWifiActivityInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgViewWifiActivityInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgViewWifiActivityInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewWifiActivityInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colWifiActivityInfoItem,
            this.colWifiActivityInfoContent});
            this.dgViewWifiActivityInfo.Location = new System.Drawing.Point(119, 3);
            this.dgViewWifiActivityInfo.Name = "dgViewWifiActivityInfo";
            this.dgViewWifiActivityInfo.ReadOnly = true;
            this.dgViewWifiActivityInfo.RowTemplate.Height = 27;
            this.dgViewWifiActivityInfo.Size = new System.Drawing.Size(414, 239);
            this.dgViewWifiActivityInfo.TabIndex = 22;
            // 
            // colWifiActivityInfoItem
            // 
            this.colWifiActivityInfoItem.HeaderText = "Item";
            this.colWifiActivityInfoItem.Name = "colWifiActivityInfoItem";
            this.colWifiActivityInfoItem.ReadOnly = true;
            // 
            // colWifiActivityInfoContent
            // 
            this.colWifiActivityInfoContent.HeaderText = "Content";
            this.colWifiActivityInfoContent.Name = "colWifiActivityInfoContent";
            this.colWifiActivityInfoContent.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.materialDivider2);
            this.panel1.Controls.Add(this.materialLabel3);
            this.panel1.Controls.Add(this.materialLabel7);
            this.panel1.Controls.Add(this.PortBar);
            this.panel1.Controls.Add(this.FailCount);
            this.panel1.Controls.Add(this.numListenPortNumberDown);
            this.panel1.Controls.Add(this.materialLabel6);
            this.panel1.Controls.Add(this.numListenPortNumberUp);
            this.panel1.Controls.Add(this.txtClientIpAddr);
            this.panel1.Controls.Add(this.ListenPortTrackBar);
            this.panel1.Controls.Add(this.materialLabel2);
            this.panel1.Controls.Add(this.txtSSID);
            this.panel1.Controls.Add(this.numListenPortNumber);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(651, 133);
            this.panel1.TabIndex = 23;
            // 
            // materialDivider2
            // 
            this.materialDivider2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider2.Depth = 0;
            this.materialDivider2.Location = new System.Drawing.Point(0, 123);
            this.materialDivider2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider2.Name = "materialDivider2";
            this.materialDivider2.Size = new System.Drawing.Size(650, 1);
            this.materialDivider2.TabIndex = 21;
            this.materialDivider2.Text = "materialDivider2";
            // 
            // FailCount
            // 
            this.FailCount.Depth = 0;
            this.FailCount.Hint = "";
            this.FailCount.Location = new System.Drawing.Point(495, 43);
            this.FailCount.Margin = new System.Windows.Forms.Padding(4);
            this.FailCount.MaxLength = 5;
            this.FailCount.MouseState = MaterialSkin.MouseState.HOVER;
            this.FailCount.Name = "FailCount";
            this.FailCount.NumberOnly = false;
            this.FailCount.PasswordChar = '\0';
            this.FailCount.SelectedText = "";
            this.FailCount.SelectionLength = 0;
            this.FailCount.SelectionStart = 0;
            this.FailCount.Size = new System.Drawing.Size(80, 26);
            this.FailCount.TabIndex = 20;
            this.FailCount.TabStop = false;
            this.FailCount.Text = "5";
            this.FailCount.UseSystemPasswordChar = false;
            this.FailCount.Visible = false;
            // 
            // materialLabel6
            // 
            this.materialLabel6.AutoSize = true;
            this.materialLabel6.Depth = 0;
            this.materialLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.materialLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel6.Location = new System.Drawing.Point(491, 21);
            this.materialLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.materialLabel6.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel6.Name = "materialLabel6";
            this.materialLabel6.Size = new System.Drawing.Size(81, 20);
            this.materialLabel6.TabIndex = 19;
            this.materialLabel6.Text = "Fail Count";
            this.materialLabel6.Visible = false;
            // 
            // ListenPortTrackBar
            // 
            this.ListenPortTrackBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(150)))), ((int)(((byte)(136)))));
            this.ListenPortTrackBar.Location = new System.Drawing.Point(281, 81);
            this.ListenPortTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.ListenPortTrackBar.Maximum = 65535;
            this.ListenPortTrackBar.Minimum = 1;
            this.ListenPortTrackBar.Name = "ListenPortTrackBar";
            this.ListenPortTrackBar.Size = new System.Drawing.Size(100, 29);
            this.ListenPortTrackBar.TabIndex = 17;
            this.ListenPortTrackBar.Text = "metroTrackBar1";
            this.ListenPortTrackBar.Value = 5050;
            this.ListenPortTrackBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ListenPortTrackBar_Scroll);
            // 
            // numListenPortNumber
            // 
            this.numListenPortNumber.BackColor = System.Drawing.Color.White;
            this.numListenPortNumber.Depth = 0;
            this.numListenPortNumber.Hint = "";
            this.numListenPortNumber.Location = new System.Drawing.Point(411, 81);
            this.numListenPortNumber.Margin = new System.Windows.Forms.Padding(4);
            this.numListenPortNumber.MaxLength = 5;
            this.numListenPortNumber.MouseState = MaterialSkin.MouseState.HOVER;
            this.numListenPortNumber.Name = "numListenPortNumber";
            this.numListenPortNumber.NumberOnly = false;
            this.numListenPortNumber.PasswordChar = '\0';
            this.numListenPortNumber.SelectedText = "";
            this.numListenPortNumber.SelectionLength = 0;
            this.numListenPortNumber.SelectionStart = 0;
            this.numListenPortNumber.Size = new System.Drawing.Size(92, 26);
            this.numListenPortNumber.TabIndex = 14;
            this.numListenPortNumber.TabStop = false;
            this.numListenPortNumber.UseSystemPasswordChar = false;
            this.numListenPortNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numListenPortNumber_KeyPress);
            // 
            // FormWiseSiteSurvey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(656, 624);
            this.ControlBox = false;
            this.Controls.Add(this.panelContent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWiseSiteSurvey";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WISE Wi-Fi Network Site Survey";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWiseSiteSurvey_FormClosing);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewWifiActivityInfo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private Advantech.Graph.AdamSignalIndicator adamCtrlWifiSignalIndicator;
        private System.Windows.Forms.Timer timer1;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private MaterialSkin.Controls.MaterialLabel materialLabel3;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private MaterialSkin.Controls.MaterialLabel materialLabel5;
        private MaterialSkin.Controls.MaterialProgressBar PortBar;
        private MaterialSkin.Controls.MaterialProgressBar materialProgressBar2;
        private MaterialSkin.Controls.MaterialFlatButton btnAgain;
        private MaterialSkin.Controls.MaterialFlatButton btnStart;
        private MaterialSkin.Controls.MaterialFlatButton btnExit;
        private MaterialSkin.Controls.MaterialLabel materialLabel7;
        private MaterialSkin.Controls.MaterialLabel materialLabel8;
        private MaterialSkin.Controls.MaterialLabel numListenPacketLength;
        private MaterialSkin.Controls.MaterialRaisedButton numListenPortNumberDown;
        private MaterialSkin.Controls.MaterialRaisedButton materialRaisedButton2;
        private MaterialSkin.Controls.MaterialRaisedButton materialRaisedButton3;
        private MaterialSkin.Controls.MaterialRaisedButton numListenPortNumberUp;
        private MaterialSkin.Controls.MaterialLabel labAvgSignalStrength;
        private MaterialSkin.Controls.MaterialLabel labAvgGoodPackets;
        private MaterialSkin.Controls.MaterialLabel txtClientIpAddr;
        private MaterialSkin.Controls.MaterialLabel txtSSID;
        private System.Windows.Forms.Panel panelContent;
        private MaterialSkin.Controls.MaterialSingleLineTextField numListenPortNumber;
        private MetroFramework.Controls.MetroTrackBar ListenPortTrackBar;
        private MaterialSkin.Controls.MaterialSingleLineTextField FailCount;
        private MaterialSkin.Controls.MaterialLabel materialLabel6;
        private System.Windows.Forms.DataGridView dgViewWifiActivityInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWifiActivityInfoItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWifiActivityInfoContent;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private MaterialSkin.Controls.MaterialDivider materialDivider1;
        private MaterialSkin.Controls.MaterialDivider materialDivider2;
        private MaterialSkin.Controls.MaterialDivider materialDivider3;
    }
}
