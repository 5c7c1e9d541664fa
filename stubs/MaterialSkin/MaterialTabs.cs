// Stand-ins for the tab controls of the MaterialSkin UI library (a customised fork; namespace
// MaterialSkin.Controls). MaterialTabControl is a TabControl whose own tab strip is hidden;
// MaterialTabSelector shows the pages of its BaseTabControl as clickable tabs and selects them.
// In this fork the callers set the bar's shade on the selector's ForeColor (blue-grey values), so
// the selector fills with ForeColor (the primary colour until set) and writes the page names in
// white, marking the selected one with a line in the accent colour.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialTabControl : TabControl
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialTabControl()
        {
            Appearance = TabAppearance.FlatButtons;
            SizeMode = TabSizeMode.Fixed;
            ItemSize = new Size(0, 1);
        }
    }

    public class MaterialTabSelector : Control
    {
        private const int TAB_PADDING = 24;
        private const int INDICATOR_HEIGHT = 2;

        private MaterialTabControl baseTabControl;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialTabSelector()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ForeColor = MaterialSkinManager.Instance.PrimaryColor;
            Height = 48;
        }

        public MaterialTabControl BaseTabControl
        {
            get { return baseTabControl; }
            set
            {
                if (baseTabControl != null)
                {
                    baseTabControl.SelectedIndexChanged -= BaseChanged;
                    baseTabControl.ControlAdded -= BaseChanged;
                    baseTabControl.ControlRemoved -= BaseChanged;
                }
                baseTabControl = value;
                if (baseTabControl != null)
                {
                    baseTabControl.SelectedIndexChanged += BaseChanged;
                    baseTabControl.ControlAdded += BaseChanged;
                    baseTabControl.ControlRemoved += BaseChanged;
                }
                Invalidate();
            }
        }

        private void BaseChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private Rectangle[] TabRects()
        {
            if (baseTabControl == null)
                return new Rectangle[0];
            var rects = new Rectangle[baseTabControl.TabPages.Count];
            int x = 0;
            for (int i = 0; i < rects.Length; i++)
            {
                int w = TextRenderer.MeasureText(baseTabControl.TabPages[i].Text, Font).Width + 2 * TAB_PADDING;
                rects[i] = new Rectangle(x, 0, w, Height);
                x += w;
            }
            return rects;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(ForeColor);
            Rectangle[] rects = TabRects();
            for (int i = 0; i < rects.Length; i++)
            {
                bool selected = i == baseTabControl.SelectedIndex;
                TextRenderer.DrawText(e.Graphics, baseTabControl.TabPages[i].Text, Font, rects[i],
                    selected ? Color.White : Color.FromArgb(200, 255, 255, 255),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                if (selected)
                {
                    using (var brush = new SolidBrush(MaterialSkinManager.Instance.AccentColor))
                        e.Graphics.FillRectangle(brush, rects[i].X, Height - INDICATOR_HEIGHT, rects[i].Width, INDICATOR_HEIGHT);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Rectangle[] rects = TabRects();
            for (int i = 0; i < rects.Length; i++)
            {
                if (rects[i].Contains(e.Location))
                {
                    baseTabControl.SelectedIndex = i;
                    break;
                }
            }
        }
    }
}
