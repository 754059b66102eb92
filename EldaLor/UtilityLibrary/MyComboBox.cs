/*
 * A ComboBox whose MyReadOnly flag blocks changes. The drop-down closes as soon as it opens, typed
 * characters are swallowed, and navigation or deletion keys are consumed before the base control
 * sees them.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的下拉框，可设为只读
    /// </summary>
    public class MyComboBox : ComboBox
    {
        /// <summary>
        /// 只读：不能用键盘或下拉改变选择
        /// </summary>
        public bool MyReadOnly;

        protected override void OnDropDown(System.EventArgs e)
        {
            base.OnDropDown(e);
            if (MyReadOnly) DroppedDown = false;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (MyReadOnly) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Modifiers are masked off, so Shift+Down or Ctrl+Delete are blocked too.
            Keys key = keyData & Keys.KeyCode;
            if (MyReadOnly && (key == Keys.Up || key == Keys.Down || key == Keys.Delete || key == Keys.Back || key == Keys.PageUp || key == Keys.PageDown))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
