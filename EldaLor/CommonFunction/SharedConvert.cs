/*
 * Copies one named table between data sets through DataSet.Merge; it returns silently when source
 * is null or lacks the table, but target must be non-null.
 */
using System.Data;

namespace EldaLor.CommonFunction
{
    public static class SharedConvert
    {
        /// <summary>
        /// 把源数据集中名为tableName的表合并到目标数据集的同名表，目标表没有的列自动加上
        /// </summary>
        public static void ConvertDataSet(string tableName, DataSet target, DataSet source)
        {
            if (null == source || !source.Tables.Contains(tableName)) return;
            target.Merge(source.Tables[tableName], false, MissingSchemaAction.Add);
        }
    }
}
