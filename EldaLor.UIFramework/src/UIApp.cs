/*
 * Runs application start-up: it loads the configuration, then shows the login dialog modally. Only
 * on an OK result does it build the main form, publish it through GlobalMainObj.MainObj and
 * UIApp.CurrentMainForm, and start the message loop with it. Any other result closes the login
 * form and calls Application.Exit.
 */
using System.Windows.Forms;
using EldaLor.ModuleServiceFramework;
using EldaLor.UtilityLibrary;
using EldaLor.CommonConfig;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 应用入口程序
    /// </summary>
    public class UIApp
    {
        /// <summary>
        /// 启动画面
        /// </summary>
        public Form FrmObjSplash = null;

        /// <summary>
        /// 启动登陆画面
        /// </summary>
        public Form FrmObjLogin = null;

        /// <summary>
        /// 主界面
        /// </summary>
        public MainForm FrmObjMain = null;

        /// <summary>
        /// 主界面视图
        /// </summary>
        public static MainFormDefautViewer FrmViewer = new MainFormDefautViewer();

        /// <summary>
        /// 主窗口
        /// </summary>
        public static MainForm CurrentMainForm = null;

        public UIApp()
        {

        }

        /// <summary>
        /// 应用启动
        /// </summary>
        /// <param name="args">参数</param>
        public void Main(string[] args)
        {
            MyConfigSetting.InitConfig();

            // Processes pending window messages before the modal login dialog opens.
            Application.DoEvents();

            if (FrmObjLogin == null || FrmObjLogin.IsDisposed)
            {
                FrmObjLogin = new LoginForm();
            }
            
            if (FrmObjLogin.ShowDialog() != DialogResult.OK)
            {
                FrmObjLogin.Close();
                Application.Exit();
            }
            else
            {
                if (FrmObjMain == null || FrmObjMain.IsDisposed)
                {
                    FrmObjMain = new MainForm();
                }
                if (FrmObjMain != null)
                {
                    GlobalMainObj.MainObj = FrmObjMain;
                }

                FrmObjMain.WindowState = FormWindowState.Maximized;
                // Data preparation and viewer registration both happen before Application.Run, so
                // the main form is fully set up before it first appears.
                FrmObjMain.PrepareData();
                FrmObjMain.RegisterFormViewer(FrmViewer);
                
                // The login form is closed only after the main form has been prepared.
                FrmObjLogin.Close();

                UIApp.CurrentMainForm = FrmObjMain;
                Application.Run(FrmObjMain);
            }
        }
    }
}
