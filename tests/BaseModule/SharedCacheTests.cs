/*
 * Exercises the shared cache as a whole: how many cache keys there are, what each loads, role
 * filtering per user, the subsystem text, refreshing after a database change, and keeping old data
 * when the database cannot be reached. The constructor restores the database directory, the user
 * and the subsystem before each test, because these are static and the tests change them. Reloads
 * made with RefreshUpdateNoThd are asserted at once, while changes picked up by Refresh and
 * RefreshAll are polled with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.ServerDataModels;
using Xunit;

namespace Program.Tests.BaseModule
{
    public class SharedCacheTests
    {
        private static readonly string dataDir = TestDb.CreateHeadOffice();

        public SharedCacheTests()
        {
            TestDb.UseDataDirectory(dataDir);
            CommonGlobal.UserId = "ADMIN";
            CommonGlobal.CurrentSubSystem = ENumSubSystemCode.EK_ZAZN_POS;
        }

        private static void Reload(string key)
        {
            SharedCacheData.CacheItems[key].RefreshUpdateNoThd();
        }

        private static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).OrderBy(s => s).ToArray();
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times with 100 ms pauses, about ten seconds, and stops early once
            // the condition holds; the final assertion checks once more so that a timeout fails
            // the test.
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition());
        }

        [Fact]
        public void EveryCacheKeyLoadsItsTablesWithItsGivenSql()
        {
            // Nineteen registered keys; adding or removing a cache item changes this count.
            Assert.Equal(19, SharedCacheData.CacheItems.Count);
            foreach (KeyValuePair<string, CacheItem> pair in SharedCacheData.CacheItems)
            {
                pair.Value.RefreshUpdateNoThd();
                // The key is the assertion message, so a failure names the cache that produced no
                // value.
                Assert.True(null != pair.Value.GetValue(), pair.Key);
            }

            Assert.Equal("True", SharedData.DataTSysParameter.TSysParm.FindByParmId("D0130").ParmValue);
            Assert.Equal(new[] { "ST001", "ST002" }, Column(SharedData.DataCacheTDefStyle.TDefStyle, "Style"));
            // The out-of-date style and SKU caches hold different rows from the current ones,
            // which tells the two queries apart.
            Assert.Equal(new[] { "ST900" }, Column(SharedData.DataCacheTDefStyleOutDate.TDefStyle, "Style"));
            Assert.Equal(new[] { "ST00101L", "ST00101M", "ST00102M", "ST00201L" }, Column(SharedData.DataCacheTDefSku.TDefSku, "Sku"));
            Assert.Equal(new[] { "ST90002M" }, Column(SharedData.DataCacheTDefSkuOutDate.TDefSku, "Sku"));
            // ADMIN's role privileges are four rows, all of role R01; the next test shows U01
            // getting R02 instead.
            Assert.Equal(new[] { "R01", "R01", "R01", "R01" }, Column(SharedData.DataTSysRolePri.TSysRolePri, "RoleId"));
            Assert.Equal(5, SharedCacheData.GetValue<DataTable>("MyVDefSkuCache").Rows.Count);
            Assert.Equal(5, SharedCacheData.GetValue<MyBillRetailData>("MyTDefPayWayCache").TDefPayWay.Rows.Count);
        }

        [Fact]
        public void RoleCacheHoldsOnlyTheLoggedInUsersRoles()
        {
            CommonGlobal.UserId = "U01";
            Reload(MyRoleCache.CACHEKEY);
            Assert.Equal(new[] { "R02" }, Column(SharedData.DataTSysRolePri.TSysRolePri, "RoleId"));
        }

        [Fact]
        public void SubSystemTextNamesTheCurrentSubsystemOrIsEmpty()
        {
            Assert.Equal("POS前台系统", SharedData.GetSubSystemText());
            // 99 is a subsystem code with no name, so the text falls back to empty.
            CommonGlobal.CurrentSubSystem = 99;
            Assert.Equal(string.Empty, SharedData.GetSubSystemText());
        }

        [Fact]
        public void RefreshAndRefreshAllPickUpChangedRows()
        {
            Reload(MySysParameterCache.CACHEKEY);
            Reload(MyTDefStyleCache.CACHEKEY);
            // The update goes straight to the database, so the cache keeps the old value until a
            // refresh reloads it.
            DirectDbHelper.ExecuteNonQuery("update TSysParm set ParmValue = @p0 where ParmId = @p1", CommandType.Text, "45", "D0109");
            // The value is then polled rather than read at once, so the assertion holds even if
            // the reload finishes after Refresh returns.
            SharedCacheData.Refresh("MySysParameterCache");
            WaitFor(() => SharedData.DataTSysParameter.TSysParm.FindByParmId("D0109").ParmValue == "45");

            DirectDbHelper.ExecuteNonQuery("update TDefStyle set StyleName = @p0 where Style = @p1", CommandType.Text, "新T恤", "ST001");
            SharedCacheData.RefreshAll();
            WaitFor(() => SharedData.DataCacheTDefStyle.TDefStyle.FindByStyle("ST001").StyleName == "新T恤");
        }

        [Fact]
        public void UnreachableDatabaseLeavesTheCachedDataInPlace()
        {
            Reload(MySysParameterCache.CACHEKEY);
            MySysParameterData before = SharedData.DataTSysParameter;
            // Pointing at a directory that does not exist makes the reload fail. The assertions
            // then show that the cached data object is kept, neither replaced nor emptied.
            TestDb.UseDataDirectory(dataDir + "missing/");
            Reload(MySysParameterCache.CACHEKEY);
            Assert.Same(before, SharedData.DataTSysParameter);
            Assert.NotNull(before.TSysParm.FindByParmId("D0130"));
        }
    }
}
