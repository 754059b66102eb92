/*
 * Executes data-interface calls locally by reading the method name: a GetDataAll_ or GetDataBySql_
 * prefix names the table, a SaveData_ prefix saves the passed data set, and two fixed names run
 * raw SQL. Results go into a fresh instance of the method's declared return type, so that type
 * must be a DataSet with a public parameterless constructor. All SQL goes through DirectDbHelper
 * and so hits whichever connection string it currently holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using EldaLor.DatabaseLibrary;

namespace EldaLor.DataInvokeTool
{
    /// <summary>
    /// 数据接口方法按名称执行：
    /// GetDataAll_表名() 取整表，GetDataBySql_表名(sql) 按SQL取数，结果放入返回类型数据集的同名表；
    /// ExecuteDataSet(sql, 表名)、ExecuteNonQuery(sql) 直接执行SQL
    /// </summary>
    public static class DataEntity
    {
        private const string GETALL = "GetDataAll_";
        private const string GETBYSQL = "GetDataBySql_";
        private const string SAVEDATA = "SaveData_";

        public static object Invoke(MethodInfo method, object[] args)
        {
            string name = method.Name;
            if (name.StartsWith(GETALL))
            {
                string table = name.Substring(GETALL.Length);
                // For GetDataAll_TDefPayWay the table is TDefPayWay and the query is select * from
                // TDefPayWay.
                return Fill(method.ReturnType, table, "select * from " + table);
            }
            if (name.StartsWith(GETBYSQL))
            {
                // args[0] is the caller's full SQL text, run as given; its rows land in the table
                // named by the suffix.
                return Fill(method.ReturnType, name.Substring(GETBYSQL.Length), (string)args[0]);
            }
            if (name.StartsWith(SAVEDATA))
            {
                Save((DataSet)args[0]);
                return true;
            }
            if (name == "ExecuteDataSet")
            {
                // ISQLHelper.ExecuteDataSet(sql, tableName) puts the SQL first and the table name
                // second.
                return Fill(method.ReturnType, (string)args[1], (string)args[0]);
            }
            if (name == "ExecuteNonQuery")
            {
                int count = DirectDbHelper.ExecuteNonQuery((string)args[0], CommandType.Text);
                // A bool-returning method such as ISQLHelper.ExecuteNonQuery gets true whatever
                // the row count; other return types get the count.
                if (method.ReturnType == typeof(bool)) return true;
                return count;
            }
            // Unrecognized names reach the caller as this exception through the proxy.
            throw new NotSupportedException(method.DeclaringType.Name + "." + name);
        }

        /// <summary>
        /// 按行状态保存数据集的每张表：新增的行插入，删除的行按原值删除，修改的行按原值更新
        /// </summary>
        private static void Save(DataSet ds)
        {
            // Rows are written one statement each, table by table; Unchanged rows fall through to
            // continue.
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    List<object> parms = new List<object>();
                    List<string> cols = new List<string>();
                    List<string> where = new List<string>();
                    if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                    {
                        foreach (DataColumn c in table.Columns)
                        {
                            cols.Add(c.ColumnName);
                            parms.Add(row[c]);
                        }
                    }
                    if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Modified)
                    {
                        foreach (DataColumn c in table.Columns)
                        {
                            object v = row[c, DataRowVersion.Original];
                            // NULL original values are left out of the WHERE clause, since
                            // equality with NULL never matches in SQL; the remaining columns alone
                            // identify the row.
                            if (v == DBNull.Value) continue;
                            where.Add(c.ColumnName + " = @p" + parms.Count);
                            parms.Add(v);
                        }
                    }
                    string sql;
                    // Placeholders follow column position: for columns A, B a modified row becomes
                    // update T set A = @p0, B = @p1 where A = @p2 and B = @p3, matching the parms
                    // order.
                    if (row.RowState == DataRowState.Added)
                        sql = "insert into " + table.TableName + " (" + string.Join(", ", cols.ToArray()) + ") values ("
                            + string.Join(", ", cols.ConvertAll(c => "@p" + cols.IndexOf(c)).ToArray()) + ")";
                    else if (row.RowState == DataRowState.Deleted)
                        sql = "delete from " + table.TableName + " where " + string.Join(" and ", where.ToArray());
                    else if (row.RowState == DataRowState.Modified)
                        sql = "update " + table.TableName + " set " + string.Join(", ", cols.ConvertAll(c => c + " = @p" + cols.IndexOf(c)).ToArray())
                            + " where " + string.Join(" and ", where.ToArray());
                    else
                        continue;
                    DirectDbHelper.ExecuteNonQuery(sql, CommandType.Text, parms.ToArray());
                }
            }
        }

        private static DataSet Fill(Type setType, string table, string sql)
        {
            // A table of that name missing from the typed set is added untyped before filling.
            DataSet ds = (DataSet)Activator.CreateInstance(setType);
            if (!ds.Tables.Contains(table)) ds.Tables.Add(table);
            DirectDbHelper.FillData(sql, CommandType.Text, ds.Tables[table]);
            return ds;
        }
    }
}
