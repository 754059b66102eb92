using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的复选框
    /// </summary>
    public class MyCheckBox : CheckBox
    {
    }
}
