/*
 * Extends a WinForms tree node with organization fields and collects store nodes from neighbouring
 * levels of the tree. Each collector appends to the caller's list without clearing it, so results
 * from several calls accumulate. Child nodes that are not OrgTreeNode are skipped.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 组织机构树节点：公司、经销商或门店
    /// </summary>
    public class OrgTreeNode : TreeNode
    {
        public OrgTreeNode()
            : base()
        {
        }

        /// <summary>
        /// 机构编号（公司、经销商为BuyerId，门店为Store）
        /// </summary>
        public string OrgId;
        public OrganizationType OrgType;
        public string OrgName;
        public bool OrgClosed;
        /// <summary>
        /// 门店节点上当前用户的P001权限值
        /// </summary>
        public long OrgPri;

        /// <summary>
        /// 本机构直属的门店
        /// </summary>
        public void GetChildStores(ref List<OrgTreeNode> nodes)
        {
            // Only immediate children are checked; stores deeper down are not included.
            foreach (TreeNode tn in this.Nodes)
            {
                OrgTreeNode node = tn as OrgTreeNode;
                if (null != node && node.OrgType == OrganizationType.Store)
                {
                    nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// 下级公司的门店
        /// </summary>
        /// <param name="direct">true只取直接下级公司，false取所有下级公司</param>
        public void GetChildBuyerStores(bool direct, ref List<OrgTreeNode> nodes)
        {
            foreach (TreeNode tn in this.Nodes)
            {
                OrgTreeNode node = tn as OrgTreeNode;
                // Every non-store child is treated as a company. With direct false, the walk goes
                // depth first, so a child's own stores come before those of its descendants.
                if (null == node || node.OrgType == OrganizationType.Store) continue;
                node.GetChildStores(ref nodes);
                if (!direct)
                {
                    node.GetChildBuyerStores(false, ref nodes);
                }
            }
        }

        /// <summary>
        /// 上级公司的门店
        /// </summary>
        /// <param name="direct">true只取直接上级公司，false取所有上级公司</param>
        public void GetUpBuyerStores(bool direct, ref List<OrgTreeNode> nodes)
        {
            // Stops at the root or at a plain TreeNode parent. Each ancestor adds its direct
            // stores, which include this node itself when it is a store.
            OrgTreeNode node = this.Parent as OrgTreeNode;
            if (null == node) return;
            node.GetChildStores(ref nodes);
            if (!direct)
            {
                node.GetUpBuyerStores(false, ref nodes);
            }
        }

        public override object Clone()
        {
            // The organization fields are copied here because TreeNode.Clone knows nothing about
            // them.
            OrgTreeNode node = (OrgTreeNode)base.Clone();
            node.OrgId = this.OrgId;
            node.OrgType = this.OrgType;
            node.OrgName = this.OrgName;
            node.OrgClosed = this.OrgClosed;
            node.OrgPri = this.OrgPri;
            return node;
        }
    }
}
