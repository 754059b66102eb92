/*
 * Downloads head-office reference tables into the store database through the ProxyTSysDown service
 * proxy. The caller first runs UpdateRowVersBeforeDown, which stores the server's current row
 * version as NewVers, then calls the Get… methods, each of which runs Down. It then ends with
 * UpdateRowVersAfterDown, which keeps or drops the progress. Down writes keyed tables
 * incrementally by key when byRowVers is set and replaces the other tables outright, both through
 * TableWriter. Every successful download adds its server table name to downloaded, which the final
 * call uses and then clears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using pos.ClientConfig;
using pos.ClientDataAccess;
using pos.WinWSProxy;

namespace pos.ClientTransfer
{
    /// <summary>
    /// 下载总部基础资料到门店数据库：MyDownObj为门店storeId的下载，byRowVers时带行版本的表只下载上次以来改动的行
    /// </summary>
    public class DownAccess
    {
        /// <summary>
        /// Created once in the constructor, so one DownAccess always downloads for the same store
        /// in the same mode.
        /// </summary>
        public readonly DownData MyDownObj;

        public DownAccess(string storeId, bool byRowVers)
        {
            MyDownObj = new DownData(storeId, byRowVers);
        }
    }

    /// <summary>
    /// 各基础资料表的下载。下载前记下总部当前的行版本（sys_rowvers.NewVers），带行版本的表取上次下载的版本（LastVers）
    /// 之后到该版本的行，按键更新门店表；其他表整表替换。下载后把成功下载的表的LastVers推进到NewVers
    /// </summary>
    public class DownData
    {
        /// <summary>
        /// Pairs a local table with its key columns. Keys is null rather than empty when none are
        /// given, which is what Down tests to choose incremental writing.
        /// </summary>
        private sealed class DownTable
        {
            public string LocalTable;
            public string[] Keys;

            public DownTable(string localTable, params string[] keys)
            {
                LocalTable = localTable;
                Keys = keys.Length == 0 ? null : keys;
            }
        }

        /// <summary>
        /// 总部表与门店表；有键的为带行版本的表
        /// </summary>
        private static readonly Dictionary<string, DownTable> Tables = new Dictionary<string, DownTable>
        {
            { "TDefVipDis", new DownTable("tc_vipdis") },
            { "TDefVipType", new DownTable("tc_viptype") },
            { "TSysUser", new DownTable("tc_user") },
            { "TDefEmp", new DownTable("tc_emp") },
            { "TDefPayWay", new DownTable("tc_payway") },
            { "TDefPosDis", new DownTable("tc_posdis") },
            { "TDefStore", new DownTable("tc_store") },
            { "TDefSku", new DownTable("tc_sku", "Sku") },
            { "TDefStyle", new DownTable("tc_style", "style") },
            { "TAccStylePrice", new DownTable("tc_styleprice", "style", "store") },
            { "TDefVip", new DownTable("tc_vip", "CardNo") },
            { "TDefVouchers", new DownTable("tc_vouchers") },
        };

        private readonly string storeId;
        private readonly bool byRowVers;
        private readonly ProxyTSysDown proxy = new ProxyTSysDown();
        /// <summary>
        /// Server table names written successfully since the last UpdateRowVersAfterDown. A table
        /// downloaded twice appears twice, which only repeats the same update.
        /// </summary>
        private readonly List<string> downloaded = new List<string>();

        public DownData(string storeId, bool byRowVers)
        {
            this.storeId = storeId;
            this.byRowVers = byRowVers;
        }

        /// <summary>
        /// 记下总部当前的行版本，作为本次下载的终点
        /// </summary>
        public bool UpdateRowVersBeforeDown()
        {
            try
            {
                // The update has no where clause, so every sys_rowvers row gets the same NewVers.
                // Down must run after this call so that each range ends at this version. A failure
                // of the service or the database is logged and returns false.
                OleDbHelp.Db.ExecuteNonQuery("update sys_rowvers set NewVers = @p0", CommandType.Text, proxy.GetRowVers());
                return true;
            }
            catch (Exception ex)
            {
                ClientLogManager.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// keep时把本次成功下载的表的LastVers推进到NewVers并记下下载时间
        /// </summary>
        public void UpdateRowVersAfterDown(bool keep)
        {
            if (keep)
            {
                // Only tables in downloaded are advanced. A table whose Down failed keeps its
                // LastVers, so its range is fetched again next time.
                foreach (string table in downloaded)
                {
                    // LastVers = NewVers makes the next incremental download start where this one
                    // ended, and DownDate records the local time of that step.
                    OleDbHelp.Db.ExecuteNonQuery("update sys_rowvers set LastVers = NewVers, DownDate = @p0 where TableName = @p1",
                        CommandType.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), table);
                }
            }
            // Cleared in both cases. With keep false, LastVers stays as it was, so the same rows
            // are downloaded again next time.
            downloaded.Clear();
        }

        public bool GetTDefVipDis() { return Down("TDefVipDis"); }
        public bool GetTDefVipType() { return Down("TDefVipType"); }
        public bool GetTSysUser() { return Down("TSysUser"); }
        public bool GetTDefEmp() { return Down("TDefEmp"); }
        public bool GetTDefPayWay() { return Down("TDefPayWay"); }
        public bool GetTDefPosDisNew() { return Down("TDefPosDis"); }
        public bool GetTDefStore() { return Down("TDefStore"); }
        public bool GetTDefSku() { return Down("TDefSku"); }
        public bool GetTDefStyle() { return Down("TDefStyle"); }
        public bool GetTAccStylePrice() { return Down("TAccStylePrice"); }
        public bool GetTDefVip() { return Down("TDefVip"); }
        public bool GetTDefVouchers() { return Down("TDefVouchers"); }

        private bool Down(string serverTable)
        {
            // The lookup sits outside the try, so an unknown name would throw to the caller. The
            // Get… methods pass only names that are in Tables.
            DownTable t = Tables[serverTable];
            try
            {
                // A table with no sys_rowvers row makes Rows[0] throw. That exception is caught
                // below, so Down logs it and returns false.
                DataRow vers = OleDbHelp.GetDataSet("sys_rowvers", "select LastVers, NewVers from sys_rowvers where TableName = @p0",
                    serverTable).Tables[0].Rows[0];
                // Incremental only when both the mode is on and the table has keys. With byRowVers
                // true, TDefSku goes by version while TDefEmp is always replaced whole.
                bool byVers = byRowVers && t.Keys != null;
                long from = byVers ? Convert.ToInt64(vers["LastVers"]) : 0;
                // Incremental tables ask for the rows between LastVers and NewVers. The other
                // tables pass 0 for both bounds.
                DataSet ds = proxy.GetDownData(serverTable, storeId, from, byVers ? Convert.ToInt64(vers["NewVers"]) : 0);
                if (byVers)
                {
                    // Each returned row replaces the stored row with the same key values. Stored
                    // rows that are not returned are left untouched.
                    TableWriter.Write(t.LocalTable, ds.Tables[0], t.Keys, null);
                }
                else
                {
                    // Deleting everything and inserting happen in one transaction, so a failed
                    // download keeps the old contents.
                    TableWriter.Write(t.LocalTable, ds.Tables[0], null, "delete from " + t.LocalTable);
                }
                // Recorded only after the write has committed, so a failed table is never
                // advanced.
                downloaded.Add(serverTable);
                return true;
            }
            catch (Exception ex)
            {
                ClientLogManager.WriteError(ex);
                return false;
            }
        }
    }
}
