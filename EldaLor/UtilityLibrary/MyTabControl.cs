using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的页签
    /// </summary>
    public class MyTabControl : TabControl
    {
    }
}
