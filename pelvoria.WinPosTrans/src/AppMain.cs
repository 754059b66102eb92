/*
 * Starts the WinForms transfer client by installing process-wide exception handlers and a logger,
 * then building the TransForm. It loads three XML config files from the executable's folder and
 * only then runs the form's message loop. Both handlers show a message box and log the exception.
 */
#define DEBUG
using System;
using System.Web;
using System.Windows.Forms;
using System.Diagnostics;
using pos.ClientLogic;
using pos.ClientDataAccess;
using pos.ClientDataModel;
using pos.ServerDataModel;
using pos.ClientConfig;
using pos.ClientTransfer;
using System.IO;

namespace pelvoria.WinPosTrans
{
	public class AppMain
	{
		/// <summary>
		/// Holds the command-line argument count from Main; any nonzero value makes both handlers
		/// show the stack trace instead of the short message.
		/// </summary>
		private static int ArgvCount = 0;

		[STAThread]
		static void Main(string[] args)
		{
			// Handlers are registered before the form is built, so exceptions thrown while
			// constructing it or loading config are still reported.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			EldaLor.CommonItfs.LogHelper.RegisterLogger(new EldaLor.LogLibrary.LogManager());

			ArgvCount = args.Length;
			TransForm f1 = new TransForm();
			// If the form's constructor sets app_exit, Main returns before any config is checked
			// or loaded.
			if (f1.app_exit)
			{
				return;
			}

			string _path = XmlAppConfig.MainExePath;
			// A missing config file shows a message and ends Main without running the form; the
			// same check guards each loader.
			if (!File.Exists(_path + XmlAppConfig.ConfigFileName))
			{
				MessageBox.Show("读配置文件出错.");
				return;
			}
			XmlAppConfig.LoadXmlConfig();

			if (!File.Exists(_path + XmlPosConfig.ConfigFileName))
			{
				MessageBox.Show("读配置文件出错.");
				return;
			}
			XmlPosConfig.LoadXmlConfig();

			if (!File.Exists(_path + XmlPelvoriaConfig.ConfigFileName))
			{
				MessageBox.Show("读配置文件出错.");
				return;
			}
			XmlPelvoriaConfig.LoadXmlConfig();

			System.Windows.Forms.Application.Run(f1);
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			string show_msg = string.Empty;
			if (ArgvCount > 0)
			{
				show_msg = "系统错误：" + ((Exception)e.ExceptionObject).Message + "\n\n\nStack Trace:\n" + ((Exception)e.ExceptionObject).StackTrace;
			}
			else
			{
				show_msg = "系统错误1：" + ((Exception)e.ExceptionObject).Message + "\n\n\n请重试或联系系统管理员！";
			}

			// The message box blocks, so the exception is logged only after the user dismisses it.
			MessageBox.Show(show_msg);
			ClientLogManager.WriteError((Exception)e.ExceptionObject);
		}

		static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			string show_msg = string.Empty;
			if (ArgvCount > 0)
			{
				show_msg = "系统错误：" + e.Exception.Message + "\n\n\nStack Trace:\n" + e.Exception.StackTrace;
			}
			else
			{
				show_msg = "系统错误2：" + e.Exception.Message + "\n\n\n请重试或联系系统管理员！";
			}

			MessageBox.Show(show_msg);
			ClientLogManager.WriteError(e.Exception);
		}
	}
}
