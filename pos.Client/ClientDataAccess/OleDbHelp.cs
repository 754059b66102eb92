/*
 * Data access for the store's local database, through one shared DbAccess built on the StoreDb
 * connection-string entry. DatabaseFile works out the database file path from that entry. The
 * query helpers fill a new DataSet. FillSchema adds the column structure of a same-named table.
 * InsertInTransaction builds a parameterised insert for each table from its column names, inserts
 * every row that is not deleted, runs one final statement and commits. Everything shares one
 * connection and one transaction, so an exception at any step leaves nothing committed.
 */
using System;
using System.Data;
using System.Data.Common;
using EldaLor.DatabaseLibrary;

namespace pos.ClientDataAccess
{
    /// <summary>
    /// 访问门店本地数据库：连接串设置 StoreDb
    /// </summary>
    public static class OleDbHelp
    {
        public const string ConnectionName = "StoreDb";

        /// <summary>
        /// Created once when the class is first used and shared by every method.
        /// </summary>
        public static readonly DbAccess Db = new DbAccess(ConnectionName);

        /// <summary>
        /// 门店数据库文件：连接串中的Data Source，|DataDirectory|为程序目录
        /// </summary>
        public static string DatabaseFile
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                // Reads the StoreDb entry from the application configuration; if that entry is
                // missing, this line throws.
                builder.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionName].ConnectionString;
                // Uses the DataDirectory set for the AppDomain if there is one, otherwise the
                // program folder.
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                // Trailing slashes are trimmed and one "/" added, so "|DataDirectory|Store.mdb"
                // with the folder "D:\pos\" gives "D:\pos/Store.mdb".
                return Convert.ToString(builder["Data Source"]).Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + "/");
            }
        }

        /// <summary>
        /// 执行查询，结果为数据集的第一个表
        /// </summary>
        public static DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = new DataSet();
            // Rows go into a table named "Table", the only table in the set.
            Db.FillData(sql, CommandType.Text, ds.Tables.Add("Table"));
            return ds;
        }

        public static int ExecuteNonQuery(CommandType type, string sql)
        {
            return Db.ExecuteNonQuery(sql, type);
        }

        /// <summary>
        /// 按门店数据库中同名表的结构建表的列
        /// </summary>
        public static DataTable FillSchema(DataTable table)
        {
            // The condition matches no rows, so only the columns are filled. The table name is put
            // into the SQL text as it is.
            Db.FillData("select * from " + table.TableName + " where 1 = 0", CommandType.Text, table);
            return table;
        }

        /// <summary>
        /// 在一个事务中插入各表的所有行（表名即门店数据库的表名），再执行其后的SQL；有错时全部撤销
        /// </summary>
        public static void InsertInTransaction(DataTable[] tables, string sql, params object[] parms)
        {
            // If an exception leaves the block before Commit, the transaction is disposed without
            // being committed and the provider rolls it back.
            using (DbConnection con = Db.OpenConnection())
            using (DbTransaction tran = con.BeginTransaction())
            {
                foreach (DataTable table in tables)
                {
                    string[] names = new string[table.Columns.Count];
                    string[] marks = new string[table.Columns.Count];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = table.Columns[i].ColumnName;
                        marks[i] = "@p" + i;
                    }
                    // For example, a table T with columns A and B gives "insert into T (A,B)
                    // values (@p0,@p1)".
                    string insert = "insert into " + table.TableName + " (" + string.Join(",", names) + ") values (" + string.Join(",", marks) + ")";
                    foreach (DataRow row in table.Rows)
                    {
                        // A deleted row's values cannot be read through ItemArray, so deleted rows
                        // are skipped.
                        if (row.RowState == DataRowState.Deleted) continue;
                        // The row's values are passed in the same column order as the names and
                        // marks above.
                        using (DbCommand cmd = Db.CreateCommand(con, insert, CommandType.Text, row.ItemArray))
                        {
                            cmd.Transaction = tran;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                // The final statement runs in the same transaction, after every insert.
                using (DbCommand last = Db.CreateCommand(con, sql, CommandType.Text, parms))
                {
                    last.Transaction = tran;
                    last.ExecuteNonQuery();
                }
                // Nothing is committed until every insert and the final statement have succeeded.
                tran.Commit();
            }
        }

        /// <summary>
        /// 执行带参数的查询，结果放入数据集中名为tableName的表
        /// </summary>
        public static DataSet GetDataSet(string tableName, string sql, params object[] parms)
        {
            DataSet ds = new DataSet();
            // Parameters are passed to FillData along with the SQL, and the result table gets the
            // caller's name.
            Db.FillData(sql, CommandType.Text, ds.Tables.Add(tableName), parms);
            return ds;
        }
    }
}
