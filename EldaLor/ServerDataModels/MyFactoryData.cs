/*
 * A DataSet with a typed factory table keyed by FactoryId and an untyped TAccFactory table;
 * ITDefFactory's two methods return this type.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 工厂与工厂账户
    /// </summary>
    public class MyFactoryData : DataSet
    {
        public MyFactoryData()
        {
            DataSetName = "MyFactoryData";
            Tables.Add(new TDefFactoryDataTable());
            // Created by name only, so it starts with no columns until filled.
            Tables.Add("TAccFactory");
        }

        public TDefFactoryDataTable TDefFactory { get { return (TDefFactoryDataTable)Tables["TDefFactory"]; } }

        public DataTable TAccFactory { get { return Tables["TAccFactory"]; } }

        public class TDefFactoryDataTable : TypedDataTable<TDefFactoryRow>
        {
            /// <summary>
            /// The single key is FactoryId; FactoryName is the only other column, and neither has a
            /// type argument.
            /// </summary>
            public TDefFactoryDataTable()
                : base("TDefFactory", "FactoryId", "FactoryId", "FactoryName")
            {
            }

            public DataColumn FactoryIdColumn { get { return Columns["FactoryId"]; } }
            public DataColumn FactoryNameColumn { get { return Columns["FactoryName"]; } }

            /// <summary>
            /// Looks up one factory by its string key.
            /// </summary>
            public TDefFactoryRow FindByFactoryId(string factoryId) { return FindByKey(factoryId); }
        }

        public class TDefFactoryRow : TypedDataRow
        {
            public TDefFactoryRow(DataRowBuilder rb) : base(rb) { }

            public string FactoryId { get { return Get<string>("FactoryId"); } set { this["FactoryId"] = value; } }
            public string FactoryName { get { return Get<string>("FactoryName"); } set { this["FactoryName"] = value; } }
        }
    }
}
