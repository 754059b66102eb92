/*
 * Process-wide registry mapping a response command to its processor type; ClientConnection asks it
 * for a fresh processor per dispatched response.
 */
using System;
using System.Collections.Generic;

namespace Blink.SocketLibrary
{
    /// <summary>
    /// 应答命令与处理类的登记
    /// </summary>
    public static class ClientCmdHelper
    {
        private static readonly Dictionary<string, Type> processors = new Dictionary<string, Type>();

        /// <summary>
        /// description is not stored; registering a command again replaces its type.
        /// </summary>
        public static void RegisterCommand(string cmd, string description, Type processorType)
        {
            lock (processors)
            {
                processors[cmd] = processorType;
            }
        }

        /// <summary>
        /// 命令未登记时返回null
        /// </summary>
        public static ClientCmdProcessorBase CreateProcessor(string cmd)
        {
            Type type;
            lock (processors)
            {
                if (!processors.TryGetValue(cmd, out type)) return null;
            }
            // Created outside the lock; the type must derive from ClientCmdProcessorBase and have
            // a public parameterless constructor, or this throws.
            return (ClientCmdProcessorBase)Activator.CreateInstance(type);
        }
    }
}
