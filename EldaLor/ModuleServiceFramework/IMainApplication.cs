/*
 * The contract the main window gives modules: its dock panel, top menu, toolbar and form. It also
 * has methods to show status text, set the progress-bar range and value, and show message text,
 * optionally with a double secs argument.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 主窗口提供给各模块的功能
    /// </summary>
    public interface IMainApplication
    {
        DockPanel MainPanel { get; }

        MenuStrip MainMenuTop { get; }

        ToolStrip MainToolBarTop { get; }

        Form ParentMainForm { get; }

        void ShowStatusText(string text);

        void SetProgressBarCurrValue(int value);

        void SetProgressBarValue(int minValue, int maxValue);

        void ShowMsgText(string text);

        void ShowMsgText(string text, double secs);
    }
}
