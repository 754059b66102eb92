using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的标签
    /// </summary>
    public class MyLabel : Label
    {
    }
}
