/*
 * A service contract with two AddNavTree overloads; one takes the DockState to dock with.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 导航树服务：在主窗口中停靠显示系统菜单树
    /// </summary>
    public interface IServiceNavTree
    {
        void AddNavTree();

        void AddNavTree(DockState state);
    }
}
