using System;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;

namespace WISEStudio
{
    /// <summary>
    /// The program's message dialog: the title in the header band, the text, and the buttons
    /// BtnType names. ShowDialog returns the pressed button's result; Wait has no button and is
    /// closed by its caller.
    /// </summary>
    public class MsgBox : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;
        private Form m_owner;
        private MaterialLabel lblText;
        private FlowLayoutPanel panelButtons;

        public MsgBox(string title, string text, BtnType type, Form owner)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            m_owner = owner;
            Text = title;
            lblText.Text = text;

            switch (type)
            {
                case BtnType.BtnOk:
                    AcceptButton = CancelButton = AddButton("OK", DialogResult.OK);
                    break;
                case BtnType.BtnOkCancel:
                    CancelButton = AddButton("CANCEL", DialogResult.Cancel);
                    AcceptButton = AddButton("OK", DialogResult.OK);
                    break;
                case BtnType.BtnYesNo:
                    CancelButton = AddButton("NO", DialogResult.No);
                    AcceptButton = AddButton("YES", DialogResult.Yes);
                    break;
                case BtnType.Wait:
                    ControlBox = false;
                    break;
            }
        }

        /// <summary>Buttons fill the bottom row from the right, so the first added is rightmost.</summary>
        private Button AddButton(string text, DialogResult result)
        {
            MaterialFlatButton btn = new MaterialFlatButton();
            btn.AutoSize = true;
            btn.Text = text;
            btn.DialogResult = result;
            panelButtons.Controls.Add(btn);
            return btn;
        }

        /// <summary>Centred on the owner when one is given (hosted pages are not top-level, so
        /// their screen rectangle is used), else on the screen.</summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_owner != null && m_owner.IsHandleCreated)
            {
                Rectangle r = m_owner.RectangleToScreen(m_owner.ClientRectangle);
                StartPosition = FormStartPosition.Manual;
                Location = new Point(r.X + (r.Width - Width) / 2, r.Y + (r.Height - Height) / 2);
            }
            base.OnLoad(e);
        }

        private void InitializeComponent()
        {
            this.lblText = new MaterialSkin.Controls.MaterialLabel();
            this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Depth = 0;
            this.lblText.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblText.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 16);
            this.lblText.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(368, 64);
            this.lblText.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new System.Windows.Forms.Padding(8);
            this.panelButtons.Size = new System.Drawing.Size(400, 52);
            this.panelButtons.TabIndex = 1;
            // 
            // MsgBox
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 180);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
