/*
 * Checks the organization tree cache and the store and buyer tables that the same reload fills
 * into the shared data. Each test sets the user, forces the tree cache to reload, then reads the
 * tree or those tables. The database directory is built once for the class and pointed to again
 * before every test. CommonGlobal and the cache are static state that other test classes also
 * change.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using Xunit;

namespace Program.Tests.BaseModule
{
    public class OrganizationTreeTests
    {
        /// <summary>
        /// Static, so the database is created once for all tests of the class, when the type is
        /// first used.
        /// </summary>
        private static readonly string dataDir = TestDb.CreateHeadOffice();

        public OrganizationTreeTests()
        {
            TestDb.UseDataDirectory(dataDir);
        }

        private static OrganizationTree LoadAs(string userId)
        {
            // The user is set before the reload because the tree and the shared store and buyer
            // tables are filled according to the user's store rights, as the second test shows for
            // ADMIN and U01.
            CommonGlobal.UserId = userId;
            SharedCacheData.CacheItems[MyOrgTreeCache.CACHEKEY].RefreshUpdateNoThd();
            return SharedCacheData.GetValue<OrganizationTree>(MyOrgTreeCache.CACHEKEY);
        }

        /// <summary>
        /// Ids are sorted so that the assertions do not depend on the order the tree yields its
        /// nodes.
        /// </summary>
        private static string[] Ids(IEnumerable<OrgTreeNode> nodes)
        {
            return nodes.Select(n => n.OrgId).OrderBy(s => s).ToArray();
        }

        private static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void TreeRunsFromTheCompanyToItsStoresAndBuyers()
        {
            OrganizationTree tree = LoadAs("ADMIN");
            OrgTreeNode root = (OrgTreeNode)tree.Nodes[0];
            Assert.Equal("HQ", root.OrgId);
            Assert.Equal(OrganizationType.Company, root.OrgType);
            OrgTreeNode store = (OrgTreeNode)root.Nodes[0];
            // The three values are compared as one array so that a mismatch shows them together;
            // 15L is written as a long to match OrgPri's type.
            Assert.Equal(new object[] { "S01", OrganizationType.Store, 15L }, new object[] { store.OrgId, store.OrgType, store.OrgPri });
            OrgTreeNode buyer = tree.FindNodeByBuyerId("b01");
            Assert.Equal(OrganizationType.Buyer, buyer.OrgType);
            Assert.Equal("S02", ((OrgTreeNode)buyer.Nodes[0]).OrgId);
        }

        [Fact]
        public void StoresAndBuyersFollowTheUsersStoreRights()
        {
            LoadAs("ADMIN");
            Assert.Equal(new[] { "S01", "S02" }, Column(SharedData.DataStore.TDefStore, "Store"));
            Assert.Equal(new[] { "B01", "HQ" }, Column(SharedData.DataBuyer.TDefBuyer, "BuyerId"));

            // U01's rights narrow both the defined and the accessible store tables to S02 alone,
            // so the same reload visibly filters per user.
            LoadAs("U01");
            Assert.Equal(new[] { "S02" }, Column(SharedData.DataStore.TDefStore, "Store"));
            Assert.Equal(new[] { "S02" }, Column(SharedData.DataStore.TAccStore, "Store"));
        }

        [Fact]
        public void GetStoresTakesTheStoresOfTheRelation()
        {
            OrganizationTree tree = LoadAs("ADMIN");
            // CommonGlobal.BuyerId is set to the same buyer as the argument before each call, so
            // every relation is asked from that buyer's side.
            CommonGlobal.BuyerId = "HQ";
            Assert.Equal(new[] { "S01", "S02" }, Ids(tree.GetStores("HQ", UserStoreRelation.None)));
            Assert.Equal(new[] { "S01" }, Ids(tree.GetStores("HQ", UserStoreRelation.Self)));
            Assert.Equal(new[] { "S02" }, Ids(tree.GetStores("HQ", UserStoreRelation.ChildStore)));
            CommonGlobal.BuyerId = "B01";
            Assert.Equal(new[] { "S01" }, Ids(tree.GetStores("B01", UserStoreRelation.UpStore)));
        }
    }
}
