/*
 * Formats dates as year-month-day text for SQL date constants; the time of day is dropped.
 */
using System;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 日期等的统一文本格式
    /// </summary>
    public static class MyFormater
    {
        /// <summary>
        /// 短日期文本，用于SQL的日期常量
        /// </summary>
        public static string GetShortDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }
    }
}
