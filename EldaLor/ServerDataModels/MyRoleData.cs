/*
 * A DataSet with one untyped table, TSysRolePri, created without columns and fetched by name
 * through its property.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 角色权限
    /// </summary>
    public class MyRoleData : DataSet
    {
        public MyRoleData()
        {
            DataSetName = "MyRoleData";
            Tables.Add("TSysRolePri");
        }

        public DataTable TSysRolePri { get { return Tables["TSysRolePri"]; } }
    }
}
