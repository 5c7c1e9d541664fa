/*
 * Builds a white tile control that shows one network adapter's name, IP address and MAC address
 * above a bottom-docked configuration button. The constructor stores the index, runs the designer
 * layout and then adds the button. SetAdapter fills the labels and keeps the address values in
 * public fields. PageStatus switches between a selected look with the button hidden and the
 * designer's unselected colours.
 */
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using MetroFramework.Controls;

namespace WISEStudio
{
    public partial class WirePage : UserControl
    {
        public int WireIndex;
        public int BtnPosY = 7;
        public IPAddress IPaddress;
        public string MACAddress;

        public MaterialSkin.MaterialSkinManager SkinManager
        {
            get { return MaterialSkin.MaterialSkinManager.Instance; }
        }
        public MetroButton WireBtn = new MetroButton();

        public WirePage(int Idx)
        {
            WireIndex = Idx;

            InitializeComponent();

            WireBtn.Font = new Font("Roboto", 12);
            WireBtn.Location = new System.Drawing.Point(0, materialDivider1.Location.Y + BtnPosY);
            WireBtn.AutoSize = false;
            // Height fills the space under the divider: with the designer height of 134, that is
            // 134 - 91 - 2 = 41 pixels. Dock Bottom then pins the button to the lower edge, just
            // below the divider.
            WireBtn.Size = new System.Drawing.Size(this.Width, this.Height - materialDivider1.Location.Y - materialDivider1.Height);
            WireBtn.Dock = DockStyle.Bottom;
            WireBtn.Text = "Go To Configuration";

            this.Controls.Add(WireBtn);
        }

        /// <summary>Shows the adapter's name, address and MAC on the tile.</summary>
        public void SetAdapter(string name, IPAddress ip, string mac)
        {
            IPaddress = ip;
            MACAddress = mac;
            WireInfo.Text = name;
            IPAddr.Text = "IP Address: " + ip;
            MACAddr.Text = "MAC Address: " + mac;
        }

        public void PageStatus(bool Status)
        {
            // True gives the selected look, using the skin manager's pressed-button colour. False
            // restores the colours set in the designer.
            if (Status)
            {
                WireBtn.Hide();

                IPAddr.ForeColor = Color.White;
                MACAddr.ForeColor = Color.White;
                WireInfo.ForeColor = Color.White;
                this.BackColor = SkinManager.GetFlatButtonPressedBackgroundColor();
            }
            else
            {
                WireBtn.Show();

                IPAddr.ForeColor = Color.Black;
                MACAddr.ForeColor = Color.Black;
                WireInfo.ForeColor = Color.ForestGreen;
                this.BackColor = Color.White;
            }
        }

        private void WirePage_Paint(object sender, PaintEventArgs e)
        {
            // Arguments run left, top, right, bottom: 3-pixel dim gray edges, outset on the left
            // and top and inset on the right and bottom.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.DimGray, 3, ButtonBorderStyle.Outset,
                                                               Color.DimGray, 3, ButtonBorderStyle.Outset,
                                                               Color.DimGray, 3, ButtonBorderStyle.Inset,
                                                               Color.DimGray, 3, ButtonBorderStyle.Inset);
        }
    }
}
