// Stand-in for the list view of the MaterialSkin UI library (a customised fork; namespace
// MaterialSkin.Controls): a ListView that the program draws itself (OwnerDraw), with the padding,
// text format and password character it draws with, the pointer's state and place over it, and
// HideTextBox, which hides the in-place text box (a child named "TextBox") if there is one.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialListView : ListView
    {
        public readonly int ITEM_PADDING = 12;
        public readonly char VisualStylePasswordChar = '\u25CF';

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public Point MouseLocation { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }

        public MaterialListView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>Text on one line, left aligned and centred vertically, cut with an ellipsis.</summary>
        public StringFormat getStringFormat()
        {
            return new StringFormat
            {
                FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit,
                Trimming = StringTrimming.EllipsisCharacter,
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            };
        }

        public void HideTextBox()
        {
            foreach (Control box in Controls.Find("TextBox", false))
                box.Visible = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            MouseState = MouseState.HOVER;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseState = MouseState.OUT;
            MouseLocation = new Point(-1, -1);
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            MouseLocation = e.Location;
            Invalidate();
            base.OnMouseMove(e);
        }
    }
}
