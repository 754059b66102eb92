/*
 * Turns a whitespace-separated text file into SKU and quantity rows. Execute reads FileName line
 * by line, picks the SKU and quantity fields according to ImMode, looks each SKU up in the shared
 * SKU cache, and adds accepted lines to one FileImportedDataTable that it clears and returns on
 * every call. Unknown SKUs go to notExistList and unparsable quantities to wrongQtyList; Execute
 * never clears these lists, so they grow across repeated calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    public class FileImportProcessor
    {
        /// <summary>
        /// TwoColumn reads fields 0 and 1; ThreeColFilter keeps only lines whose field 0 matches
        /// FilterValue ignoring case and reads fields 1 and 2; MoreColumn reads the last two
        /// fields.
        /// </summary>
        public enum ImportMode
        {
            TwoColumn = 1,
            MoreColumn = 2,
            ThreeColFilter = 3,
        }

        public String FileName = string.Empty;
        public List<string> notExistList = new List<string>();
        public List<string> wrongQtyList = new List<string>();
        public ImportMode ImMode = ImportMode.TwoColumn;
        public string FilterValue = string.Empty;

        /// <summary>
        /// Reused by every Execute call, so a table returned earlier is emptied and refilled by the
        /// next call.
        /// </summary>
        FileImportedDataTable table = new FileImportedDataTable();
 
        public FileImportProcessor()
        {
        }

        public virtual FileImportedDataTable Execute()
        {
            table.Clear();

            // An empty name or a missing file yields an empty table rather than an error.
            if (FileName.Length == 0)
                return table;
            if( !File.Exists(FileName))
                return table;

            MyStyleData tsys = SharedData.DataCacheTDefSku;

            var streamReader = new System.IO.StreamReader(FileName,System.Text.Encoding.Default);

            using (streamReader)
            {
                string str;
                while ((str = streamReader.ReadLine()) != null)
                {
                    if (str.Length == 0)
                        continue;
                    int idx_sku = 0,idx_qty=1;
                    char[] delimiter = new char[] { ' ', '\t' };
                    String[] strarr;
                    // Runs of spaces or tabs count as one separator, so "A01  3" gives {"A01", "3"}.
                    strarr = str.Trim().Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (strarr.Length < 2)
                    {
                        continue;
                    }
                    if (ImMode == ImportMode.TwoColumn)
                    {
                        idx_sku = 0; idx_qty = 1;
                    }
                    if (ImMode == ImportMode.ThreeColFilter)
                    {
                        if (strarr.Length < 3)
                        {
                            continue;
                        }
                        idx_sku = 1; idx_qty = 2;
                    }
                    if (ImMode == ImportMode.MoreColumn)
                    {
                        // For the line "X A01 5" this gives indices 1 and 2, so SKU A01 and
                        // quantity 5.
                        idx_sku = strarr.Length - 2; idx_qty = strarr.Length - 1;
                    }

                    string sku = string.Empty;
                    string qty = string.Empty;
                    int iQty = 0;
                    if (ImMode == ImportMode.ThreeColFilter)
                    {
                        string col0 = strarr[0].Trim();
                        if (col0.ToUpper() != FilterValue.ToUpper())
                        {
                            continue;
                        }
                    }
                    sku = strarr[idx_sku].Trim();
                    MyStyleData.TDefSkuRow tdsr = tsys.TDefSku.FindBySku(sku);
                    if (null == tdsr)
                    {
                        notExistList.Add(sku);
                        continue;
                    }
                    qty = strarr[idx_qty].Trim();
                    try
                    {
                        // Non-integer text such as 3.5, or a value beyond the int range, throws;
                        // the line is then recorded by its SKU and skipped.
                        iQty = int.Parse(qty);
                    }
                    catch
                    {
                        wrongQtyList.Add(sku);
                        continue;
                    }
                    var newrow = table.NewRow();
                    newrow[FileImportedDataTable.STORE] = "";
                    newrow[FileImportedDataTable.SKU] = sku;
                    newrow[FileImportedDataTable.QTY] = iQty;
                    table.Rows.Add(newrow);
                }
            }

            return table;
        }
    }
}
