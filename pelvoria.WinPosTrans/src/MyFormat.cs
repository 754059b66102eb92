/*
 * Formats a date as year-month-day text, with no time part, for the data that is uploaded.
 */
using System;

namespace pelvoria.WinPosTrans
{
    /// <summary>
    /// 上传数据的格式
    /// </summary>
    public static class MyFormat
    {
        /// <summary>
        /// 日期文本：yyyy-MM-dd（与门店小票的post_date相同）
        /// </summary>
        public static string GetDateTimeShortString(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }
    }
}
