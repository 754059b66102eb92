/*
 * Builds three tables: typed sizes TDefSize, an untyped TDefSizeGroup, and the typed TDefSizeView,
 * which adds row properties and a lookup by group and size. ITDefSize returns this type for each
 * of its three queries.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 尺码与尺码组
    /// </summary>
    public class MySizeData : DataSet
    {
        public MySizeData()
        {
            DataSetName = "MySizeData";
            Tables.Add(new TDefSizeDataTable());
            // Added by name only, so it starts without columns and takes its schema from whatever
            // fills it.
            Tables.Add("TDefSizeGroup");
            Tables.Add(new TDefSizeViewDataTable());
        }

        public TDefSizeDataTable TDefSize { get { return (TDefSizeDataTable)Tables["TDefSize"]; } }

        public DataTable TDefSizeGroup { get { return Tables["TDefSizeGroup"]; } }

        /// <summary>
        /// 尺码视图：尺码及其所在尺码组
        /// </summary>
        public TDefSizeViewDataTable TDefSizeView { get { return (TDefSizeViewDataTable)Tables["TDefSizeView"]; } }

        public class TDefSizeDataTable : TypedDataTable<TypedDataRow>
        {
            /// <summary>
            /// Keyed on SizeGId plus Size, so a size code is unique only within its group.
            /// ShowOrder carries typeof(int), so sorting on it puts 2 before 10, whereas text would
            /// put "10" first.
            /// </summary>
            public TDefSizeDataTable()
                : base("TDefSize", "SizeGId,Size", "SizeGId", "Size", "SizeName", "ShowOrder", typeof(int))
            {
            }

            public DataColumn SizeColumn { get { return Columns["Size"]; } }
            public DataColumn SizeNameColumn { get { return Columns["SizeName"]; } }
        }

        public class TDefSizeViewDataTable : TypedDataTable<TDefSizeViewRow>
        {
            /// <summary>
            /// Same key and columns as TDefSize, but rows are TDefSizeViewRow, giving typed access
            /// to SizeGId, Size and SizeName.
            /// </summary>
            public TDefSizeViewDataTable()
                : base("TDefSizeView", "SizeGId,Size", "SizeGId", "Size", "SizeName", "ShowOrder", typeof(int))
            {
            }

            public DataColumn SizeGIdColumn { get { return Columns["SizeGId"]; } }
            public DataColumn SizeColumn { get { return Columns["Size"]; } }
            public DataColumn SizeNameColumn { get { return Columns["SizeName"]; } }
            /// <summary>
            /// ShowOrder has no row property, so row values are read as row[ShowOrderColumn].
            /// </summary>
            public DataColumn ShowOrderColumn { get { return Columns["ShowOrder"]; } }

            /// <summary>
            /// Arguments go to FindByKey group first, then size, matching the key order.
            /// </summary>
            public TDefSizeViewRow FindBySizeGIdSize(string sizeGId, string size) { return FindByKey(sizeGId, size); }
        }

        public class TDefSizeViewRow : TypedDataRow
        {
            public TDefSizeViewRow(DataRowBuilder rb) : base(rb) { }

            public string SizeGId { get { return Get<string>("SizeGId"); } set { this["SizeGId"] = value; } }
            public string Size { get { return Get<string>("Size"); } set { this["Size"] = value; } }
            public string SizeName { get { return Get<string>("SizeName"); } set { this["SizeName"] = value; } }
        }
    }
}
