/*
 * Holds a process-wide serial length in a static field and decides from it whether a bill uses
 * unique codes.
 */
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 单据唯一码：唯一码为条码后加OlyLength位流水号
    /// </summary>
    public static class OlyBillHelper
    {
        static int _olyLength = 0;

        /// <summary>
        /// 唯一码流水号位数，0为不使用唯一码
        /// </summary>
        public static int OlyLength
        {
            get { return _olyLength; }
            // Negative values clamp to 0, which turns the feature off.
            set { _olyLength = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// 判断单据是否使用唯一码功能：启用了唯一码，且单据有唯一码数据表标识(各操作状态相同)
        /// </summary>
        public static bool GetOlyUse(string dataMark, BillOperationState state)
        {
            // The state argument is not consulted; for example, a length of 4 with a non-empty
            // mark gives true.
            return OlyLength > 0 && !string.IsNullOrEmpty(dataMark);
        }
    }
}
