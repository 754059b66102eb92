/*
 * Holds the tray window's state: three run flags, plus the icons the upload service shows while
 * running or stopped.
 */
using System.Drawing;

namespace pelvoria.WinPosTrans
{
    /// <summary>
    /// 托盘窗口的状态：三个服务是否在运行，及上传服务运行、停止时的托盘图标
    /// </summary>
    public class MainFormState
    {
        /// <summary>
        /// Clone gives each instance its own icon objects, so disposing StartIcon or StopIcon never
        /// touches the shared system icons.
        /// </summary>
        public Icon StartIcon = (Icon)SystemIcons.Information.Clone();
        public Icon StopIcon = (Icon)SystemIcons.Error.Clone();

        public bool IsTransRun { get; set; }
        public bool IsNetRun { get; set; }
        public bool IsDownRun { get; set; }
    }
}
