/*
 * Builds three tables: typed colours TDefClr, an untyped TDefClrGroup, and the typed TDefClrView.
 * Only the view has typed rows and a lookup by group and colour together.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 颜色与颜色组
    /// </summary>
    public class MyColorData : DataSet
    {
        public MyColorData()
        {
            DataSetName = "MyColorData";
            Tables.Add(new TDefClrDataTable());
            // Tables.Add with only a name creates a table without columns, so TDefClrGroup takes
            // its schema from whatever fills it.
            Tables.Add("TDefClrGroup");
            Tables.Add(new TDefClrViewDataTable());
        }

        public TDefClrDataTable TDefClr { get { return (TDefClrDataTable)Tables["TDefClr"]; } }

        public DataTable TDefClrGroup { get { return Tables["TDefClrGroup"]; } }

        /// <summary>
        /// 颜色视图：颜色及其所在颜色组
        /// </summary>
        public TDefClrViewDataTable TDefClrView { get { return (TDefClrViewDataTable)Tables["TDefClrView"]; } }

        public class TDefClrDataTable : TypedDataTable<TypedDataRow>
        {
            /// <summary>
            /// Keyed on ClrGId plus Clr, so a colour code is unique only within its group.
            /// TDefClrView below declares the same key and columns.
            /// </summary>
            public TDefClrDataTable()
                : base("TDefClr", "ClrGId,Clr", "ClrGId", "Clr", "ClrName")
            {
            }

            public DataColumn ClrColumn { get { return Columns["Clr"]; } }
            public DataColumn ClrNameColumn { get { return Columns["ClrName"]; } }
        }

        public class TDefClrViewDataTable : TypedDataTable<TDefClrViewRow>
        {
            public TDefClrViewDataTable()
                : base("TDefClrView", "ClrGId,Clr", "ClrGId", "Clr", "ClrName")
            {
            }

            /// <summary>
            /// Arguments go to FindByKey in key order, group first then colour; swapping them looks
            /// up a different pair.
            /// </summary>
            public TDefClrViewRow FindByClrGIdClr(string clrGId, string clr) { return FindByKey(clrGId, clr); }
        }

        public class TDefClrViewRow : TypedDataRow
        {
            public TDefClrViewRow(DataRowBuilder rb) : base(rb) { }

            public string ClrName { get { return Get<string>("ClrName"); } set { this["ClrName"] = value; } }
        }
    }
}
