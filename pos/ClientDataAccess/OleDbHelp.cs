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

        public static readonly DbAccess Db = new DbAccess(ConnectionName);

        /// <summary>
        /// 门店数据库文件：连接串中的Data Source，|DataDirectory|为程序目录
        /// </summary>
        public static string DatabaseFile
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionName].ConnectionString;
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                return Convert.ToString(builder["Data Source"]).Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + "/");
            }
        }

        /// <summary>
        /// 执行查询，结果为数据集的第一个表
        /// </summary>
        public static DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = new DataSet();
            Db.FillData(sql, CommandType.Text, ds.Tables.Add("Table"));
            return ds;
        }

        public static int ExecuteNonQuery(CommandType type, string sql)
        {
            return Db.ExecuteNonQuery(sql, type);
        }

        /// <summary>
        /// 执行带参数的查询，结果放入数据集中名为tableName的表
        /// </summary>
        public static DataSet GetDataSet(string tableName, string sql, params object[] parms)
        {
            DataSet ds = new DataSet();
            Db.FillData(sql, CommandType.Text, ds.Tables.Add(tableName), parms);
            return ds;
        }
    }
}
