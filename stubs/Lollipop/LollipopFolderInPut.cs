// Stand-in for the folder input of the Lollipop UI controls, which the tree holds in its own
// namespace Advantech.IOUserCtl: a text box for a path with a browse button beside it. The button
// raises the control's Click, where the form picks the path (PointToDocument only says whether a
// file or a folder is meant); the line under the box takes FocusedColor while the box has the
// focus, FontColor otherwise.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Advantech.IOUserCtl
{
    public class LollipopFolderInPut : UserControl
    {
        private readonly TextBox box = new TextBox();
        private readonly Button browse = new Button();
        private string focusedColor = "#508ef5";
        private string fontColor = "#999999";

        public LollipopFolderInPut()
        {
            box.BorderStyle = BorderStyle.None;
            box.Dock = DockStyle.Fill;
            browse.Text = "...";
            browse.Width = 32;
            browse.Dock = DockStyle.Right;
            browse.FlatStyle = FlatStyle.Flat;
            browse.FlatAppearance.BorderSize = 0;
            browse.Click += (s, e) => OnClick(e);
            box.GotFocus += (s, e) => Invalidate();
            box.LostFocus += (s, e) => Invalidate();
            Padding = new Padding(0, 0, 0, 2);
            Controls.Add(box);
            Controls.Add(browse);
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public bool PointToDocument { get; set; }

        public string FocusedColor
        {
            get { return focusedColor; }
            set { focusedColor = value; Invalidate(); }
        }

        public string FontColor
        {
            get { return fontColor; }
            set { fontColor = value; box.ForeColor = ColorTranslator.FromHtml(value); Invalidate(); }
        }

        public bool IsEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public int MaxLength
        {
            get { return box.MaxLength; }
            set { box.MaxLength = value; }
        }

        public bool ReadOnly
        {
            get { return box.ReadOnly; }
            set { box.ReadOnly = value; browse.Enabled = !value; }
        }

        public HorizontalAlignment TextAlignment
        {
            get { return box.TextAlign; }
            set { box.TextAlign = value; }
        }

        public Font TextFont
        {
            get { return box.Font; }
            set { box.Font = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return box.UseSystemPasswordChar; }
            set { box.UseSystemPasswordChar = value; }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            box.BackColor = BackColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(ColorTranslator.FromHtml(box.Focused ? focusedColor : fontColor), 2))
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
        }
    }
}
