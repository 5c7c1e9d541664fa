using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using Advantech.AdamForm;
using MaterialSkin;
using MaterialSkin.Controls;
using WISE_Topology;

namespace WISEStudio
{
    /// <summary>
    /// The main window. The tree's Serial root shows the COM port page; its Ethernet root shows
    /// one tile per network adapter of this PC, and a tile's "Go To Configuration" opens the
    /// configuration pages (FormWireless) of that adapter below the tiles.
    /// </summary>
    public class MainForm : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;

        /// <summary>One CommonControl.EthInfo per adapter that is up and has an IPv4 address, in
        /// the order of the tiles.</summary>
        public ArrayList EthernetList = new ArrayList();

        private FormWireless m_formWireless;
        private FormComPort m_formComPort;
        private BufferedTreeView treeMain;
        private ImageList imageListMain;
        private Panel panelEthernet;
        private FlowLayoutPanel panelTiles;
        private Panel panelConfig;
        private Panel panelSerial;

        public MainForm()
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            Text = new UtClass().GetUtilityTitle();

            // Images in ImageIdxMain order; only the roots shown here have one.
            imageListMain.Images.Add(Properties.Resources.serial_serial_port_computer_port_connector);
            imageListMain.Images.Add(Properties.Resources.ethernet_off_xxl);

            ListAdapters();

            // NodeSorter ranks no two roots (it answers 1 for nodes without a parent), so each
            // root added goes before those already there: they are added from the last
            // MainNodeID back to the first.
            treeMain.SelectedNode = AddRoot("Ethernet", MainNodeID.EthernetNode, ImageIdxMain.Root_Ethernet);
            AddRoot("Serial", MainNodeID.SerialNode, ImageIdxMain.Root_Serial);
        }

        private TreeNode AddRoot(string text, MainNodeID id, ImageIdxMain image)
        {
            TreeNode node = new TreeNode(text, (int)image, (int)image);
            node.Tag = (int)id;
            treeMain.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Mono reports the loopback adapter's state as Unknown, so it is taken whatever its
        /// state; modules on 127.0.0.x are reached through it. Each adapter gives its first IPv4
        /// address.
        /// </summary>
        private void ListAdapters()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    continue;
                foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    CommonControl.EthInfo eth = new CommonControl.EthInfo();
                    eth.MACAddress = BitConverter.ToString(adapter.GetPhysicalAddress().GetAddressBytes());
                    eth.IPAddress = address.Address.ToString();
                    EthernetList.Add(eth);
                    AddTile(adapter, address.Address, eth.MACAddress);
                    break;
                }
            }
        }

        private void AddTile(NetworkInterface adapter, IPAddress ip, string mac)
        {
            int index = panelTiles.Controls.Count;
            if (adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
            {
                WirelessPage tile = new WirelessPage(index);
                tile.SetAdapter(adapter.Name, ip, mac);
                tile.WirelessBtn.Click += (s, e) => ShowConfiguration(tile, tile.IPaddress, tile.MACAddress);
                panelTiles.Controls.Add(tile);
            }
            else
            {
                WirePage tile = new WirePage(index);
                tile.SetAdapter(adapter.Name, ip, mac);
                tile.WireBtn.Click += (s, e) => ShowConfiguration(tile, tile.IPaddress, tile.MACAddress);
                panelTiles.Controls.Add(tile);
            }
        }

        /// <summary>
        /// Marks the chosen tile and replaces the configuration pages with a new FormWireless for
        /// that adapter.
        /// </summary>
        private void ShowConfiguration(Control selected, IPAddress ip, string mac)
        {
            foreach (Control tile in panelTiles.Controls)
            {
                if (tile is WirePage)
                    ((WirePage)tile).PageStatus(tile == selected);
                else
                    ((WirelessPage)tile).PageStatus(tile == selected);
            }
            if (m_formWireless != null)
            {
                m_formWireless.Close();
                m_formWireless.Dispose();
            }
            m_formWireless = new FormWireless(ip, mac, this);
            m_formWireless.TopLevel = false;
            panelConfig.Controls.Add(m_formWireless);
            m_formWireless.Show();
        }

        /// <summary>The COM port page is made the first time the Serial root is chosen and kept.</summary>
        private void treeMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bool serial = (int)e.Node.Tag == (int)MainNodeID.SerialNode;
            if (serial && m_formComPort == null)
            {
                m_formComPort = new FormComPort();
                m_formComPort.TopLevel = false;
                m_formComPort.Dock = DockStyle.Fill;
                panelSerial.Controls.Add(m_formComPort);
                m_formComPort.Show();
            }
            panelSerial.Visible = serial;
            panelEthernet.Visible = !serial;
        }

        /// <summary>The hosted pages are closed with the window, so their own closing handlers
        /// release what they hold.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            if (m_formWireless != null)
                m_formWireless.Close();
            if (m_formComPort != null)
                m_formComPort.Close();
        }

        private void InitializeComponent()
        {
            this.treeMain = new WISE_Topology.BufferedTreeView();
            this.imageListMain = new System.Windows.Forms.ImageList();
            this.panelEthernet = new System.Windows.Forms.Panel();
            this.panelTiles = new System.Windows.Forms.FlowLayoutPanel();
            this.panelConfig = new System.Windows.Forms.Panel();
            this.panelSerial = new System.Windows.Forms.Panel();
            this.panelEthernet.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListMain
            // 
            this.imageListMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListMain.ImageSize = new System.Drawing.Size(24, 24);
            // 
            // treeMain
            // 
            this.treeMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeMain.Font = new System.Drawing.Font("Roboto", 11F);
            this.treeMain.HideSelection = false;
            this.treeMain.ImageList = this.imageListMain;
            this.treeMain.ItemHeight = 32;
            this.treeMain.Name = "treeMain";
            this.treeMain.Size = new System.Drawing.Size(200, 700);
            this.treeMain.TabIndex = 0;
            this.treeMain.TreeViewNodeSorter = new WISE_Topology.NodeSorter();
            this.treeMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeMain_AfterSelect);
            // 
            // panelTiles
            // 
            this.panelTiles.AutoScroll = true;
            this.panelTiles.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelTiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTiles.Name = "panelTiles";
            this.panelTiles.Size = new System.Drawing.Size(1000, 164);
            this.panelTiles.TabIndex = 0;
            this.panelTiles.WrapContents = false;
            // 
            // panelConfig
            // 
            this.panelConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConfig.Name = "panelConfig";
            this.panelConfig.TabIndex = 1;
            // 
            // panelEthernet
            // 
            this.panelEthernet.Controls.Add(this.panelConfig);
            this.panelEthernet.Controls.Add(this.panelTiles);
            this.panelEthernet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEthernet.Name = "panelEthernet";
            this.panelEthernet.TabIndex = 1;
            // 
            // panelSerial
            // 
            this.panelSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSerial.Name = "panelSerial";
            this.panelSerial.TabIndex = 2;
            this.panelSerial.Visible = false;
            // 
            // MainForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panelSerial);
            this.Controls.Add(this.panelEthernet);
            this.Controls.Add(this.treeMain);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(0, STATUS_BAR_HEIGHT, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panelEthernet.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
