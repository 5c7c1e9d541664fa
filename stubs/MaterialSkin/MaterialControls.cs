// Stand-ins for the controls of the MaterialSkin UI library (a customised fork; namespace
// MaterialSkin.Controls): each is the Windows Forms control it extends, with the members the
// designer files set (Depth and MouseState on all of them) and the skin's colours as defaults that
// the designer files may override.
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialLabel : Label
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialDivider : Control
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialDivider()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = MaterialSkinManager.Instance.GetDividersColor();
            Height = 1;
        }
    }

    /// <summary>A borderless button; Primary gives it the primary colour's text.</summary>
    public class MaterialFlatButton : Button
    {
        private bool primary;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialFlatButton()
        {
            var skin = MaterialSkinManager.Instance;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = skin.GetFlatButtonHoverBackgroundColor();
            FlatAppearance.MouseDownBackColor = skin.GetFlatButtonPressedBackgroundColor();
            BackColor = Color.White;
        }

        public Image Icon
        {
            get { return Image; }
            set { Image = value; }
        }

        public bool Primary
        {
            get { return primary; }
            set
            {
                primary = value;
                ForeColor = value ? MaterialSkinManager.Instance.PrimaryColor : Color.Black;
            }
        }
    }

    /// <summary>A filled button: the primary colour with white text when Primary, else white.</summary>
    public class MaterialRaisedButton : Button
    {
        private bool primary;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        public MaterialRaisedButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Primary = false;
        }

        public Image Icon
        {
            get { return Image; }
            set { Image = value; }
        }

        public bool Primary
        {
            get { return primary; }
            set
            {
                primary = value;
                BackColor = value ? MaterialSkinManager.Instance.PrimaryColor : Color.White;
                ForeColor = value ? Color.White : Color.Black;
            }
        }
    }

    public class MaterialCheckBox : CheckBox
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public Point MouseLocation { get; set; }
        public bool Ripple { get; set; }
    }

    public class MaterialRadioButton : RadioButton
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public Point MouseLocation { get; set; }
        public bool Ripple { get; set; }
    }

    /// <summary>A single-line text box; with NumberOnly set it takes only digits (and control keys).</summary>
    public class MaterialSingleLineTextField : TextBox
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public string Hint { get; set; }
        public bool NumberOnly { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (NumberOnly && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    public class MaterialProgressBar : ProgressBar
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialMenuStrip : MenuStrip
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }

    public class MaterialContextMenuStrip : ContextMenuStrip
    {
        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
    }
}
