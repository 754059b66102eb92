/*
 * Forwards log calls to one static ILogger; the shorter overloads pass null for the missing
 * exception and context.
 */
using System;

namespace EldaLor.CommonItfs
{
    /// <summary>
    /// 运行日志入口，写入已注册的日志记录器；未注册时不记录
    /// </summary>
    public static class LogHelper
    {
        private static ILogger logger;

        public static void RegisterLogger(ILogger log)
        {
            // Replaces any earlier logger; passing null turns logging back off.
            logger = log;
        }

        public static void RunLogger(string message)
        {
            RunLogger(message, null, null);
        }

        public static void RunLogger(string message, Exception ex)
        {
            RunLogger(message, ex, null);
        }

        public static void RunLogger(string message, Exception ex, object context)
        {
            if (null != logger)
            {
                logger.WriteLog(message, ex, context);
            }
        }
    }
}
