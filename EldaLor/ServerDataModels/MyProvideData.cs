/*
 * A DataSet with a typed supplier table keyed by ProvideId and an untyped TAccProvide table;
 * ITDefProvide's two methods return this type.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 供应商与供应商账户
    /// </summary>
    public class MyProvideData : DataSet
    {
        public MyProvideData()
        {
            DataSetName = "MyProvideData";
            Tables.Add(new TDefProvideDataTable());
            // Created by name only, so it starts with no columns until filled.
            Tables.Add("TAccProvide");
        }

        public TDefProvideDataTable TDefProvide { get { return (TDefProvideDataTable)Tables["TDefProvide"]; } }

        public DataTable TAccProvide { get { return Tables["TAccProvide"]; } }

        public class TDefProvideDataTable : TypedDataTable<TDefProvideRow>
        {
            /// <summary>
            /// The single key is ProvideId; ProvideName is the only other column, and neither has a
            /// type argument.
            /// </summary>
            public TDefProvideDataTable()
                : base("TDefProvide", "ProvideId", "ProvideId", "ProvideName")
            {
            }

            public DataColumn ProvideIdColumn { get { return Columns["ProvideId"]; } }
            public DataColumn ProvideNameColumn { get { return Columns["ProvideName"]; } }

            /// <summary>
            /// Looks up one supplier by its string key.
            /// </summary>
            public TDefProvideRow FindByProvideId(string provideId) { return FindByKey(provideId); }
        }

        public class TDefProvideRow : TypedDataRow
        {
            public TDefProvideRow(DataRowBuilder rb) : base(rb) { }

            public string ProvideId { get { return Get<string>("ProvideId"); } set { this["ProvideId"] = value; } }
            public string ProvideName { get { return Get<string>("ProvideName"); } set { this["ProvideName"] = value; } }
        }
    }
}
