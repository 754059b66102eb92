/*
 * Sets a small fixed tool window centred on its parent, with no minimize, maximize or taskbar
 * button. KeyPreview lets the form see keys before its focused control does.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 非模式的查找窗口基类：小工具窗口，总在所属窗口之上，不显示在任务栏
    /// </summary>
    public class PopupFindFormBase : Form
    {
        public PopupFindFormBase()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
        }
    }
}
