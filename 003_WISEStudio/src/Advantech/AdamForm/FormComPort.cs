/*
 * Lists the machine's serial ports as tabs and hosts a device page for the selected port. On load,
 * GetAllSerialAmount merges the ports found by a WMI Win32_SerialPort query with
 * SerialPort.GetPortNames, builds one tab and one drop-down entry per port number, and sizes the
 * tab selector strip. Selecting a tab stores its port number in ComIdx and, through OpenVComForm
 * and CreateVComForm, moves ItemTabControl into that tab and embeds a new FormLTEHtml in its Web
 * Utility page. The two search buttons fill m_serialDeviceList through modal dialogs and add one
 * button per device found; those buttons drive FormS235Modbus or the embedded FormLTEHtml.
 * bVComFormReady records whether the embedded FormLTEHtml can be reused or must be rebuilt first.
 */
using Advantech.Common;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.IO.Ports;


using WebServer;
using MaterialSkin.Controls;

using WISEStudio;
namespace Advantech.AdamForm
{
    public class FormComPort : Form
    {
        /// <summary>
        /// Indexes into ItemTabControl.TabPages; WebUtility selects the page that hosts the
        /// embedded device forms.
        /// </summary>
        enum ComTab
        {
            WebUtility = 0,
            ComSetting = 1,
        };
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One settings object per COM number, indexed directly by the port number, so a port
        /// numbered MAX_COM_NUMBER or higher cannot be given a page.
        /// </summary>
        private WebServer.ComSetting[] comSet;
        FormLTEHtml LTEUtility;
        private FlowLayoutPanel panelDeviceList;

        const int MAX_COM_NUMBER = 256;
        /// <summary>
        /// True once CreateVComForm has embedded a FormLTEHtml; both search buttons clear it after
        /// emptying the Web Utility page, which makes the next connect or device click rebuild the
        /// form.
        /// </summary>
        bool bVComFormReady = false;

        /// <summary>
        /// Maps a port number, as a decimal string such as "3", to its SerialPortInfom;
        /// GetAllSerialAmount fills it and uses it to label the tabs.
        /// </summary>
        private Hashtable serialPortInfo;
        /// <summary>
        /// Filled with SerialDeviceInfom entries by the search dialogs, which receive it by ref.
        /// </summary>
        ArrayList m_serialDeviceList;
        /// <summary>
        /// Holds the COM port number of the selected tab, not the tab's index.
        /// </summary>
        private int ComIdx = 0;
        /// <summary>
        /// Horizontal offset of the tab selector strip; the wheel handler, the arrow buttons and
        /// SetSelectComPortFocus all read and update it.
        /// </summary>
        private int i_SerialSelectorScrollPosition = 0;



        /// <summary>
        /// Port settings handed by ref to both search dialogs and then to FormS235Modbus.
        /// </summary>
        private Advantech.Adam.AdamCom m_comSetting;
        private ToolTip toolTip2;

        private ToolTip toolTip1;
        private ImageList imageList1;
        private MaterialTabControl SerialTabControl;
        private TabPage tabPage5;
        private MaterialTabControl ItemTabControl;
        private TabPage LTEWebUT;
        private Button btnConnect;
        private Button btnSearchDevice;
        private MetroPanel PanelButtons;
        private MaterialLabel lblDevices;
        private Panel PanelSerialSelector;
        private TableLayoutPanel tableLayoutPanel_SerialSelector;
        private Button btnSelectFocusUpper;
        private Panel panelSerialSelector_main;
        private MaterialTabSelector SerialSelector;
        private ModernUISample.metro.MetroToolStrip metroToolStrip1;
        private ToolStripDropDownButton tsBtnComPorts;
        private ToolStripMenuItem BtnCheckUpdate;
        private ToolStripMenuItem BtnAbout;
        private Button btnMore;
        private Button btnSelectFocusNext;
        private Button btnRestfulModbus;

        /// <summary>
        /// Baud rate used for RS-485 device queries; replaced by the dialog's value after each
        /// RS-485 search.
        /// </summary>
        private Baudrate e_RestfulModbusBaudrate = Baudrate.Baudrate_115200;
        /// <summary>
        /// Kept between device clicks and reused until it is disposed.
        /// </summary>
        private FormS235Modbus m_frmS235;

        public FormComPort()
        {
            InitializeComponent();

            // Overrides the Font scaling set in InitializeComponent, so the fixed 15-pixel font
            // assigned next does not rescale the designed layout.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new Font("Arial", 15, FontStyle.Regular, GraphicsUnit.Pixel);
            // Fill docking only takes effect when this form is hosted as a child of another
            // control.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            imageList1.ImageSize = new Size(16, 16);
            imageList1.Images.Add("connect", WISEStudio.Properties.Resources.Connect_256x256_32);
            imageList1.Images.Add("search", WISEStudio.Properties.Resources.search);

            m_comSetting = new Adam.AdamCom(0);
            m_serialDeviceList = new ArrayList();



            serialPortInfo = new System.Collections.Hashtable();
            comSet = new WebServer.ComSetting[MAX_COM_NUMBER];

            // Every slot gets an instance so CreateVComForm never passes null for a valid port
            // number.
            for (int i = 0; i < MAX_COM_NUMBER; i++)
                comSet[i] = new WebServer.ComSetting();

            SerialSelector.ForeColor = MaterialSkin.ColorExtension.ToColor(0x455A64);
            panelDeviceList.Visible = false;

            this.toolTip1.SetToolTip(this.btnConnect, "Connect device directly");
            this.toolTip2.SetToolTip(this.btnSearchDevice, "Search device by Modbus/RTU");

            // Collapses the tool strip to zero width; its port drop-down is opened from btnMore
            // instead.
            metroToolStrip1.Size = new Size(0, 42);
        }


        /// <summary>
        /// Moves the selector strip 20 pixels per wheel notch (Delta of ±120), staying inside the
        /// VerticalScroll Minimum and Maximum set in FormComPort_Shown.
        /// </summary>
        private void panelSerialSelector_main_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta == -120) //下滚
            {
                // Strict comparison: a step that would reach the Maximum is not taken here.
                if (i_SerialSelectorScrollPosition + 20 < panelSerialSelector_main.VerticalScroll.Maximum)
                {
                    i_SerialSelectorScrollPosition += 20;
                    panelSerialSelector_main.VerticalScroll.Value = i_SerialSelectorScrollPosition;
                    panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
                }

            }
            else if (e.Delta == 120)
            {
                if (i_SerialSelectorScrollPosition - 20 > panelSerialSelector_main.VerticalScroll.Minimum)
                {
                    i_SerialSelectorScrollPosition -= 20;
                    panelSerialSelector_main.VerticalScroll.Value = i_SerialSelectorScrollPosition;
                    panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
                }
            }
        }


        #region VS产出
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.ItemTabControl = new MaterialSkin.Controls.MaterialTabControl();
            this.LTEWebUT = new System.Windows.Forms.TabPage();
            this.SerialTabControl = new MaterialSkin.Controls.MaterialTabControl();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnSearchDevice = new System.Windows.Forms.Button();
            this.PanelButtons = new MetroFramework.Controls.MetroPanel();
            this.btnRestfulModbus = new System.Windows.Forms.Button();
            this.lblDevices = new MaterialSkin.Controls.MaterialLabel();
            this.panelDeviceList = new System.Windows.Forms.FlowLayoutPanel();
            this.PanelSerialSelector = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_SerialSelector = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelectFocusUpper = new System.Windows.Forms.Button();
            this.panelSerialSelector_main = new System.Windows.Forms.Panel();
            this.SerialSelector = new MaterialSkin.Controls.MaterialTabSelector();
            this.metroToolStrip1 = new ModernUISample.metro.MetroToolStrip();
            this.tsBtnComPorts = new System.Windows.Forms.ToolStripDropDownButton();
            this.BtnCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMore = new System.Windows.Forms.Button();
            this.btnSelectFocusNext = new System.Windows.Forms.Button();
            this.tabPage5.SuspendLayout();
            this.ItemTabControl.SuspendLayout();
            this.SerialTabControl.SuspendLayout();
            this.PanelButtons.SuspendLayout();
            this.panelDeviceList.SuspendLayout();
            this.PanelSerialSelector.SuspendLayout();
            this.tableLayoutPanel_SerialSelector.SuspendLayout();
            this.panelSerialSelector_main.SuspendLayout();
            this.metroToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tabPage5
            // 
            this.tabPage5.AutoScroll = true;
            this.tabPage5.Controls.Add(this.ItemTabControl);
            this.tabPage5.Location = new System.Drawing.Point(4, 29);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(681, 471);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "COM0";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // ItemTabControl
            // 
            this.ItemTabControl.Controls.Add(this.LTEWebUT);
            this.ItemTabControl.Depth = 0;
            this.ItemTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ItemTabControl.Location = new System.Drawing.Point(0, 0);
            this.ItemTabControl.MouseState = MaterialSkin.MouseState.HOVER;
            this.ItemTabControl.Name = "ItemTabControl";
            this.ItemTabControl.Padding = new System.Drawing.Point(0, 0);
            this.ItemTabControl.SelectedIndex = 0;
            this.ItemTabControl.Size = new System.Drawing.Size(681, 471);
            this.ItemTabControl.TabIndex = 2;
            this.ItemTabControl.SelectedIndexChanged += new System.EventHandler(this.ItemTabControl_SelectedIndexChanged);
            // 
            // LTEWebUT
            // 
            this.LTEWebUT.Location = new System.Drawing.Point(4, 29);
            this.LTEWebUT.Margin = new System.Windows.Forms.Padding(0);
            this.LTEWebUT.Name = "LTEWebUT";
            this.LTEWebUT.Size = new System.Drawing.Size(673, 438);
            this.LTEWebUT.TabIndex = 2;
            this.LTEWebUT.Text = "Web Utility";
            this.LTEWebUT.UseVisualStyleBackColor = true;
            // 
            // SerialTabControl
            // 
            this.SerialTabControl.Controls.Add(this.tabPage5);
            this.SerialTabControl.Depth = 0;
            this.SerialTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SerialTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialTabControl.Location = new System.Drawing.Point(0, 126);
            this.SerialTabControl.MouseState = MaterialSkin.MouseState.HOVER;
            this.SerialTabControl.Name = "SerialTabControl";
            this.SerialTabControl.Padding = new System.Drawing.Point(0, 0);
            this.SerialTabControl.SelectedIndex = 0;
            this.SerialTabControl.Size = new System.Drawing.Size(689, 504);
            this.SerialTabControl.TabIndex = 4;
            this.SerialTabControl.SelectedIndexChanged += new System.EventHandler(this.SerialTabControl_SelectedIndexChanged);
            this.SerialTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.SerialTabControl_Selected);
            // 
            // btnConnect
            // 
            this.btnConnect.AutoSize = true;
            this.btnConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnConnect.ForeColor = System.Drawing.Color.White;
            this.btnConnect.Location = new System.Drawing.Point(35, 6);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(118, 35);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnSearchDevice
            // 
            this.btnSearchDevice.AutoSize = true;
            this.btnSearchDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnSearchDevice.FlatAppearance.BorderSize = 0;
            this.btnSearchDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearchDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnSearchDevice.ForeColor = System.Drawing.Color.White;
            this.btnSearchDevice.Location = new System.Drawing.Point(159, 6);
            this.btnSearchDevice.Name = "btnSearchDevice";
            this.btnSearchDevice.Size = new System.Drawing.Size(148, 35);
            this.btnSearchDevice.TabIndex = 3;
            this.btnSearchDevice.Text = "Modbus/RTU";
            this.btnSearchDevice.UseVisualStyleBackColor = false;
            this.btnSearchDevice.Click += new System.EventHandler(this.btnSearchDevice_Click);
            // 
            // PanelButtons
            // 
            this.PanelButtons.AutoScroll = true;
            this.PanelButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(84)))), ((int)(((byte)(110)))), ((int)(((byte)(122)))));
            this.PanelButtons.Controls.Add(this.btnRestfulModbus);
            this.PanelButtons.Controls.Add(this.btnSearchDevice);
            this.PanelButtons.Controls.Add(this.btnConnect);
            this.PanelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelButtons.HorizontalScrollbar = true;
            this.PanelButtons.HorizontalScrollbarBarColor = true;
            this.PanelButtons.HorizontalScrollbarHighlightOnWheel = false;
            this.PanelButtons.HorizontalScrollbarSize = 10;
            this.PanelButtons.Location = new System.Drawing.Point(0, 42);
            this.PanelButtons.Name = "PanelButtons";
            this.PanelButtons.Size = new System.Drawing.Size(689, 43);
            this.PanelButtons.TabIndex = 8;
            this.PanelButtons.VerticalScrollbar = true;
            this.PanelButtons.VerticalScrollbarBarColor = true;
            this.PanelButtons.VerticalScrollbarHighlightOnWheel = false;
            this.PanelButtons.VerticalScrollbarSize = 10;
            // 
            // btnRestfulModbus
            // 
            this.btnRestfulModbus.AutoSize = true;
            this.btnRestfulModbus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnRestfulModbus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRestfulModbus.FlatAppearance.BorderSize = 0;
            this.btnRestfulModbus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestfulModbus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnRestfulModbus.ForeColor = System.Drawing.Color.White;
            this.btnRestfulModbus.Location = new System.Drawing.Point(313, 6);
            this.btnRestfulModbus.Name = "btnRestfulModbus";
            this.btnRestfulModbus.Size = new System.Drawing.Size(157, 35);
            this.btnRestfulModbus.TabIndex = 4;
            this.btnRestfulModbus.Text = "Search RS-485";
            this.btnRestfulModbus.UseVisualStyleBackColor = false;
            this.btnRestfulModbus.Click += new System.EventHandler(this.btnRestfulModbus_Click);
            // 
            // lblDevices
            // 
            this.lblDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDevices.AutoSize = true;
            this.lblDevices.Depth = 0;
            this.lblDevices.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevices.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDevices.Location = new System.Drawing.Point(3, 0);
            this.lblDevices.MouseState = MaterialSkin.MouseState.HOVER;
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Size = new System.Drawing.Size(99, 20);
            this.lblDevices.TabIndex = 0;
            this.lblDevices.Text = "Device List:";
            // 
            // panelDeviceList
            // 
            this.panelDeviceList.AutoScroll = true;
            this.panelDeviceList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(125)))), ((int)(((byte)(139)))));
            this.panelDeviceList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDeviceList.Controls.Add(this.lblDevices);
            this.panelDeviceList.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDeviceList.Location = new System.Drawing.Point(0, 85);
            this.panelDeviceList.Name = "panelDeviceList";
            this.panelDeviceList.Size = new System.Drawing.Size(689, 41);
            this.panelDeviceList.TabIndex = 9;
            this.panelDeviceList.Visible = false;
            // 
            // PanelSerialSelector
            // 
            this.PanelSerialSelector.AutoSize = true;
            this.PanelSerialSelector.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.PanelSerialSelector.Controls.Add(this.tableLayoutPanel_SerialSelector);
            this.PanelSerialSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelSerialSelector.Location = new System.Drawing.Point(0, 0);
            this.PanelSerialSelector.Margin = new System.Windows.Forms.Padding(0);
            this.PanelSerialSelector.Name = "PanelSerialSelector";
            this.PanelSerialSelector.Size = new System.Drawing.Size(689, 42);
            this.PanelSerialSelector.TabIndex = 10;
            // 
            // tableLayoutPanel_SerialSelector
            // 
            this.tableLayoutPanel_SerialSelector.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(125)))), ((int)(((byte)(139)))));
            this.tableLayoutPanel_SerialSelector.ColumnCount = 5;
            this.tableLayoutPanel_SerialSelector.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_SerialSelector.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel_SerialSelector.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel_SerialSelector.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel_SerialSelector.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel_SerialSelector.Controls.Add(this.btnSelectFocusUpper, 0, 0);
            this.tableLayoutPanel_SerialSelector.Controls.Add(this.panelSerialSelector_main, 0, 0);
            this.tableLayoutPanel_SerialSelector.Controls.Add(this.metroToolStrip1, 4, 0);
            this.tableLayoutPanel_SerialSelector.Controls.Add(this.btnMore, 2, 0);
            this.tableLayoutPanel_SerialSelector.Controls.Add(this.btnSelectFocusNext, 1, 0);
            this.tableLayoutPanel_SerialSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_SerialSelector.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_SerialSelector.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_SerialSelector.Name = "tableLayoutPanel_SerialSelector";
            this.tableLayoutPanel_SerialSelector.RowCount = 1;
            this.tableLayoutPanel_SerialSelector.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_SerialSelector.Size = new System.Drawing.Size(689, 42);
            this.tableLayoutPanel_SerialSelector.TabIndex = 0;
            // 
            // btnSelectFocusUpper
            // 
            this.btnSelectFocusUpper.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnSelectFocusUpper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSelectFocusUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectFocusUpper.FlatAppearance.BorderSize = 0;
            this.btnSelectFocusUpper.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFocusUpper.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnSelectFocusUpper.ForeColor = System.Drawing.Color.White;
            this.btnSelectFocusUpper.Location = new System.Drawing.Point(527, 3);
            this.btnSelectFocusUpper.Name = "btnSelectFocusUpper";
            this.btnSelectFocusUpper.Size = new System.Drawing.Size(34, 33);
            this.btnSelectFocusUpper.TabIndex = 27;
            this.btnSelectFocusUpper.Text = "<";
            this.btnSelectFocusUpper.UseVisualStyleBackColor = false;
            this.btnSelectFocusUpper.Click += new System.EventHandler(this.btnSelectFocusUpper_Click);
            // 
            // panelSerialSelector_main
            // 
            this.panelSerialSelector_main.Controls.Add(this.SerialSelector);
            this.panelSerialSelector_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSerialSelector_main.Location = new System.Drawing.Point(0, 0);
            this.panelSerialSelector_main.Margin = new System.Windows.Forms.Padding(0);
            this.panelSerialSelector_main.Name = "panelSerialSelector_main";
            this.panelSerialSelector_main.Size = new System.Drawing.Size(524, 42);
            this.panelSerialSelector_main.TabIndex = 26;
            // 
            // SerialSelector
            // 
            this.SerialSelector.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.SerialSelector.BaseTabControl = this.SerialTabControl;
            this.SerialSelector.Depth = 0;
            this.SerialSelector.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.SerialSelector.Location = new System.Drawing.Point(0, 0);
            this.SerialSelector.Margin = new System.Windows.Forms.Padding(0);
            this.SerialSelector.MouseState = MaterialSkin.MouseState.HOVER;
            this.SerialSelector.Name = "SerialSelector";
            this.SerialSelector.Size = new System.Drawing.Size(524, 42);
            this.SerialSelector.TabIndex = 23;
            this.SerialSelector.Text = "materialTabSelector2";
            // 
            // metroToolStrip1
            // 
            this.metroToolStrip1.AutoSize = false;
            this.metroToolStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.metroToolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.metroToolStrip1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.metroToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.metroToolStrip1.ImageScalingSize = new System.Drawing.Size(26, 26);
            this.metroToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnComPorts});
            this.metroToolStrip1.Location = new System.Drawing.Point(684, 0);
            this.metroToolStrip1.Name = "metroToolStrip1";
            this.metroToolStrip1.Size = new System.Drawing.Size(0, 42);
            this.metroToolStrip1.TabIndex = 21;
            this.metroToolStrip1.Text = "metroToolStrip1";
            // 
            // tsBtnComPorts
            // 
            this.tsBtnComPorts.AutoSize = false;
            this.tsBtnComPorts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.tsBtnComPorts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnComPorts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnCheckUpdate,
            this.BtnAbout});
            this.tsBtnComPorts.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.tsBtnComPorts.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsBtnComPorts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnComPorts.Margin = new System.Windows.Forms.Padding(0);
            this.tsBtnComPorts.Name = "tsBtnComPorts";
            this.tsBtnComPorts.Size = new System.Drawing.Size(37, 37);
            this.tsBtnComPorts.Tag = "";
            this.tsBtnComPorts.Text = "More ComPort";
            this.tsBtnComPorts.ToolTipText = "More ComPort";
            // 
            // BtnCheckUpdate
            // 
            this.BtnCheckUpdate.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.BtnCheckUpdate.Name = "BtnCheckUpdate";
            this.BtnCheckUpdate.Size = new System.Drawing.Size(207, 30);
            this.BtnCheckUpdate.Text = "Check Update";
            this.BtnCheckUpdate.Visible = false;
            // 
            // BtnAbout
            // 
            this.BtnAbout.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.BtnAbout.Name = "BtnAbout";
            this.BtnAbout.Size = new System.Drawing.Size(207, 30);
            this.BtnAbout.Text = "About";
            // 
            // btnMore
            // 
            this.btnMore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnMore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnMore.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMore.FlatAppearance.BorderSize = 0;
            this.btnMore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMore.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnMore.ForeColor = System.Drawing.Color.White;
            this.btnMore.Location = new System.Drawing.Point(607, 3);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(74, 33);
            this.btnMore.TabIndex = 16;
            this.btnMore.Text = "List";
            this.btnMore.UseVisualStyleBackColor = false;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // btnSelectFocusNext
            // 
            this.btnSelectFocusNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(71)))), ((int)(((byte)(79)))));
            this.btnSelectFocusNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSelectFocusNext.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectFocusNext.FlatAppearance.BorderSize = 0;
            this.btnSelectFocusNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFocusNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnSelectFocusNext.ForeColor = System.Drawing.Color.White;
            this.btnSelectFocusNext.Location = new System.Drawing.Point(567, 3);
            this.btnSelectFocusNext.Name = "btnSelectFocusNext";
            this.btnSelectFocusNext.Size = new System.Drawing.Size(34, 33);
            this.btnSelectFocusNext.TabIndex = 22;
            this.btnSelectFocusNext.Text = ">";
            this.btnSelectFocusNext.UseVisualStyleBackColor = false;
            this.btnSelectFocusNext.Click += new System.EventHandler(this.btnSelectFocusNext_Click);
            // 
            // FormComPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 630);
            this.Controls.Add(this.SerialTabControl);
            this.Controls.Add(this.panelDeviceList);
            this.Controls.Add(this.PanelButtons);
            this.Controls.Add(this.PanelSerialSelector);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormComPort";
            this.Text = "FormComPort";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormComPort_FormClosing);
            this.Load += new System.EventHandler(this.FormComPort_Load);
            this.Shown += new System.EventHandler(this.FormComPort_Shown);
            this.tabPage5.ResumeLayout(false);
            this.ItemTabControl.ResumeLayout(false);
            this.SerialTabControl.ResumeLayout(false);
            this.PanelButtons.ResumeLayout(false);
            this.PanelButtons.PerformLayout();
            this.panelDeviceList.ResumeLayout(false);
            this.panelDeviceList.PerformLayout();
            this.PanelSerialSelector.ResumeLayout(false);
            this.tableLayoutPanel_SerialSelector.ResumeLayout(false);
            this.panelSerialSelector_main.ResumeLayout(false);
            this.metroToolStrip1.ResumeLayout(false);
            this.metroToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 取得所有串口
        /// <summary>
        /// Returns how many ports were found, and as a side effect builds the tabs, the drop-down
        /// menu and the selector width; on any unexpected error it shows a message and returns 0.
        /// </summary>
        private int GetAllSerialAmount()
        {
            int nSerialPortAmount = 0;
            System.Collections.ArrayList arSerial = new System.Collections.ArrayList();

            int selectorWidth;
            int i;
            try
            {
                try
                {
                    // First pass: WMI entries. An exception anywhere in this pass, such as an
                    // entry with no DeviceID, ends the pass and falls through to the GetPortNames
                    // pass.
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort"))
                    using (ManagementObjectCollection serials = searcher.Get())
                    foreach (ManagementObject serial in serials)
                    {
                        string strCom = serial["DeviceID"]?.ToString();
                        if (strCom.IndexOf("COM") > -1)
                        {
                            // Strips everything before "COM", then the parentheses and the "COM"
                            // prefix, leaving only the digits; for example "COM3" becomes "3".
                            string strDeviceID = strCom.Substring(strCom.IndexOf("COM"));
                            strDeviceID = strDeviceID.Replace("(", null);
                            strDeviceID = strDeviceID.Replace(")", null);
                            strDeviceID = strDeviceID.Replace("COM", null);
                            SerialPortInfom comInfo;
                            string pnpDeviceId = serial["PNPDeviceID"]?.ToString();
                            comInfo = new SerialPortInfom();

                            // A PNP device ID containing "USB" marks the port as a USB virtual
                            // port, which later gets a wider tab labelled "(VCOM)".
                            if (pnpDeviceId.IndexOf("USB") > -1)
                            {
                                comInfo.bIsUsb = true;
                            }
                            else
                            {
                                comInfo.bIsUsb = false;
                            }
                            // A non-numeric remainder or a key already in serialPortInfo throws
                            // here, and the port is skipped without being counted.
                            try
                            {
                                arSerial.Add(int.Parse(strDeviceID));

                                comInfo.comIndex = int.Parse(strDeviceID);
                                comInfo.comName = strCom;
                                serialPortInfo.Add(strDeviceID, comInfo);
                                nSerialPortAmount++;

                            }
                            catch
                            {

                            }
                        }
                    }
                }
                catch
                {
                }

                // Second pass: ports the OS reports but WMI did not, added only if their number is
                // not already in arSerial and always marked as non-USB.
                string[] ports = SerialPort.GetPortNames();
                // Base width of the selector strip before adding each tab.
                selectorWidth = 65;

                foreach (string port in ports)
                {
                    try
                    {
                        SerialPortInfom comInfo = new SerialPortInfom();
                        int portNumber = int.Parse(port.Replace("COM", null));
                        if (arSerial.IndexOf(portNumber) == -1)
                        {
                            arSerial.Add(portNumber);
                            comInfo.comIndex = portNumber;
                            comInfo.comName = port;
                            comInfo.bIsUsb = false;
                            serialPortInfo.Add(portNumber.ToString(), comInfo);
                            nSerialPortAmount++;
                        }
                    }
                    catch
                    {

                    }
                }

                // Clears previous entries so the menu lists only the ports found in this call.
                tsBtnComPorts.DropDownItems.Clear();
                // Sorting puts tabs and menu entries in ascending port-number order.
                arSerial.Sort();
                if (nSerialPortAmount == 0)
                {
                    // With no ports, the designer's single placeholder tab is removed, leaving the
                    // tab control empty.
                    SerialTabControl.TabPages.RemoveAt(0);

                }
                else
                {
                    string strCom;
                    SerialPortInfom serialInfom;

                    for (i = 0; i < arSerial.Count; i++)
                    {

                        strCom = arSerial[i].ToString();
                        serialInfom = (SerialPortInfom)serialPortInfo[strCom];
                        if (serialInfom.bIsUsb == true)
                        {
                            // USB tabs count 150 pixels, others 90; for example COM1 plus a USB
                            // COM3 gives 65 + 90 + 150 + 215 = 520.
                            selectorWidth += 150;
                        }
                        else
                        {
                            selectorWidth += 90;
                        }
                        // The designer already created the first tab page, so it is renamed rather
                        // than added.
                        if (i == 0)
                        {
                            if (serialInfom.bIsUsb == true)
                                SerialTabControl.TabPages[0].Text = "COM" + strCom + "(" + "VCOM" + ")";
                            else
                                SerialTabControl.TabPages[0].Text = "COM" + strCom;
                        }
                        else
                        {
                            if (serialInfom.bIsUsb == true)
                                SerialTabControl.TabPages.Add("COM" + strCom + "(" + "VCOM" + ")");
                            else
                                SerialTabControl.TabPages.Add("COM" + strCom);

                        }

                        // The tab's Tag holds the boxed port number; ComIdx, tsItem_Click and the
                        // device buttons read it back with an int cast.
                        SerialTabControl.TabPages[i].Tag = arSerial[i];

                        ToolStripMenuItem tsItem = new ToolStripMenuItem(SerialTabControl.TabPages[i].Text);
                        tsItem.Tag = (arSerial[i]);
                        tsItem.Click += new EventHandler(tsItem_Click);
                        tsBtnComPorts.DropDownItems.Add(tsItem);
                    }
                    // Clearing the selection makes the later assignment of 0 in FormComPort_Load a
                    // real change, so SelectedIndexChanged fires and the first port's page is
                    // built.
                    SerialTabControl.SelectedIndex = -1;
                }
                // Adds room for the arrow, List and tool-strip columns beside the tabs.
                selectorWidth += 215;
                SerialSelector.Width = selectorWidth;
            }
            catch
            {
                MessageBox.Show("Get Serial Port amount failed. Please check your account permission");
                nSerialPortAmount = 0;
            }

            return nSerialPortAmount;
        }

        /// <summary>
        /// Selects the tab whose Tag matches the clicked menu item's port number, which raises
        /// SelectedIndexChanged and rebuilds the page, then scrolls the strip so that tab is
        /// visible.
        /// </summary>
        void tsItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsItem = (ToolStripMenuItem)sender;
                ComIdx = (int)tsItem.Tag;

                if (ComIdx == -1) return;

                for (int i = 0; i < SerialTabControl.TabPages.Count; i++)
                {

                    if (ComIdx == (int)SerialTabControl.TabPages[i].Tag)
                    {
                        SerialTabControl.SelectedIndex = i;

                        SetSelectComPortFocus(i);
                        break;
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Estimates the right edge of tab i_Index with the same widths used in GetAllSerialAmount
        /// (215 plus 150 for a tab containing "VCOM", 90 otherwise). If that edge fits in the
        /// visible panel the strip is scrolled to 0; otherwise it is scrolled by the overflow. For
        /// example, with a 524-pixel panel and four plain tabs up to index 3, 215 + 4 × 90 = 575,
        /// so the offset becomes 51.
        /// </summary>
        private void SetSelectComPortFocus(int i_Index)
        {
            int count = 215;
            for (int i = 0; i <= i_Index; i++)
            {
                if (SerialTabControl.TabPages[i].Text.IndexOf("VCOM") != -1)
                {
                    count += 150;
                }
                else
                {
                    count += 90;
                }
            }
            if (count < panelSerialSelector_main.Width)
            {
                count = 0;
                panelSerialSelector_main.VerticalScroll.Value = count;
                panelSerialSelector_main.AutoScrollPosition = new Point(count, 0);
            }
            else
            {
                try
                {
                    count = count - panelSerialSelector_main.Width;
                    // Setting a Value above VerticalScroll.Maximum throws; the catch leaves the
                    // strip where it was, but the offset is still stored below.
                    panelSerialSelector_main.VerticalScroll.Value = count;
                    panelSerialSelector_main.AutoScrollPosition = new Point(count, 0);
                }
                catch
                {

                }
            }
            i_SerialSelectorScrollPosition = count;
        }

        #endregion

        private void SerialTabControl_Selected(object sender, TabControlEventArgs e)
        {


        }

        private void ItemTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fires on every tab change; the catch also covers SelectedIndex -1, where TabPages[-1]
        /// throws.
        /// </summary>
        private void SerialTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComIdx = (int)SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Tag;
                OpenVComForm();
            }
            catch
            {
            }
        }

        #region OpenVComForm
        /// <summary>
        /// Resets the connect button and device list, closes every form in the Web Utility page
        /// except a FormLTEHtml, then rebuilds the page for ComIdx. A child that is not a Form
        /// makes the cast yield null and ends the loop in the catch.
        /// </summary>
        private void OpenVComForm()
        {
            try
            {
                panelDeviceList.Visible = false;
                btnConnect.Text = "Connect";
                btnConnect.TextAlign = ContentAlignment.MiddleCenter;

                foreach (Control c in ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls)
                {
                    Form f = (c as Form);
                    if (f.Name != "FormLTEHtml")
                        f.Close(); //close all the other forms except the webpage form
                }

                if (ComIdx >= 0)
                    CreateVComForm(ComIdx);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Disposes any previous FormLTEHtml, then adds ItemTabControl to the selected serial tab.
        /// A control has only one parent, so this moves it out of the tab that held it before.
        /// </summary>
        private void CreateVComForm(int ComIdx)
        {
            if (LTEUtility != null)
            {
                LTEWebUT.Controls.Clear();
                LTEUtility.Close();
                LTEUtility.Dispose();
                LTEUtility = null;
            }
            SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Controls.Add(ItemTabControl);
            LTEUtility = new FormLTEHtml(ComIdx, comSet[ComIdx]);
            // A Form must be non-top-level before it can be added as a child control.
            LTEUtility.TopLevel = false;

            ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Add(LTEUtility);
            LTEUtility.Show();

            bVComFormReady = true;

        }

        #endregion

        /// <summary>
        /// Closes and disposes the embedded FormLTEHtml so it does not outlive this form.
        /// </summary>
        private void FormComPort_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (LTEUtility != null)
            {
                LTEWebUT.Controls.Clear();
                LTEUtility.Close();
                LTEUtility.Dispose();
                LTEUtility = null;
            }

        }




        private void FormComPort_Load(object sender, EventArgs e)
        {

            // Selecting index 0 after the -1 reset in GetAllSerialAmount raises
            // SelectedIndexChanged, which builds the first port's page.
            if (GetAllSerialAmount() > 0)
            {
                SerialTabControl.SelectedIndex = 0;

            }
        }

        #region 按钮事件

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Does nothing when no port number of 1 or higher is selected.
            if (ComIdx <= 0) return;
            foreach (Control c in ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls)
            {
                Form f = (c as Form);
                if (f.Name != "FormLTEHtml")
                    f.Close(); //close all the other forms except the webpage form
            }

            panelDeviceList.Controls.Clear();
            panelDeviceList.Visible = false;
            // Reuses the embedded FormLTEHtml if it is still in place; after a search cleared the
            // page, a new one is created first.
            if (bVComFormReady)
            {
                LTEUtility.ClickConnectButton();
            }
            else
            {
                CreateVComForm(ComIdx);
                LTEUtility.ClickConnectButton();
            }
            btnConnect.Text = "Reconnect";
            btnConnect.TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Releases the port held by either embedded form before the Modbus/RTU search dialog opens
        /// on the same port, and empties the Web Utility page. The old FormLTEHtml is not disposed
        /// here; the next CreateVComForm call does that.
        /// </summary>
        private void btnSearchDevice_Click(object sender, EventArgs e)
        {
            bVComFormReady = false;
            if (LTEUtility != null) LTEUtility.CloseVComPort();
            if (m_frmS235 != null && !m_frmS235.IsDisposed)
                m_frmS235.CloseComPort();
            ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Clear();

            m_serialDeviceList.Clear();
            panelDeviceList.Controls.Clear();


            // The dialog fills m_serialDeviceList and may update m_comSetting through the ref
            // parameters.
            FormCOMSearch frm = new FormCOMSearch((int)SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Tag, ref m_comSetting, ref m_serialDeviceList);
            frm.ShowDialog();
            frm.Dispose();

            if (m_serialDeviceList.Count != 0)
            {
                for (int i = 0; i < m_serialDeviceList.Count; i++)
                {
                    SerialDeviceInfom moduleInfom;
                    Button buttonNew = new Button();
                    moduleInfom = (SerialDeviceInfom)m_serialDeviceList[i];
                    // The label shows the address as two hex digits and the Tag keeps it in
                    // decimal; address 10 gives "(0Ah)" and Tag "10".
                    buttonNew.Text = moduleInfom.moduleName + "(" + moduleInfom.address.ToString("X02") + "h)";
                    buttonNew.Tag = moduleInfom.address.ToString();
                    buttonNew.Height = 25;
                    buttonNew.FlatStyle = FlatStyle.Flat;
                    buttonNew.FlatAppearance.BorderSize = 0;
                    buttonNew.Font = new Font("Microsoft Sans Serif", 9);
                    buttonNew.BackColor = System.Drawing.Color.FloralWhite;
                    // Widens the default button by 5 pixels per character; a 9-character label on
                    // a 75-pixel default gives 120.
                    buttonNew.Width = buttonNew.Text.Length * 5 + buttonNew.Width;
                    buttonNew.Click += new System.EventHandler(this.btnSerialDevice_Click);
                    panelDeviceList.Controls.Add(buttonNew);
                }
                panelDeviceList.Visible = true;
            }
            else
            {
                UtClass.ShowModalDialog("Inform", "No device is found!", BtnType.BtnOk, this);
                panelDeviceList.Visible = false;
            }
        }

        /// <summary>
        /// Parses the address from the button's Tag, empties the Web Utility page and shows
        /// FormS235Modbus there, creating it only if none is alive, then starts a Modbus query for
        /// that address.
        /// </summary>
        private void btnSerialDevice_Click(object sender, EventArgs e)
        {
            int i_ComIndex;
            int i_address;
            Button btn = (Button)sender;

            try
            {
                i_ComIndex = (int)this.SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Tag;
                i_address = int.Parse((string)btn.Tag);

                ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Clear();



                if (m_frmS235 == null || m_frmS235.IsDisposed)
                {
                    m_frmS235 = new FormS235Modbus(i_ComIndex, m_comSetting);
                    m_frmS235.TopLevel = false;
                    m_frmS235.Dock = DockStyle.Fill;
                }


                ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Clear();
                ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Add(m_frmS235);
                m_frmS235.Show();
                m_frmS235.StartModbusQuery(i_address);
            }
            catch (Exception ex)
            {
                UtClass.ShowModalDialog("Error", ex.ToString(), BtnType.BtnOk, this);
            }
        }

        #endregion

        #region 串口选择页面自动显示的范围
        /// <summary>
        /// Widens the selector to at least the button panel's width, then sets the scroll range to
        /// the part of the selector wider than its panel. For example, a 689-pixel selector in a
        /// 524-pixel panel gives a Maximum of 165; with no overflow, the whole selector width is
        /// used as the Maximum.
        /// </summary>
        private void FormComPort_Shown(object sender, EventArgs e)
        {
            //得到最大串口宽度
            if (SerialSelector.Width < PanelButtons.Width)
            {
                SerialSelector.Width = PanelButtons.Width;
            }
            if (SerialSelector.Width - panelSerialSelector_main.Width > 0)
            {
                panelSerialSelector_main.VerticalScroll.Maximum = SerialSelector.Width - panelSerialSelector_main.Width;
            }
            else
            {
                panelSerialSelector_main.VerticalScroll.Maximum = SerialSelector.Width;
            }
            panelSerialSelector_main.VerticalScroll.Minimum = 0;
        }
        #endregion

        /// <summary>
        /// Opens the per-port menu built in GetAllSerialAmount to the left of the hidden tool
        /// strip.
        /// </summary>
        private void btnMore_Click(object sender, EventArgs e)
        {
            tsBtnComPorts.DropDownDirection = ToolStripDropDownDirection.Left;
            tsBtnComPorts.ShowDropDownArrow = true;
            tsBtnComPorts.ShowDropDown();
        }


        /// <summary>
        /// Steps the strip 20 pixels right, or snaps to the Maximum when less than one step
        /// remains.
        /// </summary>
        private void btnSelectFocusNext_Click(object sender, EventArgs e)
        {
            if (i_SerialSelectorScrollPosition + 20 < panelSerialSelector_main.VerticalScroll.Maximum)
            {
                i_SerialSelectorScrollPosition += 20;
                panelSerialSelector_main.VerticalScroll.Value = i_SerialSelectorScrollPosition;
                panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
            }
            else
            {
                i_SerialSelectorScrollPosition = panelSerialSelector_main.VerticalScroll.Maximum;
                panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
            }
        }

        /// <summary>
        /// Steps the strip 20 pixels left, or snaps to the Minimum when less than one step remains.
        /// </summary>
        private void btnSelectFocusUpper_Click(object sender, EventArgs e)
        {
            if (i_SerialSelectorScrollPosition - 20 > panelSerialSelector_main.VerticalScroll.Minimum)
            {
                i_SerialSelectorScrollPosition -= 20;
                panelSerialSelector_main.VerticalScroll.Value = i_SerialSelectorScrollPosition;
                panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
            }
            else
            {
                i_SerialSelectorScrollPosition = panelSerialSelector_main.VerticalScroll.Minimum;
                panelSerialSelector_main.AutoScrollPosition = new Point(i_SerialSelectorScrollPosition, 0);
            }
        }

        /// <summary>
        /// Same sequence as btnSearchDevice_Click but uses the RS-485 list dialog. The device
        /// buttons route to btnSearchDeviceList_Click, and the dialog's baud rate is kept for those
        /// queries.
        /// </summary>
        private void btnRestfulModbus_Click(object sender, EventArgs e)
        {
            bVComFormReady = false;
            if (LTEUtility != null) LTEUtility.CloseVComPort();
            if (m_frmS235 != null && !m_frmS235.IsDisposed)
                m_frmS235.CloseComPort();
            ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls.Clear();

            m_serialDeviceList.Clear();
            panelDeviceList.Controls.Clear();


            FormDeviceListSearch frm = new FormDeviceListSearch((int)SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Tag, ref m_comSetting, ref m_serialDeviceList);
            frm.ShowDialog();
            frm.Dispose();
            // Read after Dispose; the value is an ordinary field of the dialog object.
            e_RestfulModbusBaudrate = frm.m_baudrate;
            if (m_serialDeviceList.Count != 0)
            {
                for (int i = 0; i < m_serialDeviceList.Count; i++)
                {
                    SerialDeviceInfom moduleInfom;
                    Button buttonNew = new Button();
                    moduleInfom = (SerialDeviceInfom)m_serialDeviceList[i];
                    buttonNew.Text = moduleInfom.moduleName + "(" + moduleInfom.address.ToString("X02") + "h)";
                    buttonNew.Tag = moduleInfom.address.ToString();
                    buttonNew.Height = 25;
                    buttonNew.FlatStyle = FlatStyle.Flat;
                    buttonNew.FlatAppearance.BorderSize = 0;
                    buttonNew.Font = new Font("Microsoft Sans Serif", 9);
                    buttonNew.BackColor = System.Drawing.Color.FloralWhite;
                    buttonNew.Width = buttonNew.Text.Length * 5 + buttonNew.Width;
                    buttonNew.Click += new System.EventHandler(this.btnSearchDeviceList_Click);
                    panelDeviceList.Controls.Add(buttonNew);
                }
                panelDeviceList.Visible = true;
            }
            else
            {
                UtClass.ShowModalDialog("Inform", "No device is found!", BtnType.BtnOk, this);
                panelDeviceList.Visible = false;
            }
        }

        /// <summary>
        /// Sends a RESTful Modbus search for the clicked address through FormLTEHtml, using the
        /// baud rate stored by the last RS-485 search. The RS-485 search clears bVComFormReady, so
        /// the first click after it always creates a new FormLTEHtml for the selected tab's port.
        /// </summary>
        private void btnSearchDeviceList_Click(object sender, EventArgs e)
        {
            int i_ComIndex;
            int i_address;
            Button btn = (Button)sender;

            try
            {
                i_ComIndex = (int)this.SerialTabControl.TabPages[SerialTabControl.SelectedIndex].Tag;
                i_address = int.Parse((string)btn.Tag);

                foreach (Control c in ItemTabControl.TabPages[(int)ComTab.WebUtility].Controls)
                {
                    Form f = (c as Form);
                    if (f.Name != "FormLTEHtml")
                        f.Close(); //close all the other forms except the webpage form
                }

                if (bVComFormReady)
                {
                    LTEUtility.SearchRestfulModbus(i_address, e_RestfulModbusBaudrate);
                }
                else
                {
                    CreateVComForm(i_ComIndex);
                    LTEUtility.SearchRestfulModbus(i_address, e_RestfulModbusBaudrate);
                }
                btnRestfulModbus.TextAlign = ContentAlignment.MiddleCenter;
            }
            catch (Exception ex)
            {
                UtClass.ShowModalDialog("Error", ex.ToString(), BtnType.BtnOk, this);
            }
        }
    }
}
