// Stand-in for the Metro-style tool strip of the ModernUISample.metro UI sample library: a
// ToolStrip, and the library's switch MetroUI.Style.DarkStyle; a strip made while DarkStyle is on
// writes its items in white, for the dark backgrounds the callers give it.
using System.Drawing;
using System.Windows.Forms;

namespace ModernUISample.metro
{
    public class MetroToolStrip : ToolStrip
    {
        public MetroToolStrip()
        {
            if (MetroUI.Style.DarkStyle)
                ForeColor = Color.White;
        }
    }
}

namespace ModernUISample.metro.MetroUI
{
    public static class Style
    {
        public static bool DarkStyle { get; set; }
    }
}
