namespace WISEStudio
{
    partial class FormWireless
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

#region Windows Form 設計工具產生的程式碼

/// <summary>
/// 此為支援設計工具所需的方法 - 請勿使用程式碼編輯器
/// 修改這個方法的內容。
/// </summary>
private void InitializeComponent()
{
this.WirelessTabSelector = new MaterialSkin.Controls.MaterialTabSelector();
this.WirelessTabControl = new MaterialSkin.Controls.MaterialTabControl();
this.Setting = new System.Windows.Forms.TabPage();
this.NetSettingTab = new MaterialSkin.Controls.MaterialTabControl();
this.APSelection = new System.Windows.Forms.TabPage();
this.EthSetting = new System.Windows.Forms.TabPage();
this.NetSettingTabSelector = new MaterialSkin.Controls.MaterialTabSelector();
this.Search = new System.Windows.Forms.TabPage();
this.Monitor = new System.Windows.Forms.TabPage();
this.MonitorTab = new MaterialSkin.Controls.MaterialTabControl();
this.EditMode = new System.Windows.Forms.TabPage();
this.ViewMode = new System.Windows.Forms.TabPage();
this.MonitorTabSelector = new MaterialSkin.Controls.MaterialTabSelector();
this.Config = new System.Windows.Forms.TabPage();
this.ConfigTabControl = new MaterialSkin.Controls.MaterialTabControl();
this.GroupConfig = new System.Windows.Forms.TabPage();
this.HTMLFile = new System.Windows.Forms.TabPage();
this.ConfigTabSelector = new MaterialSkin.Controls.MaterialTabSelector();
this.WirelessTabControl.SuspendLayout();
this.Setting.SuspendLayout();
this.NetSettingTab.SuspendLayout();
this.Monitor.SuspendLayout();
this.MonitorTab.SuspendLayout();
this.Config.SuspendLayout();
this.ConfigTabControl.SuspendLayout();
this.SuspendLayout();
// 
// WirelessTabSelector
// 
this.WirelessTabSelector.BaseTabControl = this.WirelessTabControl;
this.WirelessTabSelector.Depth = 0;
this.WirelessTabSelector.Dock = System.Windows.Forms.DockStyle.Top;
this.WirelessTabSelector.Location = new System.Drawing.Point(0, 0);
this.WirelessTabSelector.MouseState = MaterialSkin.MouseState.HOVER;
this.WirelessTabSelector.Name = "WirelessTabSelector";
this.WirelessTabSelector.Size = new System.Drawing.Size(689, 43);
this.WirelessTabSelector.TabIndex = 1;
this.WirelessTabSelector.Text = "materialTabSelector1";
// 
// WirelessTabControl
// 
this.WirelessTabControl.Controls.Add(this.Setting);
this.WirelessTabControl.Controls.Add(this.Search);
this.WirelessTabControl.Controls.Add(this.Monitor);
this.WirelessTabControl.Controls.Add(this.Config);
this.WirelessTabControl.Depth = 0;
this.WirelessTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
this.WirelessTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
this.WirelessTabControl.Location = new System.Drawing.Point(0, 43);
this.WirelessTabControl.Margin = new System.Windows.Forms.Padding(0);
this.WirelessTabControl.MouseState = MaterialSkin.MouseState.HOVER;
this.WirelessTabControl.Name = "WirelessTabControl";
this.WirelessTabControl.Padding = new System.Drawing.Point(0, 0);
this.WirelessTabControl.SelectedIndex = 0;
this.WirelessTabControl.Size = new System.Drawing.Size(689, 587);
this.WirelessTabControl.TabIndex = 0;
this.WirelessTabControl.SelectedIndexChanged += new System.EventHandler(this.WirelessTabControl_SelectedIndexChanged);
// 
// Setting
// 
this.Setting.BackColor = System.Drawing.Color.White;
this.Setting.Controls.Add(this.NetSettingTab);
this.Setting.Controls.Add(this.NetSettingTabSelector);
this.Setting.Location = new System.Drawing.Point(4, 24);
this.Setting.Name = "Setting";
this.Setting.Size = new System.Drawing.Size(681, 559);
this.Setting.TabIndex = 1;
this.Setting.Text = "Access Point";
// 
// NetSettingTab
// 
this.NetSettingTab.Controls.Add(this.APSelection);
this.NetSettingTab.Controls.Add(this.EthSetting);
this.NetSettingTab.Depth = 0;
this.NetSettingTab.Dock = System.Windows.Forms.DockStyle.Fill;
this.NetSettingTab.Location = new System.Drawing.Point(0, 43);
this.NetSettingTab.MouseState = MaterialSkin.MouseState.HOVER;
this.NetSettingTab.Name = "NetSettingTab";
this.NetSettingTab.SelectedIndex = 0;
this.NetSettingTab.Size = new System.Drawing.Size(681, 516);
this.NetSettingTab.TabIndex = 0;
this.NetSettingTab.SelectedIndexChanged += new System.EventHandler(this.NetSettingTab_SelectedIndexChanged);
// 
// APSelection
// 
this.APSelection.Location = new System.Drawing.Point(4, 24);
this.APSelection.Name = "APSelection";
this.APSelection.Padding = new System.Windows.Forms.Padding(3);
this.APSelection.Size = new System.Drawing.Size(673, 488);
this.APSelection.TabIndex = 1;
this.APSelection.Text = "AP Selection";
this.APSelection.UseVisualStyleBackColor = true;
// 
// EthSetting
// 
this.EthSetting.BackColor = System.Drawing.Color.White;
this.EthSetting.Location = new System.Drawing.Point(4, 24);
this.EthSetting.Name = "EthSetting";
this.EthSetting.Padding = new System.Windows.Forms.Padding(3);
this.EthSetting.Size = new System.Drawing.Size(669, 486);
this.EthSetting.TabIndex = 0;
this.EthSetting.Text = "Ethernet Setting";
// 
// NetSettingTabSelector
// 
this.NetSettingTabSelector.BaseTabControl = this.NetSettingTab;
this.NetSettingTabSelector.Depth = 0;
this.NetSettingTabSelector.Dock = System.Windows.Forms.DockStyle.Top;
this.NetSettingTabSelector.Location = new System.Drawing.Point(0, 0);
this.NetSettingTabSelector.MouseState = MaterialSkin.MouseState.HOVER;
this.NetSettingTabSelector.Name = "NetSettingTabSelector";
this.NetSettingTabSelector.Size = new System.Drawing.Size(681, 43);
this.NetSettingTabSelector.TabIndex = 1;
this.NetSettingTabSelector.Text = "materialTabSelector1";
// 
// Search
// 
this.Search.Location = new System.Drawing.Point(4, 24);
this.Search.Name = "Search";
this.Search.Size = new System.Drawing.Size(681, 559);
this.Search.TabIndex = 3;
this.Search.Text = "Device Search";
this.Search.UseVisualStyleBackColor = true;
// 
// Monitor
// 
this.Monitor.AutoScroll = true;
this.Monitor.Controls.Add(this.MonitorTab);
this.Monitor.Controls.Add(this.MonitorTabSelector);
this.Monitor.Location = new System.Drawing.Point(4, 24);
this.Monitor.Margin = new System.Windows.Forms.Padding(0);
this.Monitor.Name = "Monitor";
this.Monitor.Size = new System.Drawing.Size(681, 559);
this.Monitor.TabIndex = 0;
this.Monitor.Text = "Device Monitor";
this.Monitor.UseVisualStyleBackColor = true;
// 
// MonitorTab
// 
this.MonitorTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.MonitorTab.Controls.Add(this.EditMode);
this.MonitorTab.Controls.Add(this.ViewMode);
this.MonitorTab.Depth = 0;
this.MonitorTab.Location = new System.Drawing.Point(0, 43);
this.MonitorTab.Margin = new System.Windows.Forms.Padding(0);
this.MonitorTab.MouseState = MaterialSkin.MouseState.HOVER;
this.MonitorTab.Name = "MonitorTab";
this.MonitorTab.Padding = new System.Drawing.Point(0, 0);
this.MonitorTab.SelectedIndex = 0;
this.MonitorTab.Size = new System.Drawing.Size(681, 518);
this.MonitorTab.TabIndex = 1;
this.MonitorTab.SelectedIndexChanged += new System.EventHandler(this.MonitorTab_SelectedIndexChanged);
// 
// EditMode
// 
this.EditMode.AutoScroll = true;
this.EditMode.Location = new System.Drawing.Point(4, 24);
this.EditMode.Margin = new System.Windows.Forms.Padding(0);
this.EditMode.Name = "EditMode";
this.EditMode.Size = new System.Drawing.Size(673, 490);
this.EditMode.TabIndex = 0;
this.EditMode.Text = "Edit Mode";
this.EditMode.UseVisualStyleBackColor = true;
// 
// ViewMode
// 
this.ViewMode.AutoScroll = true;
this.ViewMode.Location = new System.Drawing.Point(4, 24);
this.ViewMode.Margin = new System.Windows.Forms.Padding(0);
this.ViewMode.Name = "ViewMode";
this.ViewMode.Size = new System.Drawing.Size(673, 492);
this.ViewMode.TabIndex = 1;
this.ViewMode.Text = "View Mode";
this.ViewMode.UseVisualStyleBackColor = true;
// 
// MonitorTabSelector
// 
this.MonitorTabSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.MonitorTabSelector.BaseTabControl = this.MonitorTab;
this.MonitorTabSelector.Depth = 0;
this.MonitorTabSelector.Location = new System.Drawing.Point(0, 0);
this.MonitorTabSelector.Margin = new System.Windows.Forms.Padding(0);
this.MonitorTabSelector.MouseState = MaterialSkin.MouseState.HOVER;
this.MonitorTabSelector.Name = "MonitorTabSelector";
this.MonitorTabSelector.Size = new System.Drawing.Size(941, 43);
this.MonitorTabSelector.TabIndex = 0;
this.MonitorTabSelector.Text = "materialTabSelector1";
// 
// Config
// 
this.Config.AutoScroll = true;
this.Config.Controls.Add(this.ConfigTabControl);
this.Config.Controls.Add(this.ConfigTabSelector);
this.Config.Location = new System.Drawing.Point(4, 24);
this.Config.Name = "Config";
this.Config.Size = new System.Drawing.Size(681, 559);
this.Config.TabIndex = 2;
this.Config.Text = "Device Configuration";
this.Config.UseVisualStyleBackColor = true;
// 
// ConfigTabControl
// 
this.ConfigTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.ConfigTabControl.Controls.Add(this.GroupConfig);
this.ConfigTabControl.Controls.Add(this.HTMLFile);
this.ConfigTabControl.Depth = 0;
this.ConfigTabControl.Location = new System.Drawing.Point(0, 43);
this.ConfigTabControl.MouseState = MaterialSkin.MouseState.HOVER;
this.ConfigTabControl.Name = "ConfigTabControl";
this.ConfigTabControl.SelectedIndex = 0;
this.ConfigTabControl.Size = new System.Drawing.Size(682, 519);
this.ConfigTabControl.TabIndex = 1;
this.ConfigTabControl.SelectedIndexChanged += new System.EventHandler(this.ConfigTabControl_SelectedIndexChanged);
// 
// GroupConfig
// 
this.GroupConfig.AutoScroll = true;
this.GroupConfig.Location = new System.Drawing.Point(4, 24);
this.GroupConfig.Name = "GroupConfig";
this.GroupConfig.Padding = new System.Windows.Forms.Padding(3);
this.GroupConfig.Size = new System.Drawing.Size(674, 491);
this.GroupConfig.TabIndex = 0;
this.GroupConfig.Text = "Group Configuration";
this.GroupConfig.UseVisualStyleBackColor = true;
// 
// HTMLFile
// 
this.HTMLFile.Location = new System.Drawing.Point(4, 24);
this.HTMLFile.Name = "HTMLFile";
this.HTMLFile.Padding = new System.Windows.Forms.Padding(3);
this.HTMLFile.Size = new System.Drawing.Size(674, 493);
this.HTMLFile.TabIndex = 1;
this.HTMLFile.Text = "HTML File Packager";
this.HTMLFile.UseVisualStyleBackColor = true;
// 
// ConfigTabSelector
// 
this.ConfigTabSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.ConfigTabSelector.BaseTabControl = this.ConfigTabControl;
this.ConfigTabSelector.Depth = 0;
this.ConfigTabSelector.Location = new System.Drawing.Point(0, 0);
this.ConfigTabSelector.MouseState = MaterialSkin.MouseState.HOVER;
this.ConfigTabSelector.Name = "ConfigTabSelector";
this.ConfigTabSelector.Size = new System.Drawing.Size(696, 43);
this.ConfigTabSelector.TabIndex = 0;
this.ConfigTabSelector.Text = "materialTabSelector1";
// 
// FormWireless
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(689, 630);
this.Controls.Add(this.WirelessTabControl);
this.Controls.Add(this.WirelessTabSelector);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "FormWireless";
this.Text = "FormWireless";
this.Resize += new System.EventHandler(this.FormWireless_Resize);
this.WirelessTabControl.ResumeLayout(false);
this.Setting.ResumeLayout(false);
this.NetSettingTab.ResumeLayout(false);
this.Monitor.ResumeLayout(false);
this.MonitorTab.ResumeLayout(false);
this.Config.ResumeLayout(false);
this.ConfigTabControl.ResumeLayout(false);
this.ResumeLayout(false);

}

#endregion
}
}
