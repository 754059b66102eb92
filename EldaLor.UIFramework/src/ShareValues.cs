/*
 * Static slot handing the startup screen's License server connection to the main window.
 */
using Blink.SocketLibrary;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 启动画面交给主窗口的License服务器连接
    /// </summary>
    public static class ShareValues
    {
        public static ClientConnection Connection;
    }
}
