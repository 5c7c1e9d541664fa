using System;
using System.Collections;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.Common;

namespace Advantech.AdamForm
{
    /// <summary>
    /// Searches a serial port by Modbus/RTU: each address of the chosen range is asked for the
    /// channel registers that FormS235Modbus polls, and every address that answers goes into the
    /// caller's device list. The caller's link is replaced by one on this port with the same line
    /// settings; after a search it holds the baud rate used, for FormS235Modbus to read. The port is
    /// open only while a search runs.
    /// </summary>
    public class FormCOMSearch : Form
    {
        protected readonly int m_ComIdx;
        protected readonly AdamCom m_adamCom;
        private readonly ArrayList m_deviceList;
        private readonly Baudrate[] m_baudrates =
        {
            Baudrate.Baud_1200, Baudrate.Baud_2400, Baudrate.Baud_4800, Baudrate.Baud_9600,
            Baudrate.Baud_19200, Baudrate.Baud_38400, Baudrate.Baud_57600, Baudrate.Baud_115200
        };
        private bool m_bSearching, m_bStop, m_bCloseAfterSearch;

        private Label lblBaudrate, lblAddress, lblTo, lblStatus;
        private ComboBox cbxBaudrate;
        private NumericUpDown numStart, numEnd;
        private Button btnSearch;
        private ProgressBar progressBar;
        private ListBox lstDevices;

        public FormCOMSearch(int ComIdx, ref AdamCom comSetting, ref ArrayList deviceList)
        {
            InitializeComponent();
            Baudrate bd;
            Databits db;
            Parity py;
            Stopbits sb;
            comSetting.GetComPortState(out bd, out db, out py, out sb);
            comSetting = new AdamCom(ComIdx);
            comSetting.SetComPortState(bd, db, py, sb);

            m_ComIdx = ComIdx;
            m_adamCom = comSetting;
            m_deviceList = deviceList;
            foreach (Baudrate baudrate in m_baudrates)
            {
                string name = baudrate.ToString();
                cbxBaudrate.Items.Add(name.Substring(name.IndexOf('_') + 1));
            }
            cbxBaudrate.SelectedIndex = Math.Max(0, Array.IndexOf(m_baudrates, bd));
            this.Text = "COM" + ComIdx + " - " + SearchTitle;
        }

        protected virtual string SearchTitle
        {
            get { return "Search device by Modbus/RTU"; }
        }

        private void InitializeComponent()
        {
            this.lblBaudrate = new System.Windows.Forms.Label();
            this.cbxBaudrate = new System.Windows.Forms.ComboBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.lblTo = new System.Windows.Forms.Label();
            this.numEnd = new System.Windows.Forms.NumericUpDown();
            this.btnSearch = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lstDevices = new System.Windows.Forms.ListBox();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.Location = new System.Drawing.Point(12, 15);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(90, 20);
            this.lblBaudrate.Text = "Baud rate:";
            // 
            // cbxBaudrate
            // 
            this.cbxBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBaudrate.Location = new System.Drawing.Point(108, 12);
            this.cbxBaudrate.Name = "cbxBaudrate";
            this.cbxBaudrate.Size = new System.Drawing.Size(100, 24);
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(12, 47);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(90, 20);
            this.lblAddress.Text = "Address:";
            // 
            // numStart
            // 
            this.numStart.Location = new System.Drawing.Point(108, 44);
            this.numStart.Maximum = new decimal(new int[] { 247, 0, 0, 0 });
            this.numStart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(60, 22);
            this.numStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(174, 47);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(28, 20);
            this.lblTo.Text = "to";
            // 
            // numEnd
            // 
            this.numEnd.Location = new System.Drawing.Point(208, 44);
            this.numEnd.Maximum = new decimal(new int[] { 247, 0, 0, 0 });
            this.numEnd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numEnd.Name = "numEnd";
            this.numEnd.Size = new System.Drawing.Size(60, 22);
            this.numEnd.Value = new decimal(new int[] { 247, 0, 0, 0 });
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(284, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(84, 54);
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 78);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(356, 18);
            // 
            // lstDevices
            // 
            this.lstDevices.Location = new System.Drawing.Point(12, 104);
            this.lstDevices.Name = "lstDevices";
            this.lstDevices.Size = new System.Drawing.Size(356, 140);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 250);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(356, 20);
            // 
            // FormCOMSearch
            // 
            this.ClientSize = new System.Drawing.Size(380, 280);
            this.Controls.Add(this.lblBaudrate);
            this.Controls.Add(this.cbxBaudrate);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.numStart);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.numEnd);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lstDevices);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCOMSearch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCOMSearch_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs the search over the address range, or asks a running one to stop. Messages are
        /// pumped between addresses so the progress shows and Stop can be pressed.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (m_bSearching)
            {
                m_bStop = true;
                return;
            }
            Baudrate baudrate = m_baudrates[cbxBaudrate.SelectedIndex];
            int start = (int)numStart.Value, end = (int)numEnd.Value;
            m_deviceList.Clear();
            lstDevices.Items.Clear();
            if (start > end)
            {
                lblStatus.Text = "The first address is after the last one.";
                return;
            }
            if (!OpenLine(baudrate))
            {
                lblStatus.Text = "Open COM" + m_ComIdx + " failed!";
                return;
            }

            m_bSearching = true;
            m_bStop = false;
            btnSearch.Text = "Stop";
            cbxBaudrate.Enabled = numStart.Enabled = numEnd.Enabled = false;
            progressBar.Minimum = start - 1;
            progressBar.Maximum = end;
            progressBar.Value = start - 1;
            for (int address = start; address <= end && !m_bStop; address++)
            {
                lblStatus.Text = "Searching address " + address + " ...";
                Application.DoEvents();
                string moduleName;
                if (ProbeAddress(address, out moduleName))
                {
                    SerialDeviceInfom device = new SerialDeviceInfom();
                    device.moduleName = moduleName;
                    device.address = address;
                    m_deviceList.Add(device);
                    lstDevices.Items.Add(moduleName + " (" + address.ToString("X02") + "h)");
                }
                progressBar.Value = address;
            }
            CloseLine();

            lblStatus.Text = m_deviceList.Count + " device(s) found" + (m_bStop ? ", search stopped." : ".");
            m_bSearching = false;
            btnSearch.Text = "Search";
            cbxBaudrate.Enabled = numStart.Enabled = numEnd.Enabled = true;
            if (m_bCloseAfterSearch)
                Close();
        }

        /// <summary>Closing during a search stops it first; the dialog closes when it has ended.</summary>
        private void FormCOMSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bSearching)
            {
                e.Cancel = true;
                m_bStop = true;
                m_bCloseAfterSearch = true;
            }
        }

        protected virtual bool OpenLine(Baudrate baudrate)
        {
            Baudrate bd;
            Databits db;
            Parity py;
            Stopbits sb;
            m_adamCom.GetComPortState(out bd, out db, out py, out sb);
            m_adamCom.SetComPortState(baudrate, db, py, sb);
            if (!m_adamCom.OpenComPort())
                return false;
            // The waits FormS235Modbus uses at each rate.
            if (baudrate <= Baudrate.Baudrate_4800)
                m_adamCom.SetComPortTimeout(500, 500, 0, 300, 0);
            else if (baudrate <= Baudrate.Baudrate_9600)
                m_adamCom.SetComPortTimeout(150, 1000, 0, 1000, 0);
            else
                m_adamCom.SetComPortTimeout(100, 100, 0, 100, 0);
            return true;
        }

        protected virtual bool ProbeAddress(int address, out string moduleName)
        {
            int[] values;
            moduleName = "Modbus device";
            return m_adamCom.Modbus(address).ReadHoldingRegs(1, 16, out values);
        }

        protected virtual void CloseLine()
        {
            m_adamCom.CloseComPort();
        }
    }
}
