/*
 * A DataSet with the typed store table TDefStore plus six untyped tables created by name:
 * accounts, areas, store types, flags, provinces and cities. ITDefStore's eight queries each
 * return this type.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 门店（店仓）及其账户、区域、类别、性质、省份、城市
    /// </summary>
    public class MyStoreData : DataSet
    {
        public MyStoreData()
        {
            DataSetName = "MyStoreData";
            Tables.Add(new TDefStoreDataTable());
            // Each of these six tables starts with no columns, so its schema comes from whatever
            // fills it.
            foreach (string name in new string[] { "TAccStore", "TDefArea", "TDefStoreType", "TDefStoreFlag", "TDefProvince", "TDefCity" })
            {
                Tables.Add(name);
            }
        }

        public TDefStoreDataTable TDefStore { get { return (TDefStoreDataTable)Tables["TDefStore"]; } }

        public DataTable TAccStore { get { return Tables["TAccStore"]; } }

        public DataTable TDefArea { get { return Tables["TDefArea"]; } }

        public DataTable TDefStoreType { get { return Tables["TDefStoreType"]; } }

        public DataTable TDefStoreFlag { get { return Tables["TDefStoreFlag"]; } }

        public DataTable TDefProvince { get { return Tables["TDefProvince"]; } }

        public DataTable TDefCity { get { return Tables["TDefCity"]; } }

        public class TDefStoreDataTable : TypedDataTable<TDefStoreRow>
        {
            /// <summary>
            /// Keyed on Store alone. Closed is the only column given typeof(int), matching the
            /// row's Get&lt;int&gt; read; BuyerId, Area, StoreType and StoreFlag stay untyped.
            /// </summary>
            public TDefStoreDataTable()
                : base("TDefStore", "Store", "Store", "StoreName", "BuyerId", "Closed", typeof(int), "Area", "StoreType", "StoreFlag")
            {
            }

            public DataColumn StoreColumn { get { return Columns["Store"]; } }
            public DataColumn StoreNameColumn { get { return Columns["StoreName"]; } }

            /// <summary>
            /// Looks up one store by its string code.
            /// </summary>
            public TDefStoreRow FindByStore(string store) { return FindByKey(store); }
        }

        public class TDefStoreRow : TypedDataRow
        {
            public TDefStoreRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Area, StoreType and StoreFlag have no row properties and are read through the
            /// table's Columns.
            /// </summary>
            public string Store { get { return Get<string>("Store"); } set { this["Store"] = value; } }
            public string StoreName { get { return Get<string>("StoreName"); } set { this["StoreName"] = value; } }
            /// <summary>
            /// BuyerId shares its name with MyBuyerData's key, but no relation across the two
            /// DataSets checks that the value exists there.
            /// </summary>
            public string BuyerId { get { return Get<string>("BuyerId"); } set { this["BuyerId"] = value; } }
            public int Closed { get { return Get<int>("Closed"); } set { this["Closed"] = value; } }
        }
    }
}
