// Stand-in for the form of the MaterialSkin UI library (a customised fork; namespace
// MaterialSkin.Controls): a Form that keeps the system frame and paints the library's header band,
// STATUS_BAR_HEIGHT pixels in the primary colour with the form's title, above which the designer
// files place no controls.
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialForm : Form
    {
        public const int STATUS_BAR_HEIGHT = 37;

        private bool sizable = true;

        public MaterialForm()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>False keeps the user from resizing the form.</summary>
        public bool Sizable
        {
            get { return sizable; }
            set
            {
                sizable = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            }
        }

        public void SetSize(int width, int height)
        {
            Size = new Size(width, height);
        }

        public void MaximizeWindow(bool maximize)
        {
            WindowState = maximize ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        /// <summary>A dialog has no minimise or maximise box and no taskbar entry.</summary>
        public void setFormAsDialog(bool isDialog)
        {
            MinimizeBox = !isDialog;
            MaximizeBox = !isDialog;
            ShowInTaskbar = !isDialog;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate(new Rectangle(0, 0, ClientSize.Width, STATUS_BAR_HEIGHT));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var band = new Rectangle(0, 0, ClientSize.Width, STATUS_BAR_HEIGHT);
            using (var brush = new SolidBrush(MaterialSkinManager.Instance.PrimaryColor))
                e.Graphics.FillRectangle(brush, band);
            band.X += 12;
            TextRenderer.DrawText(e.Graphics, Text, Font, band, Color.White,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
