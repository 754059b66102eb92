/*
 * Declares user and employee queries returning MyUserData; only GetDataBySql_TAdmUser takes a sql
 * string.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 用户与员工
    /// </summary>
    public interface ITUser
    {
        MyUserData GetDataAll_TAdmUser();

        MyUserData GetDataAll_TDefEmp();

        MyUserData GetDataBySql_TAdmUser(string sql);
    }
}
