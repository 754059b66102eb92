// Stand-in web server for the head-office server stand-in, used by run.sh when Mono's xsp4 cannot start (Debian's xsp
// 4.2 under Mono 6.8 dies at start: it needs Mono.Security.Protocol.Tls, which Mono 6 no longer has). It takes xsp4's
// options (--address, --port, --root; --nonstop is the only mode) and hosts the folder as an ASP.NET application
// through the public System.Web.Hosting API: an HttpListener inside the application's domain hands each request to
// HttpRuntime, so the .asmx services, their SOAP and their help pages are ASP.NET's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace HeadOfficeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string address = "127.0.0.1", port = "8080", root = Directory.GetCurrentDirectory();
            // Only --address, --port and --root are read here, each taking the argument after it.
            // Any other xsp4 option is skipped, such as --https or --applications, and so is an
            // option left at the end with no value.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--address") address = args[++i];
                else if (args[i] == "--port") port = args[++i];
                else if (args[i] == "--root") root = args[++i];
            }
            root = Path.GetFullPath(root).TrimEnd('/') + "/";
            AppHost host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", root);
            host.Start("http://" + address + ":" + port + "/");
            Console.WriteLine("Listening on address: {0}, port: {1}, root directory: {2}", address, port, root);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>
    /// Lives in the application's domain: listens and runs each request through HttpRuntime.
    /// </summary>
    public class AppHost : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Accept, null);
        }

        private void Accept(IAsyncResult ar)
        {
            HttpListenerContext context = listener.EndGetContext(ar);
            listener.BeginGetContext(Accept, null);
            try
            {
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }
    }

    /// <summary>
    /// One request of the listener, as ASP.NET asks for it; the answer is kept and sent at the end.
    /// </summary>
    public class ListenerWorkerRequest : HttpWorkerRequest
    {
        private static readonly string[] HandlerExtensions = { ".asmx/", ".aspx/", ".ashx/", ".axd/" };

        private readonly HttpListenerContext context;
        private readonly string filePath, pathInfo;
        private readonly byte[] body;
        private readonly MemoryStream output = new MemoryStream();
        private int status = 200;
        private string statusText = "OK";
        private bool ended;

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            string path = context.Request.Url.AbsolutePath;
            filePath = path;
            pathInfo = "";
            foreach (string ext in HandlerExtensions)
            {
                int at = path.IndexOf(ext, StringComparison.OrdinalIgnoreCase);
                if (at >= 0)
                {
                    filePath = path.Substring(0, at + ext.Length - 1);
                    pathInfo = path.Substring(at + ext.Length - 1);
                    break;
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                if (context.Request.HasEntityBody) context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
        }

        public override string GetUriPath() { return filePath + pathInfo; }
        public override string GetFilePath() { return filePath; }
        public override string GetPathInfo() { return pathInfo; }
        public override string GetQueryString() { return context.Request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return context.Request.Url.Host; }
        public override string GetProtocol() { return "http"; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePathTranslated() { return MapPath(filePath); }
        public override string GetServerVariable(string name) { return null; }

        public override string MapPath(string virtualPath)
        {
            string app = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/');
            string rel = virtualPath ?? "";
            if (rel.StartsWith(app, StringComparison.OrdinalIgnoreCase)) rel = rel.Substring(app.Length);
            return Path.Combine(HttpRuntime.AppDomainAppPath, rel.TrimStart('/'));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> list = new List<string[]>();
            foreach (string name in context.Request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0) list.Add(new[] { name, context.Request.Headers[name] });
            }
            return list.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override int GetPreloadedEntityBodyLength() { return body.Length; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            status = statusCode;
            statusText = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            HttpListenerResponse r = context.Response;
            switch (name.ToLowerInvariant())
            {
                case "content-type": r.ContentType = value; break;
                case "content-length": case "transfer-encoding": case "connection": case "keep-alive": break;
                default: try { r.AddHeader(name, value); } catch (ArgumentException) { } break;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            output.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream fs = File.OpenRead(filename)) SendResponseFromStream(fs, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (FileStream fs = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                SendResponseFromStream(fs, offset, length);
            }
        }

        private void SendResponseFromStream(Stream s, long offset, long length)
        {
            if (length < 0) length = s.Length - offset;
            s.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[length];
            int n = 0;
            while (n < length)
            {
                int read = s.Read(buffer, n, (int)length - n);
                if (read <= 0) break;
                n += read;
            }
            output.Write(buffer, 0, n);
        }

        /// <summary>
        /// Flushing sends nothing. The whole answer is kept in memory and written once, with its
        /// full Content-Length, at EndOfRequest. So a long page reaches the client only after it
        /// has finished, instead of in parts as xsp4 sends it.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            if (ended) return;
            ended = true;
            HttpListenerResponse r = context.Response;
            try
            {
                r.StatusCode = status;
                r.StatusDescription = statusText ?? "";
                byte[] data = output.ToArray();
                r.ContentLength64 = data.Length;
                if (context.Request.HttpMethod != "HEAD") r.OutputStream.Write(data, 0, data.Length);
                r.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                r.Abort();
            }
        }
    }
}
