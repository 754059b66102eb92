/*
 * A DataTable preset with five typed columns named by the string constants: store, SKU and card
 * number as strings, quantity as int and amount as double.
 */
using System.Data;

namespace EldaLor.BaseModule
{
    public class ExcelImportedDataTable : DataTable
    {
        public const string STORE = "Store";
        public const string SKU = "Sku";
        public const string QTY = "Qty";
        public const string AMOUNT = "Amount";
        public const string CARDNO = "CardNo";

        public ExcelImportedDataTable()
            : base()
        {
            this.TableName = "ExcelImportedDataTable";
            Columns.Add(STORE, typeof(string));
            Columns.Add(SKU, typeof(string));
            Columns.Add(QTY, typeof(int));
            // Columns are added as Store, Sku, Qty, CardNo, Amount, not in the order the constants
            // are declared.
            Columns.Add(CARDNO, typeof(string));
            Columns.Add(AMOUNT, typeof(double));
        }
    }
}
