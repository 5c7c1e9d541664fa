namespace WISE_FW_Upgrade
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.deviceListBox = new System.Windows.Forms.GroupBox();
            this.deviceGridView = new System.Windows.Forms.DataGridView();
            this.settingBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dispatchType = new System.Windows.Forms.ComboBox();
            this.btnBrowseCsvFile = new System.Windows.Forms.Button();
            this.textCsvFileFullPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBrowseFwFile = new System.Windows.Forms.Button();
            this.textFwFileFullPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.actionBox = new System.Windows.Forms.GroupBox();
            this.btnExportCsv = new System.Windows.Forms.Button();
            this.chkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.scanGroupBox = new System.Windows.Forms.GroupBox();
            this.btnStopScan = new System.Windows.Forms.Button();
            this.miscGroupBox = new System.Windows.Forms.GroupBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.toolTipCsvFile = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxRestart = new System.Windows.Forms.GroupBox();
            this.btnStopRestart = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.deviceListBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceGridView)).BeginInit();
            this.settingBox.SuspendLayout();
            this.actionBox.SuspendLayout();
            this.scanGroupBox.SuspendLayout();
            this.miscGroupBox.SuspendLayout();
            this.groupBoxRestart.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceListBox
            // 
            resources.ApplyResources(this.deviceListBox, "deviceListBox");
            this.deviceListBox.Controls.Add(this.deviceGridView);
            this.deviceListBox.Name = "deviceListBox";
            this.deviceListBox.TabStop = false;
            // 
            // deviceGridView
            // 
            this.deviceGridView.AllowUserToAddRows = false;
            this.deviceGridView.BackgroundColor = System.Drawing.SystemColors.InactiveCaption;
            this.deviceGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.deviceGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.deviceGridView, "deviceGridView");
            this.deviceGridView.Name = "deviceGridView";
            this.deviceGridView.RowTemplate.Height = 27;
            this.deviceGridView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.deviceGridView_CellMouseLeave);
            this.deviceGridView.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.deviceGridView_CellMouseMove);
            // 
            // settingBox
            // 
            resources.ApplyResources(this.settingBox, "settingBox");
            this.settingBox.Controls.Add(this.label3);
            this.settingBox.Controls.Add(this.dispatchType);
            this.settingBox.Controls.Add(this.btnBrowseCsvFile);
            this.settingBox.Controls.Add(this.textCsvFileFullPath);
            this.settingBox.Controls.Add(this.label2);
            this.settingBox.Controls.Add(this.btnBrowseFwFile);
            this.settingBox.Controls.Add(this.textFwFileFullPath);
            this.settingBox.Controls.Add(this.label1);
            this.settingBox.Name = "settingBox";
            this.settingBox.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dispatchType
            // 
            this.dispatchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dispatchType.FormattingEnabled = true;
            this.dispatchType.Items.AddRange(new object[] {
            resources.GetString("dispatchType.Items"),
            resources.GetString("dispatchType.Items1"),
            resources.GetString("dispatchType.Items2"),
            resources.GetString("dispatchType.Items3")});
            resources.ApplyResources(this.dispatchType, "dispatchType");
            this.dispatchType.Name = "dispatchType";
            this.dispatchType.SelectedIndexChanged += new System.EventHandler(this.dispatchType_SelectedIndexChanged);
            // 
            // btnBrowseCsvFile
            // 
            resources.ApplyResources(this.btnBrowseCsvFile, "btnBrowseCsvFile");
            this.btnBrowseCsvFile.Name = "btnBrowseCsvFile";
            this.btnBrowseCsvFile.UseVisualStyleBackColor = true;
            this.btnBrowseCsvFile.Click += new System.EventHandler(this.btnBrowseCsvFile_Click);
            // 
            // textCsvFileFullPath
            // 
            resources.ApplyResources(this.textCsvFileFullPath, "textCsvFileFullPath");
            this.textCsvFileFullPath.Name = "textCsvFileFullPath";
            this.textCsvFileFullPath.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnBrowseFwFile
            // 
            resources.ApplyResources(this.btnBrowseFwFile, "btnBrowseFwFile");
            this.btnBrowseFwFile.Name = "btnBrowseFwFile";
            this.btnBrowseFwFile.UseVisualStyleBackColor = true;
            this.btnBrowseFwFile.Click += new System.EventHandler(this.btnBrowseFwFile_Click);
            // 
            // textFwFileFullPath
            // 
            resources.ApplyResources(this.textFwFileFullPath, "textFwFileFullPath");
            this.textFwFileFullPath.Name = "textFwFileFullPath";
            this.textFwFileFullPath.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // actionBox
            // 
            resources.ApplyResources(this.actionBox, "actionBox");
            this.actionBox.BackColor = System.Drawing.Color.White;
            this.actionBox.Controls.Add(this.btnStop);
            this.actionBox.Controls.Add(this.btnStart);
            this.actionBox.Name = "actionBox";
            this.actionBox.TabStop = false;
            // 
            // btnExportCsv
            // 
            resources.ApplyResources(this.btnExportCsv, "btnExportCsv");
            this.btnExportCsv.Name = "btnExportCsv";
            this.btnExportCsv.UseVisualStyleBackColor = true;
            this.btnExportCsv.Click += new System.EventHandler(this.btnExportCsv_Click);
            // 
            // chkBoxSelectAll
            // 
            resources.ApplyResources(this.chkBoxSelectAll, "chkBoxSelectAll");
            this.chkBoxSelectAll.Name = "chkBoxSelectAll";
            this.chkBoxSelectAll.UseVisualStyleBackColor = true;
            this.chkBoxSelectAll.CheckedChanged += new System.EventHandler(this.chkBoxSelectAll_CheckedChanged);
            // 
            // btnScan
            // 
            resources.ApplyResources(this.btnScan, "btnScan");
            this.btnScan.Name = "btnScan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // scanGroupBox
            // 
            resources.ApplyResources(this.scanGroupBox, "scanGroupBox");
            this.scanGroupBox.Controls.Add(this.btnStopScan);
            this.scanGroupBox.Controls.Add(this.btnScan);
            this.scanGroupBox.Name = "scanGroupBox";
            this.scanGroupBox.TabStop = false;
            // 
            // btnStopScan
            // 
            resources.ApplyResources(this.btnStopScan, "btnStopScan");
            this.btnStopScan.Name = "btnStopScan";
            this.btnStopScan.UseVisualStyleBackColor = true;
            this.btnStopScan.Click += new System.EventHandler(this.btnStopScan_Click);
            // 
            // miscGroupBox
            // 
            resources.ApplyResources(this.miscGroupBox, "miscGroupBox");
            this.miscGroupBox.Controls.Add(this.btnExit);
            this.miscGroupBox.Controls.Add(this.btnExportCsv);
            this.miscGroupBox.Name = "miscGroupBox";
            this.miscGroupBox.TabStop = false;
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // groupBoxRestart
            // 
            resources.ApplyResources(this.groupBoxRestart, "groupBoxRestart");
            this.groupBoxRestart.Controls.Add(this.btnStopRestart);
            this.groupBoxRestart.Controls.Add(this.btnRestart);
            this.groupBoxRestart.Name = "groupBoxRestart";
            this.groupBoxRestart.TabStop = false;
            // 
            // btnStopRestart
            // 
            resources.ApplyResources(this.btnStopRestart, "btnStopRestart");
            this.btnStopRestart.Name = "btnStopRestart";
            this.btnStopRestart.UseVisualStyleBackColor = true;
            this.btnStopRestart.Click += new System.EventHandler(this.btnStopRestart_Click);
            // 
            // btnRestart
            // 
            resources.ApplyResources(this.btnRestart, "btnRestart");
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.settingBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.miscGroupBox, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxRestart, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.actionBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.scanGroupBox, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.chkBoxSelectAll, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.deviceListBox, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.deviceListBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deviceGridView)).EndInit();
            this.settingBox.ResumeLayout(false);
            this.settingBox.PerformLayout();
            this.actionBox.ResumeLayout(false);
            this.scanGroupBox.ResumeLayout(false);
            this.miscGroupBox.ResumeLayout(false);
            this.groupBoxRestart.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox deviceListBox;
        private System.Windows.Forms.DataGridView deviceGridView;
        private System.Windows.Forms.GroupBox settingBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textFwFileFullPath;
        private System.Windows.Forms.Button btnBrowseFwFile;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox actionBox;
        private System.Windows.Forms.TextBox textCsvFileFullPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnBrowseCsvFile;
        private System.Windows.Forms.Button btnExportCsv;
        private System.Windows.Forms.CheckBox chkBoxSelectAll;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.GroupBox scanGroupBox;
        private System.Windows.Forms.GroupBox miscGroupBox;
        private System.Windows.Forms.Button btnStopScan;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ComboBox dispatchType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTipCsvFile;
        private System.Windows.Forms.GroupBox groupBoxRestart;
        private System.Windows.Forms.Button btnStopRestart;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
