/*
 * Runs the framework's own start and two licence-dependent steps. The first test starts UIApp with
 * the saved licence port pointing nowhere, starts the licence-server stub from the first splash,
 * retries on its port and exits on the refusal. It then checks the splash texts, the saved port
 * and the stub's log. The other tests call the account-set reply processor and the login form's
 * private methods directly, setting by hand the state a granted licence would leave. The
 * executable's config file is restored, and the connection string is reset, in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// The refusal text the stub sends, expected on the second splash and at the end of its
        /// first logged request.
        /// </summary>
        private const string Reason = "License服务器未安装有效的License，拒绝授权。";

        /// <summary>
        /// The step reports false until a SplashForm is open with myGroupBox1 visible, and only
        /// then runs the action.
        /// </summary>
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

        /// <summary>
        /// Polls a loopback connect every 100 ms. When the attempt with i at 101 fails, which is
        /// the 102nd failure or roughly 10 seconds, it rethrows the SocketException.
        /// </summary>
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
            // Nothing listens on deadPort, so the first licence attempt fails. The stub is later
            // started on port.
            int deadPort = Servers.FreePort();
            int port = Servers.FreePort();
            string log = Path.GetTempFileName();
            string configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;
            // The test saves settings into the executable's config file, so the shipped text is
            // kept for the finally block to write back.
            string shipped = File.ReadAllText(configFile);
            string savedConfig;
            List<string> texts = new List<string>();
            Process server = null;
            try
            {
                MyConfigSetting.GetDbConfig().LicensePort = deadPort;
                MyConfigSetting.SaveConfig();
                // Cleared so that the null check afterwards shows the refused start opened no main
                // window.
                UIApp.CurrentMainForm = null;
                using (FormDriver driver = new FormDriver(
                    OnRefusedSplash(splash =>
                    {
                        texts.Add(Message(splash));
                        // The stub starts only after the connect-failure text is captured, so the
                        // first attempt cannot reach it. The new port is then entered and OK
                        // retries.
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
                    driver.Run(() => new UIApp().Main(new string[0]));
                    driver.Check();
                }
                // Read before the finally block restores the file, so the port saved by the retry
                // can be checked.
                savedConfig = File.ReadAllText(configFile);
            }
            finally
            {
                File.WriteAllText(configFile, shipped);
                // Reloads the settings from the restored file.
                MyConfigSetting.InitConfig();
                if (server != null && !server.HasExited) server.Kill();
            }
            Assert.Equal(new[] { "无法连接服务器：127.0.0.1:" + deadPort + ".\n请配置或联系管理员.", Reason }, texts);
            Assert.Null(UIApp.CurrentMainForm);
            Assert.Contains("licensePort=\"" + port + "\"", savedConfig);
            // Only request lines are kept: one LICENSEREQ answered with a rejection, then EXIT
            // closing the connection.
            string[] requests = File.ReadAllLines(log).Where(l => l.Contains("LICENSEREQ") || l.Contains("EXIT")).ToArray();
            Assert.Equal(2, requests.Length);
            Assert.EndsWith("LICENSEREQ -> LICENSEREJECT " + Reason, requests[0]);
            Assert.EndsWith("EXIT -> connection closed", requests[1]);
        }

        /// <summary>Calls a non-public instance method.</summary>
        private static object Call(object target, string method, params object[] args)
        {
            // Finds the method by name alone, so the name must not be overloaded among non-public
            // instance methods.
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void AccountSetReplyIsHandedOnOnlyOnceTheLicenceIsGranted()
        {
            InterDbList list = new InterDbList();
            list.Names.AddRange(new[] { "总部账套", "测试账套" });
            list.Dbs.AddRange(new[] { "Data Source=a.db", "Data Source=b.db" });
            list.Timeouts.AddRange(new[] { 30, 60 });
            // The reply's XML as the licence server sends it: indented, with CR LF line ends.
            MemoryStream xml = new MemoryStream();
            // UTF8Encoding(false) writes no byte-order mark, so the decoded token begins with the
            // XML declaration itself.
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true, NewLineChars = "\r\n", Encoding = new UTF8Encoding(false) }))
            {
                new XmlSerializer(typeof(InterDbList)).Serialize(writer, list);
            }
            List<InterDbList> received = new List<InterDbList>();
            using (ClientConnection con = new ClientConnection())
            {
                con.RspDbListReceived += (s, e) => received.Add((InterDbList)e.ObjectValue);
                // The command is registered before CreateProcessor looks up its processor by
                // RSPDBLIST.
                ClientCmdDbListProcess.RegCmd();
                ClientCmdProcessorBase process = ClientCmdHelper.CreateProcessor(ClientCmdDbListProcess.RSPDBLIST);
                process.CurrentCon = con;
                // The whole XML document is handed over as one token.
                con.tokenList = new List<string> { Encoding.UTF8.GetString(xml.ToArray()) };
                process.DoProcess();
                // Without a granted licence, processing raises no event.
                Assert.Empty(received);
                // Behind the licence: the state a LICENSEOK reply leaves on the connection.
                typeof(ClientConnection).GetField("licenseGranted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(con, true);
                process.DoProcess();
            }
            // Exactly one event means the reply processed before the grant was dropped and not
            // delivered later.
            Assert.Single(received);
            Assert.Equal(list.Names, received[0].Names);
            Assert.Equal(list.Dbs, received[0].Dbs);
            Assert.Equal(list.Timeouts, received[0].Timeouts);
        }

        [Fact]
        public void LoginChecksTheUserInTheChosenAccountSet()
        {
            // The first set points at the head-office database. The second points at none.db with
            // FailIfMissing=True, and the test expects checking against it to throw.
            string dir = TestDb.CreateHeadOffice();
            // Behind the licence: the account sets as the splash fills them once the licence is granted.
            CommonGlobal.DbNames = new List<string> { "测试账套", "总部账套" };
            CommonGlobal.DbStrings = new List<string> { "Data Source=" + dir + "headoffice.db;FailIfMissing=True", "Data Source=" + dir + "none.db;FailIfMissing=True" };
            CommonGlobal.DbTimeouts = new List<int> { 60, 30 };
            Exception missing;
            string wrong, right;
            try
            {
                using (LoginForm login = new LoginForm())
                {
                    Call(login, "ShowDbNames");
                    ComboBox sets = FormDriver.Get<ComboBox>(login, "cmbDbName");
                    Assert.Equal("总部账套", sets.Text);
                    // The exception is recorded instead of failing the test, because the
                    // preselected set has no database.
                    missing = Record.Exception(() => Call(login, "CheckLogin", "ADMIN", "123"));
                    sets.SelectedIndex = 0;
                    // CheckLogin returns a non-empty message on refusal and an empty string on
                    // success.
                    wrong = (string)Call(login, "CheckLogin", "ADMIN", "999");
                    right = (string)Call(login, "CheckLogin", "ADMIN", "123");
                }
            }
            finally
            {
                DirectDbHelper.UseConnectionString(null);
            }
            Assert.NotNull(missing);
            Assert.NotEqual("", wrong);
            Assert.Equal("", right);
            Assert.Equal(new[] { "测试账套", "ADMIN", "系统管理员" }, new[] { CommonGlobal.CurrentDbName, CommonGlobal.UserId, CommonGlobal.UserName });
        }
    }
}
