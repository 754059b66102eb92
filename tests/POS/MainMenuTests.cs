/*
 * Drives the POS main window through the shared "Servers" collection and checks what its system,
 * view, window and chat menu items leave behind: the users table, the host in the server dialog,
 * the saved server URL, the style cache, the check marks and the open MDI children. Each test
 * hands PosStartTests.RunMainWindow a list of steps that take the main form. Click presses a named
 * tool strip item, and OnDialog acts on a dialog once it is open. Steps store what they see in
 * locals, which are asserted after RunMainWindow has returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.SystemConfig;
using pos.WinFacade;
using pos.WinFacade.WFForms;
using Program.Tests.Store;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.POS
{
    /// <summary>
    /// The main window's menu items from the POS start: the system menu's password, server, server-URL and cache-refresh
    /// items, and the view, window and chat menus.
    /// </summary>
    [Collection("Servers")]
    public class MainMenuTests
    {
        /// <summary>
        /// The collection fixture is shared by every test in "Servers", and xUnit builds a new
        /// instance for each test, so UseSettings is called before every test.
        /// </summary>
        public MainMenuTests(Servers servers)
        {
            servers.UseSettings();
        }

        /// <summary>
        /// Always returns true, so the step counts as done as soon as the item has been clicked.
        /// </summary>
        private static Func<MainForm, bool> Click(string item)
        {
            return m => { FormDriver.Get<ToolStripItem>(m, item).PerformClick(); return true; };
        }

        /// <summary>
        /// Returns false while no open form of type T is found, so the step is not done until the
        /// dialog appears.
        /// </summary>
        private static Func<MainForm, bool> OnDialog<T>(Action<T> act) where T : Form
        {
            return m => { T form = FormDriver.Find<T>(); if (form == null) return false; act(form); return true; };
        }

        [Fact]
        public void SystemMenuChangesThePasswordShowsTheServerSettingsSavesTheUrlAndRefreshesTheCache()
        {
            // Set by the server-settings step and compared after the run with the host of the
            // configured database.
            string server = null;
            // ST003 is removed first so that it can only reach the cache through the refresh
            // below; a row left behind would let the waiting step pass at once.
            DirectDbHelper.ExecuteNonQuery("delete from TDefStyle where Style = 'ST003'", CommandType.Text);
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123",
                Click("menuSystemPassword"),
                OnDialog<UserPasswordForm>(f => FormDriver.Fill(f, "btnOk", "txtOld", "123", "txtNew", "456", "txtConfirm", "456")),
                Click("systemMenuConnection"),
                m =>
                {
                    // The server dialog is found by its visible caption, not by its type;
                    // returning false keeps waiting until it is shown.
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Text == "服务器设置");
                    if (f == null) return false;
                    server = f.Controls.OfType<ServerConfigControl>().Single().Server;
                    f.Close();
                    return true;
                },
                m =>
                {
                    // The row is inserted while the window runs, so if it shows up in SharedData
                    // in the next step, the refresh reread the table.
                    DirectDbHelper.ExecuteNonQuery("insert into TDefStyle (Style, StyleName, DPrice) values ('ST003', '针织开衫', 299)", CommandType.Text);
                    FormDriver.Get<ToolStripItem>(m, "menuSystemRefresh").PerformClick();
                    return true;
                },
                m => SharedData.DataCacheTDefStyle.TDefStyle.Select("Style = 'ST003'").Length == 1,
                Click("toolStripMenuItem2"),
                OnDialog<UrlConfigForm>(f => FormDriver.Fill(f, "btnOk", "txtUrl", "http://127.0.0.1:8190")));
            // Removes the style and refreshes the shared cache again, so later tests see the
            // starting styles.
            DirectDbHelper.ExecuteNonQuery("delete from TDefStyle where Style = 'ST003'", CommandType.Text);
            EldaLor.BaseModule.SharedCacheData.RefreshAll();
            Assert.Equal("456", DirectDbHelper.ExecuteScalar("select Password from TAdmUser where UserId = 'ADMIN'", CommandType.Text));
            // Puts back the password 123 that the ADMIN logins of later tests use.
            DirectDbHelper.ExecuteNonQuery("update TAdmUser set Password = '123' where UserId = 'ADMIN'", CommandType.Text);
            Assert.Equal(MyConfigSetting.GetDbConfig().Host, server);
            // Typed without a trailing slash, read back with one.
            Assert.Equal("http://127.0.0.1:8190/", PosStartTests.Setting("AppConfig.xml", "ServerURL"));
            // driver.Messages holds the texts of the message boxes shown during the run; the
            // refresh item's confirmation must be among them.
            Assert.Contains("确定刷新全部缓存数据？", driver.Messages);
        }

        [Fact]
        public void ViewMenuShowsItsMarksAndWindowMenuClosesTheActiveAndAllWindows()
        {
            // Set by the step after the first one, which has toggled the status bar, and asserted
            // once the window has closed.
            bool[] marks = null;
            bool tileShown = true;
            Type[] afterClose = null;
            Type[] afterCloseAll = null;
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123",
                Click("menuViewStatusBar"),
                m =>
                {
                    ToolStripMenuItem view = FormDriver.Get<ToolStripMenuItem>(m, "viewMenu");
                    // Each menu is dropped down while its items are read and closed again
                    // afterwards.
                    view.ShowDropDown();
                    marks = new[] { "menuViewStatusBar", "menuViewNavTree", "menuViewMyDesktop", "menuViewOnTop" }
                        .Select(n => FormDriver.Get<ToolStripMenuItem>(m, n).Checked).ToArray();
                    view.HideDropDown();
                    ToolStripMenuItem window = FormDriver.Get<ToolStripMenuItem>(m, "windowsMenu");
                    window.ShowDropDown();
                    tileShown = FormDriver.Get<ToolStripItem>(m, "menuWindowTileVertical").Available;
                    window.HideDropDown();
                    return true;
                },
                StoreData.OpenMenu("VIP卡管理"), StoreData.OpenMenu("小票查询"),
                m => FormDriver.Find<QueryRefNo>() != null,
                Click("menuWindowClose"),
                m =>
                {
                    // The receipt query was opened last, so it is the active window: it must be
                    // gone after menuWindowClose while the VIP list stays.
                    afterClose = m.MdiChildren.Select(f => f.GetType()).ToArray();
                    return true;
                },
                Click("menuWindowCloseAll"),
                m =>
                {
                    // After close-all, no VIP list form may remain.
                    afterCloseAll = m.MdiChildren.Select(f => f.GetType()).ToArray();
                    return true;
                },
                Click("menuChatStart"));
            Assert.Equal(new[] { false, true, true, false }, marks);
            Assert.False(tileShown);
            Assert.DoesNotContain(typeof(QueryRefNo), afterClose);
            Assert.Contains(typeof(pos.Win32UIOnOperate.TDefVipListForm), afterClose);
            Assert.DoesNotContain(typeof(pos.Win32UIOnOperate.TDefVipListForm), afterCloseAll);
            // The chat item's message must be among those shown.
            Assert.Contains("没有加载点对点通讯模块。", driver.Messages);
        }
    }
}
