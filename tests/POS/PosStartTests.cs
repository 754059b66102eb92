/*
 * Starts the POS program through its private Main under a FormDriver that plays the user through
 * step functions, and checks start-up refusals, the registration form, login and the navigation
 * tree. RunPos calls Main and then removes what the run left in the test process. RunMainWindow
 * builds the step list (login steps, steps that wait for the main form, a closing step), runs the
 * program and checks the driver. Setting and SetSetting read and write single elements of the XML
 * files in TestDb.BaseDir, and a read is retried while it hits a half-written file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using EldaLor.CommonConfig;
using EldaLor.UIFramework;
using pos.WinFacade.posForms;
using pos.WinFacade.WFForms;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.POS
{
    /// <summary>
    /// The POS program from its start, POS.Program.Main, driven through its own windows.
    /// </summary>
    public class PosStartTests
    {
        /// <summary>
        /// Each test instance creates the data files before its test runs.
        /// </summary>
        private readonly string dataDir = TestDb.CreateAll();

        /// <summary>
        /// Runs the POS under the current driver; what the run leaves in the test process goes with it: the online probe's
        /// timer, and the error handlers and module loading that it adds to the process.
        /// </summary>
        public static void RunPos()
        {
            // POS is loaded by name and Main is private and static, so both are reached through
            // reflection.
            Type program = Assembly.Load("POS").GetType("POS.Program");
            // Cleared so that a non-null CurrentMainForm after the run can only be this run's main
            // window.
            UIApp.CurrentMainForm = null;
            try
            {
                FormDriver.Current.Run(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
            }
            finally
            {
                object probe = UIApp.CurrentMainForm == null ? null : FormDriver.Get<object>(UIApp.CurrentMainForm, "coto");
                if (probe != null) FormDriver.Get<System.Threading.Timer>(probe, "timer").Dispose();
                // The handler is rebuilt from the program type's static
                // CurrentDomain_AssemblyLoad; removing it works because delegates for the same
                // static method compare equal.
                FormDriver.RemoveErrorHandlers(program);
                AppDomain.CurrentDomain.AssemblyLoad -= (AssemblyLoadEventHandler)Delegate.CreateDelegate(typeof(AssemblyLoadEventHandler), program, "CurrentDomain_AssemblyLoad");
            }
        }

        public static string Setting(string file, string name)
        {
            // Element returns null when the root has no such child, so a misspelt name ends in a
            // NullReferenceException.
            return LoadSettings(file).Root.Element(name).Value;
        }

        public static void SetSetting(string file, string name, string value)
        {
            XDocument doc = LoadSettings(file);
            doc.Root.Element(name).Value = value;
            // Saved in place, so the next RunPos reads the changed value.
            doc.Save(TestDb.BaseDir + file);
        }

        private static XDocument LoadSettings(string file)
        {
            // The online probe of an earlier run's timer may be rewriting AppConfig.xml at this moment.
            for (int i = 0; ; i++)
            {
                // At most 21 attempts 50 ms apart, about one second in all: once i reaches 20 the
                // filter no longer catches, and the XmlException passes through.
                try
                {
                    return XDocument.Load(TestDb.BaseDir + file);
                }
                catch (System.Xml.XmlException) when (i < 20)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        public static Func<bool> Login(string user, string password)
        {
            // While the login form isn't open the step is not done; after a wrong password the
            // form stays open, so the next login step finds it again.
            return () =>
            {
                Form login = FormDriver.Find<pos.WinFacade.LoginNewForm>();
                if (login == null) return false;
                FormDriver.Fill(login, "btnOk", "txtUserId", user, "txtPassword", password);
                return true;
            };
        }

        /// <summary>Starts the POS, logs in, runs the steps on the main window, then closes it (answering yes).</summary>
        public static FormDriver RunMainWindow(string user, string password, params Func<MainForm, bool>[] steps)
        {
            return RunMainWindow(new[] { Login(user, password) }, steps);
        }

        public static FormDriver RunMainWindow(Func<bool>[] loginSteps, params Func<MainForm, bool>[] steps)
        {
            // Login steps come first, then one waiting step for each main-window step, then the
            // step that closes the main form.
            List<Func<bool>> all = new List<Func<bool>>(loginSteps);
            foreach (Func<MainForm, bool> step in steps)
            {
                // Each step waits until a main form exists; step is the foreach variable, which C#
                // 5 and later capture afresh for each pass.
                all.Add(() => { MainForm m = FormDriver.Find<MainForm>(); return m != null && step(m); });
            }
            // Closing the main form is always the last step, which is why every run's messages end
            // with the exit question.
            all.Add(() => { FormDriver.Find<MainForm>().Close(); return true; });
            FormDriver driver = new FormDriver(all.ToArray());
            // RunPos runs under FormDriver.Current, so the driver is created before it.
            RunPos();
            driver.Dispose();
            driver.Check();
            return driver;
        }

        [Fact]
        public void StartRefusesMissingOrBrokenSettings()
        {
            // Without PosConfig.xml the first start must refuse; the second gets truncated XML and
            // must refuse with the read error; one driver collects both messages in order.
            File.Delete(TestDb.BaseDir + "PosConfig.xml");
            using (FormDriver driver = new FormDriver())
            {
                RunPos();
                File.WriteAllText(TestDb.BaseDir + "PosConfig.xml", "<config><POSNo>01");
                RunPos();
                Assert.Equal(new[] { "配置文件不存在.", "读配置文件出错." }, driver.Messages);
            }
        }

        [Fact]
        public void RegistrationFormSavesTheStoreAndPosToTheSettings()
        {
            // With ShowSerialForm on, the registration form is shown; after saving, the program
            // stores False here.
            SetSetting("AppConfig.xml", "ShowSerialForm", "True");
            using (FormDriver driver = new FormDriver(() =>
            {
                Form form = FormDriver.Find<StoreSerialForm>();
                if (form == null) return false;
                // The store list shows entries as [id]name, and only the id S02 is saved as
                // StoreId.
                Assert.Contains("[S02]淮海路店", FormDriver.Get<ComboBox>(form, "cmbStore").Items.Cast<string>());
                FormDriver.Fill(form, "btnOk", "cmbStore", "[S02]淮海路店", "txtPosNo", "07");
                return true;
            }))
            {
                RunPos();
                driver.Check();
            }
            Assert.Equal(new[] { "S02", "False", "07" },
                new[] { Setting("AppConfig.xml", "StoreId"), Setting("AppConfig.xml", "ShowSerialForm"), Setting("PosConfig.xml", "POSNo") });
        }

        [Fact]
        public void LoginRefusesAWrongPasswordThenOpensTheMainWindow()
        {
            string[] status = null;
            Type[] documents = null;
            // The first login fails and the second succeeds on the same login form.
            FormDriver driver = RunMainWindow(new[] { Login("ADMIN", "999"), Login("ADMIN", "123") }, m =>
            {
                status = new[] { "statusLabelDbName", "statusLabelUser", "statusLabelClient" }
                    .Select(n => FormDriver.Get<ToolStripItem>(m, n).Text).ToArray();
                documents = m.MdiChildren.Select(f => f.GetType()).ToArray();
                Assert.True(m.navfrm.Visible);
                return true;
            });
            // Only two messages are expected: the wrong password and the exit question.
            Assert.Equal(new[] { "密码错误！", "确定退出系统？" }, driver.Messages);
            Assert.Equal(new[] { "账套：总部账套", "操作用户：[ADMIN]系统管理员", "客户:PosCaiji" }, status);
            Assert.Equal(new[] { typeof(StartDesktopForm), typeof(pos.WinFacade.MainForm) }, documents);
        }

        [Fact]
        public void NavigationTreeShowsTheEntriesOfTheUsersRoles()
        {
            // The tree is built for the POS subsystem; each user's leaf texts are sorted before
            // they are compared, so their order in the tree doesn't matter.
            CommonGlobal.CurrentSubSystem = ENumSubSystemCode.EK_ZAZN_POS;
            foreach (var user in new[] { new { Id = "ADMIN", Entries = new[] { "VIP卡管理", "小票查询", "退货单(示例)", "销售退货" } }, new { Id = "U01", Entries = new[] { "小票查询" } } })
            {
                // NavMenuForm is built without starting the program, and PrepareData runs for the
                // user set in CommonGlobal.UserId.
                CommonGlobal.UserId = user.Id;
                NavMenuForm nav = new NavMenuForm();
                nav.PrepareData();
                TreeView tree = FormDriver.Get<TreeView>(nav, "treeMenu");
                Assert.Equal(user.Entries, Leaves(tree.Nodes).OrderBy(s => s).ToArray());
            }
        }

        /// <summary>
        /// Depth-first walk that yields only nodes without children; a node with children adds its
        /// leaves, not its own text.
        /// </summary>
        private static IEnumerable<string> Leaves(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0) yield return node.Text;
                foreach (string leaf in Leaves(node.Nodes)) yield return leaf;
            }
        }
    }
}
