/*
 * Creates an empty two-table DataSet for a sales-return bill: a header table and a detail table.
 * Each table is declared as a flat list of column names, and some names are followed by a Type.
 * The private AddTable reads that list, so most columns are strings and a few are int or decimal.
 */
using System;
using System.Data;

namespace pos.ServerDataModel
{
    /// <summary>
    /// 销售退货单：表TBusSalRet（主表及退货类型、门店、人员的名称）与表TBusSalRetDt（明细及款号、颜色、尺码）
    /// </summary>
    public class TBusSalRetData : DataSet
    {
        public TBusSalRetData()
        {
            DataSetName = "TBusSalRetData";
            AddTable("TBusSalRet", "MasterId", "BillDate", "Orig", "Dest", "ReturnType", "Remark", "Opr", "OpDate",
                "Checked", typeof(int), "Checker", "Charged", typeof(int), "Charger", "Accepter", "Abolished", typeof(int),
                "SaleTypeName", "OrigName", "DestName", "OprName", "CheckerName", "ChargerName", "AccepterName", "AbolishedText");
            AddTable("TBusSalRetDt", "MasterId", "Sku", "Style", "StyleName", "Clr", "Size",
                "PreQty", typeof(int), "QtyOut", typeof(int), "QtyIn", typeof(int),
                "FobOut", typeof(decimal), "FobIn", typeof(decimal), "DPrice", typeof(decimal), "FPrice", typeof(decimal));
        }

        /// <summary>
        /// 列名后可跟列类型，未跟类型的为字符串列
        /// </summary>
        private void AddTable(string name, params object[] columns)
        {
            DataTable table = Tables.Add(name);
            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i] is string)
                {
                    // A Type entry sets the type of the name just before it and is then skipped,
                    // because it fails the string test. For example, "Checked", typeof(int),
                    // "Checker" gives an int column Checked and a string column Checker. A
                    // trailing name with no Type after it becomes a string column.
                    Type type = i + 1 < columns.Length && columns[i + 1] is Type ? (Type)columns[i + 1] : typeof(string);
                    table.Columns.Add((string)columns[i], type);
                }
            }
        }
    }
}
