/*
 * A TreeView holding the menu entries the current user may open. InitGroups builds the tree from
 * the first root directory. Double-clicking a function node looks up that directory's FormName in
 * TSysDir and raises MySysTreeNodeDoubleClicked with the type resolved from that name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.ServerDataModels;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 系统菜单树：当前用户在当前子系统中有权限的系统目录（由MenuTreeHelper生成）；
    /// 双击功能节点时报告该目录对应的窗口类型
    /// </summary>
    public class MenuTreeControl : TreeView
    {
        public event EventHandler<MyTreeNodeDoubleClickedEventArgs> MySysTreeNodeDoubleClicked;

        public MenuTreeControl()
        {
            // Keeps the selected node highlighted when the tree loses focus.
            this.HideSelection = false;
        }

        /// <summary>
        /// 按当前用户的权限生成当前子系统的菜单树
        /// </summary>
        public void InitGroups()
        {
            DataView roots = MenuTreeHelper.GetTreeRoots();
            // With no root directory the tree is left as it is.
            if (null == roots || roots.Count == 0) return;
            // Only the first root row is used, even when several are returned.
            MenuTreeHelper.GenerateSystemTree(this, roots[0]["DirId"].ToString());
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            // The base call runs first so ordinary NodeMouseDoubleClick handlers still fire.
            base.OnNodeMouseDoubleClick(e);
            SysTreeItemData item = e.Node.Tag as SysTreeItemData;
            // Group nodes, nodes without SysTreeItemData, and the case of no subscriber all end
            // here.
            if (null == item || !item.IsNode || null == MySysTreeNodeDoubleClicked) return;

            MySysDirData dirData = SharedData.DataTSysSystemInfo;
            DataRow row = null == dirData ? null : dirData.TSysDir.Rows.Find(item.DirId);
            string formName = null == row ? "" : Convert.ToString(row["FormName"]);
            // Type.GetType returns null for a name it cannot resolve, so a missing row or unknown
            // form still raises the event with a null ChildType.
            MySysTreeNodeDoubleClicked(this, new MyTreeNodeDoubleClickedEventArgs(Type.GetType(formName), item));
        }
    }
}
