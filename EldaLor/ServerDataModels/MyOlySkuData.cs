/*
 * Builds six DataTables of the same shape, one per bill kind. Each holds MasterId and SkuOly as
 * strings and BillStatus as int, with one property per table.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 各单据的唯一码：单号、唯一码、单据状态
    /// </summary>
    public class MyOlySkuData : DataSet
    {
        public MyOlySkuData()
        {
            DataSetName = "MyOlySkuData";
            // No primary key is set on these tables, so the same MasterId and SkuOly pair may
            // appear in several rows. Every table gets identical columns, so rows copy between
            // them column by column.
            foreach (string name in new string[] { "TBusPurchaseOly", "TBusPurRetOly", "TBusSaleOly", "TBusSalRetOly", "TBusRetailOly", "TBusTranOly" })
            {
                DataTable table = Tables.Add(name);
                table.Columns.Add("MasterId", typeof(string));
                table.Columns.Add("SkuOly", typeof(string));
                table.Columns.Add("BillStatus", typeof(int));
            }
        }

        public DataTable TBusPurchaseOly { get { return Tables["TBusPurchaseOly"]; } }
        public DataTable TBusPurRetOly { get { return Tables["TBusPurRetOly"]; } }
        public DataTable TBusSaleOly { get { return Tables["TBusSaleOly"]; } }
        public DataTable TBusSalRetOly { get { return Tables["TBusSalRetOly"]; } }
        public DataTable TBusRetailOly { get { return Tables["TBusRetailOly"]; } }
        public DataTable TBusTranOly { get { return Tables["TBusTranOly"]; } }
    }
}
