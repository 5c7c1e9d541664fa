/*
 * Packs the files of a chosen folder into one .ehf output file. Choosing a folder fills the list
 * with every file under it, one row per file, and each row is backed by a MaterialCheckBox from
 * CBox that the owner-draw handlers place over the list; the box in the header checks or clears
 * all rows. Apply checks the output path and the checked names, copies the rows into EmbedItem
 * objects and calls CreateEncapsulatedFile. That method writes a 12-byte header, a 20-byte
 * name-and-size entry per checked file, two 4-byte checksums and then the file data,
 * gzip-compressing each file through a temporary copy when that option is set. Packaging runs
 * inside the click handler, and each file passes four status steps that drive the progress bar
 * through delegates that marshal to the UI thread when needed.
 */
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MaterialSkin;
using MaterialSkin.Controls;
using WISEStudio;
using System.Drawing.Drawing2D;
using static System.Resources.ResXFileRef;

namespace Advantech.IOUserCtl
{
    public partial class FormHtmlFilesPackager : Form
    {
        /// <summary>
        /// Pairs a display name with a file-filter string; ToString returns the name, so a list or
        /// combo box that shows this object displays the name.
        /// </summary>
        protected class ComboItem
        {
            protected String m_Name;
            protected String m_FileFilter;
            public ComboItem(string name, string fileFilter)
            {
                m_Name = name;
                m_FileFilter = fileFilter;
            }

            public string GetFileFilter()
            {
                return m_FileFilter;
            }

            public override string ToString()
            {
                return m_Name;
            }
        };

        /// <summary>
        /// Snapshot of one grid row taken just before packaging. RowIdx is the grid row index and
        /// is used to send progress back to that row. GZipFullPath is the file's compressed copy
        /// while packaging compresses.
        /// </summary>
        protected class EmbedItem
        {
            public int RowIdx;
            /// <summary>
            /// Copied from the row's checkbox when Apply is pressed; only items with this set are
            /// written to the output, and every pass in CreateEncapsulatedFile skips the rest.
            /// </summary>
            public bool IsJoin;
            public string FileType, FileName, FileFullPath, GZipFullPath;

            public EmbedItem(int rowIdx, bool isJoin, string fileType, string fileName, string fileFullPath)
            {
                RowIdx = rowIdx;
                IsJoin = isJoin;
                FileType = fileType;
                FileName = fileName;
                FileFullPath = fileFullPath;
            }
        };

        
        /// <summary>
        /// Sub-item indexes of a list row, in the order RefreshFileList builds each ListViewItem
        /// and the designer adds the columns.
        /// </summary>
        private const int m_ClmJoin = 0;
        private const int m_ClmNo = 1;
        private const int m_clmOriginalFileSize = 2;
        private const int m_ClmclmPerCompressFileSize = 3;
        private const int m_ClmType = 4;
        private const int m_ClmFileName = 5;
        private const int m_ClmFilePath = 6;
        /// <summary>
        /// Byte widths of the output layout: 4 + 2 + 1 + 3 + 2 = 12 header bytes, then 16 name
        /// bytes and 4 size bytes for each packed file.
        /// </summary>
        private const UInt16 m_EmbedVersionAreaLength = 4;
        private const UInt16 m_EmbedHeaderLength = 2;
        private const UInt16 m_EmbedFlagsLength = 1;
        private const UInt16 m_EmbedReservedLength = 3;
        private const UInt16 m_EmbedSegmentsLength = 2;
        private const UInt16 m_EmbedFileNameLength = 16;
        private const UInt16 m_EmbedDataSizeLength = 4;
        /// <summary>
        /// Extension given to the temporary compressed copies.
        /// </summary>
        private const string m_GZipFileType = ".gz";
        /// <summary>
        /// Appended to the original size so that column reads like the compressed-size column, for
        /// example "1000 (100.00%)".
        /// </summary>
        private const string m_OneHundredPercent = " (100.00%)";
        /// <summary>
        /// Full paths found by the last refresh, in the order Directory.GetFiles returned them,
        /// which is also the row order.
        /// </summary>
        private string[] m_SourceFolderFilesAry;
        /// <summary>
        /// Row indexes that passed the name check in the current Apply run.
        /// </summary>
        private List<int> m_ListToDo;
        public MaterialSkinManager SkinManager
        {
            get { return MaterialSkinManager.Instance; }
        }
        /// <summary>
        /// Filled by RefreshEmbedItemArray just before packaging and read by all three passes and
        /// the temp-file cleanup.
        /// </summary>
        private EmbedItem[] m_EmbedItemAry = null;
        /// <summary>
        /// Each delegate below wraps one UI-update method; those methods re-invoke themselves on
        /// the form's thread when called from another thread.
        /// </summary>
        delegate void dataGridViewUpdateInfoCallback(int iRow, string iVal);
        dataGridViewUpdateInfoCallback DataGridViewStatusUpdate = null;
        delegate void dataGridViewCellInfoCallback(int iRow, int iClm, string iVal);
        dataGridViewCellInfoCallback DataGridViewCellInfoUpdate = null;
        delegate void dataGridViewFocusOnRowCallback(int iRow);
        dataGridViewFocusOnRowCallback DataGridViewFocusOnRow = null;
        delegate void buttonTxtInfoCallback(string iVal);
        buttonTxtInfoCallback ButtonTxtInfoUpdate = null;
        /// <summary>
        /// Number of checked rows in the current run; it sets the size of the entry table and the
        /// file-count field in the header.
        /// </summary>
        private int m_TotalEmbedFileinPayload = 0;
        /// <summary>
        /// Row count from the last refresh; it bounds the select-all loop and which rows get a
        /// checkbox control.
        /// </summary>
        private int HTMLTotal;
        /// <summary>
        /// Number of status updates expected in a run, four per packed file (Verifying,
        /// Calculating, Processing, Done).
        /// </summary>
        private int BarStep;
        /// <summary>
        /// Running sum of the progress percentage; each status update adds 100 / BarStep.
        /// </summary>
        private double ProgressPercent;

        private string m_SourceFolderPath = string.Empty;
        public FormHtmlFilesPackager()
        {
            // Double buffering lowers flicker from the many repaints that the owner-draw handlers
            // and the progress updates trigger.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            DoubleBuffered = true;
            // Bound after InitializeComponent so the handlers they call can reach the created
            // controls.
            DataGridViewStatusUpdate = dataGridViewStatusUpdate;
            DataGridViewCellInfoUpdate = dataGridViewFileSizeUpdate;
            DataGridViewFocusOnRow = dataGridViewFocusOnIndexRow;
            ButtonTxtInfoUpdate = buttonTxtInfoStringUpdate;

            //dgv check box init
            
            for (int i = 0; i < 256; i++)
            {
                // CBox[0] is the select-all box in the column header, and grid row i is backed by
                // CBox[i + 1]. RefreshFileList grows the array for a folder of more than 255 files.
                CBox[i] = new MaterialCheckBox();
                // The Tag holds the array index, which CheckBox_Click uses to tell the header box
                // (0) from a row box.
                CBox[i].Click += CheckBox_Click;
                CBox[i].Tag = i;

            }
            // Clears the designer's placeholder text until the first status update.
            Progress.Text = "";
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this array exists when the
        /// constructor fills it.
        /// </summary>
        MaterialCheckBox[] CBox = new MaterialCheckBox[256];
        
        private void CheckBox_Click(object sender,EventArgs e)
        {
            MaterialCheckBox CB = sender as MaterialCheckBox;
            // The header box copies its state to rows 1..HTMLTotal; boxes beyond the current row
            // count are left alone.
            if ((int)CB.Tag == 0)
            {
                for (int i = 0; i < HTMLTotal; i++)
                {
                    CBox[i + 1].Checked = CB.Checked;
                }
            }
            else
            {
                CBox[(int)CB.Tag].Checked = CBox[(int)CB.Tag].Checked;
            }
        }



        /// <summary>
        /// Writes text into one cell; iClm is one of the m_Clm* column indexes.
        /// </summary>
        private void dataGridViewFileSizeUpdate(int iRow, int iClm, string iVal)
        {
            if(dgvFileList.InvokeRequired)
            {
                Invoke(new dataGridViewCellInfoCallback(dataGridViewFileSizeUpdate), new object[] { iRow, iClm, iVal });
            }
            else
            {
                dgvFileList.Items[iRow].SubItems[iClm].Text = iVal;
            }
        }
        /// <summary>
        /// Advances the progress bar by one step and shows the step name and the row's path.
        /// </summary>
        private void dataGridViewStatusUpdate(int iRow, string iVal)
        {
            if (dgvFileList.InvokeRequired)
            {
                Invoke(new dataGridViewUpdateInfoCallback(dataGridViewStatusUpdate), new object[] { iRow, iVal });
            }
            else
            {
                // With 3 files, BarStep is 12, so each call adds about 8.33; the 6th call gives
                // 50.0, shown as 50.
                ProgressPercent += 100.000 / BarStep;
                // Rounds away from zero and caps at 100, since adding 100 / BarStep in floating
                // point can land slightly above 100.
                CompressProgress.Value = Math.Round(ProgressPercent ,0,MidpointRounding.AwayFromZero) >= 100.000 ? 100 : (int)Math.Round(ProgressPercent ,0,MidpointRounding.AwayFromZero) ;
                // For example "Verifying C:\site\index.html(33%)".
                Progress.Text = iVal + " " + dgvFileList.Items[iRow].SubItems[m_ClmFilePath].Text + "(" + CompressProgress.Value.ToString() + "%)";
                Progress.Refresh();
                CompressProgress.Refresh();

                

                // Packaging runs on the UI thread inside the Apply click, so the message loop
                // cannot paint; these Refresh and Update calls are what make the progress visible.
                Update();
            }
        }
        /// <summary>
        /// Forces the list to repaint its invalid area at once, for the same reason as the progress
        /// updates.
        /// </summary>
        private void dataGridViewFocusOnIndexRow(int iRow)
        {
            if (dgvFileList.InvokeRequired)
            {
                Invoke(new dataGridViewFocusOnRowCallback(dataGridViewFocusOnIndexRow), new object[] {iRow});
            }
            else
            {
                dgvFileList.Update();
               
            }
        }
        /// <summary>
        /// Shows "Processing" while packaging runs and restores "Apply" afterwards.
        /// </summary>
        private void buttonTxtInfoStringUpdate(string iVal)
        {
            if(btnApply.InvokeRequired)
            {
                Invoke(new buttonTxtInfoCallback(buttonTxtInfoStringUpdate), new object[] { iVal });
            }
            else
            {
                btnApply.Text = iVal;
                btnApply.Update();
            }
        }
        /// <summary>
        /// The designer hooks this to clicks on the source-folder field, not to a separate button.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtSourceFolder.Text = dlg.SelectedPath;
                // Stores the chosen folder, then rebuilds the list from it at once.
                m_SourceFolderPath = dlg.SelectedPath;
                RefreshFileList(dlg.SelectedPath);
                
                
            }
        }

        /// <summary>
        /// Hooked to clicks on the destination field. No filter is set here; the .ehf extension is
        /// checked later in btnApply_Click.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtSavePath.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Rebuilds the list from every file under the folder, subfolders included, and makes sure
        /// CBox has a box for each row.
        /// </summary>
        private void RefreshFileList(string i_strSourceFolder)
        {
            HTMLTotal = 0;
            // A blank or whitespace-only path returns here with HTMLTotal already reset to 0.
            if (i_strSourceFolder.Trim() == string.Empty)
                return;

            m_SourceFolderFilesAry = Directory.GetFiles(i_strSourceFolder, "*.*", SearchOption.AllDirectories);
            

            if (m_SourceFolderFilesAry.Length == 0)
            {
                MsgBox mg = new MsgBox("No files found !", "Please check your source folder", BtnType.BtnOk, this);
                mg.ShowDialog();
                return;
            }

            // One row box per file: boxes the array lacks are made as the constructor makes them.
            int iBoxes = CBox.Length;
            // Row i uses CBox[i + 1], so N files need N + 1 boxes; with 300 files the array grows
            // from 256 to 301, and with 255 it stays at 256.
            if (iBoxes <= m_SourceFolderFilesAry.Length)
                Array.Resize(ref CBox, m_SourceFolderFilesAry.Length + 1);
            // Creates only the boxes added by the resize; Array.Resize keeps the existing ones,
            // and when nothing was resized the loop runs zero times.
            for (int i = iBoxes; i < CBox.Length; i++)
            {
                CBox[i] = new MaterialCheckBox();
                CBox[i].Click += CheckBox_Click;
                CBox[i].Tag = i;
            }
            
            dgvFileList.Items.Clear();
            foreach (string file in m_SourceFolderFilesAry)
            {
                HTMLTotal++;
                // Sub-items follow the m_Clm* order: checkbox column, number, two size cells left
                // empty until packaging, extension, name, full path.
                ListViewItem item = new ListViewItem(new string[] { "",HTMLTotal.ToString(), "", "", Path.GetExtension(file), Path.GetFileName(file), Path.GetFullPath(file) });
                dgvFileList.Items.Add(item);        
            }
    
            // Writes the 1-based row numbers through the cell-update delegate.
            for (int i = 0; i < m_SourceFolderFilesAry.Length; i++)
                DataGridViewCellInfoUpdate(i, m_ClmNo, (i + 1).ToString());
        }
        private void cbxSelectAllFiles_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvFileList.Items.Count; ++i)
            {
            }
            
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            //dgv_checkbox
            for (int i = 0; i < CBox.Length; i++)
            {
                // Clears every box, header included, so a rebuilt list starts with nothing
                // selected.
                CBox[i].Checked = false;
            }

            RefreshFileList(txtSourceFolder.Text);
        }

        /// <summary>
        /// Copies each row into an EmbedItem, taking the join state from CBox[row + 1]; when the
        /// list is empty the array passed in is left unchanged.
        /// </summary>
        private void RefreshEmbedItemArray(ref EmbedItem[] embedItemAry)
        {
            if (dgvFileList.Items.Count > 0)
            {
                embedItemAry = new EmbedItem[dgvFileList.Items.Count];
               
                for (int i = 0; i < dgvFileList.Items.Count; i++)
                {
                    bool isJoin = false;
                    //dgv_checkbox
                    if (CBox[i+1].Checked)
                    {
                        // Only checked rows are packed later; unchecked rows still get an item so
                        // RowIdx matches the array index.
                        isJoin = true;
                    }
                    else
                        isJoin = false;

                    string fileType = dgvFileList.Items[i].SubItems[m_ClmType].Text.Trim();
                    string fileName = dgvFileList.Items[i].SubItems[m_ClmFileName].Text.Trim();
                    string strFileFullPath = dgvFileList.Items[i].SubItems[m_ClmFilePath].Text.Trim();

                    embedItemAry[i] = new EmbedItem(i, isJoin, fileType, fileName, strFileFullPath);
                }
            }
        }
        /// <summary>
        /// Checks the destination and the checked names, counts the files to pack and then runs the
        /// packaging synchronously.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Counters are reset so a second run does not add to the sizes and progress of the
            // first.
            m_TotalEmbedFileinPayload = 0;
            ProgressPercent = 0;
            m_ListToDo = new List<int>();
            if (txtSavePath.Text.Length == 0)
            {
                MsgBox mg = new MsgBox("Destination Folder is empty !", "Please specify file save location!", BtnType.BtnOk, this);
                mg.ShowDialog();
                return;
            }

            else
            {
                try
                {
                    // The FileInfo constructor throws ArgumentException for a path with invalid
                    // characters, which the catch below reports.
                    FileInfo fileInfoOut = new FileInfo(txtSavePath.Text);
                    // The comparison ignores case, so "out.EHF" is accepted.
                    if (fileInfoOut.Extension.ToLower() != ".ehf")
                    {
                        MsgBox mg = new MsgBox("Data format is incorrect !", "Please specify a Encapsulated files (*.ehf)", BtnType.BtnOk, this);
                        mg.ShowDialog();
                        return;
                    }
                }
                catch (ArgumentException)
                {
                    MsgBox mg = new MsgBox("Warning!!!", "Invalid file path !", BtnType.BtnOk, this);
                    mg.ShowDialog();
                    return;
                }
            }
            for (int i = 0; i < dgvFileList.Items.Count; i++)
            { 
                if (CBox[i+1].Checked)
                {
                    //verify file names in the column are less than 16 characters
                    string strFileName = string.Empty;

                    try
                    {
                        strFileName = dgvFileList.Items[i].SubItems[m_ClmFileName].Text;
                    }
                    catch
                    {
                        strFileName = string.Empty;
                    }
                    
                    // A name must fit the 16-byte name field: "index.html" (10 characters) passes,
                    // a 17-character name stops the whole run before any output is written.
                    if (strFileName == string.Empty || strFileName.Length > m_EmbedFileNameLength)
                    {
                        MsgBox mg = new MsgBox("File name is empty or too long", "Please limit file names to 16 characters before pressing 'Apply'!", BtnType.BtnOk, this);
                        mg.ShowDialog();
                        return;
                    }
                    m_ListToDo.Add(i);
                    m_TotalEmbedFileinPayload++;
                }
            }
            //verify that at least one item has been checked
            if (m_ListToDo.Count > 0)
            {
                // Four status updates per file, so the bar reaches 100% on the last "Done".
                BarStep = m_ListToDo.Count * 4;
                // The snapshot is taken after validation so the same checkbox states drive the
                // count and the packing.
                RefreshEmbedItemArray(ref m_EmbedItemAry);
                

                Cursor.Current = Cursors.WaitCursor;
                // If no row is checked, Apply returns without a message or output.
                CreateEncapsulatedFile();
            }
        }

        /// <summary>
        /// Reads the whole source file into memory and writes it gzip-compressed to gzPath, which
        /// the caller names with a new Guid in the temporary folder.
        /// </summary>
        private void CompressFile(string path, string gzPath)
        {
            using (var SourceFile = File.OpenRead(path))
            {
                // The compressed copy is written to gzPath, a new file in the temporary folder, so no
                // file of the user's is replaced. CreateEncapsulatedFile deletes it after packaging.
                var CompressedFile = File.Create(gzPath);

                // read the SourceFile into a byte array
                byte[] bytes = new byte[SourceFile.Length];
                // The buffer is sized from the stream length, so a single Read is expected to fill
                // it.
                SourceFile.Read(bytes, 0, bytes.Length);

                // write the compressed byte array to the destination file
                using (var Compressor = new System.IO.Compression.GZipStream(CompressedFile, System.IO.Compression.CompressionMode.Compress))
                    Compressor.Write(bytes, 0, bytes.Length);
                // Disposing the GZipStream above has already flushed the compressed bytes into
                // CompressedFile.
                SourceFile.Close();
                CompressedFile.Close();
            }
        }

        /// <summary>
        /// get checksum of byte array
        /// </summary>
        /// <param name="byData">input array</param>
        /// <param name="byChecksum">output 4-byte checksum</param>
        private void GetChecksum(Byte[] byData, out Byte[] byChecksum)
        {
            // Adds every byte as an unsigned value: bytes {1, 2, 255} sum to 258.
            Int32 nChecksum = 0;
            byChecksum = new Byte[4];
            for (int i = 0; i < byData.Length; ++i)
                nChecksum += byData[i];
            // Sum 258 becomes 02 01 00 00 in the machine's byte order (little-endian on x86/x64);
            // in the default unchecked context a large sum wraps modulo 2^32.
            byChecksum = BitConverter.GetBytes(nChecksum);
        }
        /// <summary>
        /// Writes the .ehf file in this order: 12-byte header, one 20-byte entry per packed file, a
        /// checksum of those bytes, a checksum of all file data, then the data itself.
        /// </summary>
        private void CreateEncapsulatedFile()
        { 
            // Shows the busy state on the Apply button for the whole run.
            ButtonTxtInfoUpdate("Processing");

            string strOutPath = txtSavePath.Text.ToString().Trim();
            FileStream fIn;
            FileInfo fileInfoIn;

            Byte[] byaOut = null;
            Byte[] byaTmp = null;
            Byte[] byaData = null;
            Byte[] byaChecksum = null;

            int len;
            int iHeaderPos = 12;                                            // EmbedVersionArea (4B) + EmbedHeader (2B) + EmbedFlags (1B) + EmbedReserved (3B) + EmbedSegments (2B)
            // These positions only size the header block: its total length is 12 + 20 × N, so 2
            // files give 52 bytes.
            int iFileNamePos = iHeaderPos + m_TotalEmbedFileinPayload * m_EmbedFileNameLength; // 16 bytes for file name
            int iFileSizePos = iFileNamePos + m_TotalEmbedFileinPayload * m_EmbedDataSizeLength;// 4 bytes for file size
            int iPos;

            #region write encapsulated content : header area
            // FileMode.Create overwrites any existing file at the destination path.
            using (FileStream fOut = new FileStream(strOutPath, FileMode.Create))
            {
                int nFileSize = 0;

                // Holds a copy of everything written before the first checksum so the checksum can
                // be computed over it.
                byaOut = new Byte[iFileSizePos];
                BinaryWriter bwOut = new BinaryWriter(fOut);
                // Each write below uses ++iPos, so starting at -1 puts the first byte at index 0.
                iPos = -1;
                byaTmp = new Byte[m_EmbedVersionAreaLength];
                byaTmp[0] = byaOut[++iPos] = Convert.ToByte('H');
                byaTmp[1] = byaOut[++iPos] = Convert.ToByte('M');
                byaTmp[2] = byaOut[++iPos] = Convert.ToByte('L');
                // The version text must be exactly one character with a code of at most 255, or
                // Char.Parse or Convert.ToByte throws.
                byaTmp[3] = byaOut[++iPos] = Convert.ToByte(Char.Parse(txtVersionIdInfo.Text.ToString().Trim()));

                bwOut.Write(byaTmp);
                
                
                byaTmp = new Byte[m_EmbedHeaderLength];
                // Stores the header block length (12 + 20N) little-endian in 16 bits, exact for up
                // to 3276 files (12 + 20 × 3276 = 65532).
                byaTmp[0] = byaOut[++iPos] = (Byte)(iFileSizePos & 0xFF);            // low byte of file size specification
                byaTmp[1] = byaOut[++iPos] = (Byte)((iFileSizePos >> 8) & 0xFF);      // high byte of file size specification
                bwOut.Write(byaTmp);

                byaTmp = new Byte[m_EmbedFlagsLength];
                byaTmp[0] = 0x00;
                // Flag byte 0x01 tells a reader that the data sections are gzip streams; otherwise
                // it is 0x00.
                if (cbxGzipCompression.Checked)
                    byaTmp[0] = 0x01;
                byaOut[++iPos] = byaTmp[0];
                bwOut.Write(byaTmp);

                byaTmp = new Byte[m_EmbedReservedLength];
                byaTmp[0] = byaOut[++iPos] = 0x00;
                byaTmp[1] = byaOut[++iPos] = 0x00;
                byaTmp[2] = byaOut[++iPos] = 0x00;
                bwOut.Write(byaTmp);

                byaTmp = new Byte[m_EmbedSegmentsLength];
                // File count in 16 bits, low byte first.
                byaTmp[0] = byaOut[++iPos] = (Byte)((m_TotalEmbedFileinPayload) & 0xFF);      // low byte of total embedded file counts
                byaTmp[1] = byaOut[++iPos] = (Byte)(((m_TotalEmbedFileinPayload) >> 8) & 0xFF);                   // high byte of total embedded file counts
                bwOut.Write(byaTmp);
                // iPos was 11 after the last header byte; this moves it to 12, where the first
                // entry starts.
                iPos++;
                // Entries go in grid order, name then size for each file, so entry k starts at 12
                // + 20k.
                foreach (EmbedItem item in m_EmbedItemAry)
                {
                    if (item.IsJoin)
                    {
                        byaTmp = null;
                        string strFileName;
                        string strFileFullPath;
                        Byte[] byaFileName = null;
                        //get file property from data grid view
                        strFileName = item.FileName;
                        strFileFullPath = item.FileFullPath;

                        //original file size
                        DataGridViewFocusOnRow(item.RowIdx);
                        // First of the four progress steps for this file.
                        DataGridViewStatusUpdate(item.RowIdx, "Verifying");
                        FileInfo fileInfo = new FileInfo(strFileFullPath);
                        // Convert.ToInt32 throws OverflowException for a file larger than
                        // int.MaxValue bytes.
                        int iOriFileSize = Convert.ToInt32(fileInfo.Length);
                        DataGridViewCellInfoUpdate(item.RowIdx, m_clmOriginalFileSize, iOriFileSize.ToString() + m_OneHundredPercent);

                        //source represent byte array
                        byaTmp = new Byte[m_EmbedFileNameLength];
                        // byaTmp starts as 16 zero bytes, so a shorter name is zero-padded;
                        // Encoding.ASCII writes one byte per character and turns non-ASCII
                        // characters into '?'.
                        byaFileName = System.Text.Encoding.ASCII.GetBytes(strFileName);
                        Array.Copy(byaFileName, 0, byaTmp, 0, byaFileName.Length);

                        bwOut.Write(byaTmp);

                        // Mirrors the name into the header copy used for the first checksum.
                        Array.Copy(byaTmp, 0, byaOut, iPos, m_EmbedFileNameLength);
                        iPos += m_EmbedFileNameLength;

                        //get file size here
                        if (cbxGzipCompression.Checked)
                        {
                            // A Guid-based name in the temporary folder keeps the compressed
                            // copies of files that share a name apart.
                            item.GZipFullPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + m_GZipFileType);
                            CompressFile(strFileFullPath, item.GZipFullPath);
                            fileInfoIn = new FileInfo(item.GZipFullPath);
                        }
                        else
                            fileInfoIn = new FileInfo(strFileFullPath);

                        // The stored size is the compressed size when gzip is on, so a reader can
                        // split the data section.
                        len = Convert.ToInt32(fileInfoIn.Length);
                        //每次操作 nFileSize 增加, 每個input file能看到自己的檔案大小
                        nFileSize += len;
                        // A 1000-byte file compressed to 250 bytes shows "250 (25.00%)".
                        DataGridViewCellInfoUpdate(item.RowIdx, m_ClmclmPerCompressFileSize, len.ToString() + " (" + string.Format("{0:0.00%}", (float)len / (float)iOriFileSize) + ")");

                        byaTmp = new Byte[m_EmbedDataSizeLength];            //-- data size
                        // The 4-byte size is written in machine byte order.
                        byaTmp = BitConverter.GetBytes(len);
                        bwOut.Write(byaTmp);

                        Array.Copy(byaTmp, 0, byaOut, iPos, m_EmbedDataSizeLength);
                        iPos += m_EmbedDataSizeLength;


                    }
                }
                byaChecksum = null;
                // Covers header and entry table only; file data gets its own checksum.
                GetChecksum(byaOut, out byaChecksum);
                bwOut.Write(byaChecksum);
                byaChecksum = null;
                //-- data content -----------------                
                //一个byte[] 總和為 nFileSize
                iPos = 0;
                // Holds all packed data at once, only so the second checksum can be computed
                // before the data is written.
                byaData = new Byte[nFileSize];
                //把每個 input file 的內容進行 gzip 之後儲存到 byaData
                foreach (EmbedItem item in m_EmbedItemAry)
                {
                    // Second pass: reads each packed file, or its compressed copy, into byaData in
                    // entry order.
                    if (item.IsJoin)
                    {
                        byaTmp = null;
                        DataGridViewFocusOnRow(item.RowIdx);
                        DataGridViewStatusUpdate(item.RowIdx, "Calculating");
                        string strFileInFullPath = item.FileFullPath;

                        // Reads the same source the first pass measured, so the sizes in the
                        // entries match the bytes read here.
                        if (cbxGzipCompression.Checked)
                        {
                            fileInfoIn = new FileInfo(item.GZipFullPath);
                            fIn = new FileStream(item.GZipFullPath, FileMode.Open, FileAccess.Read);
                        }
                        else
                        {
                            fileInfoIn = new FileInfo(strFileInFullPath);
                            fIn = new FileStream(strFileInFullPath, FileMode.Open, FileAccess.Read);
                        }

                        len = Convert.ToInt32(fileInfoIn.Length);
                        BinaryReader br = new BinaryReader(fIn);
                        byaTmp = br.ReadBytes(len);
                        br.Close();
                        fIn.Close();

                        //把 byaTmp 的內容 copy 到 byaData
                        Array.Copy(byaTmp, 0, byaData, iPos, len);
                        // Files sit back to back with no padding, so file k starts at the sum of
                        // the sizes before it.
                        iPos += len;
                    }
                }
                //檢查碼 
                GetChecksum(byaData, out byaChecksum);
                // This checksum follows the first one, so both precede the data; with entries for
                // 100- and 50-byte files the output is 52 + 4 + 4 + 150 = 210 bytes.
                bwOut.Write(byaChecksum);
                // Third pass: reads each file again and appends it to the output in the same order
                // as the entries.
                foreach (EmbedItem item in m_EmbedItemAry)
                {
                    if (item.IsJoin)
                    {
                        byaTmp = null;
                        DataGridViewFocusOnRow(item.RowIdx);
                        DataGridViewStatusUpdate(item.RowIdx, "Processing");
                        string strFileInFullPath = item.FileFullPath;

                        if (cbxGzipCompression.Checked)
                        {
                            fileInfoIn = new FileInfo(item.GZipFullPath);
                            fIn = new FileStream(item.GZipFullPath, FileMode.Open, FileAccess.Read);
                        }
                        else
                        {
                            fileInfoIn = new FileInfo(strFileInFullPath);
                            fIn = new FileStream(strFileInFullPath, FileMode.Open, FileAccess.Read);
                        }

                        len = Convert.ToInt32(fileInfoIn.Length);
                        BinaryReader br = new BinaryReader(fIn);
                        byaTmp = br.ReadBytes(len);
                        br.Close();
                        fIn.Close();

                        //把 input file 的一個一個 byte 寫到 output file 裡面
                        bwOut.Write(byaTmp);
                        // Fourth and last progress step for this file.
                        DataGridViewStatusUpdate(item.RowIdx, "Done");

                    }
                }
                bwOut.Close();
                fOut.Close();
            }
            #endregion write encapsulated content

            //清除緩存的gzip檔案
            if (cbxGzipCompression.Checked)
            {
                // Removes the temporary .gz copies made in the first pass.
                if (cbxGzipCompression.Checked && txtSourceFolder.Text != String.Empty)
                {
                    foreach (EmbedItem item in m_EmbedItemAry)
                    {
                        if (item.IsJoin)
                            System.IO.File.Delete(item.GZipFullPath);
                    }
                }
            }
            // Restores the cursor and the button text only after the completion message is closed.
            Cursor.Current = Cursors.Default;
            MsgBox mgDone = new MsgBox("Encapsulated Complete", "Encapsulated Embed HTML File done!", BtnType.BtnOk, this);
            mgDone.ShowDialog();
            ButtonTxtInfoUpdate("Apply");

        }

        #region dgv_Title
        
        /// <summary>
        /// Column 0 hosts CBox[0] as a child control of the list instead of drawn text; the other
        /// headers are drawn as text.
        /// </summary>
        private void dgvFileList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            MaterialListView mlv = sender as MaterialListView;

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            //Checkbox
            //dgv_title
            
            if (e.ColumnIndex == 0)
            {
                // The box is added only once; looking it up by name stops each repaint from adding
                // it again.
                if (dgvFileList.Controls.Find("CheckBoxHeader", true).Length == 0)
                {
                    
                    CBox[0].Size = new Size(18, 18);
                    
                    CBox[0].Name = "CheckBoxHeader";
                    
                    CBox[0].Location = new Point(e.Bounds.X + 5, mlv.ITEM_PADDING);
                   
                    dgvFileList.Controls.Add(CBox[0]);
                    
                }
            }
            else
            {
                // Header text is inset by ITEM_PADDING at top and bottom within the column width.
                e.Graphics.DrawString(e.Header.Text, SkinManager.ROBOTO_MEDIUM_11, SkinManager.GetSecondaryTextBrush(), new Rectangle(e.Bounds.X, e.Bounds.Y + mlv.ITEM_PADDING, dgvFileList.Columns[e.ColumnIndex].Width, e.Bounds.Height - mlv.ITEM_PADDING * 2), mlv.getStringFormat());
            }
            if (HTMLTotal != 0)
            {
                // When rows exist, the header box is lined up with the row boxes, 15 pixels left
                // of the first item's X position.
                CBox[0].Location = new Point(mlv.Items[0].Position.X - 15, mlv.ITEM_PADDING);
            }
            CBox[0].Invalidate(true);

        }

        private void dgvFileList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            int index = 0;

            // Each row is drawn into an off-screen bitmap of the item's size, then copied to the
            // list in one call.
            Bitmap b = new Bitmap(e.Item.Bounds.Width, e.Item.Bounds.Height);
            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = SmoothingMode.HighQuality;

            g.FillRectangle(new SolidBrush(BackColor), new Rectangle(new Point(e.Bounds.X, 0), e.Bounds.Size));

            // Selection takes priority over hover highlighting.
            if ((e.State & ListViewItemStates.Selected) != 0)
            {
                g.FillRectangle(SkinManager.GetFlatButtonPressedBackgroundBrush(), new Rectangle(new Point(e.Bounds.X, 0), e.Bounds.Size));
            }

            else if (e.Bounds.Contains(this.dgvFileList.MouseLocation) && this.dgvFileList.MouseState == MouseState.HOVER)
            {
                g.FillRectangle(SkinManager.GetFlatButtonHoverBackgroundBrush(), new Rectangle(new Point(e.Bounds.X, 0), e.Bounds.Size));
            }

            // A divider line across the top of each row.
            g.DrawLine(new Pen(SkinManager.GetDividersColor()), e.Bounds.Left, 0, e.Bounds.Right - (3 * this.dgvFileList.ITEM_PADDING), 0);

            foreach (ListViewItem.ListViewSubItem subItem in e.Item.SubItems)
            {
                string Temp = "";
                // A column whose Tag is "PassWord" shows one mask character per character of the
                // text; the other columns draw the text as is.
                if (dgvFileList.Columns[index].Tag != null && dgvFileList.Columns[index].Tag.ToString() == "PassWord")
                {
                    for (int i = 0; i < subItem.Text.Length; i++)
                    {
                        Temp += dgvFileList.VisualStylePasswordChar.ToString();
                    }
                    g.DrawString(Temp, SkinManager.ROBOTO_MEDIUM_10, SkinManager.GetPrimaryTextBrush(), new Rectangle(subItem.Bounds.X, this.dgvFileList.ITEM_PADDING, subItem.Bounds.Width - (2 * this.dgvFileList.ITEM_PADDING), subItem.Bounds.Height - (2 * this.dgvFileList.ITEM_PADDING)), this.dgvFileList.getStringFormat());
                }
                else
                {
                   g.DrawString(subItem.Text, SkinManager.ROBOTO_MEDIUM_10, SkinManager.GetPrimaryTextBrush(),new Rectangle(subItem.Bounds.X, this.dgvFileList.ITEM_PADDING, subItem.Bounds.Width - (2 * this.dgvFileList.ITEM_PADDING), subItem.Bounds.Height - (2 * this.dgvFileList.ITEM_PADDING)), this.dgvFileList.getStringFormat());
                }
                index++;
            }
            //dgv_checkbox
            Control[] controls = dgvFileList.Controls.Find("CheckBox" + e.ItemIndex.ToString(), true);
            
            // Adds row i's box CBox[i + 1] as a child control named "CheckBox" + i the first time
            // that row is drawn; rows at or past HTMLTotal get no box.
            if (e.ItemIndex < HTMLTotal && controls.Length == 0) 
            {
                CBox[e.ItemIndex + 1].Size = new Size(18, 18);
                
                CBox[e.ItemIndex + 1].Name = "CheckBox" + e.ItemIndex.ToString();
                
                CBox[e.ItemIndex + 1].Location = new Point(5, e.Item.Position.Y + dgvFileList.ITEM_PADDING);
                
                dgvFileList.Controls.Add(CBox[e.ItemIndex + 1]);
                
            }
            // Repositions every row box on each row paint, so the boxes follow the rows when the
            // list scrolls.
            UpdateCBox();
            // Drawn at x = 0 and the item's Y, matching the bitmap's origin.
            e.Graphics.DrawImage(b.Clone() as Image, new Point(0, e.Item.Bounds.Location.Y));

            g.Dispose();
            b.Dispose();
        }
        /// <summary>
        /// Puts each row's box 15 pixels left of the item and ITEM_PADDING below its top: an item
        /// at (20, 60) gets its box at (5, 60 + ITEM_PADDING).
        /// </summary>
        private void UpdateCBox()
        {
            foreach (ListViewItem item in new ListView.ListViewItemCollection(dgvFileList))
            {
                int x = item.Position.X - 15;
                int y;
                if (CBox[item.Index + 1].Location.Y != item.Position.Y + dgvFileList.ITEM_PADDING)
                {
                     y = item.Position.Y + dgvFileList.ITEM_PADDING;
                }
                else
                {
                     y = CBox[item.Index + 1].Location.Y;
                }
                CBox[item.Index + 1].Location = new Point(x, y);
            }
        }
        private void dgvFileList_MouseCaptureChanged(object sender, EventArgs e)
        {
            //Checkbox
            if (Controls.Find("TextBox", true).Length != 0)
            {
                (dgvFileList).HideTextBox();
            }

            // Repaints the header box, which is a child control that the list's own painting does
            // not cover.
            CBox[0].Invalidate(true);

        }
        private void dgvFileList_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // The checkbox column keeps its width: the resize is cancelled and the new width reset
            // to the current one.
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                e.NewWidth = dgvFileList.Columns[e.ColumnIndex].Width;
            }
            // Hides the list's text box when any control named "TextBox" exists on the form, as
            // the mouse-capture handler also does.
            if (Controls.Find("TextBox", true).Length != 0)
            {
                (dgvFileList).HideTextBox();
            }
            //Checkbox
            CBox[0].Invalidate(true);

        }

        #endregion
    }
}
