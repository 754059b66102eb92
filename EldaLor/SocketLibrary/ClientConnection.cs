/*
 * A Windows Forms control that keeps one TCP connection to the license server and exchanges
 * escaped, tab-separated text lines with it. Setting Active to true connects and starts a
 * background reader thread. Each line read is split into tokens and dispatched synchronously on
 * the SynchronizationContext captured at connect time, so events and processors run on that thread
 * one at a time in arrival order. License replies set licenseGranted and raise LicenseOK or
 * LicenseReject; other commands go to a ClientCmdHelper processor. When the stream ends or fails,
 * Disconnected is posted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Blink.SocketLibrary
{
    /// <summary>
    /// License服务器的客户端连接。
    /// 报文为一行UTF-8文本：各令牌以制表符分隔，以换行结束；令牌中的“\”、制表符、换行、回车写作“\\”、“\t”、“\n”、“\r”。
    /// 服务器应答的第一个令牌为命令：LICENSEOK（其后为附加信息）、LICENSEREJECT（其后为原因），
    /// 其他命令交给按命令注册的处理类，其后的令牌放在tokenList中；账套应答只在该连接取得License之后才转交。事件在创建连接的线程上触发。
    /// </summary>
    public class ClientConnection : Control
    {
        public const string LICENSEOK = "LICENSEOK";
        public const string LICENSEREJECT = "LICENSEREJECT";

        /// <summary>
        /// Null when not connected; Active reads it, and the reader thread compares its own
        /// TcpClient against it to tell whether it is still current.
        /// </summary>
        private TcpClient client;
        private StreamWriter writer;
        /// <summary>
        /// Captured when connecting; falls back to a default context, whose Send runs the callback
        /// on the reader thread itself.
        /// </summary>
        private SynchronizationContext context;
        /// <summary>
        /// Set by LICENSEOK, cleared by LICENSEREJECT or a new connection; gates
        /// RaiseRspDbListEvent.
        /// </summary>
        private bool licenseGranted;

        public string Host { get; set; }

        public int Port { get; set; }

        public string SubjectName { get; set; }

        public object ThisUser { get; set; }

        /// <summary>
        /// 当前处理的应答中命令之后的令牌
        /// </summary>
        public List<string> tokenList = new List<string>();

        public event EventHandler<LicenseRspEventArgs> LicenseOK;
        public event EventHandler<LicenseRspEventArgs> LicenseReject;
        public event EventHandler<CommonObjectEventArgs> RspDbListReceived;
        public event EventHandler<EventArgs> Disconnected;

        /// <summary>
        /// 设为true时连接服务器（连接失败抛出异常），设为false时断开
        /// </summary>
        public bool Active
        {
            get { return null != client; }
            // Setting the current value again does nothing.
            set
            {
                if (value == Active) return;
                if (value)
                {
                    context = SynchronizationContext.Current ?? new SynchronizationContext();
                    licenseGranted = false;
                    // The constructor connects synchronously and throws on failure, leaving client
                    // null so Active stays false.
                    TcpClient tcp = new TcpClient(Host, Port);
                    writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
                    // client is set only after the writer exists, so Active turns true only once
                    // writing is possible.
                    client = tcp;
                    // The thread receives its own TcpClient so it can later tell whether Active
                    // was reset or reconnected meanwhile.
                    new Thread(this.ReadLoop) { IsBackground = true }.Start(tcp);
                }
                else
                {
                    TcpClient tcp = client;
                    // Cleared before closing so the reader thread, whose read then fails, sees it
                    // is no longer current and skips closing again; Disconnected is still posted.
                    client = null;
                    tcp.Close();
                }
            }
        }

        /// <summary>
        /// Backslashes are escaped first so later escapes are not doubled: tokens ("a",
        /// "b&lt;tab&gt;c") go out as a&lt;tab&gt;b\tc plus newline. Needs an earlier connection,
        /// since writer is created when Active is set true.
        /// </summary>
        public void WriteTokens(params string[] tokens)
        {
            string[] escaped = new string[tokens.Length];
            for (int i = 0; i < tokens.Length; i++)
            {
                escaped[i] = tokens[i].Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
            }
            writer.Write(string.Join("\t", escaped) + "\n");
            writer.Flush();
        }

        /// <summary>
        /// Called by a processor with the parsed account-set list; the event fires only once this
        /// connection holds a license.
        /// </summary>
        public void RaiseRspDbListEvent(InterDbList dbList)
        {
            if (licenseGranted && null != RspDbListReceived) RspDbListReceived(this, new CommonObjectEventArgs(dbList));
        }

        private void ReadLoop(object state)
        {
            TcpClient tcp = (TcpClient)state;
            try
            {
                StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                string line;
                // ReadLine returns null when the server closes the stream, ending the loop
                // normally.
                while (null != (line = reader.ReadLine()))
                {
                    List<string> tokens = SplitTokens(line);
                    // Send blocks until Dispatch returns on the context thread, keeping messages
                    // in order; tokens is a fresh local per line, so each closure gets its own
                    // list.
                    context.Send(delegate { this.Dispatch(tokens); }, null);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            // Read failures, including those from closing the socket via Active, end here like a
            // normal close; only a still-current connection is cleared and closed.
            if (client == tcp)
            {
                client = null;
                tcp.Close();
            }
            // Posted asynchronously, so the handler runs later on the context thread without
            // blocking this exiting thread.
            context.Post(delegate { if (null != Disconnected) Disconnected(this, EventArgs.Empty); }, null);
        }

        /// <summary>
        /// Reverses the WriteTokens escaping while splitting on raw tabs: a\tb&lt;tab&gt;c yields
        /// "a&lt;tab&gt;b" and "c". A backslash before any other character keeps that character, a
        /// trailing lone backslash stays, and an empty line gives one empty token.
        /// </summary>
        private static List<string> SplitTokens(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\t')
                {
                    tokens.Add(sb.ToString());
                    sb.Length = 0;
                }
                else if (c == '\\' && i + 1 < line.Length)
                {
                    char n = line[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            tokens.Add(sb.ToString());
            return tokens;
        }

        private void Dispatch(List<string> tokens)
        {
            // SplitTokens always returns at least one token, so index 0 exists.
            string cmd = tokens[0];
            tokenList = tokens.GetRange(1, tokens.Count - 1);
            if (cmd == LICENSEOK || cmd == LICENSEREJECT)
            {
                // Each license reply overwrites the grant, so a later reject revokes it.
                licenseGranted = cmd == LICENSEOK;
                // The event gets a copy of the tokens after the command; Msg is the first of them,
                // or null when there are none.
                LicenseRspEventArgs e = new LicenseRspEventArgs(new List<string>(tokenList), tokenList.Count > 0 ? tokenList[0] : null);
                EventHandler<LicenseRspEventArgs> handler = cmd == LICENSEOK ? LicenseOK : LicenseReject;
                if (null != handler) handler(this, e);
                return;
            }
            // Commands with no registered processor are ignored.
            ClientCmdProcessorBase processor = ClientCmdHelper.CreateProcessor(cmd);
            if (null != processor)
            {
                processor.CurrentCon = this;
                processor.DoProcess();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the connection here makes the reader thread end and post Disconnected.
            if (disposing && Active) Active = false;
            base.Dispose(disposing);
        }
    }
}
