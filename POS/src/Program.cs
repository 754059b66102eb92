/*
 * Starts the POS client by installing global exception and assembly-load handlers, checking for
 * and loading two XML config files, initialising modules, filters and colour settings, and
 * deleting two leftover DLL files. It then opens either a serial form or the login-driven UI app.
 * Each assembly loaded after the load handler is attached is scanned for a module type, and an
 * instance of that type is loaded. Both exception handlers build the same message, log it and show
 * it in a message box, adding source and stack trace only in ThreeTire mode.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;

using EldaLor.CommonItfs;
using EldaLor.CommonConfig;
using EldaLor.ModuleServiceFramework;
using EldaLor.UIFramework;
using pos.ClientConfig;

using pos.WinWSProxy;
using pos.WinFacade;
using pos.WinFacade.WFForms;
using pos.WinFacade.posForms;


namespace POS
{
    static class Program
    {
        /// <summary>
        /// Both exception handlers read this to choose between the short message and the detailed
        /// one.
        /// </summary>
        private static ApplicatonRunMode currentRunMode = ApplicatonRunMode.TwoTire;
        private static int ArgvCount = 1;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException +=
                new ThreadExceptionEventHandler(Application_ThreadException);
            // Only assemblies loaded after this subscription raise the event, so modules in
            // assemblies already loaded at this point are not picked up here.
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
            LogHelper.RegisterLogger(new EldaLor.LogLibrary.LogManager());
            //设置信息

            CommonGlobal.CurrentSubSystem = ENumSubSystemCode.EK_ZAZN_POS;
            ArgvCount = args.Length;

            //初始化设置信息
            string filePath1 = (XmlAppConfig.MainExePath + XmlAppConfig.ConfigFileName);
            string filePath2 = (XmlPosConfig.MainExePath + XmlPosConfig.ConfigFileName);
            // Both files must exist; if either is missing the user is told and Main returns before
            // any config is read.
            bool re = File.Exists(filePath1) && File.Exists(filePath2);
            if (!re)
            {
                MessageBox.Show("配置文件不存在.");
                return;
            }

            // The && short-circuits, so if the app config fails to load, the POS config is never
            // read.
            re = XmlAppConfig.LoadXmlConfig() && XmlPosConfig.LoadXmlConfig();
            if (!re)
            {
                MessageBox.Show("读配置文件出错.");
                return;
            }

            CustomConfig.InitConfig();

            //整个应用设置这个只需要设置一次
            ModuleInitializer.Init();
            WSConstants.SetFilter();

            //XmlColor
            FormColorData data = MyColorHelper.LoadData();
            // The same loaded data fills both the display colour config and the edit colour
            // config.
            MyColorHelper.LoadColorContent(ref MyColorHelper.ColorCfgForShow, data);
            MyColorHelper.LoadColorContent(ref MyColorHelper.ColorCfgForEdit, data);

            re = File.Exists(XmlAppConfig.MainExePath + "WinFacade.exe.dll");
            if (re)
            {
                // A failed delete is only logged, and startup carries on.
                try
                {
                    File.Delete(XmlAppConfig.MainExePath + "WinFacade.exe.dll");
                }
                catch (Exception e)
                {
                    ClientLogManager.WriteError(e);
                }
            }

            re = File.Exists(XmlAppConfig.MainExePath + "pelvoria.WinPosTrans.exe.dll");
            if (re)
            {
                try
                {
                    File.Delete(XmlAppConfig.MainExePath + "pelvoria.WinPosTrans.exe.dll");
                }
                catch (Exception e)
                {
                    ClientLogManager.WriteError(e);
                }
            }

            // The ShowSerialForm setting decides whether the serial form runs in place of the
            // normal login flow.
            re = XmlAppConfig.ShowSerialForm;
            if (re)
            {
                Application.Run(new StoreSerialForm());
            }
            else
            {
                // The login form is set on the UI app before its Main is called with the
                // command-line arguments.
                UIApp uiApp = new UIApp();
                uiApp.FrmObjLogin = new LoginNewForm();
                uiApp.Main(args);
            }
        }

        #region 未处理异常
        static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            Assembly assem = args.LoadedAssembly;

            if (null != assem)
            {
                // At most one module per assembly is created and loaded, because GetModuleImp
                // returns the first match.
                ISingleModule module = GetModuleImp(assem);

                if (null != module)
                {
                    module.Load();
                }
            }
        }
        private static ISingleModule GetModuleImp(Assembly inputAssem)
        {
            if (null != inputAssem)
            {
                Type[] typeArray = inputAssem.GetTypes();
                for (int i = 0; i < typeArray.Length; i++)
                {
                    // A type matches if it is concrete and either implements ISingleModule
                    // (matched by exact, case-sensitive name) or derives from SingleModuleBase.
                    // The as cast gives null for a match that does not implement ISingleModule.
                    if (!typeArray[i].IsAbstract &&
                        (null != typeArray[i].GetInterface("ISingleModule", false) ||
                        typeArray[i].IsSubclassOf(typeof(SingleModuleBase))))
                        return (Activator.CreateInstance(typeArray[i]) as ISingleModule);
                }
            }

            return null;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            string errMsg = string.Empty;
            // In ThreeTire mode the message adds the exception source and stack trace; otherwise
            // it holds only the message and the retry advice.
            if (currentRunMode == ApplicatonRunMode.ThreeTire)
            {
                errMsg = "系统错误：" + ex.Message +
                            "\n\n\n请重试或联系系统管理员，或检查是否有新版本！\n\n\n详细信息：\n\n错误对象: " + ex.Source + "\n堆栈跟踪：" + ex.StackTrace;
            }
            else
            {
                errMsg = "系统错误：" + ex.Message +
                            "\n\n\n请重试或联系系统管理员，或检查是否有新版本！";
            }
            LogHelper.RunLogger(errMsg);

            MessageBox.Show(errMsg);
        }

        /// <summary>
        /// Receives exceptions from the Windows Forms UI thread and reports them the same way as
        /// the app-domain handler.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            string errMsg = string.Empty;
            if (currentRunMode == ApplicatonRunMode.ThreeTire)
            {
                errMsg = "系统错误：" + ex.Message +
                            "\n\n\n请重试或联系系统管理员，或检查是否有新版本！\n\n\n详细信息：\n\n错误对象: " + ex.Source + "\n堆栈跟踪：" + ex.StackTrace;
            }
            else
            {
                errMsg = "系统错误：" + ex.Message +
                            "\n\n\n请重试或联系系统管理员，或检查是否有新版本！";
            }
            LogHelper.RunLogger(errMsg);
            MessageBox.Show(errMsg);
        }
        #endregion
    }
}
