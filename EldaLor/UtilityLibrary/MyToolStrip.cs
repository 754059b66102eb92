using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的工具栏
    /// </summary>
    public class MyToolStrip : ToolStrip
    {
    }
}
