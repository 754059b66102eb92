/*
 * Declares directory and subsystem queries returning MySysDirData; only GetDataBySql_TSysDir takes
 * a sql string.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 系统目录与子系统
    /// </summary>
    public interface ITSysDir
    {
        MySysDirData GetDataAll_TSysDir();

        MySysDirData GetDataAll_TSysSystemInfo();

        MySysDirData GetDataBySql_TSysDir(string sql);
    }
}
