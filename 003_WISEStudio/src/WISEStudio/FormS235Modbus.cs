/*
 * Shows live values for eight channels of a module on a serial Modbus/RTU link, and copies the
 * module's configuration file to and from disk. StartModbusQuery opens the port with settings
 * copied from the passed-in AdamCom, fills the grid once, and starts the one-second timer whose
 * ticks read registers into the grid. All handlers share m_adamCom and m_bComOpened; the mode
 * switch, CloseComPort and the closing path stop the timer and close the port, so StartModbusQuery
 * must run again before polling resumes. Export and import use Modbus file records, with file 2
 * holding the byte length and file 1 the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.Common;

namespace WISEStudio
{
    public partial class FormS235Modbus : Form
    {
        int m_ComIdx;
        int m_ModbusAddr;
        /// <summary>
        /// Sets both the number of grid rows and the register count per poll, which is two
        /// registers per channel.
        /// </summary>
        int m_channelNumber = 8;
        /// <summary>
        /// The one port object used for all traffic; it is set to null when the form closes or is
        /// hidden, so the next start creates a fresh one.
        /// </summary>
        AdamCom m_adamCom;
        /// <summary>
        /// Used only as a source of baud rate, data bits, parity and stop bits, which are copied
        /// onto m_adamCom.
        /// </summary>
        AdamCom m_comSetting;
        /// <summary>
        /// Lets the mode switch reuse a port that StartModbusQuery already opened instead of
        /// opening it again.
        /// </summary>
        bool m_bComOpened;

        public FormS235Modbus(int ComIdx, AdamCom comSetting)
        {
            InitializeComponent();
            m_ComIdx = ComIdx;
            m_comSetting = comSetting;
        }

        public bool StartModbusQuery(int ModbusAddr)
        {
            int startAddress = 40001;
            string address = string.Empty;
            m_ModbusAddr = ModbusAddr;
            #region Open COM
            // A port left over from an earlier call is closed so it can be reopened with current
            // settings; otherwise one is created for m_ComIdx.
            if (m_adamCom != null) m_adamCom.CloseComPort();
            else m_adamCom = new AdamCom(m_ComIdx);
            #endregion

            #region Set COM
            if (m_adamCom.OpenComPort())
            {
                Baudrate bd;
                Databits db;
                Parity py;
                Stopbits sb;
                m_comSetting.GetComPortState(out bd, out db, out py, out sb);
                m_adamCom.SetComPortState(bd, db, py, sb);
                // The comparisons treat the Baudrate values as ordered by speed: 4800 and below
                // get the first timeout set, up to 9600 the second, and anything faster the third.
                if (bd <= Baudrate.Baudrate_4800)
                {
                    m_adamCom.SetComPortTimeout(500, 500, 0, 300, 0);
                }
                else if (bd <= Baudrate.Baudrate_9600)
                {
                    m_adamCom.SetComPortTimeout(150, 1000, 0, 1000, 0);
                }
                else
                {
                    m_adamCom.SetComPortTimeout(100, 100, 0, 100, 0);
                }

                m_bComOpened = true;
                #endregion

                #region Show DataGridView
                dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // Rows are added only on the first successful start, so later calls keep the same
                // eight rows. Each row labels a pair of registers, e.g. row 0 is "40001 - 40002"
                // and row 7 is "40015 - 40016".
                if (dataGridView.Rows.Count == 0)
                {
                    for (int i = 0; i < m_channelNumber; i++)
                    {
                        address = (startAddress++) + " - " + (startAddress++);
                        dataGridView.Rows.Add(i, address, "");
                    }
                }
                #endregion

                #region Start Query
                // The timer interval of 1000 ms comes from the designer, so values refresh once a
                // second until a read fails or the port is closed.
                timerQuery.Enabled = true;
                #endregion

                return true;
            }

            m_bComOpened = false;
            UtClass.ShowModalDialog("Error", "Open COM failed!", BtnType.BtnOk, this);
            return false;
        }

        private void btnChangeMode_Click(object sender, EventArgs e)
        {
            // Polling stops before the write so timer reads cannot interleave with it. On success
            // or failure the port is then closed and polling is not restarted.
            if (m_bComOpened || m_adamCom.OpenComPort())
            {
                timerQuery.Enabled = false;

                if (m_adamCom.Modbus(m_ModbusAddr).PresetSingleReg(5501, 21930))
                {
                    UtClass.ShowModalDialog("Setting OK", "Please press Connect button to connect to module.", BtnType.BtnOk, this);
                }
                else
                {
                    UtClass.ShowModalDialog("Error", "Change Mode failed!", BtnType.BtnOk, this);
                    
                }

                m_adamCom.CloseComPort();
                m_bComOpened = false;
            }
            else
            {
                UtClass.ShowModalDialog("Error", "Open COM failed!", BtnType.BtnOk, this);
            }
        }

        /// <summary>
        /// Uses fixed address 1 and fixed 9600 8N1 settings rather than m_ModbusAddr and
        /// m_comSetting. It closes the shared port when done.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            int ModbusAddr = 1;

            if (m_adamCom.OpenComPort())
            {
                m_adamCom.SetComPortState(Baudrate.Baudrate_9600, Databits.Databits_8, Parity.Parity_None, Stopbits.Stopbits_1);
                m_adamCom.SetComPortTimeout(500, 1000, 0, 1000, 0);

                string strMode;
                byte[] data;
                if (m_adamCom.Modbus(ModbusAddr).ReadInputRegs(211, 2, out data))
                {
                    // The first two bytes are shown as hex, and bytes 2 and 3 are added as ASCII
                    // when nonzero. For example, bytes 12 34 41 00 give "1234A".
                    strMode = data[0].ToString("X02") + data[1].ToString("X02");

                    if (data[2] != 0)
                    {
                        if (data[3] == 0)
                        {
                            strMode += Encoding.ASCII.GetString(data, 2, 1);
                        }
                        else
                        {
                            strMode += Encoding.ASCII.GetString(data, 2, 2);
                        }
                    }
                    MessageBox.Show("Get Mode: " + strMode, "Information");
                }
                else
                {
                    MessageBox.Show("Change Mode failed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }

                m_adamCom.CloseComPort();
            }
            else
            {
                MessageBox.Show("Open COM failed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void timerQuery_Tick(object sender, EventArgs e)
        {
            int startAddress = 1;
            try
            {
                int[] refsValue;
                // Reads m_channelNumber * 2 = 16 holding registers from address 1, two per channel.
                if (m_adamCom.Modbus(this.m_ModbusAddr).ReadHoldingRegs(startAddress, m_channelNumber * 2, out refsValue))
                {
                    for (int i = 0; i < m_channelNumber; i++)
                    {
                        // The higher register of each pair comes first. For example, registers
                        // 0x1234 and 0x0001 for channel 0 show as "0x00011234".
                        this.dataGridView.Rows[i].Cells[2].Value = "0x" + refsValue[i * 2 + 1].ToString("X04") + refsValue[i * 2].ToString("X04");
                    }
                }
                else
                {
                    // After a failed read the timer is stopped before the dialog opens, so no
                    // further ticks queue up behind it. Exceptions in the catch below are only
                    // written to the console, and the timer keeps running.
                    this.timerQuery.Enabled = false;
                    UtClass.ShowModalDialog("Error", "Query value by Modbus/RTU failed! Stop query.", BtnType.BtnOk, this);
                    return;
                }
            }
            catch (Exception err)
            {
                Console.WriteLine("Error: " + err.ToString());
            }
        }

        private void FormS235Modbus_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerQuery.Enabled = false;
            if (m_adamCom != null) m_adamCom.CloseComPort();
            // Clearing the reference makes the next StartModbusQuery build a new AdamCom instead
            // of reopening this one.
            m_adamCom = null;
        }

        /// <summary>
        /// Unlike the closing handler, this keeps m_adamCom, so a later StartModbusQuery reopens
        /// the same object.
        /// </summary>
        public void CloseComPort()
        {
            timerQuery.Enabled = false;
            if (m_adamCom != null) m_adamCom.CloseComPort();
            m_bComOpened = false;
        }

        private void FormS235Modbus_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the form runs the full closing logic: it stops polling, closes the port and
            // drops the port object.
            if (!this.Visible) this.FormS235Modbus_FormClosing(null, null);
        }

        #region Export/Import Config File 
        private void button_export_cfg_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK != saveFileDialog.ShowDialog())
                return;

            // prepare save file
            System.IO.FileStream fs = null;
            System.IO.BinaryWriter bw = null;
            // prepare save file end

            int fileLength = 3 * 4 * 22;
            int dataLength = (fileLength + 1) >> 1;
            ushort recordLength = 124;

            try
            {
                Modbus.ReadFileSubRequest[] read = new Modbus.ReadFileSubRequest[1];
                byte[] lengthReply;
                List<byte> dataList = new List<byte>();

                // read fileLength
                Modbus.ReadFileSubRequest lengthRequest = new Modbus.ReadFileSubRequest();
                lengthRequest.FileNumber = 0x02;
                lengthRequest.RecordLength = 2;
                read[0] = lengthRequest;
                if (!m_adamCom.Modbus(m_ModbusAddr).ReadFileRecord(read, out lengthReply))
                {
                    throw new Exception("Get File Length Failed. Modbus : "
                        + m_adamCom.Modbus(m_ModbusAddr).LastError.ToString());
                }
                // Reply bytes 2-3 hold the low word and bytes 4-5 the high word, each high byte
                // first. For example, 01 08 00 00 gives 264 bytes, and dataLength becomes
                // (264+1)>>1 = 132 registers.
                fileLength = (lengthReply[4] << 24) | (lengthReply[5] << 16) | (lengthReply[2] << 8) | (lengthReply[3]);
                dataLength = (fileLength + 1) >> 1;
                // read fileLength end

                // read cfg data
                for (ushort recordNumber = 0; dataLength >= 0; ++recordNumber, dataLength -= recordLength)
                {
                    Modbus.ReadFileSubRequest req = new Modbus.ReadFileSubRequest();
                    req.FileNumber = 0x01;
                    // RecordNumber is a register offset into file 1, so pass n starts at n*124.
                    // For 132 registers, pass 0 reads 124 from offset 0 and pass 1 reads 8 from
                    // offset 124; dataLength then drops to -116 and the loop ends.
                    req.RecordNumber = (ushort)(recordNumber * recordLength);
                    req.RecordLength = recordLength;

                    if (dataLength < recordLength)
                    {
                        req.RecordLength = (ushort)dataLength;
                    }
                    read[0] = req;
                    byte[] respSubRequest;

                    if (!m_adamCom.Modbus(m_ModbusAddr).ReadFileRecord(read, out respSubRequest))
                    {
                        throw new Exception("Modbus Error : " + m_adamCom.Modbus(m_ModbusAddr).LastError.ToString());
                    }

                    // A good reply is two leading bytes plus two bytes per register, and only the
                    // register bytes are kept. For example, 8 registers give 18 bytes, of which 16
                    // are kept. A reply of any other length adds nothing to dataList.
                    if (respSubRequest.Count() == 2 + (req.RecordLength * 2))
                    {
                        List<byte> resp = respSubRequest.ToList();
                        resp.RemoveRange(0, 2);
                        dataList.AddRange(resp);
                    }
                    
                }
                // read cfg data end

                // remove last item to match file length
                if ((fileLength & 0x1) == 1)
                {
                    // Registers carry whole byte pairs, so an odd length such as 265 arrives as
                    // 133 registers (266 bytes), and the extra last byte is dropped.
                    dataList.RemoveAt(dataList.Count - 1);
                }

                // write to file
                fs = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create);
                bw = new System.IO.BinaryWriter(fs);
                bw.Write(dataList.ToArray(), 0, dataList.Count);
                // write to file end


                // Final Message
                UtClass.ShowModalDialog("EXPORT CFG FILE DONE", "Export .cfg file finished.", BtnType.BtnOk, null);
            }
            catch (Exception error)
            {
                UtClass.ShowModalDialog("EXPORT FAILED", error.Message, BtnType.BtnOk, null);
            }
            finally
            {
                if (bw != null) bw.Close();
                if (fs != null) fs.Close();
            }
        }

        private void button_import_fig_Click(object sender, EventArgs e)
        {
            if(DialogResult.OK != openFileDialog.ShowDialog())
                return;

            ushort recordNumber = 0;
            ushort recordLength = 0x70;
            try
            {
                byte[] cfg = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                Modbus.WriteFileSubRequest[] write = new Modbus.WriteFileSubRequest[1];

                byte[] cfg_size_byte = BitConverter.GetBytes(cfg.Length);

                Modbus.WriteFileSubRequest lengthRequest = new Modbus.WriteFileSubRequest();
                lengthRequest.FileNumber = 2;
                lengthRequest.RecordNumber = 0;
                lengthRequest.RecordLength = 2;
                // On a little-endian host this reorders the length into the layout the export
                // reads: low word first, each word high byte first. For example, 265 becomes 01 09
                // 00 00.
                lengthRequest.RecordData = new byte[4] { cfg_size_byte[1], cfg_size_byte[0], cfg_size_byte[3], cfg_size_byte[2] };
                write[0] = lengthRequest;
                if (!m_adamCom.Modbus(m_ModbusAddr).WriteFileRecord(write))
                {
                    throw new Exception("Modbus Error : " + m_adamCom.Modbus(m_ModbusAddr).LastError.ToString());
                }

                int leftCfgLength = (cfg.Length + 1) >> 1;
                ushort paddingBytes = 0;

                // Each pass writes at most 0x70 = 112 registers (224 bytes). For a 265-byte file,
                // leftCfgLength is 133: pass 0 writes 112 registers from offset 0, and pass 1
                // writes the remaining 21 from offset 112.
                for (; leftCfgLength > 0; recordNumber += 1, leftCfgLength -= recordLength)
                {
                    Modbus.WriteFileSubRequest req = new Modbus.WriteFileSubRequest();
                    req.FileNumber = 1;
                    req.RecordNumber = (ushort)(recordNumber * recordLength);                    
                    req.RecordLength = recordLength;

                    if (leftCfgLength <= recordLength)
                    {                        
                        req.RecordLength = (ushort)leftCfgLength;
                        // For an odd file the last chunk copies one byte fewer, so its final
                        // register ends in a zero padding byte. Only the last pass has 112
                        // registers or fewer left, so only it sets paddingBytes.
                        paddingBytes = (byte)((cfg.Length & 0x1) == 1 ? 1 : 0);
                    }

                    // The buffer is sized in whole registers and starts zeroed, which supplies the
                    // padding byte of an odd file.
                    req.RecordData = new byte[(req.RecordLength * 2)];
                    // The register offset is doubled to get the byte offset. In the 265-byte
                    // example, the last pass copies 42 - 1 = 41 bytes starting at byte 224, which
                    // ends exactly at the file's end.
                    Array.Copy(cfg, req.RecordNumber * 2, req.RecordData, 0, (req.RecordLength * 2) - paddingBytes);
                    write[0] = req;

                    if (!m_adamCom.Modbus(m_ModbusAddr).WriteFileRecord(write))
                    {
                        throw new Exception("Modbus Error : " + m_adamCom.Modbus(m_ModbusAddr).LastError.ToString());
                    }

                }
                UtClass.ShowModalDialog("IMPORT CFG FILE DONE", "Import .cfg file finished.", BtnType.BtnOk, null);
            }
            catch (Exception error)
            {
                UtClass.ShowModalDialog("IMPORT FAILED", error.Message, BtnType.BtnOk, null);
            }            
        }
        #endregion
    }
}
