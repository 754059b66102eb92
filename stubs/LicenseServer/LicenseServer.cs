// Stand-in for the licence server that Blink.SocketLibrary's ClientConnection talks to (the splash asks it for the
// licence, then for the account-set list). It speaks the same protocol: one UTF-8 line per message, tokens separated
// by tabs, "\" tab newline and carriage return inside a token written as "\\" "\t" "\n" "\r"; the first token is
// the command. It holds no licence and ALWAYS refuses: LICENSEREQ and GETDBLIST are answered with LICENSEREJECT and the
// reason; EXIT closes the connection; other commands are logged and ignored. Every request is appended to the log
// file, one line each.
// Usage: mono LicenseServer.exe [address] [port] [logfile]   (run.sh takes them from server.conf)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenseServer
{
    public static class Program
    {
        public const string REASON = "License服务器未安装有效的License，拒绝授权。";

        private static string logFile;
        private static readonly object logLock = new object();

        public static int Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 10800;
            logFile = args.Length > 2 ? Path.GetFullPath(args[2]) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "requests.log");

            TcpListener listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            Console.WriteLine("licence server stand-in on {0}:{1} (refuses every licence), requests logged to {2}", address, port, logFile);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(Serve) { IsBackground = true }.Start(client);
            }
        }

        private static void Serve(object state)
        {
            using (TcpClient client = (TcpClient)state)
            {
                string peer = client.Client.RemoteEndPoint.ToString();
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                    StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
                    string line;
                    while (null != (line = reader.ReadLine()))
                    {
                        List<string> tokens = Split(line);
                        string cmd = tokens[0];
                        if (cmd == "EXIT")
                        {
                            Log(peer, cmd, "connection closed");
                            return;
                        }
                        if (cmd == "LICENSEREQ" || cmd == "GETDBLIST")
                        {
                            writer.Write(Join("LICENSEREJECT", REASON) + "\n");
                            writer.Flush();
                            Log(peer, cmd, "LICENSEREJECT " + REASON);
                        }
                        else
                        {
                            Log(peer, cmd, "unknown command, ignored");
                        }
                    }
                    Log(peer, "(closed by client)", "");
                }
                catch (IOException ex)
                {
                    Log(peer, "(connection lost)", ex.Message);
                }
            }
        }

        private static string Join(params string[] tokens)
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i] = tokens[i].Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
            }
            return string.Join("\t", tokens);
        }

        private static List<string> Split(string line)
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

        private static void Log(string peer, string request, string answer)
        {
            string text = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} -> {3}", DateTime.Now, peer, request, answer);
            lock (logLock)
            {
                Console.WriteLine(text);
                File.AppendAllText(logFile, text + Environment.NewLine, new UTF8Encoding(false));
            }
        }
    }
}
