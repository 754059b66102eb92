/*
 * ADO.NET helper bound to one named connection string: the provider always comes from that
 * configuration entry, while the connection string can be overridden. Each Execute and Fill call
 * opens its own connection, builds a command with positional @pN parameters, and disposes both
 * before returning.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace EldaLor.DatabaseLibrary
{
    /// <summary>
    /// 按程序配置文件中的一个连接串访问数据库：提供者名称与连接串都取自该连接串设置。
    /// SQL中的参数写作 @p0、@p1 ...，依次取parms的值
    /// </summary>
    public class DbAccess
    {
        private readonly string connectionName;

        public DbAccess(string connectionName)
        {
            this.connectionName = connectionName;
        }

        private ConnectionStringSettings Settings
        {
            // Looked up on every access, so a name absent from the configuration file makes
            // Factory and OpenConnection fail.
            get { return ConfigurationManager.ConnectionStrings[connectionName]; }
        }

        /// <summary>
        /// 设置后代替配置文件中的连接串（提供者不变），如License服务器提供的账套连接串
        /// </summary>
        public string ConnectionString;

        public DbProviderFactory Factory
        {
            get { return DbProviderFactories.GetFactory(Settings.ProviderName); }
        }

        /// <summary>
        /// 打开一个新连接，调用方负责关闭（连同在它上面建的命令：Mono.Data.Sqlite在连接关闭之后回收未释放的语句会使进程崩溃）
        /// </summary>
        public DbConnection OpenConnection()
        {
            DbConnection con = Factory.CreateConnection();
            // A non-null override wins; setting it back to null returns to the configured string.
            con.ConnectionString = ConnectionString ?? Settings.ConnectionString;
            con.Open();
            return con;
        }

        public DbCommand CreateCommand(DbConnection con, string sql, CommandType type, object[] parms)
        {
            DbCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandType = type;
            for (int i = 0; parms != null && i < parms.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                // Names come from position: parms[2] binds to @p2, so SQL placeholders must follow
                // argument order.
                p.ParameterName = "@p" + i;
                // A null argument becomes DBNull so it binds as SQL NULL.
                p.Value = parms[i] ?? System.DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public object ExecuteScalar(string sql, CommandType type, params object[] parms)
        {
            // The nested usings dispose the command before its connection, the order the
            // OpenConnection note requires.
            using (DbConnection con = OpenConnection())
            using (DbCommand cmd = CreateCommand(con, sql, type, parms))
            {
                return cmd.ExecuteScalar();
            }
        }

        public int ExecuteNonQuery(string sql, CommandType type, params object[] parms)
        {
            using (DbConnection con = OpenConnection())
            using (DbCommand cmd = CreateCommand(con, sql, type, parms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询并把结果填入表中，表中没有的列自动加上
        /// </summary>
        public void FillData(string sql, CommandType type, DataTable table, params object[] parms)
        {
            using (DbConnection con = OpenConnection())
            using (DbDataAdapter da = Factory.CreateDataAdapter())
            using (da.SelectCommand = CreateCommand(con, sql, type, parms))
            {
                // Columns the query returns but the table lacks are added instead of dropped.
                da.MissingSchemaAction = MissingSchemaAction.Add;
                da.Fill(table);
            }
        }
    }
}
