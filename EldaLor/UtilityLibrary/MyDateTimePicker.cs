using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的日期选择
    /// </summary>
    public class MyDateTimePicker : DateTimePicker
    {
    }
}
