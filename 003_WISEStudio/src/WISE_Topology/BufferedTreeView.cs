using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WISE_Topology
{
    /// <summary>
    /// Orders blank-labelled nodes first, then siblings by the int position stored in Tag; nodes
    /// whose parents differ by label are not ranked against each other.
    /// </summary>
    public class NodeSorter : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;

            if (tx.Text == "")
            {
                return ty.Text == "" ? 0 : -1;
            }

            if (ty.Text == "")
            {
                return 1;
            }

            if (tx.Tag == null || ty.Tag == null || tx.Parent == null || ty.Parent == null)
            {
                return 1;
            }

            if (tx.Parent.Text != ty.Parent.Text)
            {
                return 1;
            }

            // Tag must hold a boxed int here, or the cast throws.
            int ix = (int)tx.Tag;
            int iy = (int)ty.Tag;
            return (ix - iy);

        }
    }

    

    public class BufferedTreeView : TreeView
    {
        [DllImport("user32.dll")]
        private static extern nint SendMessage(nint hWnd, int msg, nint wp, nint lp);
        const int TVM_SETEXTENDEDSTYLE = 0x112C,
                  TVM_GETEXTENDEDSTYLE = 0x112D,
                  TVS_EX_DOUBLEBUFFER = 0x0004;
        protected override void OnHandleCreated(EventArgs e)
        {
            // TVM_SETEXTENDEDSTYLE takes the style mask in wParam and the new bits in lParam, so
            // the same flag turns double buffering on.
            // The message is user32's, so it is sent only on Windows.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, (nint)TVS_EX_DOUBLEBUFFER, (nint)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
    }
}
