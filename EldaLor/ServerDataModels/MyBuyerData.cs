/*
 * A DataSet with one typed buyer table, TDefBuyer, keyed by BuyerId. It provides column accessors,
 * typed row properties and a lookup by id.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 经销商（公司）
    /// </summary>
    public class MyBuyerData : DataSet
    {
        public MyBuyerData()
        {
            DataSetName = "MyBuyerData";
            Tables.Add(new TDefBuyerDataTable());
        }

        public TDefBuyerDataTable TDefBuyer { get { return (TDefBuyerDataTable)Tables["TDefBuyer"]; } }

        public class TDefBuyerDataTable : TypedDataTable<TDefBuyerRow>
        {
            /// <summary>
            /// Each typeof(int) follows the column it applies to, StopStatus and UseSystem,
            /// matching the Get&lt;int&gt; reads in TDefBuyerRow. BuyerId, BuyerName, BuyerUp and
            /// OrgType carry no type argument.
            /// </summary>
            public TDefBuyerDataTable()
                : base("TDefBuyer", "BuyerId", "BuyerId", "BuyerName", "BuyerUp", "StopStatus", typeof(int), "OrgType", "UseSystem", typeof(int))
            {
            }

            public DataColumn BuyerIdColumn { get { return Columns["BuyerId"]; } }
            public DataColumn BuyerNameColumn { get { return Columns["BuyerName"]; } }
            public DataColumn BuyerUpColumn { get { return Columns["BuyerUp"]; } }

            /// <summary>
            /// Passes the id straight to FindByKey, the single string key named second in the
            /// constructor.
            /// </summary>
            public TDefBuyerRow FindByBuyerId(string buyerId) { return FindByKey(buyerId); }
        }

        public class TDefBuyerRow : TypedDataRow
        {
            public TDefBuyerRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// OrgType has no property here and is reached only through the table's Columns.
            /// </summary>
            public string BuyerId { get { return Get<string>("BuyerId"); } set { this["BuyerId"] = value; } }
            public string BuyerName { get { return Get<string>("BuyerName"); } set { this["BuyerName"] = value; } }
            public string BuyerUp { get { return Get<string>("BuyerUp"); } set { this["BuyerUp"] = value; } }
            public int StopStatus { get { return Get<int>("StopStatus"); } set { this["StopStatus"] = value; } }
            public int UseSystem { get { return Get<int>("UseSystem"); } set { this["UseSystem"] = value; } }
        }
    }
}
