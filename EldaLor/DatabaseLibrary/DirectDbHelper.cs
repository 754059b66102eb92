using System.Configuration;
using System.Data;
using System.Data.Common;

namespace EldaLor.DatabaseLibrary
{
    /// <summary>
    /// 直接访问数据库：提供者名称与连接串取自程序配置文件的连接串 EldaLorDb
    /// </summary>
    public static class DirectDbHelper
    {
        public const string ConnectionName = "EldaLorDb";

        private static DbProviderFactory Factory
        {
            get { return DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings[ConnectionName].ProviderName); }
        }

        /// <summary>
        /// 打开一个新连接，调用方负责关闭
        /// </summary>
        public static DbConnection OpenConnection()
        {
            DbConnection con = Factory.CreateConnection();
            con.ConnectionString = ConfigurationManager.ConnectionStrings[ConnectionName].ConnectionString;
            con.Open();
            return con;
        }

        private static DbCommand CreateCommand(DbConnection con, string sql, CommandType type, object[] parms)
        {
            DbCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandType = type;
            for (int i = 0; parms != null && i < parms.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = parms[i] ?? System.DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL返回第一行第一列；参数在SQL中写作 @p0、@p1 ...
        /// </summary>
        public static object ExecuteScalar(string sql, CommandType type, params object[] parms)
        {
            using (DbConnection con = OpenConnection())
            {
                return CreateCommand(con, sql, type, parms).ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string sql, CommandType type, params object[] parms)
        {
            using (DbConnection con = OpenConnection())
            {
                return CreateCommand(con, sql, type, parms).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询并把结果填入表中，表中没有的列自动加上
        /// </summary>
        public static void FillData(string sql, CommandType type, DataTable table, params object[] parms)
        {
            using (DbConnection con = OpenConnection())
            {
                DbDataAdapter da = Factory.CreateDataAdapter();
                da.SelectCommand = CreateCommand(con, sql, type, parms);
                da.MissingSchemaAction = MissingSchemaAction.Add;
                da.Fill(table);
            }
        }
    }
}
