/*
 * Polls connectivity every CHECKINTERVAL milliseconds on a thread-pool timer and stores the result
 * in XmlAppConfig.PcOnlineNow. The status dot is then drawn from that stored value.
 */
using System.Drawing;
using System.Threading;
using pos.ClientConfig;

namespace pos.WinFacade
{
    /// <summary>
    /// 定时检测是否在线，结果保存到应用设置的联网状态
    /// </summary>
    public class CheckOnlineTimerObject
    {
        /// <summary>
        /// 检测间隔（毫秒）
        /// </summary>
        public const int CHECKINTERVAL = 60000;

        /// <summary>
        /// Kept in a field so the timer stays referenced and keeps firing.
        /// </summary>
        private Timer timer;

        /// <param name="checkNow">立即检测一次再开始定时</param>
        public void StartTimer(bool checkNow)
        {
            if (checkNow)
            {
                // Runs synchronously on the caller's thread, so it can block for up to the
                // 5-second request timeout.
                this.CheckOnline(null);
            }
            this.timer = new Timer(this.CheckOnline, null, CHECKINTERVAL, CHECKINTERVAL);
        }

        private void CheckOnline(object state)
        {
            XmlAppConfig.PcOnlineNow = CheckOnlineHelper.CheckInterNet();
            XmlAppConfig.LoadPcOnline();
        }

        /// <summary>
        /// 在线为绿色圆点，离线为灰色圆点
        /// </summary>
        public Image GetOnLineImage()
        {
            // A new bitmap is made on every call, and the caller owns it.
            Bitmap bmp = new Bitmap(48, 48);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(XmlAppConfig.PcOnlineNow ? Brushes.LimeGreen : Brushes.Gray, 8, 8, 32, 32);
            }
            return bmp;
        }
    }
}
