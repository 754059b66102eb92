/*
 * Handles Enter in a single-line box when IsUsedEnterNext is set and no earlier handler took the
 * key. It swallows the key, so no newline or beep follows, and has the parent select its next tab
 * stop, wrapping at the end.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 文本框：按回车跳到下一个控件
    /// </summary>
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// 回车是否跳到下一个控件
        /// </summary>
        public bool IsUsedEnterNext = true;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && IsUsedEnterNext && e.KeyCode == Keys.Enter && !Multiline)
            {
                e.Handled = e.SuppressKeyPress = true;
                if (null != Parent) Parent.SelectNextControl(this, true, true, true, true);
            }
        }
    }
}
