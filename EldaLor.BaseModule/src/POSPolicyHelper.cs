using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// POSPolicy 辅助类
    /// </summary>
    public class POSPolicyHelper
    {
    }
}
