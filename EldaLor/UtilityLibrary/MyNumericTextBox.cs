/*
 * Filters keystrokes so that only digits, control keys, one leading minus sign and, in Decimal
 * mode, one decimal point reach the text box.
 */
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 数字文本框：只接受整数或小数
    /// </summary>
    public class MyNumericTextBox : MyTextBox
    {
        public enum NumericTextBoxType
        {
            Int,
            Decimal
        }

        public NumericTextBoxType InputType = NumericTextBoxType.Int;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char c = e.KeyChar;
            if (char.IsControl(c) || char.IsDigit(c)) return;
            // A minus sign is allowed only when the caret is at position 0 and the text has no
            // minus yet.
            if (c == '-' && SelectionStart == 0 && !Text.Contains("-")) return;
            if (c == '.' && InputType == NumericTextBoxType.Decimal && !Text.Contains(".")) return;
            e.Handled = true;
        }
    }
}
