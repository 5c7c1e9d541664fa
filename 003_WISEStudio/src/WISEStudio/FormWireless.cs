/*
 * Hosts the wireless device pages inside nested tab controls and embeds a newly built,
 * non-top-level child form into whichever tab page becomes selected. The constructor detaches the
 * monitor and configuration pages, so only the access-point setting and device search pages stay
 * reachable. Every SelectedIndexChanged handler calls a Show method. That method clears the page,
 * builds a new child form from the current host address or MAC address, and shows it. Before the
 * search page is built, the host address is refreshed from the main form's Ethernet list by
 * matching the stored MAC address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using FormGroupConfig = WISE_FW_Upgrade.Form1;

namespace WISEStudio
{
	public partial class FormWireless : Form
	{
		/// <summary>
		/// Passed to both monitor forms; CheckHostIP may replace it with the address currently
		/// listed for this adapter.
		/// </summary>
		private IPAddress HostAddr;

		/// <summary>
		/// Key used to find this adapter in MainF.EthernetList, and passed to the search and
		/// Ethernet setting forms.
		/// </summary>
		private string MACAddress;

		private FormMonitorEditMode WISEEditMonitor;

		private FormMonitorViewMode WISEViewMonitor;

		private Advantech.IOUserCtl.FormHtmlFilesPackager frmHtmlFilesPackager;

		/// <summary>
		/// FormGroupConfig is the alias declared in the using directives.
		/// </summary>
		private FormGroupConfig WiseScanner;

		private FormSearch WiseSearch;

		private FormAPSelection WISEAPSelection;

		private FormEtherSetting WISEEthSetting;

		private MainForm MainF;

		private MaterialSkin.Controls.MaterialTabControl WirelessTabControl;

		private TabPage Monitor;

		private TabPage Config;

		private MaterialSkin.Controls.MaterialTabSelector ConfigTabSelector;

		private MaterialSkin.Controls.MaterialTabControl ConfigTabControl;

		private TabPage GroupConfig;

		private TabPage HTMLFile;

		private MaterialSkin.Controls.MaterialTabSelector WirelessTabSelector;

		private TabPage Search;

		private MaterialSkin.Controls.MaterialTabControl MonitorTab;

		private TabPage EditMode;

		private TabPage ViewMode;

		private MaterialSkin.Controls.MaterialTabSelector MonitorTabSelector;

		private TabPage Setting;

		private MaterialSkin.Controls.MaterialTabSelector NetSettingTabSelector;

		private MaterialSkin.Controls.MaterialTabControl NetSettingTab;

		private TabPage EthSetting;

		private TabPage APSelection;

		private enum WirelessTabIdx
		{
			Search,
			Monitor,
			Configuration,
			Setting
		}

		private enum DeviceConfig
		{
			GroupConfig,
			FilesPackager
		}

		/// <summary>
		/// ShowMonitorPage compares MonitorTab.SelectedIndex to these values, so their order must
		/// match the order in which EditMode and ViewMode are added to MonitorTab.
		/// </summary>
		private enum MonitorMode
		{
			EditMode,
			ViewMode
		}

		private enum NetworkSetting
		{
			EthSetting,
			APSelection
		}

		public string MacAddress
		{
			get
			{
				return MACAddress;
			}
			set
			{
				MACAddress = value;
			}
		}

		public FormWireless(IPAddress Host, string MACAddr, MainForm Main)
		{
			MainF = Main;
			Dock = DockStyle.Fill;
			HostAddr = Host;
			MACAddress = MACAddr;
			InitializeComponent();
			// Must follow InitializeComponent, which creates these pages and adds them to
			// WirelessTabControl.
			WirelessTabControl.TabPages.Remove(Monitor);
			WirelessTabControl.TabPages.Remove(Config);
			WirelessTabSelector.ForeColor = MaterialSkin.ColorExtension.ToColor(0x455A64);
			ConfigTabSelector.ForeColor = MaterialSkin.ColorExtension.ToColor(0x546E7A);
			MonitorTabSelector.ForeColor = MaterialSkin.ColorExtension.ToColor(0x546E7A);
			NetSettingTabSelector.ForeColor = MaterialSkin.ColorExtension.ToColor(0x546E7A);
			// The initial selection is set before the handler is attached, so the starting page is
			// filled by this direct call.
			ShowWirelessTab();
		}

		/// <summary>
		/// An entry that matches this MAC and already equals HostAddr ends the scan. Otherwise
		/// scanning continues, so with duplicate MAC entries a later one can overwrite an earlier
		/// one. An unparsable address string makes IPAddress.Parse throw FormatException.
		/// </summary>
		public void CheckHostIP()
		{
			ArrayList etherlist = MainF.EthernetList;
			for (int i = 0; i < etherlist.Count; i++)
			{
				CommonControl.EthInfo eth = (CommonControl.EthInfo)etherlist[i];
				if (eth.MACAddress == MACAddress)
				{
					if (HostAddr.ToString() == eth.IPAddress)
					{
						break;
					}
					HostAddr = IPAddress.Parse(eth.IPAddress);
				}
			}
		}

		private void WirelessTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowWirelessTab();
		}

		/// <summary>
		/// Dispatches on the identity of the selected page. A page that matches no branch leaves
		/// the content unchanged.
		/// </summary>
		private void ShowWirelessTab()
		{
			
			if (WirelessTabControl.SelectedTab.Equals(Search))
			{
				ShowFormSearch();
			}
			else if (WirelessTabControl.SelectedTab.Equals(Monitor))
			{
				ShowMonitorPage();
			}
			else if (WirelessTabControl.SelectedTab.Equals(Config))
			{
				ShowConfigTab();
			}
			else if (WirelessTabControl.SelectedTab.Equals(Setting))
			{
				ShowNetworkTab();
			}
		}

		private void ConfigTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowConfigTab();
		}

		private void ShowNetworkTab()
		{
			
			if (NetSettingTab.SelectedTab.Equals(EthSetting))
			{
				// Clearing first keeps exactly one embedded form per page, because each selection
				// builds a new one instead of reusing the old form.
				EthSetting.Controls.Clear();
				WISEEthSetting = new FormEtherSetting(MACAddress);
				// A Form must have TopLevel set to false before WinForms lets it be added as a
				// child control.
				WISEEthSetting.TopLevel = false;
				EthSetting.AutoScroll = true;
				EthSetting.Controls.Add(WISEEthSetting);
				WISEEthSetting.Show();
			}
			else if (NetSettingTab.SelectedTab.Equals(APSelection))
			{
				APSelection.Controls.Clear();
				WISEAPSelection = new FormAPSelection();
				WISEAPSelection.TopLevel = false;
				APSelection.AutoScroll = true;
				APSelection.Controls.Add(WISEAPSelection);
				WISEAPSelection.Show();
			}
		}

		private void ShowMonitorPage()
		{
			
			if (MonitorTab.SelectedIndex == (int)MonitorMode.EditMode)
			{
				EditMode.Controls.Clear();
				WISEEditMonitor = new FormMonitorEditMode(HostAddr);
				WISEEditMonitor.TopLevel = false;
				// Sized to the page once, at the moment it is created.
				WISEEditMonitor.Size = new Size(EditMode.Width, EditMode.Height);
				EditMode.Controls.Add(WISEEditMonitor);
				WISEEditMonitor.Show();
			}
			else if (MonitorTab.SelectedIndex == (int)MonitorMode.ViewMode)
			{
				ViewMode.Controls.Clear();
				WISEViewMonitor = new FormMonitorViewMode(HostAddr);
				WISEViewMonitor.TopLevel = false;
				WISEViewMonitor.Size = new Size(ViewMode.Width, ViewMode.Height);
				ViewMode.Controls.Add(WISEViewMonitor);
				WISEViewMonitor.Show();
			}
		}

		private void ShowFormSearch()
		{
			// Refreshing the host address before building the search form keeps HostAddr in step
			// with the main form's current adapter list.
			CheckHostIP();
			Search.Controls.Clear();
			WiseSearch = new FormSearch(MACAddress, MainF.EthernetList);
			WiseSearch.TopLevel = false;
			Search.Controls.Add(WiseSearch);
			WiseSearch.Show();
		}

		private void ShowConfigTab()
		{
			
			if (ConfigTabControl.SelectedTab.Equals(HTMLFile))
			{
				HTMLFile.Controls.Clear();
				frmHtmlFilesPackager = new Advantech.IOUserCtl.FormHtmlFilesPackager();
				frmHtmlFilesPackager.TopLevel = false;
				HTMLFile.Controls.Add(frmHtmlFilesPackager);
				frmHtmlFilesPackager.Show();
			}
			else if (ConfigTabControl.SelectedTab.Equals(GroupConfig))
			{
				GroupConfig.Controls.Clear();
				WiseScanner = new FormGroupConfig();
				WiseScanner.TopLevel = false;
				GroupConfig.Controls.Add(WiseScanner);
				WiseScanner.Show();
			}
		}

		private void MonitorTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowMonitorPage();
		}

		private void NetSettingTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowNetworkTab();
		}

		private void FormWireless_Resize(object sender, EventArgs e)
		{
		}
	}
}
