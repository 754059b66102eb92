/*
 * Date-to-text helper giving year-month-day with literal hyphens, formatted with the current
 * culture's calendar.
 */
using System;

namespace pos.Win32UICommon
{
    public static class StrFormat
    {
        /// <summary>
        /// 日期文本：yyyy-MM-dd
        /// </summary>
        public static string GetDateShortDateString(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }
    }
}
