// Stand-in for the skin manager of the MaterialSkin UI library (a customised fork; namespace
// MaterialSkin): only what the tree calls. It keeps the forms it manages and the colours, brushes
// and fonts the program and the stand-in controls paint with. The colours follow the tree: the
// blue-grey shades its tab bars and tool strips use, the teal of its track bars, and the text and
// divider colours its designer files set.
using System.Collections.Generic;
using System.Drawing;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    public enum MouseState
    {
        HOVER,
        DOWN,
        OUT
    }

    public static class ColorExtension
    {
        /// <summary>0xRRGGBB to an opaque colour.</summary>
        public static Color ToColor(this int rgb)
        {
            return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }
    }

    public class MaterialSkinManager
    {
        private static MaterialSkinManager instance;

        private readonly List<MaterialForm> forms = new List<MaterialForm>();

        internal readonly Color PrimaryColor = 0x455A64.ToColor();
        internal readonly Color AccentColor = 0x009688.ToColor();
        private readonly Color primaryText = Color.FromArgb(222, 0, 0, 0);
        private readonly Color secondaryText = Color.FromArgb(138, 0, 0, 0);
        private readonly Color dividers = Color.FromArgb(31, 0, 0, 0);
        private readonly Color flatButtonPressed = 0x607D8B.ToColor();
        private readonly Color flatButtonHover = 0xCFD8DC.ToColor();

        private readonly Brush primaryTextBrush;
        private readonly Brush secondaryTextBrush;
        private readonly Brush flatButtonPressedBrush;
        private readonly Brush flatButtonHoverBrush;

        public readonly Font ROBOTO_MEDIUM_10 = new Font("Roboto Medium", 10f);
        public readonly Font ROBOTO_MEDIUM_11 = new Font("Roboto Medium", 11f);

        private MaterialSkinManager()
        {
            primaryTextBrush = new SolidBrush(primaryText);
            secondaryTextBrush = new SolidBrush(secondaryText);
            flatButtonPressedBrush = new SolidBrush(flatButtonPressed);
            flatButtonHoverBrush = new SolidBrush(flatButtonHover);
        }

        public static MaterialSkinManager Instance
        {
            get { return instance ?? (instance = new MaterialSkinManager()); }
        }

        /// <summary>The form is kept until it is closed.</summary>
        public void AddFormToManage(MaterialForm form)
        {
            if (forms.Contains(form))
                return;
            forms.Add(form);
            form.FormClosed += (s, e) => forms.Remove(form);
            form.Invalidate();
        }

        public Color GetDividersColor() { return dividers; }
        public Brush GetPrimaryTextBrush() { return primaryTextBrush; }
        public Brush GetSecondaryTextBrush() { return secondaryTextBrush; }
        public Color GetFlatButtonPressedBackgroundColor() { return flatButtonPressed; }
        public Brush GetFlatButtonPressedBackgroundBrush() { return flatButtonPressedBrush; }
        internal Color GetFlatButtonHoverBackgroundColor() { return flatButtonHover; }
        public Brush GetFlatButtonHoverBackgroundBrush() { return flatButtonHoverBrush; }
    }
}
