/*
 * Static front end over one shared DbAccess for the EldaLorDb entry, used by DataEntity and
 * UserLogin; all calls share whichever connection string override was last set.
 */
using System.Data;

namespace EldaLor.DatabaseLibrary
{
    /// <summary>
    /// 直接访问总部数据库：连接串设置 EldaLorDb
    /// </summary>
    public static class DirectDbHelper
    {
        public const string ConnectionName = "EldaLorDb";

        private static readonly DbAccess db = new DbAccess(ConnectionName);

        /// <summary>
        /// 改用所选账套的连接串
        /// </summary>
        public static void UseConnectionString(string connectionString)
        {
            // Affects every later call process-wide; passing null goes back to the configured
            // connection string.
            db.ConnectionString = connectionString;
        }

        /// <summary>
        /// 执行SQL返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(string sql, CommandType type, params object[] parms)
        {
            return db.ExecuteScalar(sql, type, parms);
        }

        public static int ExecuteNonQuery(string sql, CommandType type, params object[] parms)
        {
            return db.ExecuteNonQuery(sql, type, parms);
        }

        public static void FillData(string sql, CommandType type, DataTable table, params object[] parms)
        {
            db.FillData(sql, type, table, parms);
        }
    }
}
