/*
 * Uploads one local file to an FTP location on a separate foreground thread. RunsOnWorkerThread
 * works on the caller's thread to resolve the local path, read the whole file and build the target
 * URI, so a missing file or an unusable server path throws to the caller. The worker thread then
 * runs Upload, which takes its login from the URI through Credentials. Any failure there is only
 * logged.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using pos.ClientConfig;

namespace Interface
{
    /// <summary>
    /// 把商场接口文件用FTP（STOR）上传到商场的FTP目录（ftp://主机[:端口]/目录/），在工作线程中进行。
    /// 文件内容在调用时即读入，调用者随后可以移走或删除文件；FTP地址中带“用户:密码@”时以其登录，否则匿名登录。
    /// </summary>
    public static class FtpUpload
    {
        /// <summary>
        /// 等待FTP服务器答复的毫秒数
        /// </summary>
        public const int TIMEOUT = 30000;

        /// <summary>
        /// 在工作线程中把本地文件上传到serverPath（FTP目录，或带文件名的完整地址）
        /// </summary>
        public static void RunsOnWorkerThread(string serverPath, string localFile)
        {
            // LocalPath may swap backslashes for the platform separator when the path as given is
            // not found.
            string file = LocalPath(localFile);
            // The whole file is read before the thread starts, so the worker never touches the
            // disk.
            byte[] data = File.ReadAllBytes(file);
            Uri target = TargetUri(serverPath, Path.GetFileName(file));

            // The worker captures target and data only. Each call gets its own thread, so several
            // uploads can run at once.
            Thread worker = new Thread(delegate ()
            {
                try
                {
                    Upload(target, data);
                }
                catch (Exception ex)
                {
                    // The URI text and the original exception are both kept in the logged error.
                    ClientLogManager.WriteError(new Exception("FTP上传失败 " + target + ": " + ex.Message, ex));
                }
            });
            worker.Name = "FtpUpload " + Path.GetFileName(file);
            // A foreground thread keeps the process alive until the upload ends or fails.
            worker.IsBackground = false;
            worker.Start();
        }

        private static void Upload(Uri target, byte[] data)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
            // Binary mode sends the bytes unchanged. Passive mode has the client open the data
            // connection.
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.UseBinary = true;
            request.UsePassive = true;
            // Without keep-alive the control connection closes after this one transfer.
            request.KeepAlive = false;
            request.Timeout = TIMEOUT;
            request.ReadWriteTimeout = TIMEOUT;
            // A null proxy connects directly, ignoring any system proxy setting.
            request.Proxy = null;
            request.Credentials = Credentials(target);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                // FTP replies 226 (ClosingData) and 250 (FileActionOK) both mean the transfer
                // finished. Any other reply is thrown and then logged by the worker.
                if (response.StatusCode != FtpStatusCode.ClosingData && response.StatusCode != FtpStatusCode.FileActionOK)
                {
                    throw new WebException(response.StatusDescription);
                }
            }
        }

        /// <summary>
        /// 本地文件：调用者可能用“\”拼接路径，在“/”分隔的系统上换成本机的分隔符
        /// </summary>
        private static string LocalPath(string localFile)
        {
            // Tried only when three things hold: the file is not found as given, the platform
            // separator is not a backslash, and the path contains backslashes. If the converted
            // path is missing too, the original is returned and reading it throws.
            if (!File.Exists(localFile) && Path.DirectorySeparatorChar != '\\' && localFile.IndexOf('\\') >= 0)
            {
                string other = localFile.Replace('\\', Path.DirectorySeparatorChar);
                if (File.Exists(other)) return other;
            }
            return localFile;
        }

        /// <summary>
        /// 上传地址：serverPath以“/”结尾（或其最后一段与文件同名）时视为目录，加上文件名
        /// </summary>
        private static Uri TargetUri(string serverPath, string fileName)
        {
            string path = serverPath.Trim();
            if (!path.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
            {
                path = "ftp://" + path.TrimStart('/');
            }
            Uri uri = new Uri(path);
            // The text after the last '/' of the path is empty when the path ends in '/'.
            string last = uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1);
            if (last.Length == 0)
            {
                // Resolving the escaped name against a base that ends in '/' appends it, so a name
                // with a space is sent as %20.
                return new Uri(uri, Uri.EscapeDataString(fileName));
            }
            // The comparison is made on the unescaped segment and ignores case, so a path that
            // already names this file is used as it is.
            if (string.Equals(Uri.UnescapeDataString(last), fileName, StringComparison.OrdinalIgnoreCase))
            {
                return uri;
            }
            // Built from the original text rather than the parsed URI, so any user part stays in
            // place for Credentials.
            return new Uri(path + "/" + Uri.EscapeDataString(fileName));
        }

        private static NetworkCredential Credentials(Uri target)
        {
            if (string.IsNullOrEmpty(target.UserInfo))
            {
                // With no user part in the URI, the request logs in as anonymous with a fixed
                // password.
                return new NetworkCredential("anonymous", "pos@");
            }
            // Splitting on the first ':' only lets the password contain colons. A user with no ':'
            // gets an empty password.
            string[] parts = target.UserInfo.Split(new char[] { ':' }, 2);
            return new NetworkCredential(Uri.UnescapeDataString(parts[0]),
                parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : "");
        }
    }
}
