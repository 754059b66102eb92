/*
 * Filters a copy of the user's store data in place. A row survives only if it passes three tests
 * in turn: it is in the organization-tree stores reached from the current buyer under
 * StoreRelation, it is open unless IncClosed is set, and the user's P001 permission value shares a
 * bit with StorePri. Set the two fields, then call DoRefresh. StoreData and StoreList then read
 * the remaining rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EldaLor.CommonConfig;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 用户可用的店仓：组织机构树中用户有店仓权限(P001)的店仓，
    /// 再按店仓关系(StoreRelation，从当前用户所属公司找，见OrganizationTree.GetStores)、
    /// 数据权限位(StorePri，与P001权限值按位与)及是否包括停用店仓(IncClosed)取舍
    /// </summary>
    public class StorePriProcessor
    {
        public UserStoreRelation StoreRelation = UserStoreRelation.None;
        public UserStoreDataPri StorePri = UserStoreDataPri.None;
        /// <summary>
        /// Only DoRefresh(true) fills this, and only when the tree cache exists. Until then
        /// DoRefresh(false) does nothing.
        /// </summary>
        private MyStoreData _storedata = null;

        /// <summary>
        /// 处理后的店仓数据（副本）
        /// </summary>
        public MyStoreData StoreData
        {
            get { return _storedata; }
        }

        /// <summary>
        /// 店仓列表，每项为“[店仓]店仓名称”
        /// </summary>
        public List<string> StoreList
        {
            get
            {
                List<string> list = new List<string>();
                // Returns an empty list before any data has been loaded.
                if (null == _storedata) return list;
                for (int i = 0; i < _storedata.TDefStore.Count; i++)
                {
                    list.Add("[" + _storedata.TDefStore[i].Store + "]" + _storedata.TDefStore[i].StoreName);
                }
                return list;
            }
        }

        /// <summary>
        /// useDefaultData为true时从组织机构树缓存重新取店仓，否则对已有的StoreData再处理
        /// </summary>
        public void DoRefresh(bool useDefaultData)
        {
            OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>(MyOrgTreeCache.CACHEKEY);
            if (useDefaultData)
            {
                if (null == tree) return;
                // Working on a copy keeps the deletions below out of the cached tree data.
                _storedata = tree.UserStoreData.Copy() as MyStoreData;
            }
            // Without the tree, already loaded data is left unfiltered.
            if (null == _storedata || null == tree) return;

            // The CanOrig, CanDest and IncClosed bits are removed before GetStores. With no buyer
            // id, nodes stays null and the relation test passes every row.
            List<OrgTreeNode> nodes = string.IsNullOrEmpty(CommonGlobal.BuyerId) ? null : tree.GetStores(CommonGlobal.BuyerId, StoreRelation & ~(UserStoreRelation.CanOrig | UserStoreRelation.CanDest | UserStoreRelation.IncClosed));
            List<string> inRelation = new List<string>();
            // Ids are upper-cased and trimmed on both sides so the comparison ignores case and
            // padding.
            if (null != nodes) foreach (OrgTreeNode n in nodes) inRelation.Add(n.OrgId.ToUpper().Trim());

            // Walking backwards keeps the remaining indexes valid if Delete removes a row
            // outright.
            for (int i = _storedata.TDefStore.Count - 1; i >= 0; i--)
            {
                MyStoreData.TDefStoreRow row = _storedata.TDefStore[i];
                if (row.RowState == DataRowState.Deleted) continue;
                bool keep = null == nodes || inRelation.Contains(row.Store.ToUpper().Trim());
                // A DBNull Closed counts as open. Any non-zero value drops the row unless
                // IncClosed is set.
                if (keep && (StoreRelation & UserStoreRelation.IncClosed) == 0 && !(row["Closed"] is DBNull) && row.Closed != 0) keep = false;
                if (keep && StorePri != UserStoreDataPri.None)
                {
                    MyUserPriData.TSysUserDataPriRow pri = tree.UserPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId, "P001", row.Store);
                    // With PriValue 5 (binary 101), a StorePri of 4 gives 5 & 4 = 4 and keeps the
                    // row, while 2 gives 0 and drops it. A missing P001 row also drops it.
                    keep = null != pri && (pri.PriValue & (long)StorePri) > 0;
                }
                if (!keep) row.Delete();
            }
            // AcceptChanges removes the deleted rows for good, so StoreList and StoreData see only
            // the stores kept.
            _storedata.AcceptChanges();
        }
    }
}
