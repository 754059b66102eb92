using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的按钮
    /// </summary>
    public class MyButton : Button
    {
    }
}
