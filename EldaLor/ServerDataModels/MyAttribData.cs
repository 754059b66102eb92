/*
 * A DataSet holding two typed tables, attribute values TDefAttrib and attribute definitions
 * TDefAttribDef. Both are added in the constructor so the properties can fetch them by name.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 款式属性定义与属性值
    /// </summary>
    public class MyAttribData : DataSet
    {
        public MyAttribData()
        {
            DataSetName = "MyAttribData";
            Tables.Add(new TDefAttribDataTable());
            Tables.Add(new TDefAttribDefDataTable());
        }

        /// <summary>
        /// Tables[name] returns null when no table has that name, so this property yields null if
        /// the constructor's table name and this string drift apart.
        /// </summary>
        public TDefAttribDataTable TDefAttrib { get { return (TDefAttribDataTable)Tables["TDefAttrib"]; } }

        public TDefAttribDefDataTable TDefAttribDef { get { return (TDefAttribDefDataTable)Tables["TDefAttribDef"]; } }

        public class TDefAttribDataTable : TypedDataTable<TypedDataRow>
        {
            /// <summary>
            /// The key is AttribDefId plus AttribCode, so one definition id can hold many codes.
            /// AttribDefId is followed by typeof(int); the code and name columns get no type.
            /// </summary>
            public TDefAttribDataTable()
                : base("TDefAttrib", "AttribDefId,AttribCode", "AttribDefId", typeof(int), "AttribCode", "AttribName")
            {
            }

            /// <summary>
            /// Rows here are plain TypedDataRow with no typed properties, so values are read
            /// through these column accessors.
            /// </summary>
            public DataColumn AttribDefIdColumn { get { return Columns["AttribDefId"]; } }
            public DataColumn AttribCodeColumn { get { return Columns["AttribCode"]; } }
            public DataColumn AttribNameColumn { get { return Columns["AttribName"]; } }
        }

        public class TDefAttribDefDataTable : TypedDataTable<TDefAttribDefRow>
        {
            /// <summary>
            /// Keyed by AttribDefId alone, typed int as in TDefAttrib. No DataRelation links the
            /// two tables, so matching a value to its definition means comparing AttribDefId.
            /// </summary>
            public TDefAttribDefDataTable()
                : base("TDefAttribDef", "AttribDefId", "AttribDefId", typeof(int), "AttribDefName")
            {
            }
        }

        public class TDefAttribDefRow : TypedDataRow
        {
            public TDefAttribDefRow(DataRowBuilder rb) : base(rb) { }

            public int AttribDefId { get { return Get<int>("AttribDefId"); } set { this["AttribDefId"] = value; } }
            public string AttribDefName { get { return Get<string>("AttribDefName"); } set { this["AttribDefName"] = value; } }
        }
    }
}
