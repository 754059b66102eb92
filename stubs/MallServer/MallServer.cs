// Stand-in for the mall's "海鼎" system (商场系统接口, XmlAppConfig.IsUserInterSCLO == 1): a small HTTP endpoint that
// Interface.SCLOHelper posts to. Each call is a POST to /SendPaymentType, /SendRetail, /SendPayment or /SendFinish
// with its arguments form-encoded (UTF-8, numbers in invariant culture). The stand-in checks that the arguments are
// there (numbers must parse), appends one line per call to calls.log in its folder and answers "OK"; a call it cannot
// take is answered with an HTTP error and "ERROR ...", and is logged too. GET / answers that the stand-in runs.
// Usage: mono MallServer.exe [address] [port] [logfile]   (run.sh takes them from server.conf)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace MallServer
{
    public static class Program
    {
        /// <summary>
        /// The methods and their arguments; the ones in NUMBERS must be numbers.
        /// </summary>
        private static readonly Dictionary<string, string[]> METHODS = new Dictionary<string, string[]>
        {
            { "SendPaymentType", new[] { "payway", "describ" } },
            { "SendRetail", new[] { "refNo", "sku", "qty", "fprice", "netAmount", "flag" } },
            { "SendPayment", new[] { "refNo", "payway", "memo", "paynum" } },
            { "SendFinish", new[] { "refNo", "time", "memo" } },
        };
        private static readonly HashSet<string> NUMBERS = new HashSet<string> { "qty", "fprice", "netAmount", "flag", "paynum" };

        private static string logFile;
        private static readonly object logLock = new object();

        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            int port = args.Length > 1 ? int.Parse(args[1]) : 8091;
            logFile = args.Length > 2 ? Path.GetFullPath(args[2]) : Path.Combine(dir, "calls.log");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", address, port));
            listener.Start();
            Console.WriteLine("mall server stand-in on http://{0}:{1}/, calls logged to {2}", address, port, logFile);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try { context.Response.Abort(); } catch { }
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string method = request.Url.AbsolutePath.Trim('/');
            if (request.HttpMethod == "GET" && method == "")
            {
                Answer(context, 200, "OK mall server stand-in");
                return;
            }

            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Dictionary<string, string> values = ParseForm(body);

            string error = null;
            string[] names;
            if (request.HttpMethod != "POST")
                error = "POST expected";
            else if (!METHODS.TryGetValue(method, out names))
                error = "unknown method " + method;
            else
            {
                foreach (string name in names)
                {
                    string value;
                    double number;
                    if (!values.TryGetValue(name, out value))
                        error = "missing " + name;
                    else if (NUMBERS.Contains(name) && !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        error = "not a number: " + name + "=" + value;
                    if (error != null) break;
                }
            }

            StringBuilder line = new StringBuilder(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            line.Append('\t').Append(method);
            foreach (KeyValuePair<string, string> pair in values)
                line.Append('\t').Append(pair.Key).Append('=').Append(pair.Value);
            line.Append('\t').Append(error == null ? "-> OK" : "-> ERROR " + error);
            lock (logLock)
            {
                File.AppendAllText(logFile, line.ToString() + "\n", new UTF8Encoding(false));
            }
            Console.WriteLine(line);

            if (error == null)
                Answer(context, 200, "OK");
            else
                Answer(context, request.HttpMethod != "POST" ? 405 : METHODS.ContainsKey(method) ? 400 : 404, "ERROR " + error);
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string part in body.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? part : part.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(part.Substring(eq + 1));
                values[name] = value;
            }
            return values;
        }

        private static void Answer(HttpListenerContext context, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
