namespace WISEStudio
{
    partial class FormS235Modbus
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
            this.btnChangeMode = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.timerQuery = new System.Windows.Forms.Timer(this.components);
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button_export_cfg = new System.Windows.Forms.Button();
            this.button_import_fig = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnChangeMode
            // 
            this.btnChangeMode.Location = new System.Drawing.Point(100, 310);
            this.btnChangeMode.Margin = new System.Windows.Forms.Padding(2);
            this.btnChangeMode.Name = "btnChangeMode";
            this.btnChangeMode.Size = new System.Drawing.Size(175, 18);
            this.btnChangeMode.TabIndex = 3;
            this.btnChangeMode.Text = "Switch to Serial Protocol Mode";
            this.btnChangeMode.UseVisualStyleBackColor = true;
            this.btnChangeMode.Click += new System.EventHandler(this.btnChangeMode_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(105, 283);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Current Mode: Modbus/RTU";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(349, 310);
            this.btnTest.Margin = new System.Windows.Forms.Padding(2);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(56, 18);
            this.btnTest.TabIndex = 5;
            this.btnTest.Text = "button1";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // timerQuery
            // 
            this.timerQuery.Interval = 1000;
            this.timerQuery.Tick += new System.EventHandler(this.timerQuery_Tick);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.channel,
            this.name,
            this.value});
            this.dataGridView.Location = new System.Drawing.Point(29, 10);
            this.dataGridView.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowTemplate.Height = 27;
            this.dataGridView.Size = new System.Drawing.Size(376, 236);
            this.dataGridView.TabIndex = 6;
            // 
            // channel
            // 
            this.channel.HeaderText = "Channel";
            this.channel.Name = "channel";
            this.channel.ReadOnly = true;
            // 
            // name
            // 
            this.name.HeaderText = "Modbus Address";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // value
            // 
            this.value.HeaderText = "Value";
            this.value.Name = "value";
            this.value.ReadOnly = true;
            // 
            // button_export_cfg
            // 
            this.button_export_cfg.Location = new System.Drawing.Point(410, 12);
            this.button_export_cfg.Name = "button_export_cfg";
            this.button_export_cfg.Size = new System.Drawing.Size(106, 23);
            this.button_export_cfg.TabIndex = 7;
            this.button_export_cfg.Text = "Export Config. File";
            this.button_export_cfg.UseVisualStyleBackColor = true;
            this.button_export_cfg.Click += new System.EventHandler(this.button_export_cfg_Click);
            // 
            // button_import_fig
            // 
            this.button_import_fig.Location = new System.Drawing.Point(411, 42);
            this.button_import_fig.Name = "button_import_fig";
            this.button_import_fig.Size = new System.Drawing.Size(105, 23);
            this.button_import_fig.TabIndex = 8;
            this.button_import_fig.Text = "Import Config. File";
            this.button_import_fig.UseVisualStyleBackColor = true;
            this.button_import_fig.Click += new System.EventHandler(this.button_import_fig_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "cfg";
            this.openFileDialog.Filter = "CFG file (*.cfg)|*.cfg";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "cfg";
            this.saveFileDialog.Filter = "CFG file (*.cfg)|*.cfg";
            // 
            // FormS235Modbus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 382);
            this.Controls.Add(this.button_import_fig);
            this.Controls.Add(this.button_export_cfg);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnChangeMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormS235Modbus";
            this.Text = "FormS235Modbus";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormS235Modbus_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.FormS235Modbus_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnChangeMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Timer timerQuery;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn channel;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn value;
        private System.Windows.Forms.Button button_export_cfg;
        private System.Windows.Forms.Button button_import_fig;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
