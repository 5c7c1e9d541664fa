/*
 * Moves device rows between a DataGridView and comma-separated text files. Export writes each grid
 * row from the IP column onward as one line, quoting fields through CsvField. Import reads the
 * non-blank lines with ReadCsvToList and splits each with SplitCsvLine. It then builds a DataTable
 * whose columns follow dataGridColumnName, keeping only the IP, account and password fields and
 * numbering rows from 1. Both directions read and write with Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace WISE_FW_Upgrade
{
    class CsvDataGridView
    {
        /// <summary>
        /// Positions of the grid columns; the values are used directly as cell indexes, so they
        /// must stay in the same order as dataGridColumnName.
        /// </summary>
        public enum columnEnum
        {
            Select = 0,
            No = 1,
            Ip = 2,
            Account = 3,
            Password = 4,
            Model = 5,
            Firmware = 6,
            Status = 7,
        }

        /// <summary>
        /// Header texts indexed by columnEnum; ReadCsvToDataTable makes one table column from each
        /// entry, so this array sets the table's column count and order.
        /// </summary>
        static string[] dataGridColumnName = new string[8]{ "Select", "No", "IP Address", "Account", "Password", "Model", "Firmware", "Status" };

        /// <summary>
        /// datagridview匯出csv
        /// </summary>
        /// <param name="dataGridView1">資料來源</param>
        /// <param name="FileName">檔案名稱(路徑)</param>
        /// <param name="ColumnName">欄位名稱</param>
        /// <param name="HasColumnName">是否輸出欄位名稱</param>
        public static void ExportDatagridToCsv(DataGridView dataGridView1, string FileName, string[] ColumnName, Boolean HasColumnName)
        {
            string stOutput = string.Empty;

            // With a header the first row is joined to it by a line break, because stOutput is
            // then no longer empty.
            if (HasColumnName)
            {
                stOutput = string.Join(",", ColumnName);
            }

            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                for (int j = (int)columnEnum.Ip; j < dataGridView1.Rows[i].Cells.Count; j++)
                {
                    if (!string.IsNullOrEmpty(dataGridView1[j, i].Value.ToString()))
                    {
                        if (j > (int)columnEnum.Ip)
                        {
                            stOutput = stOutput + "," + CsvField(dataGridView1[j, i].Value.ToString());
                        }
                        else
                        {
                            stOutput = string.IsNullOrEmpty(stOutput) ? CsvField(dataGridView1[j, i].Value.ToString()) : stOutput + "\r\n" + CsvField(dataGridView1[j, i].Value.ToString());
                        }
                    }
                    else
                    {
                        // An empty cell still keeps its place; an empty IP only opens the line, so
                        // that line begins with the next cell's comma.
                        if (j > (int)columnEnum.Ip)
                        {
                            stOutput += ",";
                        }
                        else
                        {
                            stOutput += "\r\n";
                        }
                    }
                }
            }
            // With no rows and no header nothing is written, and any existing file is left
            // untouched.
            if (!string.IsNullOrEmpty(stOutput))
            {
                System.IO.File.WriteAllText(FileName, stOutput, System.Text.Encoding.Default);
            }
        }

        /// <summary>
        /// csv讀取到List
        /// </summary>
        /// <param name="FileName">檔案名稱(路徑)</param>
        public static List<string> ReadCsvToList(string FileName)
        {
            // A missing file yields null rather than an empty list, as does any read error after
            // its message box is shown, so callers must check for null.
            List<string> dataList = null;
            try
            {
                //檢查檔案是否存在
                FileInfo fileInfo = new FileInfo(FileName);
                if (fileInfo.Exists)
                {
                    dataList = new List<string>();

                    using (StreamReader sr = new StreamReader(FileName, System.Text.Encoding.Default))
                    {
                        string itemStr;
                        // Lines holding only white space are dropped, so blank lines do not become
                        // empty table rows.
                        while (sr.Peek() >= 0)
                        {
                            itemStr = sr.ReadLine();
                            //略過空白行
                            if (itemStr.Trim() != string.Empty)
                            {
                                dataList.Add(itemStr);
                            }
                        }
                    }
                    return dataList;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error:" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return null;
            }
        }


        /// <summary>
        /// csv讀取到DataTable
        /// </summary>
        /// <param name="FileName">檔案名稱(路徑)</param>
        /// <param name="HasColumnName">第一行是否為欄位名稱</param>
        /// <remarks>分隔文字</remarks>
        public static DataTable ReadCsvToDataTable(string FileName, bool HasColumnName)
        {
            List<string> data = ReadCsvToList(FileName);
            if (data != null)
            {
                // Create the data table with the grid's column names
                DataTable dataTable = new DataTable();

                // With HasColumnName the first kept line is skipped as a header; numbering still
                // starts at 1 for the first data row.
                int startItem = HasColumnName ? 1 : 0;
                int setNo = 1;

                for (int i = 0; i < dataGridColumnName.Length; i++)
                {
                    if (i == (int)columnEnum.Select)
                    {
                        // The Select column holds bools and is titled with a single space, so its
                        // header shows no text.
                        dataTable.Columns.Add(new DataColumn(" ", typeof(bool)));
                    }
                    else
                    {
                        dataTable.Columns.Add(dataGridColumnName[i], typeof(string));
                    }
                }


                for (int i = startItem; i < data.Count; i++)
                {
                    string[] inputValues = SplitCsvLine(data[i]);
                    // Only the first three fields are used, as IP, account and password, so each
                    // line needs at least three; Model is set to an empty string and Firmware and
                    // Status get no value.
                    dataTable.Rows.Add(false, setNo, inputValues[0], inputValues[1], inputValues[2], "");
                    setNo++;
                }

                return dataTable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A field as the export writes it: one holding a comma or a double quote goes in double
        /// quotes with its quotes doubled, so that SplitCsvLine reads it back whole.
        /// </summary>
        static string CsvField(string value)
        {
            // Example: a"b becomes "a""b"; a value with neither a comma nor a quote is written
            // unchanged.
            if (value.IndexOfAny(new char[] { ',', '"' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Splits a line at its commas. A field that starts with a double quote runs to its closing
        /// quote, commas included, and a doubled quote in it stands for one quote.
        /// </summary>
        static string[] SplitCsvLine(string line)
        {
            // Example: 1,"a,b","x""y" splits into 1, a,b and x"y. A quote inside an unquoted field
            // is kept as text, a trailing comma adds an empty last field, and an empty line gives
            // one empty field.
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (quoted && line[i] == '"')
                {
                    // A doubled quote is one quote of the value; a single one closes the field.
                    quoted = (i + 1 < line.Length && line[i + 1] == '"');
                    if (quoted)
                    {
                        // The pre-increment steps past the second quote so it is not read again as
                        // a closing quote.
                        field.Append(line[++i]);
                    }
                }
                else if (!quoted && line[i] == '"' && field.Length == 0)
                {
                    quoted = true;
                }
                else if (!quoted && line[i] == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(line[i]);
                }
            }
            // The last field has no comma after it, so it is added once the line ends.
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
