/*
 * Through DataEntity, ExecuteNonQuery yields true whatever the affected row count.
 */
using System.Data;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 直接执行SQL
    /// </summary>
    public interface ISQLHelper
    {
        DataSet ExecuteDataSet(string sql, string tableName);

        bool ExecuteNonQuery(string sql);
    }
}
