/*
 * A DataSet holding one typed table of VIP cards keyed on CardNo, with string columns CardNo and
 * VipName. TypedDataTable makes every row a TDefVipRow, so the property and indexer can cast
 * without checks.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// VIP卡
    /// </summary>
    public class MyVipData : DataSet
    {
        public MyVipData()
        {
            DataSetName = "MyVipData";
            Tables.Add(new TDefVipDataTable());
        }

        public TDefVipDataTable TDefVip { get { return (TDefVipDataTable)Tables["TDefVip"]; } }

        public class TDefVipDataTable : TypedDataTable<TDefVipRow>
        {
            public TDefVipDataTable()
                : base("TDefVip", "CardNo", "CardNo", "VipName")
            {
            }

            public DataColumn CardNoColumn { get { return Columns["CardNo"]; } }
            public DataColumn VipNameColumn { get { return Columns["VipName"]; } }
        }

        public class TDefVipRow : TypedDataRow
        {
            public TDefVipRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Getters throw StrongTypingException on DBNull; columns added by a fill have no
            /// property here.
            /// </summary>
            public string CardNo { get { return Get<string>("CardNo"); } set { this["CardNo"] = value; } }
            public string VipName { get { return Get<string>("VipName"); } set { this["VipName"] = value; } }
        }
    }
}
