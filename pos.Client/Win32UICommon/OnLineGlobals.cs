/*
 * Fetches the stock month once, in the static constructor, which runs on first access to any
 * member of the class, before that member is read. The value comes from the headquarters system
 * parameter service and is parsed strictly as year-month. If the call, the trim or the parse
 * throws, the error flag is set and both values fall back to the current month. MyUserStore is one
 * shared UserStore instance.
 */
using System;
using System.Globalization;
using pos.WinWSProxy;

namespace pos.Win32UICommon
{
    /// <summary>
    /// 联网取得的全局信息：总部当前库存月份（系统参数D0140，yyyy-MM），此前的单据不能再改动
    /// </summary>
    public static class OnLineGlobals
    {
        public const string STOCKMONTHPARM = "D0140";

        /// <summary>
        /// 当前库存月份，yyyy-MM
        /// </summary>
        public static string SysStockMonthString;

        /// <summary>
        /// 当前库存月份的第一天
        /// </summary>
        public static DateTime SysStockMonthDate;

        /// <summary>
        /// 未能从总部取得库存月份（离线）
        /// </summary>
        public static bool IsGetSysMonthError;

        public static UserStore MyUserStore = new UserStore();

        static OnLineGlobals()
        {
            try
            {
                SysStockMonthString = new ProxyTSysParm().GetDataStringById(STOCKMONTHPARM).Trim();
                SysStockMonthDate = DateTime.ParseExact(SysStockMonthString, "yyyy-MM", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                IsGetSysMonthError = true;
                // AddDays(1 - Day) steps back to day one; on the 17th it adds -16.
                SysStockMonthDate = DateTime.Today.AddDays(1 - DateTime.Today.Day);
                SysStockMonthString = SysStockMonthDate.ToString("yyyy-MM");
            }
        }
    }
}
