namespace WISEStudio
{
  partial class FormMonitorEditMode
  {
    /// <summary>
    /// 設計工具所需的變數。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 清除任何使用中的資源。
    /// </summary>
    /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region 元件設計工具產生的程式碼

    /// <summary>
    /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
    /// 這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMonitorEditMode));
            this.ObjImageList = new System.Windows.Forms.ImageList(this.components);
            this.PanelTopology = new System.Windows.Forms.Panel();
            this.metroToolStrip1 = new ModernUISample.metro.MetroToolStrip();
            this.OpenXmlBtn = new System.Windows.Forms.ToolStripButton();
            this.ScanBtn = new System.Windows.Forms.ToolStripButton();
            this.AddObjBtn = new System.Windows.Forms.ToolStripButton();
            this.BackGroundBtn = new System.Windows.Forms.ToolStripButton();
            this.SaveXmlBtn = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.metroToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ObjImageList
            // 
            this.ObjImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ObjImageList.ImageStream")));
            this.ObjImageList.TransparentColor = System.Drawing.SystemColors.Control;
            this.ObjImageList.Images.SetKeyName(0, "WISE4000.png");
            this.ObjImageList.Images.SetKeyName(1, "WISE4200.png");
            this.ObjImageList.Images.SetKeyName(2, "WISE4400.png");
            this.ObjImageList.Images.SetKeyName(3, "WISE4600.png");
            this.ObjImageList.Images.SetKeyName(4, "pc.png");
            this.ObjImageList.Images.SetKeyName(5, "Router.png");
            // 
            // PanelTopology
            // 
            this.PanelTopology.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelTopology.AutoScroll = true;
            this.PanelTopology.BackColor = System.Drawing.Color.White;
            this.PanelTopology.Location = new System.Drawing.Point(0, 34);
            this.PanelTopology.Name = "PanelTopology";
            this.PanelTopology.Size = new System.Drawing.Size(830, 516);
            this.PanelTopology.TabIndex = 1;
            this.PanelTopology.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelTopology_Paint);
            this.PanelTopology.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseDoubleClick);
            this.PanelTopology.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseDown);
            this.PanelTopology.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseMove);
            this.PanelTopology.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelTopology_MouseUp);
            // 
            // metroToolStrip1
            // 
            this.metroToolStrip1.AutoSize = false;
            this.metroToolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(125)))), ((int)(((byte)(139)))));
            this.metroToolStrip1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.metroToolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.metroToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.metroToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenXmlBtn,
            this.ScanBtn,
            this.AddObjBtn,
            this.BackGroundBtn,
            this.SaveXmlBtn});
            this.metroToolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.metroToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.metroToolStrip1.Name = "metroToolStrip1";
            this.metroToolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.metroToolStrip1.Size = new System.Drawing.Size(830, 39);
            this.metroToolStrip1.TabIndex = 10;
            this.metroToolStrip1.Text = "metroToolStrip1";
            // 
            // OpenXmlBtn
            // 
            this.OpenXmlBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.OpenXmlBtn.Image = global::WISEStudio.Properties.Resources.Avosoft_Warm_Toolbar_Folder_open;
            this.OpenXmlBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.OpenXmlBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenXmlBtn.Name = "OpenXmlBtn";
            this.OpenXmlBtn.Padding = new System.Windows.Forms.Padding(10);
            this.OpenXmlBtn.Size = new System.Drawing.Size(161, 36);
            this.OpenXmlBtn.Text = "Open XML File";
            this.OpenXmlBtn.Click += new System.EventHandler(this.OpenXmlBtn_Click);
            // 
            // ScanBtn
            // 
            this.ScanBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.ScanBtn.Image = ((System.Drawing.Image)(resources.GetObject("ScanBtn.Image")));
            this.ScanBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ScanBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ScanBtn.Name = "ScanBtn";
            this.ScanBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ScanBtn.Size = new System.Drawing.Size(142, 36);
            this.ScanBtn.Text = "Search Device";
            this.ScanBtn.Click += new System.EventHandler(this.ScanBtn_Click);
            // 
            // AddObjBtn
            // 
            this.AddObjBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.AddObjBtn.Image = ((System.Drawing.Image)(resources.GetObject("AddObjBtn.Image")));
            this.AddObjBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.AddObjBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddObjBtn.Name = "AddObjBtn";
            this.AddObjBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.AddObjBtn.Size = new System.Drawing.Size(126, 36);
            this.AddObjBtn.Text = "Add Device";
            this.AddObjBtn.Click += new System.EventHandler(this.AddObjBtn_Click);
            // 
            // BackGroundBtn
            // 
            this.BackGroundBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.BackGroundBtn.Image = ((System.Drawing.Image)(resources.GetObject("BackGroundBtn.Image")));
            this.BackGroundBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.BackGroundBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BackGroundBtn.Name = "BackGroundBtn";
            this.BackGroundBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.BackGroundBtn.Size = new System.Drawing.Size(211, 36);
            this.BackGroundBtn.Text = "Load Background Image";
            this.BackGroundBtn.Click += new System.EventHandler(this.BackGroundBtn_Click);
            // 
            // SaveXmlBtn
            // 
            this.SaveXmlBtn.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.SaveXmlBtn.Image = ((System.Drawing.Image)(resources.GetObject("SaveXmlBtn.Image")));
            this.SaveXmlBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SaveXmlBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveXmlBtn.Name = "SaveXmlBtn";
            this.SaveXmlBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.SaveXmlBtn.Size = new System.Drawing.Size(170, 36);
            this.SaveXmlBtn.Text = "Export to XML File";
            this.SaveXmlBtn.Click += new System.EventHandler(this.SaveXmlBtn_Click);
            // 
            // FormMonitorEditMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(830, 550);
            this.Controls.Add(this.metroToolStrip1);
            this.Controls.Add(this.PanelTopology);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormMonitorEditMode";
            this.Text = "FormWISEMonitor";
            this.metroToolStrip1.ResumeLayout(false);
            this.metroToolStrip1.PerformLayout();
            this.ResumeLayout(false);

    }

    #endregion

        private System.Windows.Forms.ImageList ObjImageList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel PanelTopology;
        private ModernUISample.metro.MetroToolStrip metroToolStrip1;
        private System.Windows.Forms.ToolStripButton OpenXmlBtn;
        private System.Windows.Forms.ToolStripButton ScanBtn;
        private System.Windows.Forms.ToolStripButton AddObjBtn;
        private System.Windows.Forms.ToolStripButton BackGroundBtn;
        private System.Windows.Forms.ToolStripButton SaveXmlBtn;
    }
}
