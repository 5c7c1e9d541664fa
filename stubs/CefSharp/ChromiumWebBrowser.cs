// Plain stand-in for the CefSharp browser control (namespace CefSharp.WinForms); it renders no
// page. It keeps the address it is told to load and shows it as text. Each load raises
// LoadingStateChanged twice, IsLoading true as it starts and false as it ends: on the control's
// UI thread once its window exists, else at once on the caller's thread.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser(string address, object requestContext = null)
        {
            Address = address;
            BackColor = Color.White;
        }

        public string Address { get; private set; }

        public IContextMenuHandler MenuHandler { get; set; }

        public IDownloadHandler DownloadHandler { get; set; }

        /// <summary>The scripts ExecuteScriptAsync was asked to run, in order.</summary>
        public List<string> ExecutedScripts { get; } = new List<string>();

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public void Load(string url)
        {
            Address = url;
            if (IsHandleCreated)
                BeginInvoke(new Action(RaiseLoad));
            else
                RaiseLoad();
        }

        private void RaiseLoad()
        {
            Invalidate();
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(true));
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Address, Font, new Rectangle(8, 8, Width - 16, Height - 16),
                Color.DimGray, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
        }
    }
}
