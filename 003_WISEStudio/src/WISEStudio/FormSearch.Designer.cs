namespace WISEStudio
{
    partial class FormSearch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearch));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.WaitMessageWorker = new System.ComponentModel.BackgroundWorker();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ConnectBtn = new MaterialSkin.Controls.MaterialFlatButton();
            this.SettingBtn = new MaterialSkin.Controls.MaterialFlatButton();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.RefreshBtn = new MaterialSkin.Controls.MaterialFlatButton();
            this.materialContextMenuStrip1 = new MaterialSkin.Controls.MaterialContextMenuStrip();
            this.firmwareUpgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.withIPSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.withoutIPSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterDownloadModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leaveDownloadModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metroPanel1.SuspendLayout();
            this.materialContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "menu.png");
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // WaitMessageWorker
            // 
            this.WaitMessageWorker.WorkerReportsProgress = true;
            this.WaitMessageWorker.WorkerSupportsCancellation = true;
            this.WaitMessageWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WaitMessageWorker_DoWork);
            this.WaitMessageWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.WaitMessageWorker_RunWorkerCompleted);
            // 
            // metroPanel1
            // 
            this.metroPanel1.BackColor = System.Drawing.Color.White;
            this.metroPanel1.Controls.Add(this.listView1);
            this.metroPanel1.Controls.Add(this.label2);
            this.metroPanel1.Controls.Add(this.label1);
            this.metroPanel1.Controls.Add(this.ConnectBtn);
            this.metroPanel1.Controls.Add(this.SettingBtn);
            this.metroPanel1.Controls.Add(this.materialLabel1);
            this.metroPanel1.Controls.Add(this.RefreshBtn);
            this.metroPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.metroPanel1.HorizontalScrollbar = true;
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = true;
            this.metroPanel1.HorizontalScrollbarSize = 15;
            this.metroPanel1.Location = new System.Drawing.Point(0, 0);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(900, 480);
            this.metroPanel1.TabIndex = 4;
            this.metroPanel1.VerticalScrollbar = true;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = true;
            this.metroPanel1.VerticalScrollbarSize = 15;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listView1.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(15, 44);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(882, 340);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 21;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Device Name";
            this.columnHeader1.Width = 160;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "IP Address";
            this.columnHeader2.Width = 128;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Default Gateway";
            this.columnHeader3.Width = 128;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Subnet Mask";
            this.columnHeader4.Width = 128;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "MAC Address";
            this.columnHeader5.Width = 150;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Firmware Version";
            this.columnHeader6.Width = 128;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Option";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 447);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 17;
            this.label2.Text = "        ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(860, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "        ";
            // 
            // ConnectBtn
            // 
            this.ConnectBtn.AutoSize = true;
            this.ConnectBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ConnectBtn.Depth = 0;
            this.ConnectBtn.Icon = null;
            this.ConnectBtn.Location = new System.Drawing.Point(15, 405);
            this.ConnectBtn.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.ConnectBtn.MouseState = MaterialSkin.MouseState.HOVER;
            this.ConnectBtn.Name = "ConnectBtn";
            this.ConnectBtn.Primary = false;
            this.ConnectBtn.Size = new System.Drawing.Size(84, 36);
            this.ConnectBtn.TabIndex = 4;
            this.ConnectBtn.Text = "CONNECT";
            this.ConnectBtn.UseVisualStyleBackColor = true;
            this.ConnectBtn.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // SettingBtn
            // 
            this.SettingBtn.AutoSize = true;
            this.SettingBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SettingBtn.Depth = 0;
            this.SettingBtn.Icon = null;
            this.SettingBtn.Location = new System.Drawing.Point(107, 405);
            this.SettingBtn.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.SettingBtn.MouseState = MaterialSkin.MouseState.HOVER;
            this.SettingBtn.Name = "SettingBtn";
            this.SettingBtn.Primary = false;
            this.SettingBtn.Size = new System.Drawing.Size(77, 36);
            this.SettingBtn.TabIndex = 3;
            this.SettingBtn.Text = "SETTING";
            this.SettingBtn.UseVisualStyleBackColor = true;
            this.SettingBtn.Click += new System.EventHandler(this.SettingBtn_Click);
            // 
            // materialLabel1
            // 
            this.materialLabel1.AutoSize = true;
            this.materialLabel1.BackColor = System.Drawing.Color.White;
            this.materialLabel1.Depth = 0;
            this.materialLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.materialLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialLabel1.Location = new System.Drawing.Point(12, 10);
            this.materialLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            this.materialLabel1.Size = new System.Drawing.Size(125, 17);
            this.materialLabel1.TabIndex = 1;
            this.materialLabel1.Text = "Device Information";
            // 
            // RefreshBtn
            // 
            this.RefreshBtn.AutoSize = true;
            this.RefreshBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RefreshBtn.Depth = 0;
            this.RefreshBtn.Icon = null;
            this.RefreshBtn.Location = new System.Drawing.Point(192, 405);
            this.RefreshBtn.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.RefreshBtn.MouseState = MaterialSkin.MouseState.HOVER;
            this.RefreshBtn.Name = "RefreshBtn";
            this.RefreshBtn.Primary = false;
            this.RefreshBtn.Size = new System.Drawing.Size(79, 36);
            this.RefreshBtn.TabIndex = 2;
            this.RefreshBtn.Text = "REFRESH";
            this.RefreshBtn.UseVisualStyleBackColor = true;
            this.RefreshBtn.Click += new System.EventHandler(this.RefreshBtn_Click);
            // 
            // materialContextMenuStrip1
            // 
            this.materialContextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.materialContextMenuStrip1.Depth = 0;
            this.materialContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.settingToolStripMenuItem,
            this.toolStripSeparator1,
            this.firmwareUpgradeToolStripMenuItem,
            this.configurationImportToolStripMenuItem,
            this.configurationExportToolStripMenuItem,
            this.toolStripSeparator2,
            this.enterDownloadModeToolStripMenuItem,
            this.leaveDownloadModeToolStripMenuItem});
            this.materialContextMenuStrip1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialContextMenuStrip1.Name = "materialContextMenuStrip1";
            this.materialContextMenuStrip1.Size = new System.Drawing.Size(208, 170);
            // 
            // firmwareUpgradeToolStripMenuItem
            // 
            this.firmwareUpgradeToolStripMenuItem.Name = "firmwareUpgradeToolStripMenuItem";
            this.firmwareUpgradeToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.firmwareUpgradeToolStripMenuItem.Text = "Firmware Upgrade";
            this.firmwareUpgradeToolStripMenuItem.Click += new System.EventHandler(this.firmwareUpgradeToolStripMenuItem_Click);
            // 
            // configurationImportToolStripMenuItem
            // 
            this.configurationImportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.withIPSettingsToolStripMenuItem,
            this.withoutIPSettingsToolStripMenuItem});
            this.configurationImportToolStripMenuItem.Name = "configurationImportToolStripMenuItem";
            this.configurationImportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.configurationImportToolStripMenuItem.Text = "Configuration Import";
            // 
            // configurationExportToolStripMenuItem
            // 
            this.configurationExportToolStripMenuItem.Name = "configurationExportToolStripMenuItem";
            this.configurationExportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.configurationExportToolStripMenuItem.Text = "Configuration Export";
            this.configurationExportToolStripMenuItem.Click += new System.EventHandler(this.configurationExportToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.ConnectBtn_Click);
            // 
            // settingToolStripMenuItem
            // 
            this.settingToolStripMenuItem.Name = "settingToolStripMenuItem";
            this.settingToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.settingToolStripMenuItem.Text = "Setting";
            this.settingToolStripMenuItem.Click += new System.EventHandler(this.SettingBtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(190, 6);
            // 
            // withIPSettingsToolStripMenuItem
            // 
            this.withIPSettingsToolStripMenuItem.Name = "withIPSettingsToolStripMenuItem";
            this.withIPSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.withIPSettingsToolStripMenuItem.Text = "With IP Settings";
            this.withIPSettingsToolStripMenuItem.Click += new System.EventHandler(this.withIPSettingsToolStripMenuItem_Click);
            // 
            // withoutIPSettingsToolStripMenuItem
            // 
            this.withoutIPSettingsToolStripMenuItem.Name = "withoutIPSettingsToolStripMenuItem";
            this.withoutIPSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.withoutIPSettingsToolStripMenuItem.Text = "Without IP Settings";
            this.withoutIPSettingsToolStripMenuItem.Click += new System.EventHandler(this.withoutIPSettingsToolStripMenuItem_Click);
            // 
            // enterDownloadModeToolStripMenuItem
            // 
            this.enterDownloadModeToolStripMenuItem.Name = "enterDownloadModeToolStripMenuItem";
            this.enterDownloadModeToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.enterDownloadModeToolStripMenuItem.Text = "(Enter Engineering Mode)";
            this.enterDownloadModeToolStripMenuItem.Visible = false;
            this.enterDownloadModeToolStripMenuItem.Click += new System.EventHandler(this.enterDownloadModeToolStripMenuItem_Click);
            // 
            // leaveDownloadModeToolStripMenuItem
            // 
            this.leaveDownloadModeToolStripMenuItem.Name = "leaveDownloadModeToolStripMenuItem";
            this.leaveDownloadModeToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.leaveDownloadModeToolStripMenuItem.Text = "(Leave Engineering Mode)";
            this.leaveDownloadModeToolStripMenuItem.Visible = false;
            this.leaveDownloadModeToolStripMenuItem.Click += new System.EventHandler(this.leaveDownloadModeToolStripMenuItem_Click);
            // 
            // FormSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(900, 480);
            this.Controls.Add(this.metroPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSearch";
            this.Text = "FormSearch";
            this.Load += new System.EventHandler(this.FormSearch_Load);
            this.Resize += new System.EventHandler(this.FormSearch_Resize);
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            this.materialContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker WaitMessageWorker;
        private MaterialSkin.Controls.MaterialFlatButton RefreshBtn;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private System.Windows.Forms.Timer timer1;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private MaterialSkin.Controls.MaterialFlatButton ConnectBtn;
        private MaterialSkin.Controls.MaterialFlatButton SettingBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;        
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private MaterialSkin.Controls.MaterialContextMenuStrip materialContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem firmwareUpgradeToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ToolStripMenuItem configurationImportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationExportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem withIPSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem withoutIPSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enterDownloadModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leaveDownloadModeToolStripMenuItem;
    }
}
