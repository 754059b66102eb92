/*
 * Three parallel lists describing account sets; the same index in each refers to one entry.
 */
using System.Collections.Generic;

namespace Blink.SocketLibrary
{
    /// <summary>
    /// 账套列表：名称、连接串、超时（秒），按序号对应
    /// </summary>
    public class InterDbList
    {
        public List<string> Names = new List<string>();
        public List<string> Dbs = new List<string>();
        public List<int> Timeouts = new List<int>();
    }
}
