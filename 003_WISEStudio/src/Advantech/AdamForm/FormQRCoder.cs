using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using QRCoder;

namespace Advantech.AdamForm
{
    /// <summary>
    /// Shows the QR code of a module's web address, titled with the module name, so that a
    /// phone can open the page.
    /// </summary>
    public class FormQRCoder : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;
        private PictureBox picQRCode;
        private MaterialLabel lblUrl;

        public FormQRCoder(string name, string url)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            Text = name;
            lblUrl.Text = url;
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q))
            using (MemoryStream png = new MemoryStream(new PngByteQRCode(data).GetGraphic(8)))
            using (Image image = Image.FromStream(png))
                picQRCode.Image = new Bitmap(image);
        }

        private void InitializeComponent()
        {
            this.picQRCode = new System.Windows.Forms.PictureBox();
            this.lblUrl = new MaterialSkin.Controls.MaterialLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picQRCode)).BeginInit();
            this.SuspendLayout();
            // 
            // picQRCode
            // 
            this.picQRCode.Location = new System.Drawing.Point(20, STATUS_BAR_HEIGHT + 12);
            this.picQRCode.Name = "picQRCode";
            this.picQRCode.Size = new System.Drawing.Size(280, 280);
            this.picQRCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picQRCode.TabIndex = 0;
            this.picQRCode.TabStop = false;
            // 
            // lblUrl
            // 
            this.lblUrl.Depth = 0;
            this.lblUrl.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblUrl.Location = new System.Drawing.Point(20, STATUS_BAR_HEIGHT + 300);
            this.lblUrl.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(280, 24);
            this.lblUrl.TabIndex = 1;
            this.lblUrl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormQRCoder
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(320, STATUS_BAR_HEIGHT + 336);
            this.Controls.Add(this.picQRCode);
            this.Controls.Add(this.lblUrl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQRCoder";
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.picQRCode)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
