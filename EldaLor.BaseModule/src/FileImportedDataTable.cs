/*
 * A DataTable with Store and Sku as strings and Qty as int, which FileImportProcessor fills with
 * one row per accepted line.
 */
using System.Data;

namespace EldaLor.BaseModule
{
    public class FileImportedDataTable : DataTable
    {
        public const string STORE = "Store";
        public const string SKU = "Sku";
        public const string QTY = "Qty";

        public FileImportedDataTable() : base()
        {
            this.TableName = "FileImportedDataTable";
            Columns.Add(STORE, typeof(string));
            Columns.Add(SKU, typeof(string));
            Columns.Add(QTY, typeof(int));
        }
    }
}
