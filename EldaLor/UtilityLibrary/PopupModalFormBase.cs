/*
 * Sets dialog defaults: a fixed dialog border, centring on the parent, no minimize or maximize
 * box, and no taskbar button.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 模式弹出窗口的基类：固定边框，居中于父窗口，不显示在任务栏
    /// </summary>
    public class PopupModalFormBase : Form
    {
        public PopupModalFormBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
