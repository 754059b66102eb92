/*
 * Drives the POS main window through its settings dialogs, picture buttons, view toggles, exit
 * prompt and error handling, and checks what each leaves behind in the settings files, the store
 * database, the users table and the log. Every instance gets new data files from TestDb.CreateAll
 * through dataDir before its test runs. Steps are functions of the main form: Click presses a tool
 * strip item, Picture raises a picture box's click, OnDialog acts on a dialog once it is open, and
 * Password answers the password prompt. Values gathered during the run are asserted after the
 * window has closed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.UtilityLibrary;
using pos.ClientConfig;
using pos.ClientDataAccess;
using pos.Win32Print.PrintForms;
using pos.WinFacade;
using pos.WinFacade.posForms;
using pos.WinFacade.WFForms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.POS
{
    /// <summary>
    /// The main window's menus, picture buttons and view toggles, from the POS start.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// The initializer runs for each test instance, so each test starts from new data; the path
        /// also serves as the export target for pictures.
        /// </summary>
        private readonly string dataDir = TestDb.CreateAll();

        private static Func<MainForm, bool> Click(string item)
        {
            return m => { FormDriver.Get<ToolStripItem>(m, item).PerformClick(); return true; };
        }

        /// <summary>
        /// PictureBox.OnClick is protected, so it is found by reflection on picCanShu's type and
        /// invoked on the named button, which raises that button's Click handlers without a mouse.
        /// </summary>
        private static Func<MainForm, bool> Picture(string button)
        {
            return m => { FormDriver.Get<PictureBox>(m, "picCanShu").GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(FormDriver.Get<PictureBox>(m, button), new object[] { EventArgs.Empty }); return true; };
        }

        /// <summary>Waits for a dialog of type T, fills and clicks it.</summary>
        private static Func<MainForm, bool> OnDialog<T>(Action<T> act) where T : Form
        {
            return m => { T form = FormDriver.Find<T>(); if (form == null) return false; act(form); return true; };
        }

        /// <summary>
        /// Answers the password prompt that menuSystemSet and toolStripPosColor show before their
        /// dialogs.
        /// </summary>
        private static Func<MainForm, bool> Password()
        {
            return OnDialog<PwdTest>(f => FormDriver.Fill(f, "btnOk", "txtPassword", "123"));
        }

        [Fact]
        public void SettingsDialogsSaveWhatIsReadBackAfterwards()
        {
            // Fill the store database, then empty it, so that compacting has space to give back.
            for (int i = 0; i < 300; i++)
            {
                // 300 rows with 500-character remarks come to about 150,000 characters, which are
                // all deleted again below.
                OleDbHelp.Db.ExecuteNonQuery("insert into td_saled (ref_no, remark) values (@p0, @p1)", CommandType.Text, "R" + i, new string('x', 500));
            }
            OleDbHelp.Db.ExecuteNonQuery("delete from td_saled", CommandType.Text);
            // Measured after the delete, because deleting rows doesn't shrink an Access file; the
            // later assertion needs compaction to bring it below this size.
            long before = new FileInfo(OleDbHelp.DatabaseFile).Length;
            // One picture with three known bytes for the export dialog to copy into exportDir.
            Directory.CreateDirectory(TestDb.BaseDir + "StylePictures");
            File.WriteAllBytes(TestDb.BaseDir + "StylePictures/ST001.jpg", new byte[] { 1, 2, 3 });
            string exportDir = dataDir + "pictures/";
            RunMainWindow(
                Click("menuSystemSet"), Password(),
                OnDialog<PosVarsForm>(f => FormDriver.Fill(f, "btnOk", "txtPosNo", "09", "txtPrefixNo", "000009")),
                Click("toolStripPosColor"), Password(),
                OnDialog<MainColorCfgForm>(f => { MyColorHelper.ColorCfgForEdit.MainBackColor = Color.Red; FormDriver.Fill(f, "btnOk"); }),
                Click("toolStripMoneyBox"),
                OnDialog<MoneyBoxOpenAutoForm>(f => { FormDriver.Get<CheckBox>(f, "chkOpenAuto").Checked = true; FormDriver.Fill(f, "btnOk"); }),
                Click("menuSystemPrintSet"),
                OnDialog<PrinterSetupForm>(f => FormDriver.Fill(f, "btnOk", "cmbPrinter", "TM-T88")),
                Click("toolStripPrintMemo"),
                OnDialog<PrintMemoEditForm>(f => FormDriver.Fill(f, "btnOk", "txtMemo", "多谢光临")),
                Click("toolStripDbAccess"),
                OnDialog<CompactAccessForm>(f => { FormDriver.Fill(f, "btnCompact"); f.Close(); }),
                Click("StylePictureSet"),
                OnDialog<StylePictureExportForm>(f => { FormDriver.Fill(f, "btnExport", "txtPath", exportDir); f.Close(); }));

            // The four values typed into the POS, printer and memo dialogs, read back from
            // PosConfig.xml in the same order.
            Assert.Equal(new[] { "09", "000009", "TM-T88", "多谢光临" }, new[] { "POSNo", "RetailPrefixNo", "RetailPrintName", "PrintMemo" }
                .Select(n => PosStartTests.Setting("PosConfig.xml", n)));
            // The colours are reloaded from their stored data into a new FormColorCfg, not read
            // from ColorCfgForEdit, which the step itself set.
            FormColorCfg colors = new FormColorCfg();
            MyColorHelper.LoadColorContent(ref colors, MyColorHelper.LoadData());
            Assert.Equal(Color.Red.ToArgb(), colors.MainBackColor.ToArgb());
            // Rereads the custom configuration, so the money-box flag reflects what the dialog
            // saved.
            CustomConfig.InitConfig();
            Assert.True(CustomConfig.MyMonneyBoxOpenAuto);
            Assert.True(new FileInfo(OleDbHelp.DatabaseFile).Length < before);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(exportDir + "ST001.jpg"));
        }

        [Fact]
        public void OptionsAndPasswordFormsSaveToTheSettingsAndTheUsersTable()
        {
            RunMainWindow(Click("menuToolOption"), OnDialog<OptionForm>(f =>
            {
                // The grid's options object is not used through a known type here, so its
                // properties are set by name through reflection before OK saves them.
                object options = FormDriver.Get<PropertyGrid>(f, "gridOption").SelectedObject;
                options.GetType().GetProperty("IsUserInter").SetValue(options, 1, null);
                options.GetType().GetProperty("ClientPath").SetValue(options, "/tmp/mall", null);
                FormDriver.Fill(f, "btnOk");
            }), m =>
            {
                // The password form is opened by hand, owned by the main window, instead of
                // through a menu item.
                new UserPasswordForm { Owner = m }.Show();
                return true;
            }, OnDialog<UserPasswordForm>(f => FormDriver.Fill(f, "btnOk", "txtOld", "123", "txtNew", "456", "txtConfirm", "456")));
            Assert.Equal(new[] { "1", "/tmp/mall" }, new[] { PosStartTests.Setting("AppConfig.xml", "IsUserInter"), PosStartTests.Setting("AppConfig.xml", "ClientPath") });
            Assert.Equal("456", DirectDbHelper.ExecuteScalar("select Password from TAdmUser where UserId = 'ADMIN'", CommandType.Text));
        }

        [Fact]
        public void ButtonsForAbsentProgramsAndTheAboutBoxShowTheirMessages()
        {
            // The three picture buttons' messages must come first, in this order; the about box's
            // text comes fourth, and only its start is compared.
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123",
                Picture("picChuanShu"), Picture("picYuanCheng"), Picture("picUpdate"), Click("menuHelpAbout"));
            Assert.Equal(new[] { "自动传输程序不存在！", "远程协助程序不存在！", "版本更新程序不存在！" }, driver.Messages.Take(3));
            Assert.StartsWith("POS管理系统", driver.Messages[3]);
        }

        [Fact]
        public void ViewTogglesShowAndHideAndCloseClosesTheActiveDocument()
        {
            // Filled in one step after the four toggles, before the later steps change the same
            // views again.
            bool[] shown = null;
            int documents = 0;
            RunMainWindow(Click("menuViewStatusBar"), Click("menuViewNavTree"), Click("menuViewOnTop"), Click("menuViewOutput"), m =>
            {
                // The output window is reached through the main form's IServiceRTOutput service,
                // and its OutputForm is cast to Form to read Visible.
                shown = new[] { FormDriver.Get<StatusStrip>(m, "statusStrip1").Visible, m.navfrm.Visible, m.TopMost,
                    ((Form)((EldaLor.ModuleServiceFramework.IServiceRTOutput)m.GetService(typeof(EldaLor.ModuleServiceFramework.IServiceRTOutput))).OutputForm).Visible };
                documents = m.MdiChildren.Length;
                return true;
            }, Click("menuViewNavTree"), Click("menuViewMyDesktop"), Picture("picClose"), m =>
            {
                // The second navigation-tree click shows the tree again; after picClose only the
                // POS main form is left among the children, so the other document was closed.
                Assert.True(m.navfrm.Visible);
                Assert.Equal(new[] { typeof(pos.WinFacade.MainForm) }, m.MdiChildren.Select(f => f.GetType()));
                return true;
            }, Click("toolStripStylePhoto"), m =>
            {
                Assert.True(MainFormState.IsShowPicBox && MainFormState.MySkuPicForm.Visible);
                return true;
            });
            Assert.Equal(new[] { false, false, true, true }, shown);
            Assert.Equal(2, documents);
        }

        [Fact]
        public void ExitAsksAndEndsOnlyOnYes()
        {
            // The first step answers No to the exit question, so the window must still be visible
            // in the next step; that step answers Yes, and the closing step added by RunMainWindow
            // then ends the run with the same question.
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123", m => { FormDriver.Current.Answer = DialogResult.No; m.Close(); return true; },
                m => { Assert.True(m.Visible); FormDriver.Current.Answer = DialogResult.Yes; return true; });
            Assert.Equal(new[] { "确定退出系统？", "确定退出系统？" }, driver.Messages);
        }

        [Fact]
        public void OptionalModuleLoadsWhenD0130IsTrueAndErrorsAreLoggedAndShown()
        {
            // Compiles a module against EldaLor.dll into the program directory; its Load only
            // stores "loaded" under SmsUIModule in the app domain data, and the last assertions
            // read that value back.
            string module = TestDb.BaseDir + "EldaLor.SmsUIModule.dll";
            System.CodeDom.Compiler.CompilerParameters parms = new System.CodeDom.Compiler.CompilerParameters(
                new[] { TestDb.BaseDir + "EldaLor.dll" }, module);
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parms,
                "public class SmsModule : EldaLor.ModuleServiceFramework.SingleModuleBase { public override void Load() { "
                + "System.AppDomain.CurrentDomain.SetData(\"SmsUIModule\", \"loaded\"); } }");
            // Fails at once if the source doesn't compile, before the POS starts.
            Assert.Empty(result.Errors);
            try
            {
                FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123",
                    m =>
                    {
                        // An exception in a window's message handling (here: painting) reaches the program's handler.
                        bool thrown = false;
                        // The panel throws on its first paint only; thrown stops later repaints
                        // from throwing again, so one error message is expected.
                        Panel panel = new Panel { Size = new Size(20, 20) };
                        panel.Paint += delegate { if (!thrown) { thrown = true; throw new InvalidOperationException("测试异常"); } };
                        m.Controls.Add(panel);
                        panel.BringToFront();
                        return true;
                    }, m => FormDriver.Current.Messages.Count > 0);
                // Only the start is compared, because the rest of the message is not fixed here.
                Assert.StartsWith("系统错误：测试异常", driver.Messages[0]);
            }
            finally
            {
                // The module is deleted even when the run fails, so it doesn't stay in the program
                // directory.
                File.Delete(module);
            }
            Assert.Equal("loaded", AppDomain.CurrentDomain.GetData("SmsUIModule"));
            // The same error must also be written to the log file.
            Assert.Contains("系统错误：测试异常", File.ReadAllText(EldaLor.LogLibrary.LogManager.LogFile));
        }

        /// <summary>
        /// Shorthand for the ADMIN / 123 login; the driver that comes back is not needed here.
        /// </summary>
        private static void RunMainWindow(params Func<MainForm, bool>[] steps)
        {
            PosStartTests.RunMainWindow("ADMIN", "123", steps);
        }
    }
}
