/*
 * Static helpers shared by the WinForms screens, with no instance state. They select and fill
 * combo box items, size or rebuild ListView columns, and compute a 4-byte additive checksum. They
 * also run Yes/No-then-file-dialog flows that remember the last folder in HKEY_CURRENT_USER, save
 * and load DataSets as XML and look rows up in them, read and write string flags in the registry,
 * parse floats in en-US format, and detect a 64-bit OS through WMI. The IPv4 validators check an
 * address against a subnet mask or gateway. They report every problem in a dialog themselves and
 * return false, so callers only test the bool. The open/save flows go through
 * GetLastFilePath/SetLastFilePath, which sit on GetRegistryKeyContext/SetRegistryKeyContext, so
 * all of them share one registry value.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Management;//for 64bit Os
using System.Collections.Generic;//for 64bit Os
using System.Management.Instrumentation;
using System.Net.Http;
using MetroFramework;
using System.Globalization;

namespace WISEStudio
{
    #region Basic Functions Class
    /// <summary>
    /// This Class provides basic functions 
    /// </summary>
    public class ClassBasicFcn
    {
        //Define OpenFile Result
        public static readonly int FILE_ERROR_SUCCESS = 0;
        /// <summary>
        /// Returned by OpenFileProcessYN and SaveFileProcessYN both when the user answers No and
        /// when the file dialog is cancelled after a Yes, so callers cannot tell those two cases
        /// apart.
        /// </summary>
        public static readonly int FILE_ERROR_NOP = 1;
        /// <summary>
        /// Returned when the chosen file's name does not end in the extension of the selected
        /// filter. These codes are static readonly rather than const, so they cannot be used as
        /// case labels in a switch.
        /// </summary>
        public static readonly int FILE_ERROR_INCORRECT_FILE = 2;

        /// <summary>
        /// The Window Manager for Controls function
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool LockWindowUpdate(int handle);

        /// <summary>
        /// Search the combobox item list for the item selection  
        /// </summary>
        /// <param name="cbx" type="ComboBox" access="ref">The cmobobox that must to search</param>
        /// <param name="strSel" type="string" access="">String to search</param>
        /// <returns>The search result</returns>
        public static bool SetCbxTargetIdx(ref ComboBox cbx, string strSel)
        {
            // Walks the items in order and selects the first whose ToString() equals strSel
            // exactly (ordinal and case-sensitive). A null combo box, or no matching item, returns
            // false and leaves the current selection as it was.
            if(cbx == null)
            {
                return false;
            }

            for(int i = 0; i < cbx.Items.Count; i++)
            {
                if(cbx.Items[i].ToString() == strSel)
                {
                    // Setting SelectedIndex raises the combo box's selection-change events, so
                    // handlers run before this method returns. Later items with the same text are
                    // never reached.
                    cbx.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Insert string to the combobox item list
        /// </summary>
        /// <param name="cbx" type="ComboBox" access="ref">The cmobobox that must to insert</param>
        /// <param name="i_szItem" type="string[]" access="">String array to insert</param>
        public static void SetCbxItem( ref ComboBox cbx ,
            string[] i_szItem)
        {
            // Items are appended after any that are already present; nothing is cleared, so
            // calling this twice with the same array lists every entry twice. A null array throws
            // when its Length is read.
            if (cbx == null)
            {
                return;
            }

            for (int i = 0; i < i_szItem.Length; i++)
            {
                cbx.Items.Add(i_szItem[i]);
            }
        }

        /// <summary>
        /// To close the width of empty columns in ListView 
        /// </summary>
        /// <param name="listView" type="ListView" access="ref">the list to modify</param>
        public static void AdjustListViewColumns(ref ListView listView)
        {
            // BeginUpdate and EndUpdate suspend repainting so that all the width changes appear at
            // once. They must stay paired, or the list remains frozen.
            listView.BeginUpdate();
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                if (i == 0)
                {
                    // The first column is always shown. Width -2 asks WinForms to size the column
                    // to fit both its header and its contents.
                    listView.Columns[i].Width = -2;
                }
                else
                {
                    bool IsSpaceColumns = true;
                    // A column stays visible as soon as one row has non-empty text in it. Each
                    // item must have at least i+1 subitems here, or the SubItems indexer throws.
                    // With no items at all, every column after the first is collapsed.
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (item.SubItems[i].Text != "")
                        {
                            IsSpaceColumns = false;
                            listView.Columns[i].Width = -2;
                            break;
                        }
                    }
                    if (IsSpaceColumns == true)
                    {
                        // Width 0 hides the column without removing it, so column indices used by
                        // other code keep pointing at the same data.
                        listView.Columns[i].Width = 0;
                    }
                }
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Set the header column in ListView 
        /// </summary>
        /// <param name="listView" type="ListView" access="ref">the list to modify</param>
        /// <param name="columns" type="string[]" access="">the columns content need to set</param>
        public static void SetListViewColumns(ref ListView listView, string[] columns)
        {
            // Clear() removes the existing items as well as the columns, so any rows are lost. The
            // headers are then rebuilt in array order, and the caller must add rows afterwards.
            listView.Clear();
            for (int i = 0; i < columns.Length; i++)
            {
                ColumnHeader columnHeader = new ColumnHeader();
                columnHeader.Text = columns[i];
                listView.Columns.Add(columnHeader);
            }
        }

        /// <summary>
        /// AutoRun GetChecksum Function *** 
        /// </summary>
        /// <param name="byData" type="byte" access="">the date need to calculate Checksum</param>
        /// <param name="byChecksum" type="byte" access="">The Checksum value</param>
        public static void GetChecksum(byte[] byData, out byte[] byChecksum)
        {
            // Sums every byte except the last four into a uint that starts at 1020. With the
            // default unchecked arithmetic, a long input wraps modulo 2^32. An array of four bytes
            // or fewer leaves the sum at 1020.
            uint dwChecksum = 1020;
            byChecksum = new byte[4];

            int i, j;
            for (i = 0, j = byData.Length; i < j - 4; i++)
            {
                dwChecksum = dwChecksum + byData[i];
            }
            // BitConverter returns the host's byte order, which is little-endian on x86 and x64,
            // so the reversal stores the sum most significant byte first. Example:
            // {1,2,3,4,0,0,0,0} sums to 1020+10 = 1030 = 0x00000406, which is returned as
            // {0x00,0x00,0x04,0x06}.
            byte[] chksum = BitConverter.GetBytes(dwChecksum);
            byChecksum[0] = chksum[3];
            byChecksum[1] = chksum[2];
            byChecksum[2] = chksum[1];
            byChecksum[3] = chksum[0];
        }

        #region File Path Register operation
        /// <summary>
        /// Get the Last File Path
        /// </summary>
        /// <returns>The Open/Save File Path</returns>
        public static string GetLastFilePath()
        {
            // The value lives under HKEY_CURRENT_USER. Registry key names are case-insensitive, so
            // this is the same key that the engineering-mode and calibration flags use, despite
            // the different capitalisation.
            string regKeyName = "Software\\Advantech\\WISE Studio";
            string lastFilePath = "LastFilePath";
            string szLastFilePath = null;

            // GetRegistryKeyContext always assigns its out value, so this returns "" rather than
            // null when the key or the value is missing.
            ClassBasicFcn.GetRegistryKeyContext(regKeyName, lastFilePath, out szLastFilePath);

            return szLastFilePath;
        }

        /// <summary>
        /// Set the Last File Path
        /// </summary>
        /// <param name="i_szPath">The Open/Save File Path</param>
        public static void SetLastFilePath(string i_szPath)
        {
            string regKeyName = "Software\\Advantech\\WISE Studio";
            string lastFilePath = "LastFilePath";

            // SetRegistryKeyContext creates the key if it is absent. Its success flag is discarded
            // here, so a failed write goes unnoticed by callers.
            ClassBasicFcn.SetRegistryKeyContext(regKeyName, lastFilePath, i_szPath);
        }

        /// <summary>
        /// Get file name and store the file path
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="szFilter"></param>
        /// <param name="szFilename"></param>
        /// <returns></returns>
        public static int OpenFileProcessYN(string message, string caption, string szFilter, out string szFilename)
        {
            // The out file name stays "" on every path except FILE_ERROR_SUCCESS.
            szFilename = "";

            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            if (MessageBox.Show(message, caption, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                OpenFileDialog openFile = new OpenFileDialog();

                // The dialog starts in the folder last stored by this method or by
                // SaveFileProcessYN, because both read and write the same registry value.
                openFile.InitialDirectory = GetLastFilePath();
                openFile.Filter = szFilter;//File type
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    // A filter string alternates description and pattern, as in "Data
                    // (*.xml)|*.xml|Text (*.txt)|*.txt", so the odd-indexed entries are the
                    // patterns. The last three characters of each pattern are kept as that entry's
                    // extension.
                    string[] szFilterSplit = openFile.Filter.Split('|');
                    string[] szFileTypeFilter = new string[szFilterSplit.Length / 2];
                    for (int i = 0; i < szFileTypeFilter.Length; i++)
                    {
                        szFileTypeFilter[i] = szFilterSplit[i * 2 + 1].Substring(szFilterSplit[i * 2 + 1].Length - 3);
                    }
                    // FilterIndex is 1-based, hence the -1. The file name's last three characters
                    // are compared case-insensitively with the selected pattern's. Example: filter
                    // entry 1 "*.xml" with file "D.XML" gives "xml" == "xml", which is success.
                    // Only three-character tails are compared, so a longer extension matches on
                    // its final three letters.
                    if (openFile.FileName.Substring(openFile.FileName.Length - 3).ToLower() == szFileTypeFilter[openFile.FilterIndex - 1].ToLower())
                    {
                        FileInfo fInfo = new FileInfo(openFile.FileName);
                        // Only an accepted file updates the remembered folder. A rejected file
                        // leaves the registry untouched.
                        ClassBasicFcn.SetLastFilePath(fInfo.Directory.ToString());
                        szFilename = openFile.FileName;

                        szFilterSplit = null;
                        szFileTypeFilter = null;

                        return FILE_ERROR_SUCCESS;
                    }
                    else
                    {
                        szFilterSplit = null;
                        szFileTypeFilter = null;

                        return FILE_ERROR_INCORRECT_FILE;
                    }
                }
            }
            else
            {
                return FILE_ERROR_NOP;
            }

            // Reached when the user answers Yes but then cancels the file dialog.
            return FILE_ERROR_NOP;  // for compile solution
        }

        /// <summary>
        /// Get file name and store the file path
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="szFilter"></param>
        /// <param name="szFilename"></param>
        /// <returns></returns>
        public static int SaveFileProcessYN(string message, string caption, string szFilter, out string szFilename)
        {
            szFilename = "";

            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            if (MessageBox.Show(message, caption, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Works like OpenFileProcessYN but with a SaveFileDialog: the same return codes,
                // the same three-letter extension test against the selected filter, and the same
                // shared registry folder.
                SaveFileDialog saveFile = new SaveFileDialog();
                string szLastPath = ClassBasicFcn.GetLastFilePath();

                saveFile.InitialDirectory = szLastPath; // origin default folder path
                saveFile.Filter = szFilter;//File type
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    string[] szFilterSplit = saveFile.Filter.Split('|');
                    string[] szFileTypeFilter = new string[szFilterSplit.Length / 2];
                    for (int i = 0; i < szFileTypeFilter.Length; i++)
                    {
                        szFileTypeFilter[i] = szFilterSplit[i * 2 + 1].Substring(szFilterSplit[i * 2 + 1].Length - 3);
                    }
                    // As in the open flow, the tail of the chosen name must match the selected
                    // pattern. Example: with "A (*.csv)|*.csv|B (*.txt)|*.txt" and FilterIndex 2,
                    // the name must end in "txt" in any letter case.
                    if (saveFile.FileName.Substring(saveFile.FileName.Length - 3).ToLower() == szFileTypeFilter[saveFile.FilterIndex - 1].ToLower())
                    {
                        FileInfo fInfo = new FileInfo(saveFile.FileName);
                        saveFile.InitialDirectory = fInfo.Directory.ToString();
                        ClassBasicFcn.SetLastFilePath(fInfo.Directory.ToString());
                        szFilename = saveFile.FileName;

                        szFilterSplit = null;
                        szFileTypeFilter = null;

                        return FILE_ERROR_SUCCESS;
                    }
                    else
                    {
                        szFilterSplit = null;
                        szFileTypeFilter = null;

                        return FILE_ERROR_INCORRECT_FILE;
                    }
                }
            }
            else
            {
                return FILE_ERROR_NOP;
            }

            // Reached when the user confirms the question but cancels the save dialog.
            return FILE_ERROR_NOP;  // for compile solution
        }
        #endregion

        #region Dataset Functions
        /// <summary>
        /// AutoRun SaveXmlDataset Function ***  
        /// </summary>
        public static bool SaveXmlDataset(string strPath,
                ref DataSet i_Dataset)
        {
            try
            {
                // FileMode.Create overwrites an existing file or creates a new one. The XML is
                // written as UTF-16 (Encoding.Unicode), and readers pick that up from the encoding
                // declaration.
                FileStream fs = new FileStream(strPath, FileMode.Create);
                XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.Unicode);

                // WriteXml with a writer and no mode writes the data without an inline schema. The
                // DataSet name becomes the root element, which the titled GetXmlDataset overload
                // later compares against.
                i_Dataset.WriteXml(xtw);

                fs.Close();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing directory or a file in use, is shown in an error
                // box and reported as false. The exception is not rethrown.
                string str = ex.Message;
                string caption = "Exception";
                MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// AutoRun GetXmlDataset Function ***
        /// </summary>
        /// <param name="o_Dataset" type="DataSet" access="out"></param>
        public static void GetXmlDataset(out DataSet o_Dataset)
        {
            // Loads a DataSet from an XML resource embedded in the executing assembly under the
            // given manifest name. Nothing here catches, so any failure while opening or reading
            // the resource reaches the caller as an exception.
            XmlTextReader xtr = new XmlTextReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Advantech.IOUserCtl.AdvProductInfo.xml"));
            o_Dataset = new DataSet();
            o_Dataset.ReadXml(xtr);
            xtr.Close();

        }
        /// <summary>
        /// AutoRun GetXmlDataset Function with Filepath and content Title 
        /// </summary>
        public static bool GetXmlDataset(string strTitle, string strPath,
                out DataSet o_Dataset)
        {
            o_Dataset = null;
            // A missing file returns false without any message and leaves o_Dataset null. Other
            // failures, such as an unreadable file or invalid XML, show an error box and return
            // false, and o_Dataset may then hold a partly filled DataSet.
            FileInfo staFileInfo = new FileInfo(strPath);

            try
            {
                if (!staFileInfo.Exists)
                {
                    return false;
                }

                if (o_Dataset == null)
                {
                    o_Dataset = new DataSet();
                }
                XmlTextReader xtr = new XmlTextReader(new FileStream(strPath, FileMode.Open, FileAccess.Read));
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched while the DataSet is read.
                xtr.XmlResolver = null;
                o_Dataset.ReadXml(xtr);
                xtr.Close();

                // An empty title skips this check. Otherwise the root element name, stored as
                // DataSetName, must match exactly. On a mismatch the method returns false, but
                // o_Dataset still holds the loaded data.
                if ((strTitle != "") && (o_Dataset.DataSetName != strTitle))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                string str = ex.Message;
                string caption = "Exception";
                MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// AutoRun GetXmlDataset Function with Filepath
        /// </summary>
        public static bool GetXmlDataset(string strPath,
                 out DataSet o_Dataset)
        {
            // Passing "" turns off the DataSetName check, so any XML file that a DataSet can read
            // loads successfully.
            return GetXmlDataset("", strPath, out o_Dataset);
        }


        /// <summary>
        /// AutoRun CheckDsTableStringExist Function *** Append Modified 2014/10/31 ***
        /// </summary>
        public static bool CheckDsTableStringExist(string strCheck,
            string strTable,
            string strColumn,
                    ref DataSet i_Dataset, out int o_idxRow)
        {

            // Returns the index of the first row whose strColumn value, as text, equals strCheck.
            // Whenever the result is false, o_idxRow stays -1. An unknown table or column raises
            // an exception inside the try, which the catch turns into false.
            o_idxRow = -1;
            if (i_Dataset == null)
            {
                return false;
            }

            try
            {
                for (int rowIdx = 0; rowIdx < i_Dataset.Tables[strTable].Rows.Count; rowIdx++)
                {
                    // The comparison is textual. A null cell (DBNull) reads as "", so an empty
                    // strCheck matches the first null or empty cell. Numeric and date cells format
                    // with the current culture, so 1.5 may read "1,5" under a comma-decimal
                    // culture.
                    if (i_Dataset.Tables[strTable].Rows[rowIdx][strColumn].ToString() == strCheck)
                    {
                        o_idxRow = rowIdx;
                        return true;
                    }

                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// AutoRun GetTargetRowContext Function
        /// </summary>
        public static bool GetTargetRowContext(string strCheck,
            string strTable,
            string strColumn,
            ref DataSet i_Dataset,
            string strTargetColumn,
            out string o_strTargetContent)
        {

            // Finds the row through CheckDsTableStringExist, then reads strTargetColumn from that
            // same row, so with duplicate keys only the first row counts. Example: rows (Name "A",
            // Value "1") and (Name "A", Value "2") with strCheck "A" give "1". An unknown target
            // column throws, the catch returns false, and o_strTargetContent is left as "".
            o_strTargetContent = "";
            if (i_Dataset == null)
            {
                return false;
            }

            try
            {
                int rowIdx;
                if (CheckDsTableStringExist(strCheck, strTable, strColumn, ref i_Dataset, out rowIdx))
                {
                    o_strTargetContent = i_Dataset.Tables[strTable].Rows[rowIdx][strTargetColumn].ToString();
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Registry operation
        #region Registry private key for EngineeringMode + EnableCalibration + EnableExportNewWNT
        #region ## For EnabledEngineeringMode  ##
        /// <summary>
        /// AutoRun GetRegistryKeyContext Function ***  
        /// </summary>
        public static bool GetRegistryKeyContext(string keyName,
                                                string valueName,
                                                out string szState)
        {
            // Opens the subkey of HKEY_CURRENT_USER read-only. The return value only says whether
            // the key exists: an existing key without the named value still returns true, with
            // szState set to "". The value must be stored as a string, because a value of another
            // type, such as a DWORD, makes the cast throw.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(keyName, false);
            szState = "";
            if (rk != null)
            {
                szState = (string)rk.GetValue(valueName, "");
                rk.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// AutoRun SetRegistryKeyContext Function ***  
        /// </summary>
        public static bool SetRegistryKeyContext(string keyName,
                                                 string valueName,
                                                 string szState)
        {

            // Tries to open the existing key for writing first. If it is absent, CreateSubKey
            // builds it along with any missing parent keys, and it is reopened writable. The value
            // is always written as a string. False comes back only when the reopen fails, and
            // exceptions such as access denied propagate to the caller.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(keyName, true);
            if (rk != null)
            {
                rk.SetValue(valueName, szState);
                rk.Close();
                return true;
            }
            else
            {
                Registry.CurrentUser.CreateSubKey(keyName);
                rk = Registry.CurrentUser.OpenSubKey(keyName, true);
                if (rk != null)
                {
                    rk.SetValue(valueName, szState);
                    rk.Close();
                    return true;
                }
                return false;
            }

        }
        /// <summary>
        /// Check Default EngineeringMode Key exist or not  For 1.1.25 ***
        /// </summary>
        /// <returns></returns>
        public static bool GetEngineeringModeKey()
        {
            // Only the exact, case-sensitive text "TRUE" enables the mode. "true", "1", a missing
            // value and a missing key all read as false.
            string szState;
            if (ClassBasicFcn.GetRegistryKeyContext("SOFTWARE\\Advantech\\WISE Studio",
                                                "EnableEngineeringMode",
                                                out szState))
            {
                if (szState == "TRUE")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region ## For SetEnableCalibrationKey ##
        /// <summary>
        /// Check Default EngineeringMode Key exist or not for Link Calibration *** 
        /// </summary>
        /// <returns></returns>
        public static bool GetEnableCalibrationKey()
        {
            // Uses the same rule as the engineering-mode flag, so the "TRUE" written by
            // SetEnableCalibrationKey reads back as enabled and "FALSE" as disabled.
            string szState;
            if (ClassBasicFcn.GetRegistryKeyContext("SOFTWARE\\Advantech\\WISE Studio",
                                                "EnableCalibration",
                                                out szState))
            {
                if (szState == "TRUE")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Set Default EngineeringMode Key for Link Calibration *** 
        /// </summary>
        /// <returns></returns>
        public static bool SetEnableCalibrationKey(bool bEnable)
        {
            // Writes the text "TRUE" or "FALSE", creating the key if needed, and passes on
            // whatever SetRegistryKeyContext reports.
            if (bEnable)
            {
                if (ClassBasicFcn.SetRegistryKeyContext("SOFTWARE\\Advantech\\WISE Studio",
                                        "EnableCalibration",
                                        "TRUE"))
                {
                    return true;
                }
            }
            else
            {
                if (ClassBasicFcn.SetRegistryKeyContext("SOFTWARE\\Advantech\\WISE Studio",
                                        "EnableCalibration",
                                        "FALSE"))
                {
                    return true;
                }
            }

            return false;

        }
        #endregion

        #region ## For EnableExportNewWNT ##
        /// <summary>
        /// Show Confirm (Yes or No) Dialog Box  *** 
        /// </summary>
        /// <returns></returns>
        public static bool ShowConfirmDialog(string message)
        {
            string caption = "Confirm";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            // Yes maps to true and any other result maps to false. Button1 (Yes) is the default
            // button, so pressing Enter confirms.
            if (MessageBox.Show(message, caption, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Value Convert Function
        /// <summary>
        /// AutoRun ConvertUSSingle Function ***  
        /// </summary>
        /// <param name="Value" type="string" ></param>
        public static float ConvertUSSingle(string i_szSingle)
        {
            // en-US is built with user overrides turned off (the false argument), so personal
            // regional settings cannot change the separators: "." is the decimal point and "," the
            // group separator. Example: "1,234.5" parses to 1234.5 whatever the current culture
            // is.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            float fValue = 0.0f;
            // Null or empty input returns 0 without a message. Unparsable text shows a message and
            // also returns 0, so callers cannot tell "0" from a bad value by the result alone.
            if (i_szSingle != null && i_szSingle.Length > 0)
            {
                try
                {
                    // Parsed with the en-US format, whatever the current culture.
                    fValue = Convert.ToSingle(i_szSingle, nfi);
                }
                catch { MessageBox.Show("Invalid value: " + i_szSingle); }
            }
            return fValue;
        }

        /// <summary>
        /// AutoRun ConvertUSSingle Function ***  
        /// </summary>
        /// <param name="Value" type="string" ></param>
        public static float ConvertUSSingle(string i_szSingle, string i_szErrorMsg)
        {
            // Parses the same way as the one-argument overload, but shows the caller's own message
            // when parsing fails. The result is still 0 on failure or on empty input.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
            float fValue = 0.0f;
            if (i_szSingle != null && i_szSingle.Length > 0)
            {
                try
                {
                    fValue = Convert.ToSingle(i_szSingle, nfi);
                }
                catch { MessageBox.Show(i_szErrorMsg); }
            }
            return fValue;
        }
        #endregion

        #region  OsVersion Checking 
        /// <summary>
        /// Whether IsWin7_64BitOs
        /// </summary>
        /// <returns></returns>
        public static bool IsWin7_64BitOs()
        {
            bool bWin764bitOs = false;
            // OSVersion.ToString() gives text made of the platform name followed by the version
            // numbers, and the test only looks for "6.1" anywhere in it. Because &&
            // short-circuits, the WMI query in DetectIf64bit runs only when that text is found.
            string szOsVersion = System.Environment.OSVersion.ToString();

            if (0 <= szOsVersion.IndexOf("6.1") && DetectIf64bit())
            {
                bWin764bitOs = true;
            }
            else
            {
                bWin764bitOs = false;
            }

            return bWin764bitOs;
        }

        /// <summary>
        /// To detect if the OS is 64 bit
        /// </summary>
        /// <returns></returns>
        public static bool DetectIf64bit()
        {
            // Queries WMI on the local machine (\\.\root\cimv2) for Win32_Processor and returns
            // true as soon as any processor reports an AddressWidth of 64. No processor reporting
            // 64 gives false. Connection and query errors are not caught and reach the caller.
            System.Management.ConnectionOptions connection = new System.Management.ConnectionOptions();
            connection.Username = "";
            connection.Password = "";
            connection.Authentication = System.Management.AuthenticationLevel.Default;
            System.Management.ManagementScope scope = new System.Management.ManagementScope();
            scope.Path = new System.Management.ManagementPath(@"\\.\root\cimv2");
            scope.Connect();

            System.Management.ObjectQuery qo = new ObjectQuery("SELECT * FROM Win32_Processor");
            System.Management.ManagementObjectSearcher mos = new ManagementObjectSearcher(scope, qo);
            bool retVal = false;
            foreach (ManagementObject m in mos.Get())
            {
                // AddressWidth is compared as trimmed text, so the property value is turned into a
                // string before the test.
                if (m.GetPropertyValue("AddressWidth").ToString().Trim() == "64")
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Check if the IP is valid class
        /// </summary>
        /// <param name="i_szIP">IP</param>
        /// <param name="i_szSubnet">Subnet</param>
        /// <returns>Result</returns>
        public static bool IsValidIPClass(string i_szIP, string i_szSubnet)
        {
            // Both strings must split on '.' into exactly four fields. For example, "192.168.1" or
            // "1.2.3.4.5" fails at once with the "INVALID ADDRESS" message. Each later step shows
            // its own message through UtClass.ShowMessage and returns false at the first problem.
            byte[] ip = new byte[4];
            byte[] subnet = new byte[4];
            int i;
            int val;
            uint uiIpMask;
            uint uiSubnetMask;
            string[] IPField = i_szIP.Split('.');
            string[] SubnetField = i_szSubnet.Split('.');

            if (IPField.Length == 4 && SubnetField.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    // Each field must have 1 to 3 characters before it is parsed. A non-numeric
                    // field such as "a" gets the same message as a number out of range.
                    if (IPField[i].Length > 0 &&
                            IPField[i].Length <= 3 &&
                            SubnetField[i].Length > 0 &&
                            SubnetField[i].Length <= 3)
                    {
                        if (int.TryParse(IPField[i], out val) && val >= 0 && val <= 255)
                        {
                            ip[i] = (byte)val;
                        }
                        else
                        {
                            UtClass.ShowMessage("INVALID IP ADDRESS", @"The number of the IP Address must be 0~255.", BtnType.BtnOk, null);
                            return false;
                        }
                        if (int.TryParse(SubnetField[i], out val) && val >= 0 && val <= 255)
                        {
                            subnet[i] = (byte)val;
                        }
                        else
                        {
                            UtClass.ShowMessage("NVALID SUBNET MASK", @"The number of the Subnet Mask must be 0~255.", BtnType.BtnOk, null);
                            return false;
                        }
                    }
                    else
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", @"The format of the IP Address is invalid.", BtnType.BtnOk, null);
                        return false;
                    }
                }
            }
            else
            {
                UtClass.ShowMessage("INVALID ADDRESS", @"The IP Address or Subnet Mask is invalid.", BtnType.BtnOk, null);
                return false;
            }
            uiIpMask = ip[0];
            uiIpMask |= (uint)ip[1] << 8;
            uiIpMask |= (uint)ip[2] << 16;
            uiIpMask |= (uint)ip[3] << 24;
            uiSubnetMask = subnet[0];
            uiSubnetMask |= (uint)subnet[1] << 8;
            uiSubnetMask |= (uint)subnet[2] << 16;
            uiSubnetMask |= (uint)subnet[3] << 24;

            // The class A range 1..126 needs only the first mask field to be "255". Network 10
            // follows the same rule but gets its own message. Mask fields are compared as the text
            // the user typed.
            if (ip[0] >= 1 && ip[0] <= 126)
            {
                if (ip[0] == 10)
                {
                    if (SubnetField[0] != "255")
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS",
                            @"IP Address : 10.0.0.0 ~ 10.255.255.255" + "\n" +
                            @"Subnet Mask should be : 255.X.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if (SubnetField[0] != "255")
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS",
                        @"IP Address : 1.0.0.0 ~ 126.255.255.255" + "\n" +
                        @"Subnet Mask should be : 255.X.X.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else if (ip[0] == 127)
            {
                UtClass.ShowMessage("INVALID IP ADDRESS", @"IP Address : 127.X.X.X reserved for loopback.", BtnType.BtnOk, null);
                return false;
            }
            else if (ip[0] >= 128 && ip[0] <= 191)
            {
                if (ip[0] == 172 && ip[1] >= 16 && ip[1] <= 31)
                {
                    if (SubnetField[0] != "255" ||
                        ((Convert.ToInt32(SubnetField[1]) & 0xF0) != 0xF0))
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS",
                            @"IP Address : 172.16.0.0 ~ 172.31.255.255" + "\n" +
                            @"Subnet Mask should be : 255.240.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if (SubnetField[0] != "255" ||
                         SubnetField[1] != "255")
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS",
                        @"IP Address : 128.0.0.0 ~ 191.255.255.255" + "\n" +
                        @"Subnet Mask should be : 255.255.X.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else if (ip[0] >= 192 && ip[0] <= 223)
            {
                if (ip[0] == 192 && ip[1] == 168)
                {
                    if (SubnetField[0] != "255" ||
                        SubnetField[1] != "255")
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS",
                            @"IP Address : 192.168.0.0 ~ 192.168.255.255" + "\n" +
                            @"Subnet Mask should be : 255.255.X.X.", BtnType.BtnOk, null);
                        return false;
                    }
                }
                else if (SubnetField[0] != "255" ||
                         SubnetField[1] != "255" ||
                         SubnetField[2] != "255")
                {
                    UtClass.ShowMessage("INVALID IP ADDRESS",
                            @"IP Address : 192.0.0.0 ~ 223.255.255.255" + "\n" +
                        @"Subnet Mask should be : 255.255.255.X.", BtnType.BtnOk, null);
                    return false;
                }
            }
            else
            {
                // Reached for a first octet of 0 and for anything from 224 up, so multicast and
                // reserved ranges, 255.x.x.x included, are refused here.
                UtClass.ShowMessage("INVALID IP ADDRESS",
                    @"The IP Address classification is invalid.", BtnType.BtnOk, null);
                return false;
            }

            // ip and subnet mask can't be 0 or FF.
            if ((uiIpMask & (~uiSubnetMask)) == 0)
            {
                UtClass.ShowMessage("INVALID ADDRESS", @"The IP Address/Subnet Mask do not fit.", BtnType.BtnOk, null);
                return false;
            }
            if ((uiIpMask & (~uiSubnetMask)) == ((~uiSubnetMask)))
            {
                UtClass.ShowMessage("INVALID ADDRESS", @"The IP Address/Subnet Mask do not fit.", BtnType.BtnOk, null);
                return false;
            }
            if (ip[0] == 255 && ip[1] == 255 && ip[2] == 255 && ip[3] == 255)
            {
                UtClass.ShowMessage("INVALID ADDRESS", @"IP Address : 255.255.255.255 is reserved for broadcast.", BtnType.BtnOk, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the IP is valid class for subneting
        /// </summary>
        /// <param name="i_szIP">IP</param>
        /// <param name="i_szSubnet">Subnet</param>
        /// <returns>Result</returns>
        public static bool IsValidIPClassfulSubnetting(string i_szIP, string i_szSubnet)
        {
            byte[] ip = new byte[4];
            byte[] subnet = new byte[4];
            int i;
            int val;
            uint uiIpMask;
            uint uiSubnetMask;
            string[] IPField = i_szIP.Split('.');
            string[] SubnetField = i_szSubnet.Split('.');

            if (IPField.Length == 4 && SubnetField.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (IPField[i].Length > 0 &&
                            IPField[i].Length <= 3 &&
                            SubnetField[i].Length > 0 &&
                            SubnetField[i].Length <= 3)
                    {
                        if (int.TryParse(IPField[i], out val) && val >= 0 && val <= 255)
                        {
                            ip[i] = (byte)val;
                        }
                        else
                        {
                            MessageBox.Show("The IP address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                        if (int.TryParse(SubnetField[i], out val) && val >= 0 && val <= 255)
                        {
                            subnet[i] = (byte)val;
                        }
                        else
                        {
                            MessageBox.Show("The Subnet mask address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }
            else
            {
                MessageBox.Show("The address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            uiIpMask = ip[0];
            uiIpMask |= (uint)ip[1] << 8;
            uiIpMask |= (uint)ip[2] << 16;
            uiIpMask |= (uint)ip[3] << 24;
            uiSubnetMask = subnet[0];
            uiSubnetMask |= (uint)subnet[1] << 8;
            uiSubnetMask |= (uint)subnet[2] << 16;
            uiSubnetMask |= (uint)subnet[3] << 24;
            // Class A (1..126) needs "255" as the first mask field, class B (128..191) the first
            // two, and class C (192..223) the first three. 127 and any first octet outside 1..223
            // are refused outright.
            if (ip[0] >= 1 && ip[0] <= 126)
            {
                if (SubnetField[0] != "255")
                {
                    MessageBox.Show("IP Address Classification Error: Class A\nIP:1.0.0.0 ~ 126.255.255.255 \nSubnet mask:255.X.X.X", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else if (ip[0] == 127)
            {
                MessageBox.Show("IP Address Classification Error: Class A\nIP:127.X.X.X reserved for loopback.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            else if (ip[0] >= 128 && ip[0] <= 191)
            {
                if (SubnetField[0] != "255" ||
                    SubnetField[1] != "255")
                {
                    MessageBox.Show("IP Address Classification Error: Class B\nIP:128.0.0.0 ~ 191.255.255.255 \nSubnet mask:255.255.X.X", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else if (ip[0] >= 192 && ip[0] <= 223)
            {
                if (SubnetField[0] != "255" ||
                    SubnetField[1] != "255" ||
                    SubnetField[2] != "255")
                {
                    MessageBox.Show("IP Address Classification Error: Class C\nIP:192.0.0.0 ~ 223.255.255.255 \nSubnet mask:255.255.255.X", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(@"IP Address Classification Error: Please follow the class A~C rules", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }

            // ip and subnet mask can't be 0 or FF.
            if ((uiIpMask & (~uiSubnetMask)) == 0)
            {
                MessageBox.Show(@"The combination of IP and Subnet mask is incorrect. All Host ID bits are 0.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            if ((uiIpMask & (~uiSubnetMask)) == ((~uiSubnetMask)))
            {
                MessageBox.Show(@"The combination of IP and Subnet mask is incorrect. All Host ID bits are 1.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            if (ip[0] == 255 && ip[1] == 255 && ip[2] == 255 && ip[3] == 255)
            {
                MessageBox.Show(@"IP Address illegal, 255.255.255.255 is reserved for broadcast usage.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }
   
        /// <summary>
        /// Check if the IP is valid class ? Continue? : NOT Continue
        /// </summary>
        /// <param name="i_szIP">IP</param>
        /// <param name="i_szSubnet">Subnet</param>
        /// <returns>Result</returns>
        public static bool IsValidIPClassWithYesNoQuestion(string i_szIP, string i_szSubnet)
        {
            // Parses like IsValidIPClass, but a mask that breaks the class rule only raises a
            // Yes/No warning. Yes continues to the host-bit checks, and No returns false.
            // Malformed fields, 127.x.x.x, first octets outside 1..223, and host bits that are all
            // zero or all one still fail with no choice offered.
            byte[] ip = new byte[4];
            byte[] subnet = new byte[4];
            int i;
            int val;
            uint uiIpMask;
            uint uiSubnetMask;
            string[] IPField = i_szIP.Split('.');
            string[] SubnetField = i_szSubnet.Split('.');

            if (IPField.Length == 4 && SubnetField.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (IPField[i].Length > 0 &&
                            IPField[i].Length <= 3 &&
                            SubnetField[i].Length > 0 &&
                            SubnetField[i].Length <= 3)
                    {
                        if (int.TryParse(IPField[i], out val) && val >= 0 && val <= 255)
                        {
                            ip[i] = (byte)val;
                        }
                        else
                        {
                            UtClass.ShowMessage("INVALID IP ADDRESS", @"Please check the IP Address format.", BtnType.BtnOk, null);
                            return false;
                        }
                        if (int.TryParse(SubnetField[i], out val) && val >= 0 && val <= 255)
                        {
                            subnet[i] = (byte)val;
                        }
                        else
                        {
                            UtClass.ShowMessage("INVALID SUBNET MASK", @"Please check the Subnet Mask format.", BtnType.BtnOk, null);
                            return false;
                        }
                    }
                    else
                    {
                        UtClass.ShowMessage("INVALID IP ADDRESS", @"Please check the IP Address format.", BtnType.BtnOk, null);
                        return false;
                    }
                }
            }
            else
            {
                UtClass.ShowMessage("INVALID ADDRESS", @"The IP Address or Subnet Mask is invalid.", BtnType.BtnOk, null);
                return false;
            }
            uiIpMask = ip[0];
            uiIpMask |= (uint)ip[1] << 8;
            uiIpMask |= (uint)ip[2] << 16;
            uiIpMask |= (uint)ip[3] << 24;
            uiSubnetMask = subnet[0];
            uiSubnetMask |= (uint)subnet[1] << 8;
            uiSubnetMask |= (uint)subnet[2] << 16;
            uiSubnetMask |= (uint)subnet[3] << 24;
            if (ip[0] >= 1 && ip[0] <= 126)
            {
                if ( ip[0] == 10 )
                {
                    if (SubnetField[0] != "255")
                    {
                        // For network 10 the question goes through UtClass.ShowMessage with Yes/No
                        // buttons, and only an explicit No stops validation.
                        if (UtClass.ShowMessage("WARNING", "The Subnet Mask is not quite right.\nApply any way???", BtnType.BtnYesNo, null) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
                else 
                {
                    if (SubnetField[0] != "255")
                    {
                        if (MessageBox.Show("Warning : \nThe combination of IP and Subnet mask is invalid!\nIP Address Classification Error: Class A\nIP:1.0.0.0 ~ 126.255.255.255 \nSubnet mask:255.X.X.X", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
            }
            else if (ip[0] == 127)
            {
                MessageBox.Show("IP Address Classification Error: Class A\nIP:127.X.X.X reserved for loopback.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            else if (ip[0] >= 128 && ip[0] <= 191)
            {
                // The same 172.16..31 rule as in IsValidIPClass: a first field of "255" and a
                // second field with its top four bits set. Otherwise the user is asked whether to
                // continue.
                if (ip[0] == 172 && ip[1] >= 16 && ip[1] <= 31)
                {
                    if (SubnetField[0] != "255" ||
                        ((Convert.ToInt32(SubnetField[1]) & 0xF0) != 0xF0))
                    {
                        if (MessageBox.Show("Warning : \nThe combination of IP and Subnet mask is invalid!\nPrivate IP address Error: Class B\nIP:172.16.0.0 ~ 172.31.255.255 \nSubnet mask:255.240.X.X", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {

                            return false;
                        }
                    }
                }
                else if (SubnetField[0] != "255" ||
                    SubnetField[1] != "255")
                {
                    if (MessageBox.Show("Warning : \nThe combination of IP and Subnet mask is invalid!\nIP Address Classification Error: Class B\nIP:128.0.0.0 ~ 191.255.255.255 \nSubnet mask:255.255.X.X", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            else if (ip[0] >= 192 && ip[0] <= 223)
            {
                // Addresses in 192.168 are only warned about when the first two mask fields are
                // not both "255". Other class C addresses are warned about unless the first three
                // are "255".
                if (ip[0] == 192 && ip[1] == 168)
                {
                    if (SubnetField[0] != "255" ||
                        SubnetField[1] != "255")
                    {
                        if (MessageBox.Show("Warning : \nThe combination of IP and Subnet mask is invalid!\nPrivate IP address Error: Class C\nIP:192.168.0.0 ~ 192.168.255.255 \nSubnet mask:255.255.X.X", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                }
                else if (SubnetField[0] != "255" ||
                    SubnetField[1] != "255" ||
                    SubnetField[2] != "255")
                {
                    if (MessageBox.Show("Warning : \nThe combination of IP and Subnet mask is invalid!\nIP Address Classification Error: Class C\nIP:192.0.0.0 ~ 223.255.255.255 \nSubnet mask:255.255.255.X", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            else
            {
                MessageBox.Show(@"IP Address Classification Error: Please follow the class A~C rules", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }

            // ip and subnet mask can't be 0 or FF.
            if ((uiIpMask & (~uiSubnetMask)) == 0)
            {
                MessageBox.Show(@"The combination of IP and Subnet mask is incorrect. All Host ID bits are 0.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            if ((uiIpMask & (~uiSubnetMask)) == ((~uiSubnetMask)))
            {
                MessageBox.Show(@"The combination of IP and Subnet mask is incorrect. All Host ID bits are 1.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            if (ip[0] == 255 && ip[1] == 255 && ip[2] == 255 && ip[3] == 255)
            {
                MessageBox.Show(@"IP Address illegal, 255.255.255.255 is reserved for broadcast usage.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check Gateway IP is valid or not
        /// </summary>
        /// <param name="i_szDeviceIP">, string i_szDeviceIP</param>
        /// <param name="i_szGatewayIP">, string i_szGatewayIP</param>
        /// <returns>result</returns>
        public static bool IsValidGateway(string i_szDeviceIP, string i_szGatewayIP)
        {
            // Checks the gateway only against the private range of the device address; address
            // classes and subnet masks play no part. Both strings must be four dot-separated
            // fields of one to three characters, each parsing to 0..255.
            int i, val;
            int iTotal = 0;
            string[] DeviceIPField, GatewayIPField;
            byte[] DeviceIpByte = new byte[4];
            byte[] GatewayIpByte = new byte[4];

            DeviceIPField = i_szDeviceIP.Split('.');
            GatewayIPField = i_szGatewayIP.Split('.');
            if (DeviceIPField.Length == 4 && GatewayIPField.Length == 4)
            {
                for (i = 0; i < 4; i++)
                {

                    if (DeviceIPField[i].Length > 0 &&
                            DeviceIPField[i].Length <= 3 &&
                            GatewayIPField[i].Length > 0 &&
                            GatewayIPField[i].Length <= 3)
                    {
                        if (int.TryParse(DeviceIPField[i], out val) && val >= 0 && val <= 255)
                        {
                            DeviceIpByte[i] = (byte)val;
                        }
                        else
                        {
                            MessageBox.Show("The IP address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                        if (int.TryParse(GatewayIPField[i], out val) && val >= 0 && val <= 255)
                        {
                            GatewayIpByte[i] = (byte)val;
                            iTotal += GatewayIpByte[i];

                        }
                        else
                        {
                            MessageBox.Show("The Gateway address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }
            else
            {
                MessageBox.Show("The address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (iTotal > 0)
            {
                if (DeviceIpByte[0] == 10)
                {
                    if (GatewayIpByte[0] != 10)
                    {
                        MessageBox.Show("The Gateway address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                else if (DeviceIpByte[0] == 172 &&
                    DeviceIpByte[1] >= 16 && DeviceIpByte[1] <= 31)
                {
                    if (GatewayIpByte[0] != 172 ||
                        GatewayIpByte[1] != DeviceIpByte[1])
                    {
                        MessageBox.Show("The Gateway address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                else if (DeviceIpByte[0] == 192 &&
                    DeviceIpByte[1] == 168)
                {
                    if (GatewayIpByte[0] != 192 ||
                        GatewayIpByte[1] != 168 ||
                        GatewayIpByte[2] != DeviceIpByte[2])
                    {
                        MessageBox.Show("The Gateway address is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }

            // Reached when the gateway is all zeros, when the device address is outside the three
            // private ranges, or when the gateway matched the device's range.
            return true;
        }

    }
    #endregion

}
