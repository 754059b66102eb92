/*
 * Provides a lazily built dock window that shows the application's log file. OutputForm creates
 * the text box and the dock content on first use, or again after the window has been disposed.
 * ShowOutputForm fills the text from the log and docks the window at the bottom of the main panel.
 */
using System.IO;
using System.Windows.Forms;
using EldaLor.LogLibrary;
using EldaLor.ModuleServiceFramework;
using WeifenLuo.WinFormsUI.Docking;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 输出窗口服务：在主窗口底部显示程序的运行日志
    /// </summary>
    public class ImpRTOutputService : IServiceRTOutput
    {
        private IMainApplication mainApp;
        private DockContent outputForm;
        private TextBox textOutput;

        public ImpRTOutputService(IMainApplication app)
        {
            this.mainApp = app;
        }

        public object OutputForm
        {
            get
            {
                // The text box is recreated together with the form, so textOutput always belongs
                // to the form currently returned.
                if (null == outputForm || outputForm.IsDisposed)
                {
                    textOutput = new TextBox();
                    textOutput.Dock = DockStyle.Fill;
                    textOutput.Multiline = true;
                    textOutput.ReadOnly = true;
                    textOutput.ScrollBars = ScrollBars.Both;
                    outputForm = new DockContent();
                    outputForm.Text = "输出";
                    outputForm.TabText = "输出";
                    outputForm.Height = 150;
                    outputForm.Controls.Add(textOutput);
                }
                return outputForm;
            }
        }

        /// <summary>
        /// 读取运行日志并显示输出窗口
        /// </summary>
        public void ShowOutputForm()
        {
            // Going through OutputForm first ensures textOutput exists before it is written.
            DockContent form = (DockContent)OutputForm;
            // The whole log is read on every call. If the file is missing, the window shows empty
            // text.
            textOutput.Text = File.Exists(LogManager.LogFile) ? File.ReadAllText(LogManager.LogFile) : string.Empty;
            form.Show(mainApp.MainPanel, DockState.DockBottom);
        }
    }
}
