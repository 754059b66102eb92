/*
 * Single-method sink to which LogHelper forwards each message, exception and context.
 */
using System;

namespace EldaLor.CommonItfs
{
    /// <summary>
    /// 日志记录器，由LogHelper.RegisterLogger注册
    /// </summary>
    public interface ILogger
    {
        void WriteLog(string message, Exception ex, object context);
    }
}
