using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Advantech.Adam;
using MaterialSkin;
using MaterialSkin.Controls;
using WISEStudio;

namespace Advantech.AdamForm
{
    /// <summary>
    /// Dialog that writes one coil (type 0) or one holding register (any other type) through either
    /// a serial link (AdamCom) or a network link (AdamSocket). Only one of the two links is
    /// non-null, and that choice decides the write path.
    /// </summary>
    public class FormModbusWrite : MaterialForm
    {
        private readonly MaterialSkinManager materialSkinManager;
        private Label label13;
        private Label label15;
        private Label label1;
        private Container components;
        private Timer m_pollTimer;
        private int m_iType;
        private AdamCom adamCom;
        private Panel panel1;
        private MaterialFlatButton btnUpdate;
        private MaterialSingleLineTextField numUpdownVal;
        private MaterialSingleLineTextField numUpdownAddr;
        private MaterialSingleLineTextField numUpdownID;
        private MaterialRaisedButton btnDownVal;
        private MaterialRaisedButton btnUpVal;
        private MaterialRaisedButton btnDownAddr;
        private MaterialRaisedButton btnUpAddr;
        private MaterialRaisedButton btnDownID;
        private MaterialRaisedButton btnUpID;
        private AdamSocket adamModbus;
        private int MaximumVal;
        private int MinimumVal;
        private int MaximumID;
        private int MinimumID = 1;
        private int MaximumAddr;
        private int MinimumAddr = 1;
        private MetroFramework.Controls.MetroTrackBar ValTrackBar;
        private MetroFramework.Controls.MetroTrackBar AddrTrackBar;
        private MetroFramework.Controls.MetroTrackBar IDTrackBar;

        /// <summary>
        /// Serial-link variant. It keeps the polling timer so the write can pause it, and leaves
        /// adamModbus null so btnUpdate_Click takes the AdamCom path.
        /// </summary>
        public FormModbusWrite(ref Timer i_timer, ref AdamCom adamCom, int i_iType, int i_iSlave, int i_iAddr, int i_iVal)
        {
            InitializeComponent();
            m_pollTimer = i_timer;
            this.adamCom = adamCom;
            adamModbus = null;
            m_iType = i_iType;
            numUpdownID.Text = i_iSlave.ToString();
            numUpdownAddr.Text = i_iAddr.ToString();
            numUpdownVal.Text = i_iVal.ToString();
            MaximumID = 255;
            MaximumAddr = 2048;
            // A coil accepts only 0 or 1. A register accepts the full 16-bit range 0 to 65535.
            if (m_iType == 0)
            {
                Text = "Write coil";
                MaximumVal = 1;
            }
            else
            {
                Text = "Write register";
                MaximumVal = 65535;
            }
            // The ranges are set before each Value so the incoming slave, address and value are
            // checked against this dialog's limits instead of the designer defaults. The
            // designer's ValTrackBar maximum of 255 would be too small for a register value.
            IDTrackBar.Maximum = MaximumID;
            IDTrackBar.Minimum = MinimumID;
            IDTrackBar.Value = i_iSlave;
            AddrTrackBar.Maximum = MaximumAddr;
            AddrTrackBar.Minimum = MinimumAddr;
            AddrTrackBar.Value = i_iAddr;
            ValTrackBar.Maximum = MaximumVal;
            ValTrackBar.Minimum = MinimumVal;
            ValTrackBar.Value = i_iVal;
        }

        /// <summary>
        /// Network-link variant. It also registers the form with the MaterialSkin manager, and
        /// leaves adamCom null so btnUpdate_Click takes the AdamSocket path.
        /// </summary>
        public FormModbusWrite(ref Timer i_timer, ref AdamSocket adamModbus, int i_iType, int i_iSlave, int i_iAddr, int i_iVal)
        {
            InitializeComponent();
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.AddFormToManage(this);
            // Reapplies the current size after the skin manager has taken over the form.
            SetSize(Width, Height);
            m_pollTimer = i_timer;
            adamCom = null;
            this.adamModbus = adamModbus;
            m_iType = i_iType;
            numUpdownID.Text = i_iSlave.ToString();
            numUpdownAddr.Text = i_iAddr.ToString();
            numUpdownVal.Text = i_iVal.ToString();
            MaximumID = 255;
            MaximumAddr = 2048;
            if (m_iType == 0)
            {
                Text = "Write coil";
                MaximumVal = 1;
            }
            else
            {
                Text = "Write register";
                MaximumVal = 65535;
            }
            IDTrackBar.Maximum = MaximumID;
            IDTrackBar.Minimum = MinimumID;
            IDTrackBar.Value = i_iSlave;
            AddrTrackBar.Maximum = MaximumAddr;
            AddrTrackBar.Minimum = MinimumAddr;
            AddrTrackBar.Value = i_iAddr;
            ValTrackBar.Maximum = MaximumVal;
            ValTrackBar.Minimum = MinimumVal;
            ValTrackBar.Value = i_iVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormModbusWrite));
            label13 = new Label();
            label15 = new Label();
            label1 = new Label();
            panel1 = new System.Windows.Forms.Panel();
            ValTrackBar = new MetroFramework.Controls.MetroTrackBar();
            AddrTrackBar = new MetroFramework.Controls.MetroTrackBar();
            IDTrackBar = new MetroFramework.Controls.MetroTrackBar();
            btnDownVal = new MaterialRaisedButton();
            btnUpVal = new MaterialRaisedButton();
            btnDownAddr = new MaterialRaisedButton();
            btnUpAddr = new MaterialRaisedButton();
            btnDownID = new MaterialRaisedButton();
            btnUpID = new MaterialRaisedButton();
            btnUpdate = new MaterialFlatButton();
            numUpdownVal = new MaterialSingleLineTextField();
            numUpdownAddr = new MaterialSingleLineTextField();
            numUpdownID = new MaterialSingleLineTextField();
            panel1.SuspendLayout();
            SuspendLayout();
            label13.Font = new Font("Microsoft Sans Serif", 9F);
            label13.Location = new Point(58, 19);
            label13.Name = "label13";
            label13.Size = new Size(84, 28);
            label13.TabIndex = 5;
            label13.Text = "Device ID:";
            label15.Font = new Font("Microsoft Sans Serif", 9F);
            label15.Location = new Point(58, 55);
            label15.Name = "label15";
            label15.Size = new Size(72, 28);
            label15.TabIndex = 7;
            label15.Text = "Address:";
            label1.Font = new Font("Microsoft Sans Serif", 9F);
            label1.Location = new Point(58, 90);
            label1.Name = "label1";
            label1.Size = new Size(72, 23);
            label1.TabIndex = 9;
            label1.Text = "Value:";
            panel1.Controls.Add(ValTrackBar);
            panel1.Controls.Add(AddrTrackBar);
            panel1.Controls.Add(IDTrackBar);
            panel1.Controls.Add(btnDownVal);
            panel1.Controls.Add(btnUpVal);
            panel1.Controls.Add(btnDownAddr);
            panel1.Controls.Add(btnUpAddr);
            panel1.Controls.Add(btnDownID);
            panel1.Controls.Add(btnUpID);
            panel1.Controls.Add(btnUpdate);
            panel1.Controls.Add(numUpdownVal);
            panel1.Controls.Add(numUpdownAddr);
            panel1.Controls.Add(numUpdownID);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(label15);
            panel1.Controls.Add(label1);
            panel1.Location = new Point(2, 42);
            panel1.Name = "panel1";
            panel1.Size = new Size(395, 180);
            panel1.TabIndex = 12;
            // ValTrackBar
            ValTrackBar.BackColor = Color.White;
            ValTrackBar.ForeColor = Color.FromArgb(0, 150, 136);
            ValTrackBar.Location = new Point(149, 84);
            ValTrackBar.Maximum = 255;
            ValTrackBar.MouseWheelBarPartitions = 1;
            ValTrackBar.Name = "ValTrackBar";
            ValTrackBar.Size = new Size(90, 28);
            ValTrackBar.TabIndex = 32;
            ValTrackBar.Text = "metroTrackBar1";
            ValTrackBar.Value = 0;
            ValTrackBar.Scroll += ValTrackBar_Scroll;
            // AddrTrackBar
            AddrTrackBar.BackColor = Color.White;
            AddrTrackBar.ForeColor = Color.FromArgb(0, 150, 136);
            AddrTrackBar.Location = new Point(149, 49);
            AddrTrackBar.Maximum = 2048;
            AddrTrackBar.Minimum = 1;
            AddrTrackBar.MouseWheelBarPartitions = 1;
            AddrTrackBar.Name = "AddrTrackBar";
            AddrTrackBar.Size = new Size(90, 28);
            AddrTrackBar.TabIndex = 32;
            AddrTrackBar.Text = "metroTrackBar1";
            AddrTrackBar.Value = 1;
            AddrTrackBar.Scroll += AddrTrackBar_Scroll;
            // IDTrackBar
            IDTrackBar.BackColor = Color.White;
            IDTrackBar.ForeColor = Color.FromArgb(0, 150, 136);
            IDTrackBar.Location = new Point(149, 14);
            IDTrackBar.Maximum = 255;
            IDTrackBar.Minimum = 1;
            IDTrackBar.MouseWheelBarPartitions = 1;
            IDTrackBar.Name = "IDTrackBar";
            IDTrackBar.Size = new Size(90, 28);
            IDTrackBar.TabIndex = 32;
            IDTrackBar.Text = "metroTrackBar1";
            IDTrackBar.Value = 1;
            IDTrackBar.Scroll += IDTrackBar_Scroll;
            // btnDownVal
            btnDownVal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnDownVal.Depth = 0;
            btnDownVal.Icon = null;
            btnDownVal.Location = new Point(14, 97);
            btnDownVal.MouseState = MaterialSkin.MouseState.HOVER;
            btnDownVal.Name = "btnDownVal";
            btnDownVal.Primary = true;
            btnDownVal.Size = new Size(15, 15);
            btnDownVal.TabIndex = 14;
            btnDownVal.Text = "-";
            btnDownVal.UseVisualStyleBackColor = true;
            btnDownVal.Visible = false;
            btnDownVal.Click += btnDownVal_Click;
            // btnUpVal
            btnUpVal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpVal.Depth = 0;
            btnUpVal.Icon = null;
            btnUpVal.Location = new Point(36, 97);
            btnUpVal.MouseState = MaterialSkin.MouseState.HOVER;
            btnUpVal.Name = "btnUpVal";
            btnUpVal.Primary = true;
            btnUpVal.Size = new Size(14, 15);
            btnUpVal.TabIndex = 14;
            btnUpVal.Text = "+";
            btnUpVal.UseVisualStyleBackColor = true;
            btnUpVal.Visible = false;
            btnUpVal.Click += btnUpVal_Click;
            // btnDownAddr
            btnDownAddr.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnDownAddr.Depth = 0;
            btnDownAddr.Icon = null;
            btnDownAddr.Location = new Point(14, 59);
            btnDownAddr.MouseState = MaterialSkin.MouseState.HOVER;
            btnDownAddr.Name = "btnDownAddr";
            btnDownAddr.Primary = true;
            btnDownAddr.Size = new Size(15, 14);
            btnDownAddr.TabIndex = 14;
            btnDownAddr.Text = "-";
            btnDownAddr.UseVisualStyleBackColor = true;
            btnDownAddr.Visible = false;
            btnDownAddr.Click += btnDownAddr_Click;
            // btnUpAddr
            btnUpAddr.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpAddr.Depth = 0;
            btnUpAddr.Icon = null;
            btnUpAddr.Location = new Point(36, 59);
            btnUpAddr.MouseState = MaterialSkin.MouseState.HOVER;
            btnUpAddr.Name = "btnUpAddr";
            btnUpAddr.Primary = true;
            btnUpAddr.Size = new Size(14, 14);
            btnUpAddr.TabIndex = 14;
            btnUpAddr.Text = "+";
            btnUpAddr.UseVisualStyleBackColor = true;
            btnUpAddr.Visible = false;
            btnUpAddr.Click += btnUpAddr_Click;
            // btnDownID
            btnDownID.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnDownID.Depth = 0;
            btnDownID.Icon = null;
            btnDownID.Location = new Point(14, 20);
            btnDownID.MouseState = MaterialSkin.MouseState.HOVER;
            btnDownID.Name = "btnDownID";
            btnDownID.Primary = true;
            btnDownID.Size = new Size(15, 15);
            btnDownID.TabIndex = 14;
            btnDownID.Text = "-";
            btnDownID.UseVisualStyleBackColor = true;
            btnDownID.Visible = false;
            btnDownID.Click += btnDownID_Click;
            // btnUpID
            btnUpID.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpID.Depth = 0;
            btnUpID.Icon = null;
            btnUpID.Location = new Point(36, 20);
            btnUpID.MouseState = MaterialSkin.MouseState.HOVER;
            btnUpID.Name = "btnUpID";
            btnUpID.Primary = true;
            btnUpID.Size = new Size(14, 15);
            btnUpID.TabIndex = 14;
            btnUpID.Text = "+";
            btnUpID.UseVisualStyleBackColor = true;
            btnUpID.Visible = false;
            btnUpID.Click += btnUpID_Click;
            // btnUpdate
            btnUpdate.AutoSize = true;
            btnUpdate.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpdate.Depth = 0;
            btnUpdate.Font = new Font("Microsoft Sans Serif", 9F);
            btnUpdate.Icon = null;
            btnUpdate.Location = new Point(294, 121);
            btnUpdate.Margin = new Padding(4, 6, 4, 6);
            btnUpdate.MouseState = MaterialSkin.MouseState.HOVER;
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Primary = false;
            btnUpdate.Size = new Size(87, 36);
            btnUpdate.TabIndex = 13;
            btnUpdate.Text = "Update";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += btnUpdate_Click;
            // numUpdownVal
            numUpdownVal.Depth = 0;
            numUpdownVal.Hint = "";
            numUpdownVal.Location = new Point(246, 90);
            numUpdownVal.MaxLength = 5;
            numUpdownVal.MouseState = MaterialSkin.MouseState.HOVER;
            numUpdownVal.Name = "numUpdownVal";
            numUpdownVal.NumberOnly = false;
            numUpdownVal.PasswordChar = '\0';
            numUpdownVal.SelectedText = "";
            numUpdownVal.SelectionLength = 0;
            numUpdownVal.SelectionStart = 0;
            numUpdownVal.Size = new Size(55, 26);
            numUpdownVal.TabIndex = 12;
            numUpdownVal.TabStop = false;
            numUpdownVal.Text = "0";
            numUpdownVal.UseSystemPasswordChar = false;
            numUpdownVal.KeyPress += numUpdownVal_KeyPress;
            numUpdownVal.Leave += numUpdownVal_Leave;
            // numUpdownAddr
            numUpdownAddr.Depth = 0;
            numUpdownAddr.Hint = "";
            numUpdownAddr.Location = new Point(246, 56);
            numUpdownAddr.MaxLength = 4;
            numUpdownAddr.MouseState = MaterialSkin.MouseState.HOVER;
            numUpdownAddr.Name = "numUpdownAddr";
            numUpdownAddr.NumberOnly = false;
            numUpdownAddr.PasswordChar = '\0';
            numUpdownAddr.SelectedText = "";
            numUpdownAddr.SelectionLength = 0;
            numUpdownAddr.SelectionStart = 0;
            numUpdownAddr.Size = new Size(55, 26);
            numUpdownAddr.TabIndex = 12;
            numUpdownAddr.TabStop = false;
            numUpdownAddr.Text = "1";
            numUpdownAddr.UseSystemPasswordChar = false;
            numUpdownAddr.KeyPress += numUpdownAddr_KeyPress;
            numUpdownAddr.Leave += numUpdownAddr_Leave;
            // numUpdownID
            numUpdownID.Depth = 0;
            numUpdownID.Hint = "";
            numUpdownID.Location = new Point(246, 16);
            numUpdownID.MaxLength = 3;
            numUpdownID.MouseState = MaterialSkin.MouseState.HOVER;
            numUpdownID.Name = "numUpdownID";
            numUpdownID.NumberOnly = false;
            numUpdownID.PasswordChar = '\0';
            numUpdownID.SelectedText = "";
            numUpdownID.SelectionLength = 0;
            numUpdownID.SelectionStart = 0;
            numUpdownID.Size = new Size(55, 26);
            numUpdownID.TabIndex = 12;
            numUpdownID.TabStop = false;
            numUpdownID.Text = "1";
            numUpdownID.UseSystemPasswordChar = false;
            numUpdownID.KeyPress += numUpdownID_KeyPress;
            numUpdownID.Leave += numUpdownID_Leave;
            // FormModbusWrite
            AutoScaleBaseSize = new Size(6, 18);
            ClientSize = new Size(398, 222);
            Controls.Add(panel1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Location = new Point(0, 0);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormModbusWrite";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "FormModbusWrite";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Polling is stopped for the duration of the write so the timer does not use the same link
        /// at the same moment. It is re-enabled whether the write succeeds or fails, and the dialog
        /// then closes either way.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            m_pollTimer.Enabled = false;
            // The text fields are parsed here without clamping. Their values are kept in range
            // only by the KeyPress, Leave and Scroll handlers below.
            int i_iSlave = int.Parse(numUpdownID.Text);
            int i_iAddr = int.Parse(numUpdownAddr.Text);
            int i_iValue = int.Parse(numUpdownVal.Text);
            // A non-null AdamCom means the serial constructor was used. Otherwise the network link
            // is used.
            if (adamCom != null)
            {
                if (m_iType == 0)
                {
                    if (!adamCom.Modbus(i_iSlave).ForceSingleCoil(i_iAddr, i_iValue))
                        UtClass.ShowMessage("WRITE FAILED", "Failed to write coil.", BtnType.BtnOk, null);
                }
                else
                {
                    if (!adamCom.Modbus(i_iSlave).PresetSingleReg(i_iAddr, i_iValue))
                        UtClass.ShowMessage("WRITE FAILED", "Failed to write register.", BtnType.BtnOk, null);
                }
            }
            else
            {
                if (m_iType == 0)
                {
                    if (!adamModbus.Modbus(i_iSlave).ForceSingleCoil(i_iAddr, i_iValue))
                        UtClass.ShowMessage("WRITE FAILED", "Failed to write coil.", BtnType.BtnOk, null);
                }
                else
                {
                    if (!adamModbus.Modbus(i_iSlave).PresetSingleReg(i_iAddr, i_iValue))
                        UtClass.ShowMessage("WRITE FAILED", "Failed to write register.", BtnType.BtnOk, null);
                }
            }
            m_pollTimer.Enabled = true;
            Close();
        }

        /// <summary>
        /// Stepping stops at the bound rather than wrapping. At MaximumID, for example 255, the
        /// text stays 255.
        /// </summary>
        private void btnUpID_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownID.Text) == MaximumID)
            {
                numUpdownID.Text = MaximumID.ToString();
            }
            else
            {
                numUpdownID.Text = (int.Parse(numUpdownID.Text) + 1).ToString();
            }
        }

        private void btnDownID_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownID.Text) == MinimumID)
            {
                numUpdownID.Text = MinimumID.ToString();
            }
            else
            {
                numUpdownID.Text = (int.Parse(numUpdownID.Text) - 1).ToString();
            }
        }

        private void btnUpAddr_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownAddr.Text) == MaximumAddr)
            {
                numUpdownAddr.Text = MaximumAddr.ToString();
            }
            else
            {
                numUpdownAddr.Text = (int.Parse(numUpdownAddr.Text) + 1).ToString();
            }
        }

        private void btnDownAddr_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownAddr.Text) == MinimumAddr)
            {
                numUpdownAddr.Text = MinimumAddr.ToString();
            }
            else
            {
                numUpdownAddr.Text = (int.Parse(numUpdownAddr.Text) - 1).ToString();
            }
        }

        private void btnUpVal_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownVal.Text) == MaximumVal)
            {
                numUpdownVal.Text = MaximumVal.ToString();
            }
            else
            {
                numUpdownVal.Text = (int.Parse(numUpdownVal.Text) + 1).ToString();
            }
        }

        private void btnDownVal_Click(object sender, EventArgs e)
        {
            if (int.Parse(numUpdownVal.Text) == MinimumVal)
            {
                numUpdownVal.Text = MinimumVal.ToString();
            }
            else
            {
                numUpdownVal.Text = (int.Parse(numUpdownVal.Text) - 1).ToString();
            }
        }

        /// <summary>
        /// Clamps the field to the range MinValue to MaxValue. Non-numeric or empty text becomes
        /// MinValue. For a register, "70000" becomes "65535". For the ID, "0" becomes "1". In-range
        /// text is left as typed.
        /// </summary>
        private void CheckInput(MaterialSingleLineTextField Textbox, Keys Keycode, int MaxValue, int MinValue)
        {
            int value;
            if (!int.TryParse(Textbox.Text, out value))
            {
                Textbox.Text = MinValue.ToString();
                return;
            }
            if (value >= MaxValue)
            {
                Textbox.Text = MaxValue.ToString();
                return;
            }
            if (value <= MinValue)
            {
                Textbox.Text = MinValue.ToString();
            }
        }

        private void numUpdownAddr_Leave(object sender, EventArgs e)
        {
            CheckInput(numUpdownAddr, Keys.Return, MaximumAddr, MinimumAddr);
            // The text has been clamped by CheckInput, so it parses and fits inside the trackbar
            // range.
            AddrTrackBar.Value = int.Parse(numUpdownAddr.Text);
        }

        private void numUpdownVal_Leave(object sender, EventArgs e)
        {
            CheckInput(numUpdownVal, Keys.Return, MaximumVal, MinimumVal);
            ValTrackBar.Value = int.Parse(numUpdownVal.Text);
        }

        private void numUpdownID_Leave(object sender, EventArgs e)
        {
            CheckInput(numUpdownID, Keys.Return, MaximumID, MinimumID);
            IDTrackBar.Value = int.Parse(numUpdownID.Text);
        }

        /// <summary>
        /// Scrolling writes the slider position back into the text field so the two stay in step.
        /// The slider cannot leave its own range.
        /// </summary>
        private void AddrTrackBar_Scroll(object sender, ScrollEventArgs e)
        {
            numUpdownAddr.Text = AddrTrackBar.Value.ToString();
        }

        private void ValTrackBar_Scroll(object sender, ScrollEventArgs e)
        {
            numUpdownVal.Text = ValTrackBar.Value.ToString();
        }

        private void IDTrackBar_Scroll(object sender, ScrollEventArgs e)
        {
            numUpdownID.Text = IDTrackBar.Value.ToString();
        }

        /// <summary>
        /// Only digits and backspace (8) reach the field, so the text is never negative. Enter (13)
        /// clamps the value and moves the slider, the same as leaving the field.
        /// </summary>
        private void numUpdownAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsNumber(e.KeyChar) && e.KeyChar != 8;
            if (e.KeyChar == 13)
            {
                CheckInput(numUpdownAddr, Keys.Return, MaximumAddr, MinimumAddr);
                AddrTrackBar.Value = int.Parse(numUpdownAddr.Text);
            }
        }

        private void numUpdownID_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsNumber(e.KeyChar) && e.KeyChar != 8;
            if (e.KeyChar == 13)
            {
                CheckInput(numUpdownID, Keys.Return, MaximumID, MinimumID);
                IDTrackBar.Value = int.Parse(numUpdownID.Text);
            }
        }

        private void numUpdownVal_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsNumber(e.KeyChar) && e.KeyChar != 8;
            if (e.KeyChar == 13)
            {
                CheckInput(numUpdownVal, Keys.Return, MaximumVal, MinimumVal);
                ValTrackBar.Value = int.Parse(numUpdownVal.Text);
            }
        }
    }
}
