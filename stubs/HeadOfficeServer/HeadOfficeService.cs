// Stand-in for the head-office application server (ASMX web services under Mono's xsp4, see run.sh): the base of its
// services. It points the database's |DataDirectory| at the data folder once and gives the services their database
// helpers. Every new statement takes its values as parameters @p0, @p1 ... (EldaLor.DatabaseLibrary.DbAccess).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Services;
using EldaLor.DatabaseLibrary;

namespace HeadOfficeServer
{
    public class HeadOfficeService : WebService
    {
        public const string ServiceNamespace = "http://tempuri.org/";

        protected static readonly DbAccess Db = new DbAccess(DirectDbHelper.ConnectionName);

        /// <summary>
        /// The data folder: the environment variable HEADOFFICE_DATA, else the appSetting DataFolder relative to the
        /// web root.
        /// </summary>
        static HeadOfficeService()
        {
            string dir = Environment.GetEnvironmentVariable("HEADOFFICE_DATA");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["DataFolder"] ?? "");
            }
            AppDomain.CurrentDomain.SetData("DataDirectory",
                Path.GetFullPath(dir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The current time as the database keeps it: text yyyy-MM-dd HH:mm:ss
        /// </summary>
        protected static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs a query into a new data set, the result in a table of the given name.
        /// </summary>
        protected static DataSet Query(string tableName, string sql, params object[] parms)
        {
            DataSet ds = new DataSet();
            Db.FillData(sql, CommandType.Text, ds.Tables.Add(tableName), parms);
            return ds;
        }

        /// <summary>
        /// Runs work in one transaction: committed when it returns, rolled back when it throws.
        /// </summary>
        protected static T InTransaction<T>(Func<Tx, T> work)
        {
            using (DbConnection con = Db.OpenConnection())
            using (DbTransaction tran = con.BeginTransaction())
            {
                T result = work(new Tx(con, tran));
                tran.Commit();
                return result;
            }
        }

        /// <summary>
        /// Runs work in one transaction; false (logged) when it throws.
        /// </summary>
        protected bool TryInTransaction(string what, Func<Tx, bool> work)
        {
            try
            {
                return InTransaction(work);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0} {1}: {2}", GetType().Name, what, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A new bill number: prefix (TSysBillIdGen) + store + yyyyMMdd + the store's sequence of the day (TSysBillIdStore)
        /// in the given digits, skipping a number the bill table (named as the bill type) already holds.
        /// </summary>
        protected static string NewBillId(string billType, string storeId, string digits)
        {
            if (string.IsNullOrEmpty(storeId)) throw new ArgumentException("storeId");
            string date = DateTime.Now.ToString("yyyyMMdd");
            return InTransaction(tx =>
            {
                string prefix = Convert.ToString(tx.Scalar("select Prefix from TSysBillIdGen where BillType = @p0", billType));
                while (true)
                {
                    if (tx.Execute("update TSysBillIdStore set CurrentNo = CurrentNo + 1 where BillType = @p0 and Store = @p1"
                        + " and BillDate = @p2", billType, storeId, date) == 0)
                    {
                        tx.Execute("insert into TSysBillIdStore (BillType, Store, BillDate, CurrentNo) values (@p0, @p1, @p2, 1)",
                            billType, storeId, date);
                    }
                    int no = ToInt(tx.Scalar("select CurrentNo from TSysBillIdStore where BillType = @p0 and Store = @p1"
                        + " and BillDate = @p2", billType, storeId, date));
                    string id = prefix + storeId + date + no.ToString(digits);
                    if (ToInt(tx.Scalar("select count(*) from " + billType + " where MasterId = @p0", id)) == 0) return id;
                }
            });
        }

        protected static int ToInt(object value)
        {
            return value == null || value == DBNull.Value || Convert.ToString(value).Length == 0 ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// The table of that name, or the first table of the set.
        /// </summary>
        protected static DataTable TableOf(DataSet data, string name)
        {
            if (data == null || data.Tables.Count == 0) return null;
            return data.Tables[name] ?? data.Tables[0];
        }

        /// <summary>
        /// A connection in a transaction, with the statements the services need.
        /// </summary>
        protected sealed class Tx
        {
            private readonly DbConnection con;
            private readonly DbTransaction tran;

            public Tx(DbConnection con, DbTransaction tran)
            {
                this.con = con;
                this.tran = tran;
            }

            private DbCommand Command(string sql, object[] parms)
            {
                DbCommand cmd = Db.CreateCommand(con, sql, CommandType.Text, parms);
                cmd.Transaction = tran;
                return cmd;
            }

            public int Execute(string sql, params object[] parms)
            {
                using (DbCommand cmd = Command(sql, parms)) return cmd.ExecuteNonQuery();
            }

            public object Scalar(string sql, params object[] parms)
            {
                using (DbCommand cmd = Command(sql, parms)) return cmd.ExecuteScalar();
            }

            public DataTable Table(string sql, params object[] parms)
            {
                DataTable table = new DataTable();
                using (DbCommand cmd = Command(sql, parms))
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }

            /// <summary>
            /// The table's own columns, in the database.
            /// </summary>
            public List<string> Columns(string table)
            {
                List<string> names = new List<string>();
                using (DbCommand cmd = Command("select * from " + table + " where 1 = 0", null))
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++) names.Add(reader.GetName(i));
                }
                return names;
            }

            /// <summary>
            /// Inserts the row's values of the table's own columns (all but those skipped); a null value leaves the
            /// column's default.
            /// </summary>
            public void Insert(string table, DataRow row, ICollection<string> own, ICollection<string> skip)
            {
                List<string> names = new List<string>();
                List<object> values = new List<object>();
                foreach (string c in own)
                {
                    if (skip.Contains(c) || !row.Table.Columns.Contains(c) || row[c] == DBNull.Value) continue;
                    names.Add(c);
                    values.Add(row[c]);
                }
                string[] marks = new string[names.Count];
                for (int i = 0; i < marks.Length; i++) marks[i] = "@p" + i;
                Execute("insert into " + table + " (" + string.Join(", ", names) + ") values (" + string.Join(", ", marks)
                    + ")", values.ToArray());
            }

            /// <summary>
            /// Updates the row's values of the table's own columns (all but the keys and those skipped) where the keys
            /// have the row's original values; returns the rows changed.
            /// </summary>
            public int Update(string table, DataRow row, ICollection<string> own, ICollection<string> skip, params string[] keys)
            {
                List<string> sets = new List<string>();
                List<object> values = new List<object>();
                foreach (string c in own)
                {
                    if (skip.Contains(c) || Array.IndexOf(keys, c) >= 0 || !row.Table.Columns.Contains(c)) continue;
                    sets.Add(c + " = @p" + values.Count);
                    values.Add(row[c]);
                }
                List<string> where = new List<string>();
                foreach (string k in keys)
                {
                    where.Add(k + " = @p" + values.Count);
                    values.Add(Original(row, k));
                }
                if (sets.Count == 0) return 1;
                return Execute("update " + table + " set " + string.Join(", ", sets) + " where " + string.Join(" and ", where),
                    values.ToArray());
            }
        }

        /// <summary>
        /// The row's value before the client's changes (the current one for an added row).
        /// </summary>
        protected static object Original(DataRow row, string column)
        {
            return row.HasVersion(DataRowVersion.Original) ? row[column, DataRowVersion.Original] : row[column];
        }

        /// <summary>
        /// Whether a modified row's value differs from its original.
        /// </summary>
        protected static bool Changed(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row.HasVersion(DataRowVersion.Original)
                && !Equals(row[column, DataRowVersion.Original], row[column, DataRowVersion.Current]);
        }
    }
}
