using System;
using System.Windows.Forms;
using Advantech.Common;
using CefSharp;
using CefSharp.WinForms;
using WebServer;

namespace Advantech.AdamForm
{
    /// <summary>
    /// The web utility of one serial port, hosted by FormComPort. Connecting serves the REST API of
    /// the module on the port on this machine (WISEWebServer, loopback only) and shows the module's
    /// profile from it in the browser. The port is held from connecting until CloseVComPort or the
    /// form is disposed.
    /// </summary>
    public class FormLTEHtml : Form
    {
        private const string EMPTY_URL = "about:blank";

        private readonly int m_ComIdx;
        private readonly WebServer.ComSetting m_comSetting;
        private WISEWebServer m_webServer;
        private ChromiumWebBrowser browser;
        private Label lblStatus;

        public FormLTEHtml(int ComIdx, WebServer.ComSetting comSetting)
        {
            InitializeComponent();
            m_ComIdx = ComIdx;
            m_comSetting = comSetting;

            this.browser = new ChromiumWebBrowser(EMPTY_URL, null);
            this.browser.Dock = DockStyle.Fill;
            this.Controls.Add(this.browser);
            this.browser.BringToFront();
            this.browser.LoadingStateChanged += OnLoadingStateChanged;
            lblStatus.Text = "COM" + m_ComIdx + ": not connected";
        }

        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.lblStatus.Size = new System.Drawing.Size(673, 24);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormLTEHtml
            // 
            this.ClientSize = new System.Drawing.Size(673, 438);
            this.Controls.Add(this.lblStatus);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLTEHtml";
            this.Text = "FormLTEHtml";
            this.ResumeLayout(false);
        }

        /// <summary>Connects to the module directly on the port (address 0).</summary>
        public void ClickConnectButton()
        {
            Connect(0);
        }

        /// <summary>Connects to the module at an RS-485 address, at the baud rate the search found
        /// it with; that rate stays in the port's ComSetting.</summary>
        public void SearchRestfulModbus(int address, Baudrate baudrate)
        {
            m_comSetting.Baudrate = baudrate;
            Connect(address);
        }

        /// <summary>Stops serving and frees the port.</summary>
        public void CloseVComPort()
        {
            if (m_webServer != null)
            {
                m_webServer.Stop();
                m_webServer = null;
                browser.Load(EMPTY_URL);
                lblStatus.Text = "COM" + m_ComIdx + ": not connected";
            }
        }

        private bool Connect(int address)
        {
            CloseVComPort();
            m_webServer = new WISEWebServer(m_ComIdx, m_comSetting);
            m_webServer.Address = address;
            if (!m_webServer.Start())
            {
                m_webServer = null;
                lblStatus.Text = "COM" + m_ComIdx + ": open COM failed!";
                return false;
            }
            lblStatus.Text = "COM" + m_ComIdx + (address == 0 ? "" : ", address " + address.ToString("X02") + "h") + ": " + m_webServer.Url;
            // The profile read also makes the server drop config cached from an earlier module.
            browser.Load(m_webServer.Url + "profile");
            return true;
        }

        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
        {
            if (args.IsLoading)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => OnLoadingStateChanged(sender, args)));
                return;
            }
            // Shows the page the browser ended on while it is one of this port's server.
            if (m_webServer != null && browser.Address != null && browser.Address.StartsWith(m_webServer.Url))
                lblStatus.Text = "COM" + m_ComIdx + ": " + browser.Address;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseVComPort();
                browser.LoadingStateChanged -= OnLoadingStateChanged;
            }
            base.Dispose(disposing);
        }
    }
}
