using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace WISEStudio
{
    /// <summary>
    /// The Ethernet Setting page of FormWireless: the IPv4 settings of the adapter with the given
    /// MAC (written as in MainForm.EthernetList) as the system reports them. It only shows them.
    /// </summary>
    public class FormEtherSetting : Form
    {
        private TableLayoutPanel panelSetting;
        private MaterialLabel lblAdapter;
        private MaterialLabel lblMAC;
        private MaterialLabel lblIP;
        private MaterialLabel lblMask;
        private MaterialLabel lblGateway;
        private MaterialLabel lblDHCP;

        public FormEtherSetting(string MACAddr)
        {
            InitializeComponent();
            lblMAC.Text = MACAddr;
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (BitConverter.ToString(adapter.GetPhysicalAddress().GetAddressBytes()) != MACAddr)
                    continue;
                IPInterfaceProperties properties = adapter.GetIPProperties();
                lblAdapter.Text = adapter.Name;
                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        lblIP.Text = address.Address.ToString();
                        lblMask.Text = address.IPv4Mask.ToString();
                        break;
                    }
                }
                foreach (GatewayIPAddressInformation gateway in properties.GatewayAddresses)
                {
                    if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        lblGateway.Text = gateway.Address.ToString();
                        break;
                    }
                }
                lblDHCP.Text = properties.GetIPv4Properties().IsDhcpEnabled ? "DHCP" : "Static IP";
                break;
            }
        }

        private MaterialLabel AddRow(string caption)
        {
            MaterialLabel title = new MaterialLabel();
            MaterialLabel value = new MaterialLabel();
            title.AutoSize = value.AutoSize = true;
            title.Text = caption;
            panelSetting.Controls.Add(title);
            panelSetting.Controls.Add(value);
            return value;
        }

        private void InitializeComponent()
        {
            this.panelSetting = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // panelSetting
            // 
            this.panelSetting.AutoSize = true;
            this.panelSetting.ColumnCount = 2;
            this.panelSetting.Location = new System.Drawing.Point(20, 20);
            this.panelSetting.Name = "panelSetting";
            this.panelSetting.Padding = new System.Windows.Forms.Padding(4);
            this.panelSetting.TabIndex = 0;
            this.lblAdapter = AddRow("Adapter");
            this.lblMAC = AddRow("MAC Address");
            this.lblIP = AddRow("IP Address");
            this.lblMask = AddRow("Subnet Mask");
            this.lblGateway = AddRow("Default Gateway");
            this.lblDHCP = AddRow("Address Mode");
            // 
            // FormEtherSetting
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.panelSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormEtherSetting";
            this.Text = "Ethernet Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
