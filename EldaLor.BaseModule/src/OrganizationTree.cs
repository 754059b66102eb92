/*
 * Builds a TreeView of the company hierarchy, with each company's stores as child nodes, and
 * answers lookups over it. The three Init methods fill the company, store and privilege datasets
 * from local data-access interfaces. InitUserTree then builds the tree from those datasets, so it
 * must run after them. Stores are limited to those where the current user holds a P001 privilege
 * above 0, and each store node carries that privilege value. FindNodeByBuyerId and
 * FindNodeByStoreId search the built tree. GetStores picks stores around the logged-in company
 * according to UserStoreRelation flags.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>       
    /// 客户端组织机构树(提供显示及人员权限查找功能)
    /// </summary>
    public class OrganizationTree : System.Windows.Forms.TreeView
    {
        /// <summary>
        /// 默认总部编号
        /// </summary>
        public const string BUYERUPDEFAULT = "WELLATIX";
        /// <summary>
        /// The three datasets are filled by the Init methods, read when the tree is built, and
        /// exposed read-only through the properties below.
        /// </summary>
        private EldaLor.ServerDataModels.MyBuyerData buyerdata = new EldaLor.ServerDataModels.MyBuyerData();//客官端公司信息集
        private EldaLor.ServerDataModels.MyStoreData storedata = new EldaLor.ServerDataModels.MyStoreData();//客户端门店信息集
        private EldaLor.ServerDataModels.MyUserPriData updata = new EldaLor.ServerDataModels.MyUserPriData();//客户端用户权限集
        
        #region 相关改动
        /// <summary>
        /// 构造函数
        /// </summary>
        public OrganizationTree()
            : base()
        {
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value stays inside an SQL string literal. For example,
            // ab'c becomes ab''c, and null becomes an empty string.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// 初始化客户端公司数据集
        /// </summary>
        public void InitUserBuyer()
        {
            // Cleared first, so repeated calls replace the rows instead of adding duplicates.
            this.buyerdata.Clear();
            // All companies are loaded; unlike stores, they are not filtered by user.
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(buyerdata.TDefBuyer.TableName, this.buyerdata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefBuyer>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefBuyer());

        }
        /// <summary>
        /// 初始化客户端门店数据集
        /// </summary>
        public void InitUserStore()
        {
            // Clears every table in the store dataset before the loads below refill them.
            this.storedata.Clear();
            // Keeps only stores listed in tsysuserdatapri for the current user with type P001 and
            // a value above 0.
            string sql = @"select * from tdefstore where store in (
  select dataid from tsysuserdatapri 
  where pritype = 'P001' and privalue > 0 and  userid = '" + EscapeSql(EldaLor.CommonConfig.CommonGlobal.UserId) + "')";
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefStore.TableName, this.storedata,
                                                EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                    EldaLor.CommonFunction.DataInvokeMode.Local).GetDataBySql_TDefStore(sql));

            // The same P001 filter is applied to taccstore rows, so they cover the same stores as
            // tdefstore.
            string strSql = @"select * from taccstore where store in (
  select dataid from tsysuserdatapri 
  where pritype = 'P001' and privalue > 0 and  userid = '" + EscapeSql(EldaLor.CommonConfig.CommonGlobal.UserId) + "')";
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TAccStore.TableName, this.storedata,
                    EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                    EldaLor.CommonFunction.DataInvokeMode.Local).GetDataBySql_TAccStore(strSql));

            // Lookup tables such as areas, store types, flags, provinces and cities are loaded in
            // full, without a user filter.
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefArea.TableName, this.storedata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefArea());
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefStoreType.TableName, this.storedata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefStoreType());
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefStoreFlag.TableName, this.storedata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefStoreFlag());
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefProvince.TableName, this.storedata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefProvince());
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(storedata.TDefCity.TableName, this.storedata,
                                               EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.ITDefStore>(
                                                   EldaLor.CommonFunction.DataInvokeMode.Local).GetDataAll_TDefCity());
        }
        /// <summary>
        /// 初始化客户端用户权限数据集
        /// </summary>
        public void InitUserPri()
        {
            updata.Clear();
            // Loads every privilege type with a value above 0 for the current user.
            // GenerateNodeBuyer reads the P001 rows from here to set OrgPri, so this must run
            // before InitUserTree.
            string sql = @"select * from tsysuserdatapri 
  where privalue > 0 and  userid = '" + EscapeSql(EldaLor.CommonConfig.CommonGlobal.UserId) + "'";
            EldaLor.CommonFunction.SharedConvert.ConvertDataSet(updata.TSysUserDataPri.TableName, this.updata,
                                                EldaLor.DataInvokeTool.SharedInvoke.GetInvokeType<EldaLor.ItfLogicEntity.IUserPri>(
                                                    EldaLor.CommonFunction.DataInvokeMode.Local).GetDataBySql_TSysUserDataPri(sql));
        }
        /// <summary>
        /// 初始化客户端用户权限数据集
        /// </summary>
        public void InitUserTree()
        {
            //读取公司树
            this.Nodes.Clear();
            // The root is the company whose parent column equals BUYERUPDEFAULT; if several match,
            // only the first is used.
            DataRow[] rows = this.buyerdata.TDefBuyer.Select(this.buyerdata.TDefBuyer.BuyerUpColumn.ColumnName + "='" + OrganizationTree.BUYERUPDEFAULT + "' ");
            // With no such company the tree stays empty, because Nodes was already cleared.
            if (rows == null || rows.Length == 0) return;

            EldaLor.ServerDataModels.MyBuyerData.TDefBuyerRow row = rows[0] as EldaLor.ServerDataModels.MyBuyerData.TDefBuyerRow;
            if (null == row) return;

            // The root is typed Company and lower levels Buyer. Text and Tag both hold the id, not
            // the name.
            OrgTreeNode node = new OrgTreeNode();
            node.OrgId = row.BuyerId;
            node.OrgType = OrganizationType.Company;
            node.OrgName = row.BuyerName;
            node.OrgClosed = Convert.ToBoolean(row.StopStatus);
            node.Text = node.OrgId;
            node.Tag = node.OrgId;
            this.Nodes.Add(node);

            this.GenerateNodeBuyer(node, this.buyerdata, this.storedata);
        }

        /// <summary>
        /// 生成公司树
        /// </summary>
        /// <param name="node"></param>
        /// <param name="buyerdata"></param>
        /// <param name="storedata"></param>
        private void GenerateNodeBuyer(OrgTreeNode node, EldaLor.ServerDataModels.MyBuyerData buyerdata, EldaLor.ServerDataModels.MyStoreData storedata)
        {
            //本公司增加门店
            for (int i = 0; i < storedata.TDefStore.Count; i++)
            {
                // Compares ids ignoring case and surrounding spaces. All stores are scanned for
                // every company node.
                if (storedata.TDefStore[i].BuyerId.ToUpper().Trim() == node.OrgId.ToUpper().Trim())
                {
                    OrgTreeNode node1 = new OrgTreeNode();
                    node1.OrgId = storedata.TDefStore[i].Store;
                    node1.OrgType = OrganizationType.Store;
                    node1.OrgName = storedata.TDefStore[i].StoreName;
                    node1.OrgClosed = Convert.ToBoolean(storedata.TDefStore[i].Closed);
                    node1.Text = node1.OrgId;
                    node1.Tag = node1.OrgId;

                    // Privilege is looked up by (current user, "P001", store id); when no row is
                    // found, OrgPri keeps its default.
                    EldaLor.ServerDataModels.MyUserPriData.TSysUserDataPriRow updataRow = UserPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(EldaLor.CommonConfig.CommonGlobal.UserId, "P001", node1.OrgId);
                    if (null != updataRow)
                    {
                        node1.OrgPri = updataRow.PriValue;
                    }

                    node.Nodes.Add(node1);
                }
            }
            //下级公司
            DataRow[] rows = buyerdata.TDefBuyer.Select(this.buyerdata.TDefBuyer.BuyerUpColumn.ColumnName + "='" + node.OrgId + "' ");
            if (rows == null || rows.Length == 0) return;

            for (int i = 0; i < rows.Length; i++)
            {
                EldaLor.ServerDataModels.MyBuyerData.TDefBuyerRow row = rows[i] as EldaLor.ServerDataModels.MyBuyerData.TDefBuyerRow;
                if (null == row) continue;

                OrgTreeNode node1 = new OrgTreeNode();
                node1.OrgId = row.BuyerId;
                node1.OrgType = OrganizationType.Buyer;
                node1.OrgName = row.BuyerName;
                node1.OrgClosed = Convert.ToBoolean(row.StopStatus);
                node1.Text = node1.OrgId;
                node1.Tag = node1.OrgId;

                node.Nodes.Add(node1);
                // Recursion depth equals the depth of the parent chain in TDefBuyer.
                this.GenerateNodeBuyer(node1, buyerdata, storedata);
            }
        }
        #endregion

        #region 属性   
        /// <summary>
        /// 客官端公司信息集
        /// </summary>
        public EldaLor.ServerDataModels.MyBuyerData UserBuyerData
        {
            get { return this.buyerdata; }
        }

        /// <summary>
        /// 客户端门店信息集
        /// </summary>
        public EldaLor.ServerDataModels.MyStoreData UserStoreData
        {
            get { return this.storedata; }
        }

        /// <summary>
        /// 客户端用户权限集
        /// </summary>
        public EldaLor.ServerDataModels.MyUserPriData UserPriData
        {
            get { return this.updata; }
        }

        /// <summary>
        /// 根据ID查找公司节点
        /// </summary>
        /// <param name="buyerid"></param>
        /// <returns></returns>
        public OrgTreeNode FindNodeByBuyerId(string buyerid)
        {
            // An empty tree gives null.
            if (this.Nodes.Count == 0) return null;
            OrgTreeNode node = this.Nodes[0] as OrgTreeNode;
            if (null == node) return null;

            // Checks the root and then only its direct non-store children, so a company two or
            // more levels down is not found and null is returned.
            if (node.OrgId.ToUpper().Trim() == buyerid.ToUpper().Trim())
            {
                return node;
            }
            else
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    OrgTreeNode node1 = node.Nodes[i] as OrgTreeNode;
                    if (null == node1) continue;
                    if (node1.OrgType == OrganizationType.Store)
                        continue;
                    if (node1.OrgId.ToUpper().Trim() == buyerid.ToUpper().Trim())
                    {
                        return node1;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 根据ID查找门店节点
        /// </summary>
        /// <param name="storeid"></param>
        /// <returns></returns>
        public OrgTreeNode FindNodeByStoreId(string storeid)
        {
            if (this.Nodes.Count == 0) return null;
            OrgTreeNode node = this.Nodes[0] as OrgTreeNode;
            if (null == node) return null;

            // The root is tested first against the store id, even though the root is a company
            // node.
            if (node.OrgId.ToUpper().Trim() == storeid.ToUpper().Trim())
            {
                return node;
            }
            else
            {
                // The search continues below every level, not just the root's children.
                return FindStoreNode(node.Nodes, storeid);
            }
        }

        private static OrgTreeNode FindStoreNode(TreeNodeCollection nodes, string storeid)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                OrgTreeNode node1 = nodes[i] as OrgTreeNode;
                if (null == node1) continue;
                // Returns the first matching store in depth-first order, so with duplicate ids the
                // one under the earliest branch wins.
                if (node1.OrgType == OrganizationType.Store && node1.OrgId.ToUpper().Trim() == storeid.ToUpper().Trim())
                {
                    return node1;
                }
                OrgTreeNode found = FindStoreNode(node1.Nodes, storeid);
                if (null != found) return found;
            }
            return null;
        }

        /// <summary>
        /// 根据门店关联销售范围获取指定公司下的门店
        /// </summary>
        /// <param name="buyerid"></param>
        /// <param name="storeRelation"></param>
        /// <returns></returns>
        public List<OrgTreeNode> GetStores(string buyerid, UserStoreRelation storeRelation)
        {
            //复制一份本对象
            OrganizationTree tree = new OrganizationTree();
            // Works on cloned root nodes, so the returned nodes belong to the copy, not to this
            // control's Nodes.
            for (int i = 0; i < this.Nodes.Count; i++)
            {
                OrgTreeNode node = this.Nodes[i].Clone() as OrgTreeNode;
                if (null == node) continue;
                tree.Nodes.Add(node);
            }

            // Starts from the logged-in company in CommonGlobal.BuyerId. Because FindNodeByBuyerId
            // only reaches the root and its direct subsidiaries, a deeper company gives null.
            OrgTreeNode node1 = tree.FindNodeByBuyerId(EldaLor.CommonConfig.CommonGlobal.BuyerId);
            if (null == node1) return null;

            List<OrgTreeNode> nodes = new List<OrgTreeNode>();
            // None behaves like Self plus ChildStore: the company's own stores, then the stores of
            // its subsidiaries.
            if (storeRelation == UserStoreRelation.None)
            {
                //默认是本店＋子公司
                node1.GetChildStores(ref nodes);
                node1.GetChildBuyerStores(true, ref nodes);
            }
            // Each flag is tested on its own and appends to the same list in this fixed order, so
            // combined flags gather the union in sequence.
            if ((storeRelation & UserStoreRelation.Self) > 0)
            {
                node1.GetChildStores(ref nodes);
            }
            if ((storeRelation & UserStoreRelation.ChildStore) > 0)
            {
                node1.GetChildBuyerStores(true, ref nodes);
            }
            if ((storeRelation & UserStoreRelation.ChildOrg) > 0)
            {
                node1.GetChildBuyerStores(false, ref nodes);
            }
            if ((storeRelation & UserStoreRelation.UpOrg) > 0)
            {
                node1.GetUpBuyerStores(false, ref nodes);
            }
            if ((storeRelation & UserStoreRelation.UpStore) > 0)
            {
                node1.GetUpBuyerStores(true, ref nodes);
            }
            // The list may be empty when no flag selects any store.
            return nodes;
        }
        #endregion

    }
}
