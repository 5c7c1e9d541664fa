// Stand-ins for the MetroFramework UI library (namespaces MetroFramework.Controls and
// MetroFramework.Forms): only the controls the tree uses, each the Windows Forms control it
// extends with the members the callers set. MetroForm is there for the tree's
// "using MetroFramework.Forms" lines; nothing derives from it.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
    }

    /// <summary>A panel; the scroll bar members are its look (the panel scrolls with AutoScroll).</summary>
    public class MetroPanel : Panel
    {
        public bool HorizontalScrollbar { get; set; }
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; }
        public bool VerticalScrollbar { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; }
    }

    public class MetroProgressBar : ProgressBar
    {
        public bool HideProgressText { get; set; }
    }

    /// <summary>A track bar of any height whose Scroll event carries the new value (ScrollEventArgs).</summary>
    public class MetroTrackBar : TrackBar
    {
        public new event ScrollEventHandler Scroll;

        public int MouseWheelBarPartitions { get; set; }

        public MetroTrackBar()
        {
            AutoSize = false;
            TickStyle = TickStyle.None;
        }

        protected override void OnScroll(System.EventArgs e)
        {
            base.OnScroll(e);
            Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, Value));
        }
    }
}

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
    }
}
