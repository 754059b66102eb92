/*
 * Opens forms as docked panes inside the host's main dock panel, as a document tab by default.
 */
using EldaLor.ModuleServiceFramework;
using WeifenLuo.WinFormsUI.Docking;

namespace pos.WinFacade
{
    /// <summary>
    /// 在主窗口的停靠面板中显示窗口
    /// </summary>
    public static class FormHelper
    {
        /// <summary>
        /// 作为文档显示
        /// </summary>
        public static void MyShowForm(IMainApplication host, DockContent frm)
        {
            MyShowForm(host, frm, DockState.Document);
        }

        public static void MyShowForm(IMainApplication host, DockContent frm, DockState state)
        {
            // Activate makes the pane that was just shown the active one.
            frm.Show(host.MainPanel, state);
            frm.Activate();
        }
    }
}
