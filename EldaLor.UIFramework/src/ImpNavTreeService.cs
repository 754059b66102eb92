/*
 * Shows the navigation tree as a dockable panel and opens the module window for a double-clicked
 * node. AddNavTree builds a 240-pixel-wide DockContent holding a MenuTreeControl the first time,
 * or again after that panel was disposed, and shows it in the application's main panel. Later
 * calls reuse the same panel. On a node double-click, an open MDI child with the node's type and
 * the same DirId is activated. Otherwise a new instance of that type opens as a document tab. Both
 * paths do nothing when no application was supplied.
 */
using System;
using System.Collections.Generic;
using EldaLor.ModuleServiceFramework;
using WeifenLuo.WinFormsUI.Docking;
using EldaLor.ModuleItfs;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 导航树服务实现
    /// </summary>
    public class ImpNavTreeService : IServiceNavTree
    {
        /// <summary>
        /// 应用
        /// </summary>
        private IMainApplication _application;

        /// <summary>
        /// 窗口
        /// </summary>
        private DockContent _frm = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="inputApp">输入应用</param>
        public ImpNavTreeService(IMainApplication inputApp)
        {
            _application = inputApp;
        }

        #region IServiceNavTree 成员

        /// <summary>
        /// 添加导航树
        /// </summary>
        public void AddNavTree()
        {
            // Defaults to docking the tree on the left.
            AddNavTree(DockState.DockLeft);
        }

        /// <summary>
        /// 通过状态添加导航树
        /// </summary>
        /// <param name="state">状态</param>
        public void AddNavTree(DockState state)
        {
            if (null == _application)
                return;

            if (null == _frm || _frm.IsDisposed)
            {
                _frm = new DockContent();
                _frm.Width = 240;
                foreach (Control item in _frm.Controls)
                {
                    if (item is MenuTreeControl)
                    {
                        _frm.Controls.Remove(item);
                    }
                }

                MenuTreeControl tree = new MenuTreeControl();
                tree.InitGroups();
                tree.Dock = DockStyle.Fill;

                // The handler is attached only when a new panel is built, so repeated calls do not
                // stack handlers on one tree.
                tree.MySysTreeNodeDoubleClicked += new EventHandler<MyTreeNodeDoubleClickedEventArgs>(MySysTreeNode_DoubleClickedEvent);

                _frm.Controls.Add(tree);
            }

            // This runs on every call, so an existing panel is shown again with the state passed
            // in.
            this._frm.Show(_application.MainPanel, state);
        }

        private void MySysTreeNode_DoubleClickedEvent(object sender, MyTreeNodeDoubleClickedEventArgs e)
        {
            if (null == _application)
                return;

            if (null == e.ChildType)
            {
                MsgBoxHelper.ShowWarning("没有找到节点对应程序......");
                return;
            }

            SysTreeItemData tagData = e.TagData as SysTreeItemData;
            if (null == tagData)
            {
                MsgBoxHelper.ShowWarning("节点数据错误......");
                return;
            }

            // A match needs both the node's form type and the same DirId, so one type can be open
            // several times for different nodes.
            Form[] childForms = _application.ParentMainForm.MdiChildren;
            foreach (var item in childForms)
            {
                if (item.GetType() != e.ChildType)
                    continue;

                SysTreeItemData itemTag = item.Tag as SysTreeItemData;
                if (null == itemTag)
                    continue;

                if (itemTag.DirId == tagData.DirId)
                {
                    DockFormBase frm = (DockFormBase)item;
                    frm.Activate();

                    return;
                }
            }

            // ChildType must derive from DockFormBase and have a parameterless constructor, or
            // this line throws.
            DockFormBase form = (DockFormBase)System.Activator.CreateInstance(e.ChildType);
            if (null == form)
                return;

            // Storing the node data in Tag lets the search above find this window on a later
            // double-click.
            form.Tag = tagData;
            form.Text = tagData.DirName;
            form.TabText = tagData.DirName;
            form.WindowState = FormWindowState.Maximized;

            form.Show(_application.MainPanel, DockState.Document);
        }



        #endregion
    }
}
