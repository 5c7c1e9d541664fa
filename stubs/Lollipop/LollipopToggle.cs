// Stand-in for the toggle switch of the Lollipop UI controls, which the tree holds in its own
// namespace Advantech.AdamForm: a CheckBox drawn as a switch (no text), its knob filled with
// EllipseColor and edged with EllipseBorderColor (HTML colours), at the right when checked.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Advantech.AdamForm
{
    public class LollipopToggle : CheckBox
    {
        private string ellipseColor = "#508ef5";
        private string ellipseBorderColor = "#3b73d1";

        public LollipopToggle()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public string EllipseColor
        {
            get { return ellipseColor; }
            set { ellipseColor = value; Invalidate(); }
        }

        public string EllipseBorderColor
        {
            get { return ellipseBorderColor; }
            set { ellipseBorderColor = value; Invalidate(); }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(47, 19);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Parent != null ? Parent.BackColor : BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int h = ClientSize.Height - 1, w = ClientSize.Width - 1;
            Color knob = ColorTranslator.FromHtml(ellipseColor);
            using (var track = new GraphicsPath())
            {
                int r = h / 2, top = h / 4;
                track.AddArc(0, top, r, r, 90, 180);
                track.AddArc(w - r, top, r, r, 270, 180);
                track.CloseFigure();
                using (var brush = new SolidBrush(Checked ? Color.FromArgb(120, knob) : Color.FromArgb(60, 0, 0, 0)))
                    g.FillPath(brush, track);
            }
            var ellipse = new Rectangle(Checked ? w - h : 0, 0, h, h);
            using (var brush = new SolidBrush(Checked ? knob : Color.WhiteSmoke))
                g.FillEllipse(brush, ellipse);
            using (var pen = new Pen(Checked ? ColorTranslator.FromHtml(ellipseBorderColor) : Color.DarkGray))
                g.DrawEllipse(pen, ellipse);
        }
    }
}
