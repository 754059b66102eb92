/*
 * A DataSet pairing the typed TAdmUser table with an untyped TDefEmp table. TAdmUser is built
 * through TypedDataTable with seven string columns keyed on UserId, so its rows are TAdmUserRow
 * objects whose properties read and write columns by name. TDefEmp starts with no columns and
 * takes its shape from whatever fills it.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 用户与员工
    /// </summary>
    public class MyUserData : DataSet
    {
        public MyUserData()
        {
            DataSetName = "MyUserData";
            Tables.Add(new TAdmUserDataTable());
            Tables.Add("TDefEmp");
        }

        /// <summary>
        /// The cast holds because the constructor adds a TAdmUserDataTable, which is named
        /// TAdmUser.
        /// </summary>
        public TAdmUserDataTable TAdmUser { get { return (TAdmUserDataTable)Tables["TAdmUser"]; } }

        public DataTable TDefEmp { get { return Tables["TDefEmp"]; } }

        public class TAdmUserDataTable : TypedDataTable<TAdmUserRow>
        {
            public TAdmUserDataTable()
                : base("TAdmUser", "UserId", "UserId", "UserName", "Password", "StoreId", "StoreName", "BuyerId", "BuyerName")
            {
            }

            public DataColumn UserIdColumn { get { return Columns["UserId"]; } }
            public DataColumn UserNameColumn { get { return Columns["UserName"]; } }
        }

        public class TAdmUserRow : TypedDataRow
        {
            public TAdmUserRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Each getter throws StrongTypingException when the column holds DBNull, so check
            /// row.IsNull first for columns that may be empty; setters store the value as given.
            /// </summary>
            public string UserId { get { return Get<string>("UserId"); } set { this["UserId"] = value; } }
            public string UserName { get { return Get<string>("UserName"); } set { this["UserName"] = value; } }
            public string Password { get { return Get<string>("Password"); } set { this["Password"] = value; } }
            public string StoreId { get { return Get<string>("StoreId"); } set { this["StoreId"] = value; } }
            public string StoreName { get { return Get<string>("StoreName"); } set { this["StoreName"] = value; } }
            public string BuyerId { get { return Get<string>("BuyerId"); } set { this["BuyerId"] = value; } }
            public string BuyerName { get { return Get<string>("BuyerName"); } set { this["BuyerName"] = value; } }
        }
    }
}
