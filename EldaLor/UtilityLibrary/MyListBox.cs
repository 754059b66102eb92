using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的列表框
    /// </summary>
    public class MyListBox : ListBox
    {
    }
}
