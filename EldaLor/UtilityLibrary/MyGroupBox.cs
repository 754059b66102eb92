using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的分组框
    /// </summary>
    public class MyGroupBox : GroupBox
    {
    }
}
