using System.Drawing;
using System.Windows.Forms;

namespace WISEStudio
{
    /// <summary>
    /// The edit page's dialog for one object of the map: mode 0 adds a new one through the page's
    /// AddGObject, mode 1 changes the fields of obj, the object double-clicked. OK closes it only
    /// when the name is given and no other object has it.
    /// </summary>
    public class FormMonitortObjInfo : Form
    {
        private GScenario m_scenario;
        private GObject m_obj;
        private FormMonitorEditMode m_owner;
        private int m_mode;

        private ComboBox cmbSeries = new ComboBox();
        private TextBox txtName = new TextBox();
        private TextBox txtModel = new TextBox();
        private TextBox txtIP = new TextBox();
        private TextBox txtMAC = new TextBox();
        private ComboBox cmbRoot = new ComboBox();
        private TextBox txtFWVer = new TextBox();
        private TextBox txtUser = new TextBox();
        private TextBox txtPwd = new TextBox();
        private Label lblError = new Label();

        public FormMonitortObjInfo(GScenario scenario, GObject obj, FormMonitorEditMode owner, int mode)
        {
            m_scenario = scenario;
            m_obj = obj;
            m_owner = owner;
            m_mode = mode;

            Text = mode == 0 ? "Add Device" : "Device Information";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 360);

            cmbSeries.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSeries.Items.AddRange(new object[] { "WISE-4000", "WISE-4200", "WISE-4400", "WISE-4600", "Root", "Router" });
            cmbSeries.SelectedIndex = 0;
            for (int i = 0; i < scenario.GetTotalExistNode(); i++)
            {
                if (scenario.GObjects[i] != obj && scenario.GObjects[i].Model != "Line")
                    cmbRoot.Items.Add(scenario.GObjects[i].Name);
            }
            txtPwd.UseSystemPasswordChar = true;

            Control[] fields = { cmbSeries, txtName, txtModel, txtIP, txtMAC, cmbRoot, txtFWVer, txtUser, txtPwd };
            string[] names = { "Type", "Name", "Model", "IP Address", "MAC Address", "Linked To", "Firmware", "Account", "Password" };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                fields[i].SetBounds(110, 12 + i * 30, 215, 20);
                Controls.Add(fields[i]);
            }
            lblError.SetBounds(12, 285, 315, 20);
            lblError.ForeColor = Color.Red;
            Controls.Add(lblError);

            if (obj != null)
            {
                if (cmbSeries.Items.Contains(obj.Series))
                    cmbSeries.SelectedItem = obj.Series;
                txtName.Text = obj.Name;
                txtModel.Text = obj.Model;
                txtIP.Text = obj.IPAddress;
                txtMAC.Text = obj.MAC;
                cmbRoot.Text = obj.root;
                txtFWVer.Text = obj.FWVer;
                txtUser.Text = obj.UserName;
                txtPwd.Text = obj.Password;
            }

            Button ok = new Button { Text = "OK" };
            ok.SetBounds(164, 320, 75, 26);
            ok.Click += (s, e) => Apply();
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(250, 320, 75, 26);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Apply()
        {
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                lblError.Text = "Please enter a name.";
                return;
            }
            if ((m_obj == null || m_obj.Name != name) && m_scenario.FindGObjectExistByMacOrName(name, 1))
            {
                lblError.Text = "Another object has this name.";
                return;
            }

            // The PC and the access points have no model.
            string model = txtModel.Text.Trim().Length > 0 ? txtModel.Text.Trim() : null;
            GObject target = m_obj;
            if (m_mode == 0)
            {
                // New objects start in rows at the top left; the user drags them into place.
                int n = m_scenario.GetTotalExistNode();
                m_owner.AddGObject(20 + (n % 8) * 90, 20 + (n / 8) * 110, (string)cmbSeries.SelectedItem, model, name,
                    txtIP.Text.Trim(), txtMAC.Text.Trim(), cmbRoot.Text.Trim(), txtFWVer.Text.Trim());
                if (!m_scenario.FindGObjectByName(name, ref target))
                {
                    lblError.Text = "The map is full.";
                    return;
                }
            }
            else
            {
                // Links name their object, so they follow a new name.
                for (int i = 0; i < m_scenario.GetTotalExistNode(); i++)
                {
                    GObject o = m_scenario.GObjects[i];
                    if (o.root == target.Name) o.root = name;
                    if (o.Lnk1 == target.Name) o.Lnk1 = name;
                    if (o.Lnk2 == target.Name) o.Lnk2 = name;
                }
                target.Series = (string)cmbSeries.SelectedItem;
                target.Name = name;
                target.Model = model;
                target.IPAddress = txtIP.Text.Trim();
                target.MAC = txtMAC.Text.Trim();
                target.root = cmbRoot.Text.Trim();
                target.FWVer = txtFWVer.Text.Trim();
            }
            target.UserName = txtUser.Text;
            target.Password = txtPwd.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
