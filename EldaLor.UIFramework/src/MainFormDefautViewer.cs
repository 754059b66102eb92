/*
 * Holds the main window's handlers for the server settings dialog, the about box, launching the
 * updater, and showing the peer-to-peer window. MFrm must be set first: it owns the settings
 * dialog and supplies the peer-to-peer window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.SystemConfig;
using EldaLor.UtilityLibrary;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 主窗口的默认视图：服务器设置、关于、版本更新、点对点通讯
    /// </summary>
    public class MainFormDefautViewer
    {
        /// <summary>
        /// 版本更新程序，位于程序目录
        /// </summary>
        public const string UPDATEEXE = "AutoUpdate.exe";

        public MainForm MFrm { get; set; }

        /// <summary>
        /// 设置License服务器地址与端口
        /// </summary>
        public void Event_ServerConfig()
        {
            // The settings dialog is built in code. Disposing it also disposes the controls added
            // to it.
            using (Form frm = new Form())
            {
                ServerConfigControl config = new ServerConfigControl();
                Button btnOk = new Button();
                Button btnCancel = new Button();
                config.Location = new Point(10, 10);
                // Buttons with a DialogResult close the modal dialog with that result without any
                // click handler.
                btnOk.DialogResult = DialogResult.OK;
                btnOk.Location = new Point(250, 12);
                btnOk.Text = "保存(&S)";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(250, 45);
                btnCancel.Text = "取消(&C)";
                frm.AcceptButton = btnOk;
                frm.CancelButton = btnCancel;
                frm.ClientSize = new Size(340, 85);
                frm.Controls.AddRange(new Control[] { config, btnOk, btnCancel });
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Text = "服务器设置";
                // Settings are saved only on OK. Cancel discards whatever was edited in the
                // control.
                if (frm.ShowDialog(MFrm) == DialogResult.OK)
                {
                    config.SaveConfig();
                }
            }
        }

        public void Event_AboutFormShow()
        {
            // GetEntryAssembly can be null, for example when called from unmanaged code, so this
            // assembly's version is used instead.
            AssemblyName name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            MsgBoxHelper.ShowInformation("POS管理系统\r\n\r\n" + SharedData.GetSubSystemText() + "\r\n版本：" + name.Version);
        }

        /// <summary>
        /// 启动程序目录下的版本更新程序
        /// </summary>
        public void Event_StartUpdate()
        {
            // StartupPath is the folder of the running executable.
            string exeFile = Path.Combine(Application.StartupPath, UPDATEEXE);
            if (File.Exists(exeFile))
            {
                // The updater starts as a separate process and is not waited for.
                Process.Start(exeFile);
            }
            else
            {
                MessageBox.Show("版本更新程序不存在！", "温馨提示");
            }
        }

        /// <summary>
        /// 显示模块提供的点对点通讯窗口
        /// </summary>
        public void Event_StartP2PForm()
        {
            // A disposed window cannot be shown again, so it is treated the same as no module
            // loaded.
            if (null == MFrm.p2pfrm || MFrm.p2pfrm.IsDisposed)
            {
                MsgBoxHelper.ShowInformation("没有加载点对点通讯模块。");
                return;
            }
            // Activate brings the window to the front when it was already open behind others.
            MFrm.p2pfrm.Show();
            MFrm.p2pfrm.Activate();
        }
    }
}
