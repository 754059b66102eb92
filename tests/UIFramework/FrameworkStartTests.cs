using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Blink.SocketLibrary;
using EldaLor.CommonConfig;
using EldaLor.SystemConfig;
using EldaLor.UIFramework;
using Xunit;

namespace Program.Tests.UIFramework
{
    /// <summary>
    /// The framework's own start (UIApp without a login form of the caller's): the licence splash against the
    /// licence-server stand-in, which always refuses, and the account-set reply behind the licence.
    /// </summary>
    public class FrameworkStartTests
    {
        private const string Reason = "License服务器未安装有效的License，拒绝授权。";

        private static Func<bool> OnRefusedSplash(Action<SplashForm> act)
        {
            return () =>
            {
                SplashForm splash = FormDriver.Find<SplashForm>();
                if (splash == null || !FormDriver.Get<Control>(splash, "myGroupBox1").Visible) return false;
                act(splash);
                return true;
            };
        }

        private static string Message(SplashForm splash)
        {
            return FormDriver.Get<Label>(splash, "textMsg").Text;
        }

        private static void WaitForPort(int port)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    if (i > 100) throw;
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void DefaultStartCannotConnectThenRetriesOnTheSavedPortAndIsRefused()
        {
            int deadPort = Servers.FreePort();
            int port = Servers.FreePort();
            string log = Path.GetTempFileName();
            string configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;
            string shipped = File.ReadAllText(configFile);
            string savedConfig;
            List<string> texts = new List<string>();
            Process server = null;
            try
            {
                MyConfigSetting.GetDbConfig().LicensePort = deadPort;
                MyConfigSetting.SaveConfig();
                UIApp.CurrentMainForm = null;
                using (FormDriver driver = new FormDriver(
                    OnRefusedSplash(splash =>
                    {
                        texts.Add(Message(splash));
                        server = Servers.Start("stubs/LicenseServer/run.sh", "LICENSESERVER_PORT", port.ToString(), "LICENSESERVER_LOG", log);
                        WaitForPort(port);
                        FormDriver.Get<ServerConfigControl>(splash, "serverConfigControl1").Port = port;
                        FormDriver.Get<Button>(splash, "buttonOK").PerformClick();
                    }),
                    OnRefusedSplash(splash =>
                    {
                        texts.Add(Message(splash));
                        FormDriver.Get<Button>(splash, "buttonExit").PerformClick();
                    })))
                {
                    new UIApp().Main(new string[0]);
                    driver.Check();
                }
                savedConfig = File.ReadAllText(configFile);
            }
            finally
            {
                File.WriteAllText(configFile, shipped);
                MyConfigSetting.InitConfig();
                if (server != null && !server.HasExited) server.Kill();
            }
            Assert.Equal(new[] { "无法连接服务器：127.0.0.1:" + deadPort + ".\n请配置或联系管理员.", Reason }, texts);
            Assert.Null(UIApp.CurrentMainForm);
            Assert.Contains("licensePort=\"" + port + "\"", savedConfig);
            string[] requests = File.ReadAllLines(log).Where(l => l.Contains("LICENSEREQ") || l.Contains("EXIT")).ToArray();
            Assert.Equal(2, requests.Length);
            Assert.EndsWith("LICENSEREQ -> LICENSEREJECT " + Reason, requests[0]);
            Assert.EndsWith("EXIT -> connection closed", requests[1]);
        }

        [Fact]
        public void AccountSetReplyOnTheConnectionFillsTheSession()
        {
            InterDbList list = new InterDbList();
            list.Names.AddRange(new[] { "总部账套", "测试账套" });
            list.Dbs.AddRange(new[] { "Data Source=a.db", "Data Source=b.db" });
            list.Timeouts.AddRange(new[] { 30, 60 });
            MemoryStream xml = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true, NewLineChars = "\r\n", Encoding = new UTF8Encoding(false) }))
            {
                new XmlSerializer(typeof(InterDbList)).Serialize(writer, list);
            }
            string token = Encoding.UTF8.GetString(xml.ToArray()).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ClientCmdDbListProcess.RegCmd();
            using (SplashForm splash = new SplashForm())
            {
                ClientConnection connection = FormDriver.Get<ClientConnection>(splash, "clientConnection1");
                connection.Host = "127.0.0.1";
                connection.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                connection.Active = true;
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    byte[] reply = Encoding.UTF8.GetBytes(ClientCmdDbListProcess.RSPDBLIST + "\t" + token + "\n");
                    peer.GetStream().Write(reply, 0, reply.Length);
                    for (DateTime end = DateTime.Now.AddSeconds(10); splash.DialogResult != DialogResult.OK && DateTime.Now < end; )
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }
                connection.Active = false;
            }
            listener.Stop();
            Assert.Equal(list.Names, CommonGlobal.DbNames);
            Assert.Equal(list.Dbs, CommonGlobal.DbStrings);
            Assert.Equal(list.Timeouts, CommonGlobal.DbTimeouts);
        }
    }
}
