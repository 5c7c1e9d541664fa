using System;
using System.Windows.Forms;
using Advantech.Adam;
using MaterialSkin;
using MaterialSkin.Controls;

namespace Advantech.AdamForm
{
    /// <summary>
    /// The password prompt before a module's settings are sent. Made with the module's password
    /// (from the search reply), it checks the entry itself: PasswordOK or PasswordInvalid. Made
    /// with a module address, it takes an account and a password that the module checks itself
    /// when the caller sends them (HTTP Basic authorization, "Account:LastPassword"), so OK gives
    /// PasswordNeedVerify. Cancel, or closing the window, gives PasswordCancel.
    /// </summary>
    public class FormPassword : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;
        private string m_szDevicePassword;
        private bool m_bDeviceVerify;
        private MaterialLabel lblPrompt;
        private ComboBox cmbAccount;
        private MaterialSingleLineTextField txtPassword;
        private MaterialFlatButton btnOK;
        private MaterialFlatButton btnCancel;

        public PasswordResult LastResult { get; private set; }
        public string Account { get; private set; }
        public string LastPassword { get; private set; }

        public FormPassword(string devicePassword)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            m_szDevicePassword = devicePassword;
            cmbAccount.Visible = false;
            LastResult = PasswordResult.PasswordCancel;
        }

        /// <summary>
        /// The account is chosen from the module's user types (root, admin, user) when
        /// selectAccount is true, else it is root.
        /// </summary>
        public FormPassword(AdamType type, string ip, bool selectAccount)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            m_bDeviceVerify = true;
            lblPrompt.Text = "Account and password of " + ip;
            cmbAccount.Items.AddRange(Enum.GetNames(typeof(AdamNetUserType)));
            cmbAccount.SelectedIndex = (int)AdamNetUserType.root;
            cmbAccount.Enabled = selectAccount;
            LastResult = PasswordResult.PasswordCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            LastPassword = txtPassword.Text;
            if (m_bDeviceVerify)
            {
                Account = cmbAccount.Text;
                LastResult = PasswordResult.PasswordNeedVerify;
            }
            else
            {
                LastResult = (LastPassword == m_szDevicePassword) ? PasswordResult.PasswordOK : PasswordResult.PasswordInvalid;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            LastResult = PasswordResult.PasswordCancel;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new MaterialSkin.Controls.MaterialLabel();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.txtPassword = new MaterialSkin.Controls.MaterialSingleLineTextField();
            this.btnOK = new MaterialSkin.Controls.MaterialFlatButton();
            this.btnCancel = new MaterialSkin.Controls.MaterialFlatButton();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Depth = 0;
            this.lblPrompt.Font = new System.Drawing.Font("Roboto", 11F);
            this.lblPrompt.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 12);
            this.lblPrompt.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(288, 24);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Please enter the password";
            // 
            // cmbAccount
            // 
            this.cmbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccount.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 40);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(288, 24);
            this.cmbAccount.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.Depth = 0;
            this.txtPassword.Hint = "Password";
            this.txtPassword.Location = new System.Drawing.Point(16, STATUS_BAR_HEIGHT + 72);
            this.txtPassword.MouseState = MaterialSkin.MouseState.HOVER;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(288, 24);
            this.txtPassword.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(232, STATUS_BAR_HEIGHT + 108);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(136, STATUS_BAR_HEIGHT + 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormPassword
            // 
            this.AcceptButton = this.btnOK;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, STATUS_BAR_HEIGHT + 152);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.cmbAccount);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPassword";
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PASSWORD";
            this.ResumeLayout(false);
        }
    }
}
