/*
 * Base for response handlers; the connection sets CurrentCon before calling DoProcess.
 */
namespace Blink.SocketLibrary
{
    /// <summary>
    /// 服务器应答命令的处理类：每收到一条该命令的应答创建一个实例处理
    /// </summary>
    public abstract class ClientCmdProcessorBase
    {
        public ClientConnection CurrentCon { get; set; }

        public abstract void DoProcess();
    }
}
