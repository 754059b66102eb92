/*
 * Writes an exception's message, together with the exception itself, to the run log.
 */
using System;
using EldaLor.CommonItfs;

namespace pos.ClientConfig
{
    public static class ClientLogManager
    {
        /// <summary>
        /// 把异常写入运行日志
        /// </summary>
        public static void WriteError(Exception ex)
        {
            LogHelper.RunLogger(ex.Message, ex);
        }
    }
}
