/*
 * Opens the main window as ADMIN, asks it for the navigation-tree service and docks the tree. It
 * then double-clicks the 小票查询 entry twice, activating the desk form in between. It records the
 * pane's dock state, the QueryRefNo children and the active child. These show the pane docks on
 * the left and the second double-click reuses and reactivates the one screen instead of opening
 * another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EldaLor.ModuleServiceFramework;
using EldaLor.UtilityLibrary;
using pos.WinFacade;
using Program.Tests.POS;
using Program.Tests.Store;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Program.Tests.UIFramework
{
    /// <summary>
    /// The navigation-tree service of the main window: a docked menu tree whose entries open their screen once.
    /// </summary>
    [Collection("Servers")]
    public class NavTreeServiceTests
    {
        public NavTreeServiceTests(Servers servers)
        {
            servers.UseSettings();
        }

        /// <summary>
        /// Walks the tree depth-first in pre-order, so nested entries are found as well as
        /// top-level ones.
        /// </summary>
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes)) yield return child;
            }
        }

        [Fact]
        public void ServiceDocksTheTreeWhoseEntryOpensItsScreenThenActivatesIt()
        {
            DockState state = DockState.Unknown;
            Form[] opened = null;
            Form active = null;
            PosStartTests.RunMainWindow("ADMIN", "123", m =>
            {
                IServiceNavTree service = (IServiceNavTree)m.GetService(typeof(IServiceNavTree));
                service.AddNavTree();
                DockContent pane = FormDriver.Get<DockContent>(service, "_frm");
                state = pane.DockState;
                MenuTreeControl tree = pane.Controls.OfType<MenuTreeControl>().Single();
                // The click count of 2 marks the event as a double-click.
                TreeNodeMouseClickEventArgs click = new TreeNodeMouseClickEventArgs(All(tree.Nodes).First(n => n.Text == "小票查询"), MouseButtons.Left, 2, 0, 0);
                StoreData.Call(tree, "OnNodeMouseDoubleClick", click);
                // Moving focus to the desk form first means the second double-click must bring the
                // existing screen back to the front.
                m.deskfrm.Activate();
                StoreData.Call(tree, "OnNodeMouseDoubleClick", click);
                opened = m.MdiChildren.OfType<QueryRefNo>().ToArray();
                active = m.ActiveMdiChild;
                return true;
            });
            Assert.Equal(DockState.DockLeft, state);
            Assert.Single(opened);
            Assert.Same(opened[0], active);
            Assert.Equal("小票查询", opened[0].Text);
        }
    }
}
