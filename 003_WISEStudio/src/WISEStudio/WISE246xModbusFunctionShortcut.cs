/*
 * Adds menu entries for a sensor module at one IP address and moves its configuration file between
 * disk and device over Modbus TCP. Export reads a two-register length from file number 4, then
 * pulls the contents from file number 3 in pages of 124 registers and writes them to the chosen
 * .cfg file. Import writes the length to file 4 first and then sends the file to file 3 in pages
 * of 112 registers. Each click opens and closes its own socket, reports success or failure through
 * UtClass.ShowMessage, and does nothing if the file dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Resources;
using System.Threading;

using Advantech.Adam;
using WISEStudio;

namespace WISEStudio
{
    class WISE246xModbusFunctionShortcut : IMenuItemProvider
    {
        /// <summary>
        /// Module model string. GetMenuItems compares it exactly to decide whether the raw-data
        /// entry appears, and it also titles that dialog.
        /// </summary>
        string m_module_name;
        string m_device_ip;
        /// <summary>
        /// Passed to AdamSocket.Modbus for every transfer. The constructor defaults it to 1.
        /// </summary>
        int m_modbus_idx;

        /// <summary>
        /// Builds an http URL from host, port and path, joining them with a colon and a slash.
        /// requestUri is inserted as given.
        /// </summary>
        string GetURL(string ip, int port, string requestUri)
        {
            return string.Format("http://{0}:{1}/{2}", ip, port, requestUri);
        }

        /// <summary>
        /// Sends a PATCH with a Basic authorization header built from account and password, and
        /// writes the ASCII JSON body only when one is given. GetResponse throws WebException for
        /// error statuses and timeouts, so a false return means a non-error status other than 200.
        /// </summary>
        bool PatchDeviceFromRemoteUrl(string deviceIp, string userAccount, string userPassword, string restfulCmd, string restfulJson)
        {
            int portNumber = 80;
            HttpWebRequest MyHttpWebRequest = (HttpWebRequest)WebRequest.Create(GetURL(deviceIp, portNumber, restfulCmd));

            string credentials = userAccount + ":" + userPassword;
            MyHttpWebRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(credentials)));
            MyHttpWebRequest.Method = "PATCH";
            MyHttpWebRequest.KeepAlive = false;
            MyHttpWebRequest.ContentType = "application/jason";
            MyHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            MyHttpWebRequest.Timeout = 5000;        //timeout in miliseconds
            MyHttpWebRequest.ReadWriteTimeout = 100;        //timeout in miliseconds

            HttpWebResponse MyHttpWebResponse = null;
            if (restfulJson != string.Empty && restfulJson != null)
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(restfulJson);
                MyHttpWebRequest.ContentLength = bytes.Length;
                Stream os = MyHttpWebRequest.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                os.Close();
            }
            MyHttpWebResponse = (HttpWebResponse)MyHttpWebRequest.GetResponse();
            if (MyHttpWebResponse != null)
                MyHttpWebResponse.Close();

            return (MyHttpWebResponse.StatusCode == HttpStatusCode.OK);
        }

        public WISE246xModbusFunctionShortcut(string module_name, string device_ip, int modbus_idx = 1)
        {
            m_module_name = module_name;
            m_device_ip = device_ip;
            m_modbus_idx = modbus_idx;
        }

        public IList<ToolStripMenuItem> GetMenuItems()
        {
            IList<ToolStripMenuItem> menuListItems = new List<ToolStripMenuItem>();

            // The raw-data query is offered only for these two exact names. The import and export
            // entries are always added, with import first.
            if(m_module_name.Equals("WISE-2460") || m_module_name.Equals("WISE-2461"))
                menuListItems.Add(new ToolStripMenuItem("Query Raw Data", null, new EventHandler(QueryRawData_Click)));

            menuListItems.Add(new ToolStripMenuItem("Import Config File (.cfg)", null, new EventHandler(ImportCFG_Click)));

            menuListItems.Add(new ToolStripMenuItem("Export Config File (.cfg)", null, new EventHandler(ExportCFG_Click)));
            
            return menuListItems;
        }

        private void QueryRawData_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the raw-data form closes.
            FormWise2460PRawDataPresent MyFrm = new FormWise2460PRawDataPresent(m_module_name, m_device_ip, m_modbus_idx);
            MyFrm.Text = m_module_name + " Data Query";
            MyFrm.Focus();
            MyFrm.ShowDialog();
        }

        private void ExportCFG_Click(object sender, EventArgs e)
        {
            SaveFileDialog save_file = new SaveFileDialog();
            save_file.DefaultExt = "cfg";
            save_file.Filter = "CFG file (*.cfg)|*.cfg";
            if(DialogResult.OK != save_file.ShowDialog())
                return;

            AdamSocket adam_socket = new AdamSocket(AdamType.Adam6000);
            FileStream fs = null;
            BinaryWriter write_stream_to_disk = null;
            try
            {
                // Port 502 is the standard Modbus TCP port. A failed connect is turned into an
                // exception so the catch block reports it.
                if(!adam_socket.Connect(m_device_ip, System.Net.Sockets.ProtocolType.Tcp, 502))
                    throw new Exception("Can not connect to device.");

                AdamModbus modbus = adam_socket.Modbus(m_modbus_idx);

                int cfg_data_length;
                int cfg_page_total;
                AdamModbus.ReadFileSubRequest[] request_list = new AdamModbus.ReadFileSubRequest[1];
                {
                    AdamModbus.ReadFileSubRequest request = new AdamModbus.ReadFileSubRequest();
                    byte[] length_modbus;
                    // Reads two registers (four bytes) from file 4, which holds the configuration
                    // length in bytes.
                    request.FileNumber = 4;
                    request.RecordLength = 2;
                    request_list[0] = request;

                    if(modbus.ReadFileRecord(request_list, out length_modbus))
                    {
                        // The first two response bytes are skipped, as in the paging loop below.
                        // The first register is the low 16 bits and the second is the high 16,
                        // each with its high byte first. Example: 01 2D 00 00 gives 0x012D = 301
                        // bytes, so cfg_page_total is (301 + 1) >> 1 = 151 registers.
                        cfg_data_length = ((int)length_modbus[4]) << 24 | ((int)length_modbus[5]) << 16 | ((int)length_modbus[2]) << 8 | ((int)length_modbus[3]);
                        cfg_page_total = (cfg_data_length + 1) >> 1;
                    }
                    else
                    {
                        throw new Exception("Get File Length Failed. Modbus : " + modbus.LastError.ToString());
                    }
                }

                ushort page_start = 0;
                // Each read request asks for 124 registers (248 bytes).
                ushort page_size = 124;

                byte[] file_data;
                List<byte> file_data_list = new List<byte>();
                // remaining_length counts the registers still to read. Example: 151 registers
                // reads 124 at record 0, then 27 at record 124, and stops when remaining_length
                // reaches -97.
                for(int remaining_length = cfg_page_total; remaining_length >= 0; page_start++, remaining_length -= page_size)
                {
                    AdamModbus.ReadFileSubRequest request = new AdamModbus.ReadFileSubRequest();
                    request.FileNumber = 3;
                    // RecordNumber counts registers. Products above 65535 wrap in the ushort cast.
                    request.RecordNumber = (ushort)(page_start * page_size);
                    request.RecordLength = page_size;
                    if(remaining_length < page_size)
                        request.RecordLength = (ushort)(remaining_length);

                    request_list[0] = request;
                    if(!modbus.ReadFileRecord(request_list, out file_data))
                    {
                        throw new Exception("Modbus Error : " + modbus.LastError.ToString());
                    }

                    // Only a reply of exactly two header bytes plus the requested registers is
                    // appended. A reply of any other size adds nothing for that page and raises no
                    // error.
                    if(file_data.Count() == 2 + request.RecordLength * 2)
                    {
                        List<byte> records = file_data.ToList();
                        records.RemoveRange(0, 2);          // removed FC and Length
                        file_data_list.AddRange(records);
                    }
                }

                // Registers hold two bytes, so an odd length leaves one pad byte at the end. For
                // example, 151 registers give 302 bytes, trimmed to 301.
                if((cfg_data_length & 0x01) == 0x01)
                {
                    file_data_list.RemoveAt(file_data_list.Count - 1);
                }

                // The file is created only after every page has been read, and FileMode.Create
                // overwrites an existing file.
                fs = new FileStream(save_file.FileName, FileMode.Create);
                write_stream_to_disk = new BinaryWriter(fs);
                write_stream_to_disk.Write(file_data_list.ToArray(), 0, file_data_list.Count);

                UtClass.ShowMessage("EXPORT CFG FILE DONE", "Export .cfg file finished.", BtnType.BtnOk, null);
            }
            catch(Exception ex)
            {
                UtClass.ShowMessage("EXPORT FAILED", ex.Message, BtnType.BtnOk, null);
            }
            finally
            {
                // Runs on success and on failure. The writer is closed before its stream, and the
                // socket is disconnected only while it reports being connected.
                if(write_stream_to_disk != null)
                    write_stream_to_disk.Close();

                if(fs != null)
                    fs.Close();

                if(adam_socket.Connected)
                    adam_socket.Disconnect();
            }
        }

        private void ImportCFG_Click(object sender, EventArgs e)
        {
            OpenFileDialog open_file = new OpenFileDialog();
            open_file.DefaultExt = "cfg";
            open_file.Filter = "CFG file (*.cfg)|*.cfg";
            if(DialogResult.OK != open_file.ShowDialog())
                return;

            AdamSocket adam_socket = new AdamSocket(AdamType.Adam6000);
            try
            {
                if(!adam_socket.Connect(m_device_ip, System.Net.Sockets.ProtocolType.Tcp, 502))
                    throw new Exception("Can not connect to device.");

                AdamModbus modbus = adam_socket.Modbus(m_modbus_idx);

                // Reads the whole file into memory. Its length is sent to the device before any
                // content.
                byte[] file_data = File.ReadAllBytes(open_file.FileName);
                AdamModbus.WriteFileSubRequest[] request_list = new AdamModbus.WriteFileSubRequest[1];

                // BitConverter gives the low byte first on little-endian Windows. The reorder
                // below matches the layout Export decodes, so 301 becomes 01 2D 00 00.
                byte[] data_length = BitConverter.GetBytes(file_data.Length);
                {
                    AdamModbus.WriteFileSubRequest request = new AdamModbus.WriteFileSubRequest();
                    request.FileNumber = 4;
                    request.RecordNumber = 0;
                    request.RecordLength = 2;
                    request.RecordData = new byte[4] { data_length[1], data_length[0], data_length[3], data_length[2]};     // bytes must reverse order.
                    request_list[0] = request;
                    if(!modbus.WriteFileRecord(request_list))
                    {
                        throw new Exception("Modbus Error : " + modbus.LastError.ToString());
                    }
                }

                ushort page_start = 0;
                // Write requests carry 112 registers (224 bytes), fewer than read requests.
                ushort page_size = 112;
                // Registers needed, rounding an odd byte count up: 301 bytes need 151.
                int page_total = (file_data.Length + 1) >> 1;
                int page_total_mod = 0;

                // The loop runs only while remaining_length > 0, so an empty file sends only the
                // length record.
                for (int remaining_length = page_total; remaining_length > 0; page_start++, remaining_length -= page_size)
                {
                    AdamModbus.WriteFileSubRequest request = new AdamModbus.WriteFileSubRequest();
                    request.FileNumber = 3;
                    request.RecordNumber = (ushort)(page_start * page_size);
                    request.RecordLength = page_size;
                    if (remaining_length <= page_size)
                    {
                        request.RecordLength = (ushort)(remaining_length);
                        // Set only on the last page. An odd file leaves one fewer byte to
                        // copy, and the zero-filled array supplies the pad byte. Example: for 301
                        // bytes the last page is 39 registers at byte 224, and 77 bytes are
                        // copied.
                        page_total_mod = ((file_data.Length & 0x01) == 0x01) ? 1 : 0;
                    }
                    request.RecordData = new byte[request.RecordLength * 2];
                    // The source offset is RecordNumber converted to bytes. Subtracting
                    // page_total_mod keeps the copy from reading past the end of an odd-length
                    // file.
                    Array.Copy(file_data, request.RecordNumber * 2, request.RecordData, 0, request.RecordLength * 2 - page_total_mod);

                    request_list[0] = request;
                    if(!modbus.WriteFileRecord(request_list))
                    {
                        throw new Exception("Modbus Error : " + modbus.LastError.ToString());
                    }
                }

                UtClass.ShowMessage("IMPORT CFG FILE DONE", "Import .cfg file to sensor finished.", BtnType.BtnOk, null);
            }
            catch(Exception ex)
            {
                UtClass.ShowMessage("IMPORT FAILED", ex.Message, BtnType.BtnOk, null);
            }
            finally
            {
                // Disconnects only while connected, whether the transfer finished or threw.
                if(adam_socket.Connected)
                    adam_socket.Disconnect();
            }
        }
    }
}
