using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 统一风格的进度条
    /// </summary>
    public class MyProgressBar : ProgressBar
    {
    }
}
