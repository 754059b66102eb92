/*
 * Declares a single query that returns a MyUserPriData for a sql string.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 用户数据权限
    /// </summary>
    public interface IUserPri
    {
        MyUserPriData GetDataBySql_TSysUserDataPri(string sql);
    }
}
