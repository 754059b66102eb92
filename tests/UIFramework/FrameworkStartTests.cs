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
using EldaLor.DatabaseLibrary;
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

        /// <summary>
        /// Behind the licence: a reply the connection receives from its peer, as the licence server sends it once the
        /// licence is granted (an indented XML with CR LF line ends).
        /// </summary>
        private static Thread ReplyAccountSets(TcpListener listener, InterDbList list, List<string> requests)
        {
            MemoryStream xml = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true, NewLineChars = "\r\n", Encoding = new UTF8Encoding(false) }))
            {
                new XmlSerializer(typeof(InterDbList)).Serialize(writer, list);
            }
            string token = Encoding.UTF8.GetString(xml.ToArray()).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
            Thread peer = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    requests.Add(reader.ReadLine());
                    byte[] reply = Encoding.UTF8.GetBytes(ClientCmdDbListProcess.RSPDBLIST + "\t" + token + "\n");
                    client.GetStream().Write(reply, 0, reply.Length);
                    reader.ReadLine();
                }
            });
            peer.Start();
            return peer;
        }

        [Fact]
        public void AccountSetReplyFillsTheSessionAndTheLoginChecksTheUserInTheChosenSet()
        {
            string dir = TestDb.CreateHeadOffice();
            InterDbList list = new InterDbList();
            list.Names.AddRange(new[] { "总部账套", "测试账套" });
            list.Dbs.AddRange(new[] { "Data Source=" + dir + "none.db;FailIfMissing=True", "Data Source=" + dir + "headoffice.db;FailIfMissing=True" });
            list.Timeouts.AddRange(new[] { 30, 60 });
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<string> requests = new List<string>();
            Thread peer = ReplyAccountSets(listener, list, requests);
            string configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;
            string shipped = File.ReadAllText(configFile);
            string[] offered = null;
            string preselected = null;
            DialogResult result;
            FormDriver driver = new FormDriver(
                () =>
                {
                    LoginForm login = FormDriver.Find<LoginForm>();
                    ComboBox sets = login == null ? null : FormDriver.Get<ComboBox>(login, "cmbDbName");
                    if (sets == null || sets.Items.Count == 0) return false;
                    offered = sets.Items.Cast<string>().ToArray();
                    preselected = sets.Text;
                    FormDriver.Fill(login, "btnOk", "txtUserId", "ADMIN", "txtPassword", "123");
                    return true;
                },
                () =>
                {
                    LoginForm login = FormDriver.Find<LoginForm>();
                    FormDriver.Get<ComboBox>(login, "cmbDbName").SelectedIndex = 1;
                    FormDriver.Fill(login, "btnOk", "txtUserId", "ADMIN", "txtPassword", "123");
                    return true;
                });
            try
            {
                MyConfigSetting.GetDbConfig().LicensePort = ((IPEndPoint)listener.LocalEndpoint).Port;
                MyConfigSetting.SaveConfig();
                using (LoginForm login = new LoginForm())
                {
                    result = login.ShowDialog();
                }
                driver.Check();
            }
            finally
            {
                driver.Dispose();
                File.WriteAllText(configFile, shipped);
                MyConfigSetting.InitConfig();
                DirectDbHelper.UseConnectionString(null);
                if (ShareValues.Connection != null && ShareValues.Connection.Active) ShareValues.Connection.Active = false;
                peer.Join(5000);
                listener.Stop();
            }
            Assert.Equal(new[] { "LICENSEREQ" }, requests);
            Assert.Equal(list.Names, CommonGlobal.DbNames);
            Assert.Equal(list.Dbs, CommonGlobal.DbStrings);
            Assert.Equal(list.Timeouts, CommonGlobal.DbTimeouts);
            Assert.Equal(list.Names, offered);
            Assert.Equal("总部账套", preselected);
            Assert.Single(driver.Messages);
            Assert.StartsWith("连接数据库失败：", driver.Messages[0]);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "测试账套", "ADMIN", "系统管理员" }, new[] { CommonGlobal.CurrentDbName, CommonGlobal.UserId, CommonGlobal.UserName });
        }
    }
}
