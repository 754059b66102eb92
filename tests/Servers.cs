/*
 * Starts two stub servers as child shell scripts on free loopback ports, one for the head office
 * and one for the mall system. The head-office stub gets the shared test data folder, and the mall
 * stub writes its call log into that folder. The constructor waits until the head-office web
 * service answers. UseSettings then resets the configuration files to point at both stubs. xUnit
 * builds one instance for the whole "Servers" collection and kills both processes when it disposes
 * it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EldaLor.SystemConfig;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The head-office server stand-in and the mall-system stand-in, started once for the tests of the store screens on
    /// free ports over a test data folder; the POS settings then point at them.
    /// </summary>
    public sealed class Servers : IDisposable
    {
        /// <summary>
        /// Three folders above the test base directory; the run.sh paths passed to Start are
        /// resolved against it.
        /// </summary>
        public static readonly string RepoDir = Path.GetFullPath(Path.Combine(TestDb.BaseDir, "../../../"));

        /// <summary>
        /// Built once per Servers instance, and so once for all test classes that share the
        /// collection.
        /// </summary>
        public readonly string DataDir = TestDb.CreateAll();
        public readonly string ServerUrl;
        public readonly string MallUrl;
        public readonly string MallLog;
        private readonly Process server;
        private readonly Process mall;

        public Servers()
        {
            // Each stub gets its own port from FreePort, and its URL is built from that same
            // number.
            int port = FreePort();
            server = Start("stubs/HeadOfficeServer/run.sh", "HEADOFFICE_DATA", DataDir, "HEADOFFICE_PORT", port.ToString());
            ServerUrl = "http://127.0.0.1:" + port + "/";
            int mallPort = FreePort();
            MallLog = DataDir + "calls.log";
            mall = Start("stubs/MallServer/run.sh", "MALLSERVER_LOG", MallLog, "MALLSERVER_PORT", mallPort.ToString());
            MallUrl = "http://127.0.0.1:" + mallPort + "/";
            // Only the head-office service is polled before the constructor returns; the mall stub
            // is started but not waited for.
            WaitFor(ServerUrl + "TSysTransPWS.asmx");
        }

        internal static int FreePort()
        {
            // Port 0 makes the system choose an unused port, which is read back and then released
            // so the stub can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static Process Start(string script, params string[] environment)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sh", RepoDir + script) { UseShellExecute = false };
            // The params array is read as name/value pairs, so index i is a variable name and i +
            // 1 its value.
            for (int i = 0; i < environment.Length; i += 2)
            {
                psi.EnvironmentVariables[environment[i]] = environment[i + 1];
            }
            return Process.Start(psi);
        }

        private static void WaitFor(string url)
        {
            // Each failed request sleeps half a second; after the attempt with i = 121 the
            // WebException is rethrown, so startup gives up after roughly a minute.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (WebResponse response = WebRequest.Create(url).GetResponse()) return;
                }
                catch (WebException)
                {
                    if (i > 120) throw;
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Fresh copies of the shipped settings, pointing at the servers, and the test data folder.
        /// </summary>
        public void UseSettings()
        {
            TestDb.UseDataDirectory(DataDir);
            // The shipped copies overwrite the working files each time, undoing any SetSetting a
            // previous test made.
            foreach (string file in new[] { "AppConfig.xml", "PosConfig.xml" })
            {
                File.Copy(TestDb.BaseDir + "shipped/" + file, TestDb.BaseDir + file, true);
            }
            // These writes must follow the copy above, or the copy would replace them with the
            // shipped URLs.
            POS.PosStartTests.SetSetting("AppConfig.xml", "ServerURL", ServerUrl);
            POS.PosStartTests.SetSetting("AppConfig.xml", "SCLOServerURL", MallUrl);
            GlobalVariables.ServerPath = ServerUrl;
            // The configuration is reloaded last so the program reads the files just written.
            pos.ClientConfig.XmlAppConfig.LoadXmlConfig();
        }

        public void Dispose()
        {
            foreach (Process p in new[] { server, mall })
            {
                // Both processes are killed on dispose; one that has already ended is skipped.
                if (!p.HasExited) p.Kill();
            }
        }
    }

    /// <summary>
    /// Every test class marked [Collection("Servers")] receives this single fixture, and xUnit does
    /// not run those classes in parallel.
    /// </summary>
    [CollectionDefinition("Servers")]
    public class ServersCollection : ICollectionFixture<Servers>
    {
    }
}
