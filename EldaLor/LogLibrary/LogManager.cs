/*
 * Appends timestamped entries to RunLog.txt in the application base directory, as an ILogger. Each
 * entry is the time in yyyy-MM-dd HH:mm:ss form and the message. The context follows in brackets
 * and the exception text on the next line, but only when they are non-null.
 */
using System;
using System.IO;
using EldaLor.CommonItfs;

namespace EldaLor.LogLibrary
{
    /// <summary>
    /// 把日志追加到程序目录下的 RunLog.txt
    /// </summary>
    public class LogManager : ILogger
    {
        private static readonly object lockobj = new object();

        /// <summary>
        /// 日志文件
        /// </summary>
        public static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RunLog.txt"); }
        }

        public void WriteLog(string message, Exception ex, object context)
        {
            string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
            if (null != context) text += " [" + context + "]";
            if (null != ex) text += Environment.NewLine + ex;
            // The static lock serializes appends from all instances and threads in this process.
            lock (lockobj)
            {
                File.AppendAllText(LogFile, text + Environment.NewLine);
            }
        }
    }
}
