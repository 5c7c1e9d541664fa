using System;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;

namespace WISEStudio
{
    /// <summary>
    /// A wait dialog with a message and a progress bar. Made with a message only, its caller
    /// closes it when its own work is done (FormSearch). Made with an Action, it runs the Action
    /// once shown and then raises EvtWaitingCompelted, true when the Action returned, false when it
    /// threw; the handler closes it with CloseForm. The Action runs on the dialog's own thread, so
    /// that the messages it shows are modal windows of that thread: under Mono a second thread's
    /// message loop shares the window system's timer list and breaks it.
    /// </summary>
    public class FormWait : MaterialForm
    {
        public delegate void WaitingCompletedHandler(bool work_success);
        public event WaitingCompletedHandler EvtWaitingCompelted;

        private readonly MaterialSkinManager materialSkinManager;
        private Action m_work;
        private MaterialLabel lblMessage;
        private ProgressBar progressBar;

        public FormWait(string message) : this(message, null, ProgressBarStyle.Marquee)
        {
        }

        public FormWait(string message, Action work, ProgressBarStyle style)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            Text = message;
            lblMessage.Text = message;
            progressBar.Style = style;
            m_work = work;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_work == null)
                return;
            BeginInvoke(new MethodInvoker(() =>
            {
                Update();
                bool success = true;
                try
                {
                    m_work();
                }
                catch (Exception)
                {
                    success = false;
                }
                if (EvtWaitingCompelted != null)
                    EvtWaitingCompelted(success);
            }));
        }

        /// <summary>Closes the dialog from any thread.</summary>
        public void CloseForm()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Close));
            else
                Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new MaterialSkin.Controls.MaterialLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Depth = 0;
            this.lblMessage.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblMessage.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 16);
            this.lblMessage.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(328, 24);
            this.lblMessage.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 52);
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(328, 16);
            this.progressBar.TabIndex = 1;
            // 
            // FormWait
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 130);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar);
            this.Name = "FormWait";
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
