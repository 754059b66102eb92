using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的数字输入
    /// </summary>
    public class MyNumericUpDown : NumericUpDown
    {
    }
}
