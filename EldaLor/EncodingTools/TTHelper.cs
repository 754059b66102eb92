/*
 * Reads an import file into an all-string DataTable whose columns come from the first row read.
 * The extension picks the reader: .xls and .xlsx go through ExcelDataReader, anything else,
 * including null, is read as text.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace EncodingTools
{
    /// <summary>
    /// 导入文件读取：按扩展名读Excel(.xls/.xlsx，第一个工作表)或文本(.txt/.csv，制表符、逗号或空格分隔)，
    /// 第一行为列名
    /// </summary>
    public static class TTHelper
    {
        public static DataTable GetDataTableByFileFormat(string fileName, string extension)
        {
            string ext = (extension ?? string.Empty).ToLower();
            if (ext == ".xls" || ext == ".xlsx")
            {
                using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(fs))
                {
                    DataTable sheet = new DataTable();
                    // Only the first worksheet is read because the reader never moves to the next
                    // result; duplicate header names make Columns.Add throw.
                    while (reader.Read())
                    {
                        if (sheet.Columns.Count == 0)
                        {
                            for (int i = 0; i < reader.FieldCount; i++) sheet.Columns.Add(Convert.ToString(reader.GetValue(i)).Trim());
                            continue;
                        }
                        DataRow row = sheet.NewRow();
                        // Cells beyond the header width are dropped and missing ones stay DBNull.
                        for (int i = 0; i < reader.FieldCount && i < sheet.Columns.Count; i++) row[i] = Convert.ToString(reader.GetValue(i)).Trim();
                        sheet.Rows.Add(row);
                    }
                    return sheet;
                }
            }

            DataTable dt = new DataTable();
            // Other extensions split on tab, comma and space together, so a .txt line a b,c yields
            // three fields.
            char[] seps = ext == ".csv" ? new char[] { ',' } : new char[] { '\t', ',', ' ' };
            foreach (string line in File.ReadAllLines(fileName, Encoding.Default))
            {
                if (line.Trim().Length == 0) continue;
                // Empty entries are removed, so a,,b gives two fields and later values move one
                // column left.
                string[] fields = line.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                if (dt.Columns.Count == 0)
                {
                    foreach (string f in fields) dt.Columns.Add(f.Trim());
                    continue;
                }
                DataRow row = dt.NewRow();
                for (int i = 0; i < fields.Length && i < dt.Columns.Count; i++) row[i] = fields[i].Trim();
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
