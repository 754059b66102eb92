/*
 * GetDataBySql_TSysRolePri fills TSysRolePri with rows from caller-supplied SQL.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 角色权限
    /// </summary>
    public interface IRole
    {
        MyRoleData GetDataBySql_TSysRolePri(string sql);
    }
}
