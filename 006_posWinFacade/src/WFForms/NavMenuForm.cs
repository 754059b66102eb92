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
        private TreeView treeMenu;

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
            DataView roots = MenuTreeHelper.GetTreeRoots();
            if (null == roots || roots.Count == 0) return;
            MenuTreeHelper.GenerateSystemTree(this.treeMenu, roots[0]["DirId"].ToString());
        }

        private void treeMenu_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            SysTreeItemData item = e.Node.Tag as SysTreeItemData;
            if (null == item || !item.IsNode || null == this.MdiParentForm) return;

            // 该目录的窗口已打开时只激活
            foreach (Form child in this.MdiParentForm.MdiChildren)
            {
                if (item.DirId.Equals(child.Tag))
                {
                    child.Activate();
                    return;
                }
            }

            MySysDirData dirData = SharedData.DataTSysSystemInfo;
            DataRow row = null == dirData ? null : dirData.TSysDir.Rows.Find(item.DirId);
            string formName = null == row ? "" : Convert.ToString(row["FormName"]);
            Type formType = Type.GetType(formName);
            if (null == formType || !typeof(DockContent).IsAssignableFrom(formType))
            {
                MsgBoxHelper.ShowWarning("菜单“" + item.DirName + "”没有对应的功能窗口。");
                return;
            }
            DockContent form = (DockContent)Activator.CreateInstance(formType);
            form.Tag = item.DirId;
            form.Text = item.DirName;
            form.TabText = item.DirName;
            FormHelper.MyShowForm((IMainApplication)this.MdiParentForm, form);
        }

        private void InitializeComponent()
        {
            this.treeMenu = new TreeView();
            this.SuspendLayout();
            // 
            // treeMenu
            // 
            this.treeMenu.Dock = DockStyle.Fill;
            this.treeMenu.HideSelection = false;
            this.treeMenu.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeMenu_NodeMouseDoubleClick);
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
