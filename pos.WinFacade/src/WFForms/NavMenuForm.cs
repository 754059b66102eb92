/*
 * Hosts the menu tree that PrepareData fills. When a function node is double-clicked, it opens or
 * brings forward that directory's window inside MdiParentForm. Each window it creates gets the
 * directory id as its Tag. A later double-click compares against that Tag to activate the existing
 * window instead of opening a second one. The node's ChildType must be a DockContent type with a
 * public parameterless constructor, because Activator.CreateInstance builds it from the type
 * alone.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.ModuleServiceFramework;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using WeifenLuo.WinFormsUI.Docking;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 导航菜单：当前用户有权限的系统目录树；双击功能节点打开该目录对应的窗口
    /// </summary>
    public class NavMenuForm : DockFormBase
    {
        private MenuTreeControl treeMenu;

        public NavMenuForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开的窗口在此主窗口中显示
        /// </summary>
        public Form MdiParentForm { get; set; }

        /// <summary>
        /// 按当前用户的权限生成当前子系统的菜单树
        /// </summary>
        public void PrepareData()
        {
            this.treeMenu.InitGroups();
        }

        private void treeMenu_MySysTreeNodeDoubleClicked(object sender, MyTreeNodeDoubleClickedEventArgs e)
        {
            SysTreeItemData item = (SysTreeItemData)e.TagData;
            // Without a main window nothing opens, so MdiParentForm must be set before the tree is
            // used.
            if (null == this.MdiParentForm) return;

            // 该目录的窗口已打开时只激活
            foreach (Form child in this.MdiParentForm.MdiChildren)
            {
                // This matches the Tag given to windows created below; an MDI child with any other
                // Tag never matches.
                if (item.DirId.Equals(child.Tag))
                {
                    child.Activate();
                    return;
                }
            }

            Type formType = e.ChildType;
            // A node with no type, or with a type that is not DockContent, only gets a warning
            // naming the menu.
            if (null == formType || !typeof(DockContent).IsAssignableFrom(formType))
            {
                MsgBoxHelper.ShowWarning("菜单“" + item.DirName + "”没有对应的功能窗口。");
                return;
            }
            DockContent form = (DockContent)Activator.CreateInstance(formType);
            form.Tag = item.DirId;
            form.Text = item.DirName;
            form.TabText = item.DirName;
            // MdiParentForm is cast to IMainApplication here, so the main window must implement it
            // or the cast throws.
            FormHelper.MyShowForm((IMainApplication)this.MdiParentForm, form);
        }

        private void InitializeComponent()
        {
            this.treeMenu = new MenuTreeControl();
            this.SuspendLayout();
            // 
            // treeMenu
            // 
            this.treeMenu.Dock = DockStyle.Fill;
            this.treeMenu.MySysTreeNodeDoubleClicked += new EventHandler<MyTreeNodeDoubleClickedEventArgs>(this.treeMenu_MySysTreeNodeDoubleClicked);
            // 
            // NavMenuForm
            // 
            this.ClientSize = new System.Drawing.Size(200, 500);
            this.Controls.Add(this.treeMenu);
            this.Text = "导航菜单";
            this.TabText = "导航菜单";
            this.ResumeLayout(false);
        }
    }
}
