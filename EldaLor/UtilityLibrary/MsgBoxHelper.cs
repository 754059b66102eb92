/*
 * Wraps MessageBox so that every prompt shown through these methods has the same caption. The
 * overload taking buttons shows a question icon and returns the user's choice; the others return
 * nothing.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一标题的提示框
    /// </summary>
    public static class MsgBoxHelper
    {
        public const string CAPTION = "系统提示";

        public static void ShowInformation(string text)
        {
            MessageBox.Show(text, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInformation(string text, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, CAPTION, buttons, MessageBoxIcon.Question);
        }

        public static void ShowWarning(string text)
        {
            MessageBox.Show(text, CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
