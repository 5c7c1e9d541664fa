using System.Drawing;
using System.Windows.Forms;

namespace WISEStudio
{
    /// <summary>
    /// Asks the edit page's device search for the account and password of the devices it finds.
    /// Use: keep them for every device found; otherwise only the first device found keeps them.
    /// </summary>
    public class FormMonitorLoginCheck : Form
    {
        private TextBox txtUser = new TextBox();
        private TextBox txtPwd = new TextBox();
        private CheckBox chkUse = new CheckBox();

        public string UsrValue { get { return txtUser.Text; } }
        public string PwdValue { get { return txtPwd.Text; } }
        public bool Use { get { return chkUse.Checked; } }

        public FormMonitorLoginCheck()
        {
            Text = "Device Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 150);

            Controls.Add(new Label { Text = "Account", Location = new Point(12, 17), AutoSize = true });
            txtUser.SetBounds(100, 14, 185, 20);
            txtUser.Text = "root";
            Controls.Add(txtUser);
            Controls.Add(new Label { Text = "Password", Location = new Point(12, 47), AutoSize = true });
            txtPwd.SetBounds(100, 44, 185, 20);
            txtPwd.UseSystemPasswordChar = true;
            Controls.Add(txtPwd);
            chkUse.Text = "Use this account for every device";
            chkUse.SetBounds(12, 74, 275, 22);
            chkUse.Checked = true;
            Controls.Add(chkUse);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(124, 110, 75, 26);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(210, 110, 75, 26);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
