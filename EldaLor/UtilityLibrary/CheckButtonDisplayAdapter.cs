/*
 * Turns a picker value into button text: an empty string for null, otherwise its ToString result,
 * and subclasses can override it.
 */
namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 选择器显示为一个按钮（不带文本框），按钮上显示值的文字
    /// </summary>
    public class CheckButtonDisplayAdapter
    {
        public virtual string GetText(object value)
        {
            return null == value ? string.Empty : value.ToString();
        }
    }
}
