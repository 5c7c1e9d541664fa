/*
 * Reads a CSV list of devices into a grid and, for each selected row, does one of four tasks: it
 * uploads a firmware or configuration file over HTTP, reads the device profile, sends a restart
 * command, or writes a configuration file into an attached sensor over Modbus TCP. Each Start,
 * Scan or Restart click sets the task type and locks the UI. It then starts three worker threads
 * that share one locked row cursor, so each selected row goes to at most one worker. Workers write
 * results back through Invoke-based helpers, and the last worker to finish re-enables the UI. A
 * scan records each device's sensor type, which the sensor upload later reads, so a scan has to
 * come before a sensor configuration run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using Advantech.Adam;

namespace WISE_FW_Upgrade
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The values follow the order of the four dispatchType combo items, so a SelectedIndex is
        /// compared directly with a cast member. Reordering either the items or the members breaks
        /// that mapping.
        /// </summary>
        enum DispatchType{
            Firmware,                 // Firmware upgrade
            Configuration,            // Configuration upgrade
            ConfigurationWithoutIP,   // Configuration upgrade without updating the IP-Setting section
            SensorConfiguration     // Sensor configuration via Modbus
        }

        /// <summary>
        /// Sent as the numeric "type" form field of the HTTP upload. Counting from Firmware = 0,
        /// GroupConfig is 4 and GroupConfigWithoutIP is 10, so adding a member anywhere but the end
        /// changes the numbers the devices receive.
        /// </summary>
        enum UploadType
        {
            Firmware = 0,
            EmbedHTML,
            UserEmbedHTML,
            HTML,
            GroupConfig,
            ModuleProfile,
            ExtsionCardFW_Slot1,
            ExtsionCardFW_Slot2,
            ExtsionCardFW_Slot3,
            ExtsionCardFW_Slot4,
            GroupConfigWithoutIP
        }

        /// <summary>
        /// Built from the 16-bit input register read in CheckSensorType. 0 stands for no sensor
        /// found, which is also the default of a fresh variable. A read value other than 1, 2 or 4
        /// gives an unnamed member, which the sensor upload rejects as no sensor.
        /// </summary>
        enum AdvSensorType {
            WISE2460P = 0x01,
            WISES100 = 0x02,
            WISE2460 = 0x04
        }

        OpenFileDialog fileBrowseDialog;

        /// <summary>
        /// Set by the CSV browse. The table built from it, m_dt, is the grid's DataSource, and
        /// every worker reads its rows through the grid.
        /// </summary>
        private string m_csvDeviceFilePath;
        /// <summary>
        /// Path of the firmware or configuration file. It is reset to null whenever the dispatch
        /// type changes, so Start refuses to run until a file of the new kind is chosen.
        /// </summary>
        private string m_FwUpgradeFilePath;
        private DataTable m_dt;

        /// <summary>
        /// m_threadLock guards m_currentProcessingRow so that two workers never take the same row.
        /// m_threadCallBackLock guards the finished-worker count.
        /// </summary>
        private object m_threadLock = new object();
        private object m_threadCallBackLock = new object();
        /// <summary>
        /// Number of workers each run starts. ThreadFinishCallBack restores the UI when this many
        /// have finished.
        /// </summary>
        private const int MAX_THREAD_NUMBER = 3;
        private Thread[] m_taskThreads = new Thread[MAX_THREAD_NUMBER];
        /// <summary>
        /// Index of the first row not yet handed out. UpdateUIwhenTaskRun resets it to 0 before the
        /// workers start.
        /// </summary>
        private int m_currentProcessingRow;
        private int m_finishedThreadCount;
        /// <summary>
        /// Each worker checks this before taking its next row. Setting it lets the row in progress
        /// finish and stops the rest.
        /// </summary>
        private bool m_stopProcessing;

        /// <summary>
        /// Set when the user confirms exit while tasks are running. Grid updates then return at
        /// once, and the UI is not re-enabled.
        /// </summary>
        private bool m_bFormClosing;
        /// <summary>
        /// Mirrors the combo's selected index. It chooses the browse filter, and for HTTP uploads
        /// the file name and the type number that are sent.
        /// </summary>
        private int m_taskDispatchType;

        /// <summary>
        /// The sensor type the last scan found for each device, by address. The workers of a scan
        /// write it side by side, and the sensor configuration upload reads the entry of its row.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<string, AdvSensorType> m_sensor_type = new System.Collections.Concurrent.ConcurrentDictionary<string, AdvSensorType>();

        /// <summary>
        /// The whole file, read by Start and shared by all workers for reading only. m_FileSize is
        /// its length, written into the upload's length field.
        /// </summary>
        private byte[] m_byFileContent;
        private long m_FileSize;
        
        /// <summary>
        /// Per-row action a worker performs. None is never assigned here, and a worker that meets
        /// any value outside the four actions leaves its loop.
        /// </summary>
        enum ThreadTaskType
        {
            None,
            FirmwareUpgrade,
            Scan,
            Restart,
            ConfigureSensor
        }

        /// <summary>
        /// Set on the UI thread before the workers start, and read by each worker on every row.
        /// </summary>
        ThreadTaskType m_taskExecType;

        public Form1()
        {
            InitializeComponent();
            // Setting the index raises dispatchType_SelectedIndexChanged. That sets
            // m_taskDispatchType to firmware and labels the browse button before the form is
            // shown.
            dispatchType.SelectedIndex = 0;

            //鎖定當前執行緒的文化特性資訊為invariant culture(xx.xx)  
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;  
            // Fixes number and text formatting on the UI thread to the invariant culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;  


            // Columns fill the grid width. The two handlers hooked here mask the Password column
            // on display and show the real value when a cell is edited.
            deviceGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            deviceGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            deviceGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(deviceGridView_CellFormatting);
            deviceGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(deviceGridView_EditingControlShowing);

            // Every stop button and export start disabled. UpdateUIwhenTaskRun enables the stop
            // button of the task that runs, and ThreadFinishCallBack enables export when the run
            // ends.
            btnStop.Enabled = false;
            btnStopScan.Enabled = false;
            btnExportCsv.Enabled = false;
            btnStopRestart.Enabled = false;
            // The tooltip on the CSV browse button gives the expected column order of each line.
            toolTipCsvFile.ToolTipTitle = "CSV file content:";
            toolTipCsvFile.ToolTipIcon = ToolTipIcon.Info;
            toolTipCsvFile.SetToolTip(this.btnBrowseCsvFile, "ip, account, password");
        }

        // Get URL
        private string GetURL(string ip, int port, string requestUri)
        {
            // Joins the scheme, host, port and request path with no encoding or checks. The port
            // is always written, even when it is 80.
            return ("http://" + ip + ":" + port.ToString() + "/" + requestUri);
        }
        
        // Upload Firmware Files to Remote URL
        public bool UploadFilesToRemoteUrl(int rowId, string deviceIp, string userAccount, string userPassword)
        {
            // Port 80 is the default. A cell value holding one colon overrides it: "dev:8080"
            // splits into host "dev" and port 8080, while "dev" alone keeps 80.
            int port = 80;
            string urlHttpString;
            string recordName;
            int type;

            string[] stringSeparators = new string[] {":"};
            string[] result;
            result = deviceIp.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

            
            // Firmware mode sends the file as wise_fw.bin with type 0. Every other mode sends it
            // as config_file.cfg, with type 4 for Configuration and 10 otherwise.
            if (m_taskDispatchType == (int)DispatchType.Firmware) {//Firmware
                recordName = "wise_fw.bin";
                type = (int)UploadType.Firmware;
            } else {
                recordName = "config_file.cfg";
                if (m_taskDispatchType == (int)DispatchType.Configuration) {//Configuration
                    type = (int)UploadType.GroupConfig;
                } else {//ConfigurationWithoutIP
                    type = (int)UploadType.GroupConfigWithoutIP;
                }
            }

            try {
                if (result.Length == 2)
                {
                    deviceIp = result[0];
                    // A non-numeric port such as "dev:abc" makes Parse throw FormatException. The
                    // row is then marked with the error, and no request is made.
                    port = Int32.Parse(result[1]);
                }
            }
            catch (FormatException ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            string boundary = "----ExampleWISEConfig";
            HttpWebRequest request = null;

            // Files go to the file_xfer path on the chosen host and port.
            urlHttpString = this.GetURL(deviceIp, port, "file_xfer");
            try {
                request = (HttpWebRequest)WebRequest.Create(urlHttpString);
            } catch (Exception ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            // Written before the body is sent, so a slow upload shows as in progress in the grid.
            dataGridUpdateStatus(rowId, "Uploading");
            
            // Credentials go as a Basic Authorization header built from "account:password" in
            // ASCII, sent with the request itself.
            request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(
                ASCIIEncoding.ASCII.GetBytes( userAccount + ":" + userPassword)));
            // Set values for HttpWebRequest
            request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.ReadWriteTimeout = 100;

            // The body has three parts in this order: a "length" field holding m_FileSize, a
            // "type" field holding the UploadType number, then the file bytes. The footer closes
            // the boundary. Each later part starts with CRLF, ending the value before it.
            string headerTemplateForLength = string.Format(
                "--{0}\r\nContent-Disposition: form-data; name=\"length\"\r\n\r\n{1}"
                , boundary,this.m_FileSize);


            string headerTemplateForType = string.Format(
                "\r\n--{0}\r\nContent-Disposition: form-data; name=\"type\"\r\n\r\n{1}"
                , boundary,type);
            string headerTemplateForFile = string.Format(
                "\r\n--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n", 
                boundary, "file", recordName);
            string headerTemplate = headerTemplateForLength + headerTemplateForType + headerTemplateForFile;
                
            string footerTemplate = string.Format("\r\n--{0}--\r\n", boundary);
                                
            // Header and footer are encoded to bytes before the request is opened, because their
            // byte counts go into ContentLength.
            byte[] headerbytes = System.Text.Encoding.ASCII.GetBytes(headerTemplate);
            byte[] footerbytes = System.Text.Encoding.ASCII.GetBytes(footerTemplate);
                
            HttpWebResponse httpWebResponse = null;
            // ContentLength is set to file + header + footer bytes before the stream opens, and
            // exactly those three arrays are then written in that order. Changing one part means
            // the total has to change with it.
            try {
                // Get request data size
                request.ContentLength = this.m_byFileContent.Length + headerbytes.Length + footerbytes.Length;
                // Write Request Data
                Stream stream = request.GetRequestStream();
                    
                stream.Write(headerbytes, 0, headerbytes.Length);
                stream.Write(this.m_byFileContent, 0, m_byFileContent.Length);
                stream.Write(footerbytes, 0, footerbytes.Length);
                stream.Close();
                    
                // Get Response Data
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                // Only status 200 counts as finished. HttpWebRequest reports most error codes as a
                // WebException, which the catch below writes to the row.
                if (httpWebResponse.StatusCode == HttpStatusCode.OK) {
                    Console.Write("Upload OK");
                    dataGridUpdateStatus(rowId, "Upload Finish");
                } else {
                    Console.Write("Upload failed");
                    dataGridUpdateStatus(rowId, "Upload failed");
                }
            }
            catch (WebException ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            finally {
                // The response is closed on every path once it exists, which frees the connection
                // for the next request.
                if (httpWebResponse != null) { httpWebResponse.Close(); }
            }
            return true;
        }

        // Modify Remote's Modbus
        private bool ModdifyRemoteModbusConfigure(int rowId, string deviceIp, string userAccount, string userPassword, 
            string restfulCmd, string restfulJson)
        {
            // Sends one PATCH with an optional body to the given path on port 80. Unlike the other
            // requests, the address is used as given, without splitting off a port.
            int port = 80;

            HttpWebRequest request = null;

            String urlHttpString = this.GetURL(deviceIp, port, restfulCmd);
            try {
                request = (HttpWebRequest)WebRequest.Create(urlHttpString);
            } catch (Exception ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            dataGridUpdateStatus(rowId, "Modbus Initializing");
            
            request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(
                ASCIIEncoding.ASCII.GetBytes( userAccount + ":" + userPassword)));
            // Set values for HttpWebRequest
            request.Method = "PATCH";
            request.KeepAlive = false;
            request.ContentType = "application/jason";
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Timeout = 5000;
            request.ReadWriteTimeout = 100;
            HttpWebResponse httpWebResponse = null;
            try {
                // With a null or empty body no request stream is opened, and the PATCH goes out
                // with no content.
                if (restfulJson != string.Empty && restfulJson != null) {
                    byte[] postData = System.Text.Encoding.ASCII.GetBytes(restfulJson);
                request.ContentLength = postData.Length;
                    Stream webStream = request.GetRequestStream();
                    webStream.Write(postData, 0, postData.Length);
                    webStream.Close();
                }
                    
                // Get Response Data
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                // Any status other than 200 that still yields a response is shown with its code.
                // Failures raised as exceptions return false.
                if (httpWebResponse.StatusCode == HttpStatusCode.OK) {
                    dataGridUpdateStatus(rowId, "Modbus Initializing Finished");
                } else {
                    dataGridUpdateStatus(rowId, "Response error. Code: " + httpWebResponse.StatusCode); 
                }
            }
            catch (WebException ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                dataGridUpdateStatus(rowId,"Error: " + ex.Message);
                return false;
            }
            finally {
                if (httpWebResponse != null) { httpWebResponse.Close(); }
            }
            return true;    
                
        }

        //
        //  Upload config file to sensor's modbus register
        //
        public bool UploadConfigFileToSensorViaModbus(int rowId, string deviceIp, string userAccount, string userPassword)
        {
            // Modbus TCP uses port 502. Any port in the cell is dropped, and the host part alone
            // is used both to connect and as the key into m_sensor_type, the same key the scan
            // stored.
            int port = 502;

            String[] stringSeparators = new string[] { ":" };
            String[] result;
            result = deviceIp.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            
            try {
                if (result.Length == 2) {
                    deviceIp = result[0];
                }
            } catch (FormatException ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            // The socket is disconnected in finally if it connected, whether the writes succeed or
            // throw.
            AdamSocket sensor = new AdamSocket(AdamType.AdamModbus);
            try {
                ushort file_number, file_number_data;
                AdvSensorType sensor_type;
                // The header file number is always one above the data file number. Each row is
                // written with the type the last scan found for its own device. With no type found
                // (not scanned, or no sensor), the row fails here before any connection is made.
                m_sensor_type.TryGetValue(deviceIp, out sensor_type);
                if (sensor_type == AdvSensorType.WISE2460P || sensor_type == AdvSensorType.WISE2460) {
                    file_number = 4;
                    file_number_data = 3;
                } else if (sensor_type == AdvSensorType.WISES100) {
                    file_number = 2;
                    file_number_data = 1;
                } else {
                    throw new Exception("No Sensor Detected.");
                }

                // Conecting to Modbus-TCP
                if (!sensor.Connect(deviceIp, System.Net.Sockets.ProtocolType.Tcp, port))
                {
                    throw new Exception("Can not connect to device.");
                }
            
                // Writing header to sensor
                Modbus mod = sensor.Modbus(1);

                // One sub-request array is reused for every write, so each WriteFileRecord call
                // carries a single record.
                Modbus.WriteFileSubRequest[] req = new Modbus.WriteFileSubRequest[1];
                // The file length becomes a 32-bit value sent as two registers, each high byte
                // first, low word first. Example on a little-endian host: 300 = 0x012C gives bytes
                // 2C 01 00 00, which are sent as 01 2C 00 00.
                byte[] byte_header_len = BitConverter.GetBytes(m_byFileContent.Length);
                    
                Modbus.WriteFileSubRequest wcsr = new Modbus.WriteFileSubRequest();
                wcsr.FileNumber = file_number;
                wcsr.RecordNumber = 0;
                // RecordLength counts 16-bit registers, so 2 here carries the 4 bytes of the
                // length.
                wcsr.RecordLength = 2;
                wcsr.RecordData = new byte[] { byte_header_len[1], byte_header_len[0], byte_header_len[3], byte_header_len[2] };

                req[0] = wcsr;
                // A false result throws with the library's last error, and the row shows it. The
                // data writes below are skipped.
                if (!mod.WriteFileRecord(req))
                {
                    throw new Exception("Modbus Error : " + mod.LastError);
                }

                // Wait for Modbus-TCP
                Thread.Sleep(500);

                ushort write_record_number = 0;
                ushort write_max_registers = 122; // Modbus Protocol Specification
                // Registers needed, rounded up: 301 bytes need 151 registers.
                int number_to_write = (m_byFileContent.Length + 1) >> 1; // Config File size / 2
                int length_is_odd = 0;
                // Slices of at most 122 registers. For 301 bytes: slice one is record 0 with 122
                // registers (244 bytes from offset 0), leaving 29. Slice two is record 122 with 29
                // registers, copying 57 bytes from offset 244 into a 58-byte buffer.
                while (number_to_write > 0)
                {
                    Modbus.WriteFileSubRequest wcsr2 = new Modbus.WriteFileSubRequest();
                    wcsr2.FileNumber = file_number_data;
                    // RecordNumber is an offset in registers. Its byte offset in the file is twice
                    // that, which the Array.Copy below uses.
                    wcsr2.RecordNumber = (ushort)(write_record_number * write_max_registers);
                    wcsr2.RecordLength = write_max_registers;
                    if (number_to_write <= write_max_registers)
                    {
                        wcsr2.RecordLength = (ushort)number_to_write;
                        // If file size is odd, decrease data length of last slice
                        length_is_odd = ((m_byFileContent.Length & 0x1) == 1) ? 1 : 0;
                    }
                    // The buffer always holds whole registers. For an odd-length file, one byte
                    // fewer is copied into the last slice, so its final byte stays zero.
                    wcsr2.RecordData = new byte[(wcsr2.RecordLength * 2)];
                    Array.Copy(m_byFileContent, (wcsr2.RecordNumber * 2), wcsr2.RecordData, 0, (wcsr2.RecordLength * 2) - length_is_odd);
                    req[0] = wcsr2;
                    if (!mod.WriteFileRecord(req))
                    {
                        throw new Exception("Modbus Error : " + mod.LastError);
                    }
                    write_record_number++;
                    // Drops to zero or below after the last slice, which ends the loop.
                    number_to_write -= write_max_registers;
                }
                
                Console.Write("Upload OK");
                dataGridUpdateStatus(rowId, "Upload Finish");
            }
            catch (Exception ex)
            {
                // Any failure, including an unknown sensor type or a failed connection, is only
                // written to the row's status.
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
            }
            finally 
            {
                if (sensor.Connected)
                {
                    sensor.Disconnect();
                }
            }

            return true;
        }
        

        // Start Button
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The old file buffer and the stop flag are cleared first, so a start rejected below
            // leaves no content from an earlier run.
            m_byFileContent = null;
            m_stopProcessing = false;

            // Check device list selection
            if (!CheckDeviceSelection()) {
                return;
            }

            // Check the legitimacy of the FW file
            FileInfo fileInfo = null;
            // A path exists only after a successful browse, and a change of dispatch type clears
            // it.
            if (this.m_FwUpgradeFilePath == null) {
                MessageBox.Show("Please specify one File !", "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return;
            }
            
            try {
                fileInfo = new FileInfo(this.m_FwUpgradeFilePath);
            }
            catch (Exception) {
                MessageBox.Show("Please specify one File !", "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return;
            }

            if (!fileInfo.Exists) {
                MessageBox.Show("Please specify one File !", "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return;
            }

            // Read File Content
            try {
                // The file is read once here on the UI thread. Workers only read m_byFileContent
                // and m_FileSize, so both must be set before the threads start.
                m_byFileContent = File.ReadAllBytes(this.m_FwUpgradeFilePath);
                m_FileSize = new FileInfo(this.m_FwUpgradeFilePath).Length;
            }
            catch (Exception ex) {
                MessageBox.Show("Error occurs when reading File! " + ex.Message, "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return;
            }

            // Sensor configuration runs its own Modbus task. The three HTTP dispatch types all run
            // as FirmwareUpgrade, and UploadFilesToRemoteUrl tells them apart by
            // m_taskDispatchType.
            if (dispatchType.SelectedIndex == (int)DispatchType.SensorConfiguration) {
                m_taskExecType = ThreadTaskType.ConfigureSensor;
            } else {
                m_taskExecType = ThreadTaskType.FirmwareUpgrade;
            }

            // Must run before the threads start, because it resets the row cursor and the finished
            // count that the workers rely on.
            UpdateUIwhenTaskRun(m_taskExecType);
            
            // Each new worker takes rows from the shared cursor until none remain or a stop is
            // requested.
            for(int index=0; index < m_taskThreads.Length; ++index)
            {
                m_taskThreads[index] = new Thread(new ThreadStart(ThreadEntryFunc));
                m_taskThreads[index].Start();
            }

        }

        // Browse FW File Button
        private void btnBrowseFwFile_Click(object sender, EventArgs e)
        {
            fileBrowseDialog = new OpenFileDialog();
            fileBrowseDialog.FilterIndex = 1;
            fileBrowseDialog.RestoreDirectory = true;
            
            // Firmware mode lists .bin files, and all configuration modes list .cfg.
            if (m_taskDispatchType == (int)DispatchType.Firmware) {//Firmware
                fileBrowseDialog.Filter = "Bin files (*.bin)|*.bin";
            }
            else if (m_taskDispatchType == (int)DispatchType.Configuration ||
                m_taskDispatchType == (int)DispatchType.ConfigurationWithoutIP ||
                m_taskDispatchType == (int)DispatchType.SensorConfiguration) {
                fileBrowseDialog.Filter = "Cfg files (*.cfg)|*.cfg";
            }

            if (fileBrowseDialog.ShowDialog() == DialogResult.OK)
            {
                textFwFileFullPath.Text = fileBrowseDialog.FileName;
                // Only an OK result changes the path. Cancelling keeps the earlier choice.
                m_FwUpgradeFilePath = fileBrowseDialog.FileName;
            }
        }

        // Browse .CSV File Button
        private void btnBrowseCsvFile_Click(object sender, EventArgs e)
        {
            fileBrowseDialog = new OpenFileDialog();
            fileBrowseDialog.Filter = "Csv files (*.csv)|*.csv";
            fileBrowseDialog.FilterIndex = 1;
            fileBrowseDialog.RestoreDirectory = true;

            if (fileBrowseDialog.ShowDialog() == DialogResult.OK)
            {
                // Unticking the box runs chkBoxSelectAll_CheckedChanged if it was ticked. That
                // sets every old row's Select cell to false before the table is replaced.
                this.chkBoxSelectAll.Checked = false;
                this.textCsvFileFullPath.Text = fileBrowseDialog.FileName;
                this.m_csvDeviceFilePath = fileBrowseDialog.FileName;

                // The old table is emptied in place. If loading then fails, the grid stays bound
                // to this empty table.
                if (m_dt != null) { 
                    this.m_dt.Clear(); 
                }

                try {
                    // CsvDataGridView builds the table, including the Select, Status, Model and
                    // Firmware columns that the rest of this form indexes through columnEnum.
                    m_dt = CsvDataGridView.ReadCsvToDataTable(m_csvDeviceFilePath, false);
                }
                catch (Exception) {
                    MessageBox.Show("Error occurs when loading CSV file!", "Error", 
                                   MessageBoxButtons.OK, MessageBoxIcon.Error,
                                   MessageBoxDefaultButton.Button1);

                    return;
                }
                if (m_dt != null)
                {
                    deviceGridView.DataSource = m_dt;
                    // Row heights then fit their content as cells are filled during runs.
                    deviceGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                }
            }
        }

        private void cbHeader_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the state of a checkbox named checkboxHeader, found among the grid's child
            // controls, into every row's Select cell. EndEdit commits a cell still in edit mode.
            for (int i = 0; i < deviceGridView.RowCount; i++)
            {
                deviceGridView[(int)CsvDataGridView.columnEnum.Select, i].Value = ((CheckBox)deviceGridView.Controls.Find("checkboxHeader", true)[0]).Checked;
            }
            deviceGridView.EndEdit();
        }

        private int getRowIdinDataGrid()
        {
            // Scans from the cursor for the next row whose Select cell is true, moves the cursor
            // just past it and returns its index. It returns -1 when none remain. Example: with
            // rows 1 and 3 selected, successive calls return 1, 3, then -1. The lock keeps two
            // workers from taking the same row.
            lock(m_threadLock)
            {
                for (int i = m_currentProcessingRow; i < deviceGridView.RowCount; i++) {
                    if ((bool)deviceGridView[(int)CsvDataGridView.columnEnum.Select, i].Value) {
                        m_currentProcessingRow = i+1;
                        return i;
                    }
                }
                
                return -1;
            }
        }

        private void ThreadFinishCallBack()
        {
            lock(m_threadCallBackLock)
            {
                // Each worker calls this once as it ends. When the count reaches
                // MAX_THREAD_NUMBER, the last worker restores the buttons, the combo and the
                // grid's edit mode.
                m_finishedThreadCount++;
            }
            
            // Skipped once closing has begun, so no UI work is queued while the form shuts down.
            if ((m_finishedThreadCount >= MAX_THREAD_NUMBER) && !m_bFormClosing)
            {
                SetBtnEnableStatus(btnStart, true);
                SetBtnEnableStatus(btnStop, false);
                SetBtnEnableStatus(btnExportCsv, true);
                SetBtnEnableStatus(btnScan, true);
                SetBtnEnableStatus(btnStopScan, false);
                SetBtnEnableStatus(btnRestart, true);
                SetBtnEnableStatus(btnStopRestart, false);
                SetComboBoxEnableStatus(dispatchType, true);
                SetBtnEnableStatus(btnBrowseCsvFile, true);
                SetBtnEnableStatus(btnBrowseFwFile, true);
                dataGridChangeToReadOnlyMode(false);
                SetDataGridColumnAutoWidth(deviceGridView);
            } 
        }

        private void deviceGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Paints every cell of the row under the pointer light cyan. CellMouseLeave paints it
            // back to white, so any other back color set on those cells is replaced.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                for (int i = 0; i < deviceGridView.Columns.Count; i++)
                    deviceGridView.Rows[e.RowIndex].Cells[i].Style.BackColor = Color.LightCyan;
        }
        private void deviceGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                for (int i = 0; i < deviceGridView.Columns.Count; i++)
                    deviceGridView.Rows[e.RowIndex].Cells[i].Style.BackColor = Color.White;
        }

        /// <summary>
        /// Workers call these updaters. When InvokeRequired is true the call goes to the UI thread
        /// through a synchronous Invoke, so the worker waits until the cell is written.
        /// </summary>
        private delegate void delegateDataGridUpdateStatus(int rowId, string resultText);

        private void dataGridUpdateStatus(int rowId, string resultText)
        {
            // Returns at once after closing has begun. ExitProgram joins the workers on the UI
            // thread, and that thread cannot serve an Invoke while it waits.
            if (m_bFormClosing) {
                return;
            }
            if (deviceGridView.InvokeRequired)
            {
                this.Invoke(new delegateDataGridUpdateStatus(dataGridUpdateStatus), rowId, resultText);
            }
            else
            {
                deviceGridView.Rows[rowId].Cells[(int)CsvDataGridView.columnEnum.Status].Value = resultText;
            }
        }

        private delegate void delegateDataGridUpdateModelFirmware(int rowId, string modelString, string fwString, string resultText);

        /// <summary>
        /// A successful scan writes the model, firmware and status cells of one row in a single UI
        /// call.
        /// </summary>
        private void dataGridUpdateModelFirmware(int rowId, string modelString, string fwString, string resultText)
        {
            if (m_bFormClosing) {
                return;
            }
            if (deviceGridView.InvokeRequired)
            {
                this.Invoke(new delegateDataGridUpdateModelFirmware(dataGridUpdateModelFirmware), rowId, modelString, fwString, resultText);
            }
            else
            {
                deviceGridView.Rows[rowId].Cells[(int)CsvDataGridView.columnEnum.Model].Value = modelString;
                deviceGridView.Rows[rowId].Cells[(int)CsvDataGridView.columnEnum.Firmware].Value = fwString;
                deviceGridView.Rows[rowId].Cells[(int)CsvDataGridView.columnEnum.Status].Value = resultText;
            }
        }

        private delegate void delegateDataGridChangeCurrentCell(int rowId);

        /// <summary>
        /// Moves the grid's current cell to the No column of the row a worker has just taken, so
        /// the grid follows the progress.
        /// </summary>
        private void dataGridChangeCurrentCell(int rowId)
        {
            if (deviceGridView.InvokeRequired)
            {
                this.Invoke(new delegateDataGridChangeCurrentCell(dataGridChangeCurrentCell), rowId);
            }
            else
            {
                deviceGridView.CurrentCell = deviceGridView.Rows[rowId].Cells[(int)CsvDataGridView.columnEnum.No];
            }
        }

        private delegate void delegateDataGridChangeToReadOnlyMode(bool bIsReadonly);

        /// <summary>
        /// UpdateUIwhenTaskRun sets this true when a run starts, and the last worker sets it false,
        /// so rows can't be edited while workers read them.
        /// </summary>
        private void dataGridChangeToReadOnlyMode(bool bIsReadonly)
        {
            if (deviceGridView.InvokeRequired)
            {
                this.Invoke(new delegateDataGridChangeToReadOnlyMode(dataGridChangeToReadOnlyMode), bIsReadonly);
            }
            else
            {
                deviceGridView.ReadOnly = bIsReadonly;
            }
        }

        void deviceGridView_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs
            e)
        {
            // Only the display is masked. The cell value stays the real password, and the workers
            // read that value for authentication.
            if (deviceGridView.Columns[e.ColumnIndex].Index == (int)CsvDataGridView.columnEnum.Password && e.Value != null)
            {
                e.Value = "********";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// The edit box would otherwise start with the masked text. It is loaded with the raw value
        /// of the first selected cell, so editing works on the real password.
        /// </summary>
        void deviceGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox tb = e.Control as TextBox;
            if (tb != null)
            {     
                tb.Text = (string)deviceGridView.SelectedCells[0].Value;
            }
        }



        private void SetBtnEnableStatus(Button btn, bool enabled)
        {
            // Called from a worker, it re-enters itself on the UI thread through Invoke. The combo
            // and grid helpers below use the same pattern.
            if (btn.InvokeRequired)
            {
                btn.Invoke(new MethodInvoker(delegate
                {
                    SetBtnEnableStatus(btn, enabled);
                }));
            }
            else
            {
                btn.Enabled = enabled;
            }
        }

        private void SetComboBoxEnableStatus(ComboBox box, bool enabled)
        {
            if (box.InvokeRequired)
            {
                box.Invoke(new MethodInvoker(delegate
                {
                    SetComboBoxEnableStatus(box, enabled);
                }));
            }
            else
            {
                box.Enabled = enabled;
            }
        }

        private void SetDataGridColumnAutoWidth(DataGridView deviceGridView)
        {
            if (deviceGridView.InvokeRequired)
            {
                deviceGridView.Invoke(new MethodInvoker(delegate
                {
                    SetDataGridColumnAutoWidth(deviceGridView);
                }));
            }
            else
            {
                // Only the last column is switched to fit its displayed cells, once a run
                // finishes.
                deviceGridView.Columns[deviceGridView.Columns.Count-1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the stop flag. Rows already in progress finish, and the UI comes back
            // when the last worker calls ThreadFinishCallBack.
            m_stopProcessing = true;

            btnStop.Enabled = false;
        }

        private void btnExportCsv_Click(object sender, EventArgs e)
        {
            // Enabled only after a run finishes, so the file holds the grid as that run left it.
            SaveFileDialog fileBrowseDialog = new SaveFileDialog();
            fileBrowseDialog.Filter = "Csv files (*.csv)|*.csv";
            fileBrowseDialog.FilterIndex = 1;
            fileBrowseDialog.RestoreDirectory = true;

            if (fileBrowseDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = fileBrowseDialog.FileName;
                try
                {
                    // Write errors are reported in a message box, and the grid is unchanged.
                    CsvDataGridView.ExportDatagridToCsv(deviceGridView, filePath, null, false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error writeFile! " + ex.Message, "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                }
            }
        }

        private delegate void delegatebtnExportCsvEnable();

        private delegate void delegatebtnStartProcessEnable();

        private delegate void delegatebtnStopProcessDisable();

        /// <summary>
        /// Enables the export button on the UI thread, marshalling the call when a worker makes it.
        /// </summary>
        private void btnExportCsv_Enable()
        {
            if (btnExportCsv.InvokeRequired)
            {
                this.Invoke(new delegatebtnExportCsvEnable(btnExportCsv_Enable));
            }
            else
            {
                btnExportCsv.Enabled = true;
            }
        }

        private void chkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {                
            // Writes the box state into every row's Select cell. EndEdit commits a cell left in
            // edit mode, so the workers read the new values.
            for (int i = 0; i < deviceGridView.RowCount; i++)
            {
                deviceGridView[(int)CsvDataGridView.columnEnum.Select, i].Value = chkBoxSelectAll.Checked;
            }
            deviceGridView.EndEdit();
        }

        /// <summary>
        /// Needs at least one row whose Select cell holds true. The loop stops at the first one
        /// found, so count is only 0 or 1. It also clears the stop flag for the coming run.
        /// </summary>
        private bool CheckDeviceSelection() {
            int count = 0;
            
            m_stopProcessing = false;

            // Check if any devices are imported
            if (deviceGridView.RowCount == 0){
                MessageBox.Show("Please import device list and select devices!", "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return false;
            }

            for (int i = 0; i < deviceGridView.RowCount; i++)
            {
                if ((bool)deviceGridView[(int)CsvDataGridView.columnEnum.Select, i].Value) {                    
                    count++;
                    break;
                }
            }

            if (count == 0) {
                MessageBox.Show("Please select devices!", "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called on the UI thread before workers start. It disables every start and browse control
        /// and makes the grid read-only. It also resets the cursor and finished count that the
        /// workers and ThreadFinishCallBack use.
        /// </summary>
        private void UpdateUIwhenTaskRun(ThreadTaskType type) {
            btnStart.Enabled = false;
            btnScan.Enabled = false;
            btnRestart.Enabled = false;
            btnExportCsv.Enabled = false;
            btnBrowseCsvFile.Enabled = false;
            btnBrowseFwFile.Enabled = false;
            dispatchType.Enabled = false;
            deviceGridView.ReadOnly = true;

            m_finishedThreadCount = 0;
            m_currentProcessingRow = 0;

            //  clear the content of status in the datagridview
            clearGridViewStatusText();
            
            // Firmware-type runs, which also carry the configuration uploads, blank the Firmware
            // column as well as Status.
            if (type == ThreadTaskType.FirmwareUpgrade) {

                //  clear the content of firmware in the datagridview
                clearGridViewFirmwareText();

                btnStop.Enabled = true;
            }
            else if (type == ThreadTaskType.Scan) {
                btnStopScan.Enabled = true;
            }
            else if (type == ThreadTaskType.Restart) {
                btnStopRestart.Enabled = true;
            }
            else if (type == ThreadTaskType.ConfigureSensor) {
                // Sensor configuration uses the restart group's stop button as its own stop
                // control.
                btnStopRestart.Enabled = true;
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // Check device list selection
            if (!CheckDeviceSelection()) {
                return;
            }

            // A scan needs no file, and each worker only reads the profile of its rows.
            m_taskExecType = ThreadTaskType.Scan;

            UpdateUIwhenTaskRun(m_taskExecType);

            for(int index=0; index < m_taskThreads.Length; ++index)
            {
                m_taskThreads[index] = new Thread(new ThreadStart(ThreadEntryFunc));
                m_taskThreads[index].Start();
            }
        }

        // Thread Entry Function
        private void ThreadEntryFunc()
        {
            // Loops over the rows handed out by getRowIdinDataGrid until -1 or a stop request. The
            // row in progress always completes. Cells are read straight from the grid, which stays
            // read-only for the whole run.
            int currentRow = -1;
            currentRow = getRowIdinDataGrid();
            
            while (currentRow != -1 && !m_stopProcessing)
            {

                String urlString = (String)deviceGridView.Rows[currentRow].Cells[(int)CsvDataGridView.columnEnum.Ip].Value;
                String userAccount = (String)deviceGridView.Rows[currentRow].Cells[(int)CsvDataGridView.columnEnum.Account].Value;
                String userPassword = (String)deviceGridView.Rows[currentRow].Cells[(int)CsvDataGridView.columnEnum.Password].Value;
                Console.WriteLine("process row: {0}, ip: {1}, account: {2}", currentRow, urlString, userAccount);

                dataGridChangeCurrentCell(currentRow);

                // Execute Firmware Upgrade Function
                if (m_taskExecType == ThreadTaskType.FirmwareUpgrade) {
                    UploadFilesToRemoteUrl(currentRow, urlString, userAccount, userPassword);
                } 
                
                else if (m_taskExecType == ThreadTaskType.Scan) {
                    GetDeviceProfileFromRemoteUrl(currentRow, urlString, userAccount, userPassword);
                }
                    
                else if (m_taskExecType == ThreadTaskType.Restart) {
                    // Restart sends the JSON body shown as a PATCH to the control path.
                    PatchDeviceFromRemoteUrl(currentRow, urlString, userAccount, userPassword, "control", "{\"Rst\":1}");
                }
                    
                else if (m_taskExecType == ThreadTaskType.ConfigureSensor) {
                    // The result of each per-row call is not used here. Each call writes its own
                    // status into the row.
                    UploadConfigFileToSensorViaModbus(currentRow, urlString, userAccount, userPassword);
                }

                else {
                    break;
                }

                // A half-second pause on each worker between rows.
                Thread.Sleep(500);
                currentRow = getRowIdinDataGrid();
            }

            // Called once per worker however the loop ends, including after a stop or an unknown
            // task type.
            ThreadFinishCallBack();
        }


        // Scan...
        public bool GetDeviceProfileFromRemoteUrl(int rowId, String deviceIp, String userAccount, String userPassword, bool bRetry = false)
        {
            int port = 80;

            String[] stringSeparators = new[] { ":" };
            String[] result;
            result = deviceIp.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            string uriString = "profile";
            // The first try asks for the profile path. The retry after a 404 asks for
            // profile/slot_0.
            if (bRetry) { uriString = "profile/slot_0"; }

            try {
                if (result.Length == 2) {
                    deviceIp = result[0];
                    port = Int32.Parse(result[1]);
                }
            } catch (FormatException ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            HttpWebRequest request = null;

            String urlHttpString = this.GetURL(deviceIp, port, uriString);
            try {
                request = (HttpWebRequest)WebRequest.Create(urlHttpString);
            } catch (Exception ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            dataGridUpdateStatus(rowId, "Connecting");
            
            request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(
                ASCIIEncoding.ASCII.GetBytes( userAccount + ":" + userPassword)));
            // Set values for HttpWebRequest
            request.Method = "GET";
            request.KeepAlive = false;
            request.Credentials = CredentialCache.DefaultCredentials;
            // A 5-second limit for the whole request, so an unreachable device fails its row
            // instead of holding a worker.
            request.Timeout = 5000;
            request.ReadWriteTimeout = 100;

            HttpWebResponse httpWebResponse = null;
            StreamReader srResponse = null;

            try {

                // Get Response Data
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK) {
                    srResponse = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                    String responseString = srResponse.ReadToEnd();

                    System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();

                    // Two response shapes are accepted. In one, a Dev array's first entry gives
                    // model and firmware. The other holds those fields at the top level and is
                    // parsed only when Dev is absent.
                    WiseProfileJson wisejson = jss.Deserialize < WiseProfileJson>(responseString);

                    string id = string.Empty;
                    string fwver = string.Empty;
                    string sensor = string.Empty;
                    if (wisejson.Dev != null) {
                        id = wisejson.Dev[0].Id;
                        fwver = wisejson.Dev[0].FwVer;
                    }
                    else {
                        WiseProfileV2Json wisejson2 = jss.Deserialize < WiseProfileV2Json>(responseString);
                        id = wisejson2.Id;
                        fwver = wisejson2.FwVer;
                    }


                    // Sensor detection runs only for WISE-4051, on the row's own port and account.
                    // Other models keep no sensor.
                    AdvSensorType sensor_type = 0;
                    if (id.Equals("WISE-4051")) {
                        sensor_type = DetectSensorViaWISE4051(rowId, deviceIp, port, userAccount, userPassword);
                    }
                    // Stored under the host without its port, replacing any older entry. A model
                    // without detection stores 0, so a later sensor upload to it fails with no
                    // sensor.
                    m_sensor_type[deviceIp] = sensor_type;

                    // A non-zero type adds " (sensor : ", the enum name and a closing bracket
                    // after the model. Example: a read value of 2 shows the model followed by that
                    // member's name.
                    sensor = (sensor_type == 0) ? sensor : " (sensor : " + sensor_type + ")";
                    dataGridUpdateModelFirmware(rowId, id + sensor, fwver, "Success");
                }
                else
                {
                    dataGridUpdateStatus(rowId, "Response error. Code: " + httpWebResponse.StatusCode);
                }

            }
            catch (WebException ex)
            {
                // A 404 on the first try repeats the request once with bRetry set, rebuilding
                // host:port from the split values. The retry writes its own status, and this call
                // then returns true.
                if (ex.Status == WebExceptionStatus.ProtocolError && ((System.Net.HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound)
                {
                    if (srResponse != null) { srResponse.Close(); }
                    if (httpWebResponse != null) { httpWebResponse.Close(); }

					// Added for WISE-1000 devices
                    if (bRetry == false) {
                        this.GetDeviceProfileFromRemoteUrl(rowId, deviceIp + ":" + port, userAccount, userPassword, true);
                        return true; 
                    }
                
                }
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                // This also catches a failed Modbus connection from the sensor detection, so the
                // row shows that error and the sensor entry is not updated.
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            finally {

				if (srResponse != null) { srResponse.Close(); }
                if (httpWebResponse != null) { httpWebResponse.Close(); }
            }
            return true;

        }

        /// <summary>
        /// Sends a PATCH with the given path and optional body, splitting off an optional port as
        /// the other requests do. It serves restart runs, and during a scan it applies the serial
        /// settings in DetectSensorViaWISE4051.
        /// </summary>
        private bool PatchDeviceFromRemoteUrl(int rowId, string deviceIp, string userAccount, string userPassword, string restfulCmd, string restfulJson) {
            int port = 80;

            String[] stringSeparators = new string[] {":"};
            String[] result;
            result = deviceIp.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            
            try {
                if (result.Length == 2) {
                    deviceIp = result[0];
                    port = Int32.Parse(result[1]);
                }
            } catch (FormatException ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            HttpWebRequest request = null;

            String urlHttpString = this.GetURL(deviceIp, port, restfulCmd);
            try {
                request = (HttpWebRequest)WebRequest.Create(urlHttpString);
            } catch (Exception ex) {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }

            // Progress and success texts are written only in a restart run. In a scan the caller
            // writes the row's final status, though errors from this call still appear.
            if (m_taskExecType == ThreadTaskType.Restart) dataGridUpdateStatus(rowId, "Connecting");
            
            request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(
                ASCIIEncoding.ASCII.GetBytes( userAccount + ":" + userPassword)));
            // Set values for HttpWebRequest
            request.Method = "PATCH";
            request.KeepAlive = false;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Timeout = 5000;
            request.ReadWriteTimeout = 100;
            HttpWebResponse httpWebResponse = null;
            try {
                // With a null or empty body, no request stream is opened.
                if (restfulJson != string.Empty && restfulJson != null) {
                    byte[] postData = System.Text.Encoding.ASCII.GetBytes(restfulJson);
                request.ContentLength = postData.Length;
                    Stream webStream = request.GetRequestStream();
                    webStream.Write(postData, 0, postData.Length);
                    webStream.Close();
                    
                }
                // Get Response Data
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK) {
                    if (m_taskExecType == ThreadTaskType.Restart) { 
                        dataGridUpdateStatus(rowId, "Restart Finish");
                    }
                } else {
                    dataGridUpdateStatus(rowId, "Response error. Code: " + httpWebResponse.StatusCode); 
                }
            }
            catch (WebException ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                dataGridUpdateStatus(rowId, "Error: " + ex.Message);
                return false;
            }
            finally {
                if (httpWebResponse != null) { httpWebResponse.Close(); }
            }
            return true;    
            
        }

        // Stop Scan
        private void btnStopScan_Click(object sender, EventArgs e)
        {
            // Same stop flag as the other runs. The scan buttons come back when the last worker
            // ends.
            m_stopProcessing = true;
            btnStopScan.Enabled = false;
        }

        /// <summary>
        /// Runs on the UI thread before workers start, so results from the last run don't mix with
        /// new ones.
        /// </summary>
        private void clearGridViewStatusText() {
            for (int i = 0; i < deviceGridView.RowCount; i++)
            {
                deviceGridView.Rows[i].Cells[(int)CsvDataGridView.columnEnum.Status].Value = "";
            }
        }

        private void clearGridViewFirmwareText() {
            for (int i = 0; i < deviceGridView.RowCount; i++) {
                deviceGridView.Rows[i].Cells[(int)CsvDataGridView.columnEnum.Firmware].Value = "";
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            ExitProgram();
        }

        /// <summary>
        /// With no live worker it exits at once. Otherwise it asks first. On Yes it sets the stop
        /// and closing flags, waits up to 10 seconds per live worker, then exits. On No it returns
        /// and the form stays open.
        /// </summary>
        private void ExitProgram() { 
            bool bIsStillAlive = false;
            for(int index = 0; index < m_taskThreads.Length; ++index)
            {
                if (m_taskThreads[index] != null && m_taskThreads[index].IsAlive)
                {
                    bIsStillAlive = true;
                    break;
                }
            }

            if (bIsStillAlive)
            {
                DialogResult dlgResult = MessageBox.Show("Tasks are still running. Are you sure want to exit?", "Warning", MessageBoxButtons.YesNo);
                if (dlgResult == DialogResult.Yes)
                {                    
                    // m_bFormClosing must be set before the Join calls. Workers then skip their
                    // Invoke-based updates, which the blocked UI thread could not serve.
                    m_stopProcessing = true;
                    m_bFormClosing = true;

                    btnExit.Enabled = false;
                    btnStart.Enabled = false;
                    btnScan.Enabled = false;
                    btnStopScan.Enabled = false;
                    btnBrowseCsvFile.Enabled = false;
                    btnBrowseFwFile.Enabled = false;
                    btnExit.Text = "Closing...";
                    for (int index = 0; index < m_taskThreads.Length; ++index)
                    {
                        if (m_taskThreads[index] != null && m_taskThreads[index].IsAlive)
                        {
                            // Join returns after 10000 ms even when the worker is still inside a
                            // request, and the exit then goes ahead.
                            m_taskThreads[index].Join(10000);
                        }
                    }
                    Application.Exit();
                }
                else { 
                    return;
                }
            }
            Application.Exit();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.Exit in ExitProgram raises FormClosing again, with ApplicationExitCall.
            if (e.CloseReason == CloseReason.ApplicationExitCall) return;
            ExitProgram();
            // Reached with the window still open only when the user chose to keep the tasks running.
            e.Cancel = true;
        }

        private void dispatchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each index maps to the member of the same value. The browse button reads "Load FW
            // File" only in firmware mode.
            if (dispatchType.SelectedIndex == (int)DispatchType.Firmware) { //Firmware
                m_taskDispatchType = (int)DispatchType.Firmware;
                btnBrowseFwFile.Text = "Load FW File";
            } else if (dispatchType.SelectedIndex == (int)DispatchType.Configuration) {//Configuration
                m_taskDispatchType = (int)DispatchType.Configuration;
                btnBrowseFwFile.Text = "Load Cfg File";
            } else if (dispatchType.SelectedIndex == (int)DispatchType.ConfigurationWithoutIP) {//ConfigurationWithoutIP
                m_taskDispatchType = (int)DispatchType.ConfigurationWithoutIP;
                btnBrowseFwFile.Text = "Load Cfg File";
            } else if (dispatchType.SelectedIndex == (int)DispatchType.SensorConfiguration) {
                m_taskDispatchType = (int)DispatchType.SensorConfiguration;
                btnBrowseFwFile.Text = "Load Cfg File";
            }
            // Any change drops the chosen file and its buffer, so a file picked for one mode is
            // never sent in another.
            this.m_byFileContent = null;
            this.m_FwUpgradeFilePath = null;
            this.textFwFileFullPath.Text = string.Empty;
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            // Check device list selection
            if (!CheckDeviceSelection()) {
                return;
            }

            // Restart needs no file. Each worker PATCHes the control path of its rows.
            m_taskExecType = ThreadTaskType.Restart;

            UpdateUIwhenTaskRun(m_taskExecType);
            
            for(int index=0; index < m_taskThreads.Length; ++index)
            {
                m_taskThreads[index] = new Thread(new ThreadStart(ThreadEntryFunc));
                m_taskThreads[index].Start();
            }
        }

        private void btnStopRestart_Click(object sender, EventArgs e)
        {
            // Also stops a sensor configuration run, since that run uses this button as its stop
            // control.
            m_stopProcessing = true;
            btnStopRestart.Enabled = false;
        }




        /// <summary>
        /// Connects on port 502 and reads one input register at the address shown through
        /// sensor.Modbus(1). Its two bytes become the type, high byte first: bytes 00 04 give 4. A
        /// failed read gives 0, while a failed connection throws for the caller's catch.
        /// </summary>
        private AdvSensorType CheckSensorType(string device_ip)
        {
            AdvSensorType st = 0;

            AdamSocket sensor = new AdamSocket(AdamType.AdamModbus);
            if (!sensor.Connect(device_ip, System.Net.Sockets.ProtocolType.Tcp, 502))
            {
                throw new Exception("Can not connect to device.");
            }

            byte[] data;
            if (sensor.Modbus(1).ReadInputRegs(0xffe1, 1, out data)) {
                st = (AdvSensorType)(data[0]<<8 | data[1]);
            }
            sensor.Disconnect();
            return st;
        }


        /// <summary>
        /// Tries two serial settings on the device in turn. Each PATCH is followed by a one-second
        /// pause and a register read, and the second runs only when the first yields 0. A failed
        /// PATCH skips its read, and the result is 0 when neither finds a sensor.
        /// </summary>
        private AdvSensorType DetectSensorViaWISE4051(int row_idx, string device_ip, int port, string userAccount, string userPassword) {
            AdvSensorType st = 0;

            // Setting COM1 Baudrate to 115200
            if (PatchDeviceFromRemoteUrl(row_idx, device_ip + ":" + port, userAccount, userPassword, "serial_config/com_1", "{\"BR\":3}")) {
                // The pause gives the device time to apply the new serial setting before the
                // register is read.
                Thread.Sleep(1000);
                st = CheckSensorType(device_ip);
            }
            if (st != 0) { return st; }

            // Setting COM1 Baudrate to 38400
            if (PatchDeviceFromRemoteUrl(row_idx, device_ip + ":" + port, userAccount, userPassword, "serial_config/com_1", "{\"BR\":7}")) {
                Thread.Sleep(1000);
                st = CheckSensorType(device_ip);
            }

            return st;
        }
    }
}
