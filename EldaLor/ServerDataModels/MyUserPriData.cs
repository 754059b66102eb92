/*
 * A DataSet holding one typed table of per-user data permissions, keyed on the three columns
 * UserId, PriType and DataId. The typed table gives lookup by that composite key, and its rows
 * expose PriValue as a long; the other columns are strings.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 用户数据权限：P001 门店，P003 供应商，P004 工厂；PriValue为权限位
    /// </summary>
    public class MyUserPriData : DataSet
    {
        public MyUserPriData()
        {
            DataSetName = "MyUserPriData";
            Tables.Add(new TSysUserDataPriDataTable());
        }

        public TSysUserDataPriDataTable TSysUserDataPri { get { return (TSysUserDataPriDataTable)Tables["TSysUserDataPri"]; } }

        public class TSysUserDataPriDataTable : TypedDataTable<TSysUserDataPriRow>
        {
            /// <summary>
            /// After the key list, each name is a string column unless a Type follows it, so
            /// PriValue becomes a long column.
            /// </summary>
            public TSysUserDataPriDataTable()
                : base("TSysUserDataPri", "UserId,PriType,DataId", "UserId", "PriType", "DataId", "PriValue", typeof(long))
            {
            }

            public DataColumn DataIdColumn { get { return Columns["DataId"]; } }
            public DataColumn PriValueColumn { get { return Columns["PriValue"]; } }

            public TSysUserDataPriRow FindByUserIdPriTypeDataId(string userId, string priType, string dataId)
            {
                // Arguments go in key order; returns null when no row has all three values.
                return FindByKey(userId, priType, dataId);
            }
        }

        public class TSysUserDataPriRow : TypedDataRow
        {
            public TSysUserDataPriRow(DataRowBuilder rb) : base(rb) { }

            public long PriValue { get { return Get<long>("PriValue"); } set { this["PriValue"] = value; } }
        }
    }
}
