/*
 * Copies the rows of a DataTable into a store-database table that has the same column names, all
 * in one transaction. Write opens a connection and optionally runs the caller's delete statement
 * first. It then builds a single insert with one parameter per column. For each row it either
 * inserts directly or, when keys are given, first deletes the stored row with the same key values.
 * Execute runs every statement on the shared connection and transaction. The commit comes only
 * after the last row, so any exception before it leaves the table unchanged.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace pos.ClientDataAccess
{
    /// <summary>
    /// 把表的行写入门店数据库中的一个表（列名相同）：在一个事务中先执行deleteSql（可为null），
    /// 有keys时先删除键值相同的行，再插入；有错时全部撤销
    /// </summary>
    internal static class TableWriter
    {
        public static void Write(string tableName, DataTable rows, string[] keys, string deleteSql, params object[] parms)
        {
            using (DbConnection con = OleDbHelp.Db.OpenConnection())
            using (DbTransaction tran = con.BeginTransaction())
            {
                // The caller's delete shares the transaction, so a full replacement either
                // completes or leaves the old rows in place.
                if (deleteSql != null) Execute(con, tran, deleteSql, parms);
                List<string> names = new List<string>();
                List<string> marks = new List<string>();
                foreach (DataColumn c in rows.Columns)
                {
                    // Marks are numbered by position, so a table with columns a and b gives "(a,b)
                    // values (@p0,@p1)". That order matches row.ItemArray, which is used as the
                    // insert's values.
                    marks.Add("@p" + names.Count);
                    names.Add(c.ColumnName);
                }
                string insert = "insert into " + tableName + " (" + string.Join(",", names.ToArray()) + ") values ("
                    + string.Join(",", marks.ToArray()) + ")";
                foreach (DataRow row in rows.Rows)
                {
                    // A row marked deleted no longer exposes its current values, so it is skipped
                    // instead of being written.
                    if (row.RowState == DataRowState.Deleted) continue;
                    if (keys != null)
                    {
                        // Key parameters restart at @p0 because the delete is a separate command:
                        // keys style and store give "style = @p0 and store = @p1".
                        string[] where = new string[keys.Length];
                        object[] values = new object[keys.Length];
                        for (int i = 0; i < keys.Length; i++)
                        {
                            where[i] = keys[i] + " = @p" + i;
                            values[i] = row[keys[i]];
                        }
                        // Deleting by key before inserting makes the insert replace an existing
                        // row, so a key that repeats in the input ends with its last row.
                        Execute(con, tran, "delete from " + tableName + " where " + string.Join(" and ", where), values);
                    }
                    Execute(con, tran, insert, row.ItemArray);
                }
                // Leaving the using block without this commit disposes the transaction
                // uncommitted, which undoes every statement above.
                tran.Commit();
            }
        }

        private static void Execute(DbConnection con, DbTransaction tran, string sql, object[] parms)
        {
            using (DbCommand cmd = OleDbHelp.Db.CreateCommand(con, sql, CommandType.Text, parms))
            {
                cmd.Transaction = tran;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
