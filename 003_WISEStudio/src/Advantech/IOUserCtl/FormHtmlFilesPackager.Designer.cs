namespace Advantech.IOUserCtl
{
    partial class FormHtmlFilesPackager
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
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CompressProgress = new MetroFramework.Controls.MetroProgressBar();
            this.metroPanel1 = new MetroFramework.Controls.MetroPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Progress = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel7 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel6 = new MaterialSkin.Controls.MaterialLabel();
            this.cbxEncapsulatedType = new MaterialSkin.Controls.MaterialRadioButton();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.materialDivider3 = new MaterialSkin.Controls.MaterialDivider();
            this.labVersionIdInfo = new MaterialSkin.Controls.MaterialLabel();
            this.materialDivider1 = new MaterialSkin.Controls.MaterialDivider();
            this.txtSourceFolder = new LollipopFolderInPut();
            this.cbxGzipCompression = new MaterialSkin.Controls.MaterialCheckBox();
            this.txtSavePath = new LollipopFolderInPut();
            this.btnApply = new MaterialSkin.Controls.MaterialFlatButton();
            this.txtVersionIdInfo = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.btnRefresh = new MaterialSkin.Controls.MaterialFlatButton();
            this.dgvFileList = new MaterialSkin.Controls.MaterialListView();
            this.clmJoin = new System.Windows.Forms.ColumnHeader();
            this.clmNo = new System.Windows.Forms.ColumnHeader();
            this.clmOriginalFileSize = new System.Windows.Forms.ColumnHeader();
            this.clmPerCompressFileSize = new System.Windows.Forms.ColumnHeader();
            this.clmFileType = new System.Windows.Forms.ColumnHeader();
            this.clmFileName = new System.Windows.Forms.ColumnHeader();
            this.clmFilePath = new System.Windows.Forms.ColumnHeader();
            this.metroPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 45F;
            this.dataGridViewTextBoxColumn1.HeaderText = "No.";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 45;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 70F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Status";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 70;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Original Bytes";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.FillWeight = 120F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Compressed Bytes";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 120;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.FillWeight = 65F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Type";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 65;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.FillWeight = 155F;
            this.dataGridViewTextBoxColumn6.HeaderText = "File Name";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 155;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.FillWeight = 350F;
            this.dataGridViewTextBoxColumn7.HeaderText = "File Path";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 300;
            // 
            // CompressProgress
            // 
            this.CompressProgress.HideProgressText = false;
            this.CompressProgress.Location = new System.Drawing.Point(17, 406);
            this.CompressProgress.Name = "CompressProgress";
            this.CompressProgress.Size = new System.Drawing.Size(550, 21);
            this.CompressProgress.Step = 1;
            this.CompressProgress.TabIndex = 11;
            // 
            // metroPanel1
            // 
            this.metroPanel1.BackColor = System.Drawing.Color.White;
            this.metroPanel1.Controls.Add(this.CompressProgress);
            this.metroPanel1.Controls.Add(this.label4);
            this.metroPanel1.Controls.Add(this.label3);
            this.metroPanel1.Controls.Add(this.Progress);
            this.metroPanel1.Controls.Add(this.materialLabel2);
            this.metroPanel1.Controls.Add(this.materialLabel7);
            this.metroPanel1.Controls.Add(this.materialLabel6);
            this.metroPanel1.Controls.Add(this.cbxEncapsulatedType);
            this.metroPanel1.Controls.Add(this.materialLabel4);
            this.metroPanel1.Controls.Add(this.materialDivider3);
            this.metroPanel1.Controls.Add(this.labVersionIdInfo);
            this.metroPanel1.Controls.Add(this.materialDivider1);
            this.metroPanel1.Controls.Add(this.txtSourceFolder);
            this.metroPanel1.Controls.Add(this.cbxGzipCompression);
            this.metroPanel1.Controls.Add(this.txtSavePath);
            this.metroPanel1.Controls.Add(this.btnApply);
            this.metroPanel1.Controls.Add(this.txtVersionIdInfo);
            this.metroPanel1.Controls.Add(this.btnRefresh);
            this.metroPanel1.Controls.Add(this.dgvFileList);
            this.metroPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.metroPanel1.HorizontalScrollbar = true;
            this.metroPanel1.HorizontalScrollbarBarColor = true;
            this.metroPanel1.HorizontalScrollbarHighlightOnWheel = true;
            this.metroPanel1.HorizontalScrollbarSize = 15;
            this.metroPanel1.Location = new System.Drawing.Point(0, 0);
            this.metroPanel1.Name = "metroPanel1";
            this.metroPanel1.Size = new System.Drawing.Size(900, 465);
            this.metroPanel1.TabIndex = 12;
            this.metroPanel1.VerticalScrollbar = true;
            this.metroPanel1.VerticalScrollbarBarColor = true;
            this.metroPanel1.VerticalScrollbarHighlightOnWheel = true;
            this.metroPanel1.VerticalScrollbarSize = 15;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 516);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 15;
            this.label4.Text = "        ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(861, 165);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "        ";
            // 
            // Progress
            // 
            this.Progress.AutoSize = true;
            this.Progress.Depth = 0;
            this.Progress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.Progress.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.Progress.Location = new System.Drawing.Point(160, 386);
            this.Progress.MouseState = MaterialSkin.MouseState.HOVER;
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(116, 17);
            this.Progress.TabIndex = 10;
            this.Progress.Text = "Current Progress";
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Depth = 0;
            this.materialLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.materialLabel2.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel2.Location = new System.Drawing.Point(12, 12);
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(97, 17);
            this.materialLabel2.TabIndex = 0;
            this.materialLabel2.Text = "Source Folder";
            // 
            // materialLabel7
            // 
            this.materialLabel7.AutoSize = true;
            this.materialLabel7.Depth = 0;
            this.materialLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.materialLabel7.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel7.Location = new System.Drawing.Point(12, 386);
            this.materialLabel7.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel7.Name = "materialLabel7";
            this.materialLabel7.Size = new System.Drawing.Size(140, 17);
            this.materialLabel7.TabIndex = 9;
            this.materialLabel7.Text = "Compress Progress: ";
            // 
            // materialLabel6
            // 
            this.materialLabel6.AutoSize = true;
            this.materialLabel6.Depth = 0;
            this.materialLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.materialLabel6.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel6.Location = new System.Drawing.Point(12, 145);
            this.materialLabel6.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel6.Name = "materialLabel6";
            this.materialLabel6.Size = new System.Drawing.Size(56, 17);
            this.materialLabel6.TabIndex = 0;
            this.materialLabel6.Text = "File List";
            // 
            // cbxEncapsulatedType
            // 
            this.cbxEncapsulatedType.AutoSize = true;
            this.cbxEncapsulatedType.Checked = true;
            this.cbxEncapsulatedType.Depth = 0;
            this.cbxEncapsulatedType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cbxEncapsulatedType.Location = new System.Drawing.Point(12, 106);
            this.cbxEncapsulatedType.Margin = new System.Windows.Forms.Padding(0);
            this.cbxEncapsulatedType.MouseLocation = new System.Drawing.Point(-1, -1);
            this.cbxEncapsulatedType.MouseState = MaterialSkin.MouseState.HOVER;
            this.cbxEncapsulatedType.Name = "cbxEncapsulatedType";
            this.cbxEncapsulatedType.Ripple = true;
            this.cbxEncapsulatedType.Size = new System.Drawing.Size(268, 30);
            this.cbxEncapsulatedType.TabIndex = 8;
            this.cbxEncapsulatedType.TabStop = true;
            this.cbxEncapsulatedType.Text = "Encapsulated User's HTML File Format";
            this.cbxEncapsulatedType.UseVisualStyleBackColor = true;
            // 
            // materialLabel4
            // 
            this.materialLabel4.AutoSize = true;
            this.materialLabel4.Depth = 0;
            this.materialLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.materialLabel4.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.materialLabel4.Location = new System.Drawing.Point(12, 59);
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            this.materialLabel4.Size = new System.Drawing.Size(146, 17);
            this.materialLabel4.TabIndex = 0;
            this.materialLabel4.Text = "Destination File Name";
            // 
            // materialDivider3
            // 
            this.materialDivider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.materialDivider3.BackColor = System.Drawing.Color.FromArgb(31, 0, 0, 0);
            this.materialDivider3.Depth = 0;
            this.materialDivider3.Location = new System.Drawing.Point(0, 351);
            this.materialDivider3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider3.Name = "materialDivider3";
            this.materialDivider3.Size = new System.Drawing.Size(1363, 3);
            this.materialDivider3.TabIndex = 6;
            this.materialDivider3.Text = "materialDivider1";
            // 
            // labVersionIdInfo
            // 
            this.labVersionIdInfo.AutoSize = true;
            this.labVersionIdInfo.Depth = 0;
            this.labVersionIdInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.labVersionIdInfo.ForeColor = System.Drawing.Color.FromArgb(222, 0, 0, 0);
            this.labVersionIdInfo.Location = new System.Drawing.Point(191, 363);
            this.labVersionIdInfo.MouseState = MaterialSkin.MouseState.HOVER;
            this.labVersionIdInfo.Name = "labVersionIdInfo";
            this.labVersionIdInfo.Size = new System.Drawing.Size(104, 17);
            this.labVersionIdInfo.TabIndex = 0;
            this.labVersionIdInfo.Text = "EHF Version ID";
            this.labVersionIdInfo.Visible = false;
            // 
            // materialDivider1
            // 
            this.materialDivider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.materialDivider1.BackColor = System.Drawing.Color.FromArgb(31, 0, 0, 0);
            this.materialDivider1.Depth = 0;
            this.materialDivider1.Location = new System.Drawing.Point(1, 139);
            this.materialDivider1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider1.Name = "materialDivider1";
            this.materialDivider1.Size = new System.Drawing.Size(1363, 3);
            this.materialDivider1.TabIndex = 6;
            this.materialDivider1.Text = "materialDivider1";
            // 
            // txtSourceFolder
            // 
            this.txtSourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSourceFolder.FocusedColor = "#508ef5";
            this.txtSourceFolder.FontColor = "#999999";
            this.txtSourceFolder.IsEnabled = true;
            this.txtSourceFolder.Location = new System.Drawing.Point(16, 32);
            this.txtSourceFolder.MaxLength = 32767;
            this.txtSourceFolder.Name = "txtSourceFolder";
            this.txtSourceFolder.PointToDocument = false;
            this.txtSourceFolder.ReadOnly = false;
            this.txtSourceFolder.Size = new System.Drawing.Size(828, 24);
            this.txtSourceFolder.TabIndex = 1;
            this.txtSourceFolder.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtSourceFolder.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtSourceFolder.UseSystemPasswordChar = false;
            this.txtSourceFolder.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // cbxGzipCompression
            // 
            this.cbxGzipCompression.AutoSize = true;
            this.cbxGzipCompression.Checked = true;
            this.cbxGzipCompression.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxGzipCompression.Depth = 0;
            this.cbxGzipCompression.Font = new System.Drawing.Font("Roboto", 10F);
            this.cbxGzipCompression.Location = new System.Drawing.Point(12, 356);
            this.cbxGzipCompression.Margin = new System.Windows.Forms.Padding(0);
            this.cbxGzipCompression.MouseLocation = new System.Drawing.Point(-1, -1);
            this.cbxGzipCompression.MouseState = MaterialSkin.MouseState.HOVER;
            this.cbxGzipCompression.Name = "cbxGzipCompression";
            this.cbxGzipCompression.Ripple = true;
            this.cbxGzipCompression.Size = new System.Drawing.Size(143, 30);
            this.cbxGzipCompression.TabIndex = 5;
            this.cbxGzipCompression.Text = "Gzip Compression";
            this.cbxGzipCompression.UseVisualStyleBackColor = true;
            // 
            // txtSavePath
            // 
            this.txtSavePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSavePath.BackColor = System.Drawing.Color.White;
            this.txtSavePath.FocusedColor = "#508ef5";
            this.txtSavePath.FontColor = "#999999";
            this.txtSavePath.IsEnabled = true;
            this.txtSavePath.Location = new System.Drawing.Point(16, 79);
            this.txtSavePath.MaxLength = 32767;
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.PointToDocument = true;
            this.txtSavePath.ReadOnly = false;
            this.txtSavePath.Size = new System.Drawing.Size(828, 24);
            this.txtSavePath.TabIndex = 1;
            this.txtSavePath.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtSavePath.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtSavePath.UseSystemPasswordChar = false;
            this.txtSavePath.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnApply
            // 
            this.btnApply.AutoSize = true;
            this.btnApply.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnApply.Depth = 0;
            this.btnApply.Icon = null;
            this.btnApply.Location = new System.Drawing.Point(103, 431);
            this.btnApply.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnApply.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnApply.Name = "btnApply";
            this.btnApply.Primary = false;
            this.btnApply.Size = new System.Drawing.Size(63, 36);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // txtVersionIdInfo
            // 
            this.txtVersionIdInfo.Depth = 0;
            this.txtVersionIdInfo.Hint = "";
            this.txtVersionIdInfo.Location = new System.Drawing.Point(301, 363);
            this.txtVersionIdInfo.MaxLength = 32767;
            this.txtVersionIdInfo.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtVersionIdInfo.Name = "txtVersionIdInfo";
            this.txtVersionIdInfo.NumberOnly = false;
            this.txtVersionIdInfo.PasswordChar = '\0';
            this.txtVersionIdInfo.SelectedText = "";
            this.txtVersionIdInfo.SelectionLength = 0;
            this.txtVersionIdInfo.SelectionStart = 0;
            this.txtVersionIdInfo.Size = new System.Drawing.Size(97, 22);
            this.txtVersionIdInfo.TabIndex = 2;
            this.txtVersionIdInfo.TabStop = false;
            this.txtVersionIdInfo.Text = "A";
            this.txtVersionIdInfo.UseSystemPasswordChar = false;
            this.txtVersionIdInfo.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRefresh.Depth = 0;
            this.btnRefresh.Icon = null;
            this.btnRefresh.Location = new System.Drawing.Point(16, 431);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnRefresh.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Primary = false;
            this.btnRefresh.Size = new System.Drawing.Size(79, 36);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // dgvFileList
            // 
            this.dgvFileList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.dgvFileList.BackColor = System.Drawing.Color.White;
            this.dgvFileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFileList.CheckBoxes = true;
            this.dgvFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmJoin,
            this.clmNo,
            this.clmOriginalFileSize,
            this.clmPerCompressFileSize,
            this.clmFileType,
            this.clmFileName,
            this.clmFilePath});
            this.dgvFileList.Depth = 0;
            this.dgvFileList.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F);
            this.dgvFileList.FullRowSelect = true;
            this.dgvFileList.Location = new System.Drawing.Point(24, 165);
            this.dgvFileList.MouseLocation = new System.Drawing.Point(-1, -1);
            this.dgvFileList.MouseState = MaterialSkin.MouseState.OUT;
            this.dgvFileList.Name = "dgvFileList";
            this.dgvFileList.OwnerDraw = true;
            this.dgvFileList.Size = new System.Drawing.Size(832, 180);
            this.dgvFileList.TabIndex = 3;
            this.dgvFileList.UseCompatibleStateImageBehavior = false;
            this.dgvFileList.VerticalScrollbarBarColor = false;
            this.dgvFileList.VerticalScrollbarHighlightOnWheel = false;
            this.dgvFileList.VerticalScrollbarSize = 10;
            this.dgvFileList.View = System.Windows.Forms.View.Details;
            this.dgvFileList.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.dgvFileList_ColumnWidthChanging);
            this.dgvFileList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.dgvFileList_DrawColumnHeader);
            this.dgvFileList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.dgvFileList_DrawItem);
            this.dgvFileList.MouseCaptureChanged += new System.EventHandler(this.dgvFileList_MouseCaptureChanged);
            // 
            // clmJoin
            // 
            this.clmJoin.Text = "";
            this.clmJoin.Width = 36;
            // 
            // clmNo
            // 
            this.clmNo.Text = "No.";
            this.clmNo.Width = 55;
            // 
            // clmOriginalFileSize
            // 
            this.clmOriginalFileSize.Text = "Original Bytes";
            this.clmOriginalFileSize.Width = 155;
            // 
            // clmPerCompressFileSize
            // 
            this.clmPerCompressFileSize.Text = "Compressed Bytes";
            this.clmPerCompressFileSize.Width = 170;
            // 
            // clmFileType
            // 
            this.clmFileType.Text = "Type";
            this.clmFileType.Width = 67;
            // 
            // clmFileName
            // 
            this.clmFileName.Text = "File Name";
            this.clmFileName.Width = 144;
            // 
            // clmFilePath
            // 
            this.clmFilePath.Text = "File Path";
            this.clmFilePath.Width = 447;
            // 
            // FormHtmlFilesPackager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(900, 465);
            this.Controls.Add(this.metroPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormHtmlFilesPackager";
            this.Text = "Html Files Packager";
            this.metroPanel1.ResumeLayout(false);
            this.metroPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private LollipopFolderInPut txtSourceFolder;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private LollipopFolderInPut txtSavePath;
        private MaterialSkin.Controls.MaterialListView dgvFileList;
        private MaterialSkin.Controls.MaterialLabel materialLabel6;
        private MaterialSkin.Controls.MaterialFlatButton btnRefresh;
        private MaterialSkin.Controls.MaterialCheckBox cbxGzipCompression;
        private MaterialSkin.Controls.MaterialLabel labVersionIdInfo;
        private MaterialSkin.Controls.MaterialSingleLineTextField txtVersionIdInfo;
        private MaterialSkin.Controls.MaterialFlatButton btnApply;
        private MaterialSkin.Controls.MaterialDivider materialDivider1;
        private MaterialSkin.Controls.MaterialDivider materialDivider3;
        private MaterialSkin.Controls.MaterialRadioButton cbxEncapsulatedType;
        private System.Windows.Forms.ColumnHeader clmJoin;
        private System.Windows.Forms.ColumnHeader clmNo;
        private System.Windows.Forms.ColumnHeader clmOriginalFileSize;
        private System.Windows.Forms.ColumnHeader clmPerCompressFileSize;
        private System.Windows.Forms.ColumnHeader clmFileType;
        private System.Windows.Forms.ColumnHeader clmFileName;
        private System.Windows.Forms.ColumnHeader clmFilePath;
        private MaterialSkin.Controls.MaterialLabel materialLabel7;
        private MaterialSkin.Controls.MaterialLabel Progress;
        private MetroFramework.Controls.MetroProgressBar CompressProgress;
        private MetroFramework.Controls.MetroPanel metroPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
