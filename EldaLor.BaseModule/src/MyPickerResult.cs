/*
 * Pairs an operator with a chosen value, both empty by default; ToString shows only the operator,
 * so the value never appears on the button.
 */
using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 条件选择按钮的结果：运算符及选择的值
    /// </summary>
    public class MyPickerResult
    {
        public string Operator = "";
        public string Value = "";

        public MyPickerResult()
        {
        }

        public MyPickerResult(string op, string value)
        {
            Operator = op;
            Value = value;
        }

        /// <summary>
        /// 按钮上显示运算符
        /// </summary>
        public override string ToString()
        {
            return Operator;
        }
    }
}
