/*
 * Base class for dockable business windows; it adds only the IsAlwaysShow flag to DockContent.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 可停靠业务窗口的基类
    /// </summary>
    public class DockFormBase : DockContent
    {
        /// <summary>
        /// 总是显示：关闭窗口、全部关闭时不关闭
        /// </summary>
        public bool IsAlwaysShow;

        public DockFormBase()
        {
        }
    }
}
