using System;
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

        public static object Invoke(MethodInfo method, object[] args)
        {
            string name = method.Name;
            if (name.StartsWith(GETALL))
            {
                string table = name.Substring(GETALL.Length);
                return Fill(method.ReturnType, table, "select * from " + table);
            }
            if (name.StartsWith(GETBYSQL))
            {
                return Fill(method.ReturnType, name.Substring(GETBYSQL.Length), (string)args[0]);
            }
            if (name == "ExecuteDataSet")
            {
                return Fill(method.ReturnType, (string)args[1], (string)args[0]);
            }
            if (name == "ExecuteNonQuery")
            {
                int count = DirectDbHelper.ExecuteNonQuery((string)args[0], CommandType.Text);
                if (method.ReturnType == typeof(bool)) return true;
                return count;
            }
            throw new NotSupportedException(method.DeclaringType.Name + "." + name);
        }

        private static DataSet Fill(Type setType, string table, string sql)
        {
            DataSet ds = (DataSet)Activator.CreateInstance(setType);
            if (!ds.Tables.Contains(table)) ds.Tables.Add(table);
            DirectDbHelper.FillData(sql, CommandType.Text, ds.Tables[table]);
            return ds;
        }
    }
}
