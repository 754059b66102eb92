/*
 * Welcome page that fills its labels on load. The title shows the current subsystem name, and the
 * text block shows the store id and name, the operator id and name, and today's date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.UtilityLibrary;
using pos.Win32UICommon;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 我的桌面：当前子系统、门店、操作员和登录日期
    /// </summary>
    public class StartDesktopForm : DockFormBase
    {
        private Label labelWelcome;
        private Label labelInfo;

        public StartDesktopForm()
        {
            InitializeComponent();
        }

        private void StartDesktopForm_Load(object sender, EventArgs e)
        {
            this.labelWelcome.Text = "欢迎使用" + SharedData.GetSubSystemText();
            // These values are read only on load, so a later change of store or operator shows
            // only when the page loads again. "dddd" gives the full weekday name in the current
            // culture.
            this.labelInfo.Text = "门店：[" + GlobalVars.StoreId + "]" + GlobalVars.StoreName + "\r\n\r\n"
                + "操作员：[" + CommonGlobal.UserId + "]" + CommonGlobal.UserName + "\r\n\r\n"
                + "日期：" + DateTime.Today.ToString("yyyy年M月d日 dddd");
        }

        /// <summary>
        /// The Fill label is added before the Top label, so the title docks first at the top and
        /// the info block fills the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelWelcome = new Label();
            this.labelInfo = new Label();
            this.SuspendLayout();
            // 
            // labelWelcome
            // 
            this.labelWelcome.Dock = DockStyle.Top;
            this.labelWelcome.Font = new Font("SimSun", 20F, FontStyle.Bold);
            this.labelWelcome.ForeColor = Color.SteelBlue;
            this.labelWelcome.Height = 80;
            this.labelWelcome.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = DockStyle.Fill;
            this.labelInfo.Font = new Font("SimSun", 12F);
            this.labelInfo.Padding = new Padding(40, 20, 0, 0);
            // 
            // StartDesktopForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelWelcome);
            this.Text = "我的桌面";
            this.TabText = "我的桌面";
            this.Load += new EventHandler(this.StartDesktopForm_Load);
            this.ResumeLayout(false);
        }
    }
}
