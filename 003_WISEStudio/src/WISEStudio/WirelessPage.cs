/*
 * Shows one network adapter as a tile. The designer lays out labels for name, IP, MAC and access
 * point above a divider, and the constructor adds a "Go To Configuration" button docked below it.
 * SetAdapter fills the labels and stores the address. PageStatus switches the tile between a
 * selected look (button hidden, white text on the skin's pressed color) and the normal look.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using System.Configuration;

using MetroFramework.Forms;
using MaterialSkin.Controls;
using MaterialSkin;

using System.Net;
using System.Net.Sockets;

namespace WISEStudio
{
    public partial class WirelessPage : UserControl
    {
        public int WirelessIndex;
        public IPAddress IPaddress;
        public string MACAddress;
        /// <summary>
        /// Vertical gap in pixels between the divider and the button's initial position.
        /// </summary>
        public int BtnPosY = 7;

        /// <summary>
        /// Returns the shared MaterialSkin manager, so the pressed color follows the current theme.
        /// </summary>
        public MaterialSkinManager SkinManager
        {
            get
            {
                return MaterialSkinManager.Instance;
            }
        }
        public MaterialFlatButton WirelessBtn1 = new MaterialFlatButton();
        public MetroFramework.Controls.MetroButton WirelessBtn = new MetroFramework.Controls.MetroButton();

        public WirelessPage(int Idx)
        {
            WirelessIndex = Idx;
            InitializeComponent();

            this.WirelessBtn.Font = new System.Drawing.Font("Roboto", 12F);
            // Location and Size are set before Dock. Docking to the bottom then keeps the height,
            // 134 - 91 - 2 = 41 pixels at design size, and stretches the width.
            this.WirelessBtn.Location = new System.Drawing.Point(0, materialDivider1.Location.Y + BtnPosY);
            this.WirelessBtn.AutoSize = false;
            this.WirelessBtn.Size = new System.Drawing.Size(this.Width, this.Height - materialDivider1.Location.Y - materialDivider1.Height);
            this.WirelessBtn.Dock = DockStyle.Bottom;
            this.WirelessBtn.Text = "Go To Configuration";

            this.WirelessBtn1.Font = new System.Drawing.Font("Roboto", 12F);
            this.WirelessBtn1.Text = "Go To Configuration";

            this.Controls.Add(WirelessBtn);
        }

        /// <summary>Shows the adapter's name, address and MAC on the tile.</summary>
        public void SetAdapter(string name, IPAddress ip, string mac)
        {
            IPaddress = ip;
            MACAddress = mac;
            WirelessInfo.Text = name;
            IPAddr.Text = "IP Address: " + ip;
            MACAddr.Text = "MAC Address: " + mac;
        }

        /// <summary>
        /// True marks the tile as selected. False restores the designer colors, with the name back
        /// in ForestGreen.
        /// </summary>
        public void PageStatus(bool Status)
        {
            if (Status)
            {
                WirelessBtn.Hide();
                IPAddr.ForeColor = Color.White;
                MACAddr.ForeColor = Color.White;
                APName.ForeColor = Color.White;
                WirelessInfo.ForeColor = Color.White;
                this.BackColor = SkinManager.GetFlatButtonPressedBackgroundColor();
            }
            else
            {
                WirelessBtn.Show();
                IPAddr.ForeColor = Color.Black;
                MACAddr.ForeColor = Color.Black;
                APName.ForeColor = Color.Black;
                WirelessInfo.ForeColor = Color.ForestGreen;
                this.BackColor = Color.White;
            }
        }
    }
}
