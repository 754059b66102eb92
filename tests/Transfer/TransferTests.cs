/*
 * Runs the transfer tool's private AppMain.Main through FormDriver.Current.Run and acts on its
 * TransForm by invoking private handlers and reading private fields, then checks the store and
 * head-office tables and the settings files. RunTool wraps each step so it acts on the open
 * TransForm and appends a final step that clicks the tray Exit item. Start then runs Main; after
 * Main returns it releases each recorded tool's single-instance mutex and disposes its three
 * timers, so the tool can start again in the same process. Step records every form it acts on in
 * Tools, which Start needs for that clean-up. The constructor empties the sales, voucher,
 * salesperson, schedule and price tables on both databases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using pelvoria.WinPosTrans;
using pos.ClientDataAccess;
using Program.Tests.POS;
using Program.Tests.Store;
using Xunit;

namespace Program.Tests.Transfer
{
    /// <summary>
    /// The transfer tool (pelvoria.WinPosTrans, PosTransfer.exe) from its start, AppMain.Main, driven through its tray window's handlers,
    /// against the head-office server stand-in and the store database.
    /// </summary>
    [Collection("Servers")]
    public class TransferTests
    {
        /// <summary>The day of the test, as the tool takes it (a run may go on past midnight).</summary>
        private static string Today
        {
            get { return DateTime.Today.ToString("yyyy-MM-dd"); }
        }

        private readonly Servers servers;

        public TransferTests(Servers servers)
        {
            this.servers = servers;
            servers.UseSettings();
            // A fresh copy of the tool's settings goes in before each test, since one test deletes
            // the file and another changes DownInterval.
            File.Copy(Servers.RepoDir + "pelvoria.WinPosTrans/PelvoriaConfig.xml", TestDb.BaseDir + "PelvoriaConfig.xml", true);
            // The tool's user32 stand-in, beside its shadow copy, where its dllmap finds it (once: it is loaded).
            string user32 = Path.GetDirectoryName(typeof(TransForm).Assembly.Location) + "/libuser32.so";
            if (!File.Exists(user32)) File.Copy(TestDb.BaseDir + "libuser32.so", user32);
            foreach (string table in new[] { "td_saled", "td_saled_dt", "td_saled_dt1", "TBusVouchersUse", "TBusRetailDtUser", "UserScheduleInfo" })
            {
                OleDbHelp.Db.ExecuteNonQuery("delete from " + table, CommandType.Text);
            }
            // tc_styleprice and the stored row versions are reset together, so a download in this
            // test is not limited by versions left from an earlier test.
            OleDbHelp.Db.ExecuteNonQuery("delete from tc_styleprice; update sys_rowvers set LastVers = 0, NewVers = 0", CommandType.Text);
            foreach (string table in new[] { "TBusRetail", "TBusRetailDt", "TBusRetailDtPw", "TBusVouchersUse", "TBusRetailDtUser", "TSysStoreUpDate" })
            {
                DirectDbHelper.ExecuteNonQuery("delete from " + table, CommandType.Text);
            }
        }

        private static void Invoke(TransForm form, string handler)
        {
            // Every handler is invoked with the form as sender and null as its event argument,
            // including the timer handlers. An unknown handler name makes GetMethod return null,
            // and the Invoke call then throws NullReferenceException.
            typeof(TransForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, null });
        }

        private static T Field<T>(TransForm form, string name)
        {
            return FormDriver.Get<T>(form, name);
        }

        /// <summary>Runs the tool, the steps on its tray window, then exits it from the tray menu.</summary>
        private static FormDriver RunTool(params Func<TransForm, bool>[] steps)
        {
            List<Func<bool>> all = new List<Func<bool>>();
            foreach (Func<TransForm, bool> step in steps)
            {
                // Each wrapped step looks up the first open TransForm and runs only when one
                // exists; otherwise it reports false.
                all.Add(() => { TransForm f = Application.OpenForms.OfType<TransForm>().FirstOrDefault(); return f != null && step(f); });
            }
            // The Exit step is appended last, so Main returns only after every given step has run.
            // First throws if no tool window is open at that point.
            all.Add(() => { Invoke(Application.OpenForms.OfType<TransForm>().First(), "niExit_Click"); return true; });
            FormDriver driver = new FormDriver(all.ToArray());
            // Start blocks until Main returns; the driver is disposed and checked only afterwards.
            Start();
            driver.Dispose();
            driver.Check();
            return driver;
        }

        private static void Start()
        {
            // Main is private and static, and is given an empty argument array.
            FormDriver.Current.Run(() => typeof(AppMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
            // The single-instance mutex of this run is let go, so that the next run in this process starts again, and
            // the service timers stop (the program's end would end them; they would probe and write the settings later).
            foreach (TransForm tool in Tools)
            {
                Release(Field<Mutex>(tool, "instanceMutex"));
                foreach (string timer in new[] { "fsTimer", "netTimer", "downTimer" }) Field<System.Timers.Timer>(tool, timer).Dispose();
            }
            // Cleared so the next run releases only its own tools.
            Tools.Clear();
            FormDriver.RemoveErrorHandlers(typeof(AppMain));
        }

        /// <summary>
        /// Filled by Step and by the options test, and emptied by Start after its clean-up.
        /// </summary>
        private static readonly List<TransForm> Tools = new List<TransForm>();

        /// <summary>Mono keeps a mutex owned by a thread alive until it is released.</summary>
        private static void Release(Mutex m)
        {
            m.ReleaseMutex();
            // The mutex handle is closed after release, so each run's mutex is fully let go.
            m.Dispose();
        }

        /// <summary>
        /// A tool that stopped before it showed its window still holds its single-instance mutex: its tray icon's menu
        /// leads to it (through Mono's table of windows), and the mutex is let go.
        /// </summary>
        private static void ReleaseUnshownTool()
        {
            // Reads the private static windows table of Mono's Hwnd class, whose keys are window
            // handles. The keys are copied into an ArrayList before the loop, because disposing an
            // icon can change the table while it is being walked.
            Hashtable windows = (Hashtable)typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd")
                .GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (object handle in new ArrayList(windows.Keys))
            {
                Control window = Control.FromHandle((IntPtr)handle);
                // Only tray icon windows are considered; their private owner field holds the
                // NotifyIcon.
                if (window == null || window.GetType().Name != "NotifyIconWindow") continue;
                NotifyIcon icon = FormDriver.Get<NotifyIcon>(window, "owner");
                MenuItem item = icon.ContextMenu.MenuItems[0];
                EventHandlerList events = (EventHandlerList)typeof(Component)
                    .GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item, null);
                object key = typeof(MenuItem).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // The tool is reached through the Click handler of the icon's first menu item,
                // whose Target is the TransForm that attached it.
                TransForm tool = events[key] == null ? null : events[key].Target as TransForm;
                // A tool without a window handle never showed its window. Disposed or shown tools
                // are skipped, and the icon is disposed so it does not stay in the tray.
                if (tool != null && !tool.IsDisposed && !tool.IsHandleCreated)
                {
                    Release(Field<Mutex>(tool, "instanceMutex"));
                    icon.Dispose();
                }
            }
        }

        private static Func<TransForm, bool> Step(Action<TransForm> act)
        {
            return f =>
            {
                // Each form is added to Tools once, however many steps act on it.
                if (!Tools.Contains(f)) Tools.Add(f);
                act(f);
                return true;
            };
        }

        /// <summary>An unsent paid receipt of the sku at the time, with its payment, a used voucher and a salesperson.</summary>
        private static void Sale(string refNo, int hour, string sku)
        {
            // One sku at price 100, dated today, by ADMIN.
            StoreData.Receipt(refNo, DateTime.Today, "ADMIN", sku);
            // The ref number binds to @p0 and the hour to @p1, matching the argument order refNo,
            // hour.
            OleDbHelp.Db.ExecuteNonQuery("update td_saled set MyHour = @p1, MyMinute = 0, MySecond = 0, vipno = 'V0001' where ref_no = @p0",
                CommandType.Text, refNo, hour);
            // The voucher and salesperson rows are tied to the receipt by MasterId equal to its
            // ref number.
            StoreData.Insert("TBusVouchersUse", "MasterId", refNo, "VouchNo", "Q" + refNo, "VouchName", "满减券", "useType", 1, "ParValue", 20);
            StoreData.Insert("TBusRetailDtUser", "MasterId", refNo, "UserID", "E01", "Ex1", "李营业员", "Amt1", 100);
        }

        /// <summary>The server's copy of a store receipt, posted or not.</summary>
        private static void ServerCopy(string masterId, string refNo, int hour, int charged)
        {
            // A head-office receipt for store S01 dated today, with one ST00101M detail line.
            // charged is 1 for a receipt that is already posted and 0 for one that is not.
            DirectDbHelper.ExecuteNonQuery("insert into TBusRetail (MasterId, BillDate, Store, RefNo, MyHour, MyMinute, MySecond, Charged)"
                + " values (@p0, @p1, 'S01', @p2, @p3, 0, 0, @p4)", CommandType.Text, masterId, Today, refNo, hour, charged);
            DirectDbHelper.ExecuteNonQuery("insert into TBusRetailDt (MasterId, Sku, Qty, SkuLine) values (@p0, 'ST00101M', 1, 1)",
                CommandType.Text, masterId);
        }

        private static DataTable Server(string sql, params object[] parms)
        {
            DataTable table = new DataTable();
            DirectDbHelper.FillData(sql, CommandType.Text, table, parms);
            return table;
        }

        private static object Stock(string sku)
        {
            return DirectDbHelper.ExecuteScalar("select Qty from TAccStock where Store = 'S01' and Sku = @p0", CommandType.Text, sku);
        }

        [Fact]
        public void StartReportsMissingSettingsThenRunsItsThreeServicesWithTheCloseItemRemoved()
        {
            // With no PelvoriaConfig.xml, Main shows one message and returns without a window. No
            // step records it in Tools, so Start cannot release its mutex and ReleaseUnshownTool
            // does it instead.
            File.Delete(TestDb.BaseDir + "PelvoriaConfig.xml");
            FormDriver driver = new FormDriver();
            Start();
            driver.Dispose();
            Assert.Equal(new[] { "读配置文件出错." }, driver.Messages);
            ReleaseUnshownTool();

            File.Copy(Servers.RepoDir + "pelvoria.WinPosTrans/PelvoriaConfig.xml", TestDb.BaseDir + "PelvoriaConfig.xml", true);
            // The setting starts as False and is expected to read True after the run.
            PosStartTests.SetSetting("AppConfig.xml", "PcOnlineNow", "False");
            bool[] seen = null;
            int closeItem = -1;
            driver = RunTool(Step(f =>
            {
                MainFormState state = Field<MainFormState>(f, "_formstate");
                System.Timers.Timer up = Field<System.Timers.Timer>(f, "fsTimer");
                // All three services are expected to be running, and fsTimer enabled with a 300000
                // ms interval.
                seen = new[] { state.IsNetRun, state.IsTransRun, state.IsDownRun, up.Enabled, up.Interval == 5 * 60 * 1000 };
                // The system menu has lost its seventh item, Close: there is none left at that position.
                closeItem = CommonFunctions.RemoveMenu(CommonFunctions.GetSystemMenu(f.Handle.ToInt32(), 0), 6, 1024);
            }));
            Assert.Empty(driver.Messages);
            Assert.Equal(new[] { true, true, true, true, true }, seen);
            Assert.Equal(0, closeItem);
            Assert.Equal("True", PosStartTests.Setting("AppConfig.xml", "PcOnlineNow"));
        }

        [Fact]
        public void UploadSendsUnsentSalesUnderNewNumbersMarksThePostedOneAndUpdatesAttendance()
        {
            // Three unsent sales, of which 000003 already has a posted server copy. The label
            // expects three sent and two counted as successful, and only 000001 and 000002 get new
            // server receipts.
            Sale("000001", 10, "ST00101M");
            Sale("000002", 11, "ST00201L");
            Sale("000003", 9, "ST00101M");
            ServerCopy("LSOLD1", "000003", 9, 1);
            // An attendance row with both begin and end time. It is expected on the server and
            // marked sent locally with TranStatus 1.
            StoreData.Insert("UserScheduleInfo", "StoreID", "S01", "UserID", "E01", "InfoDate", Today, "ClassID", 1,
                "BeginTime", Today + " 09:00:00", "EndTime", Today + " 18:00:00");
            // ST00201L stock is expected one lower once 000002 is uploaded and posted.
            object stock = Stock("ST00201L");
            string label = null;
            RunTool(Step(f =>
            {
                // Runs one upload pass directly instead of waiting for the timer interval.
                Invoke(f, "fsTimer_Elapsed");
                label = Field<Label>(f, "lblUpText").Text;
            }));

            Assert.Equal("本次上传3条，成功2条", label);
            // All three store receipts are marked sent, including 000003, whose copy already
            // existed.
            Assert.Equal(new long[] { 1, 1, 1 }, StoreData.Query("select transstate from td_saled order by ref_no").Rows.Cast<DataRow>()
                .Select(r => Convert.ToInt64(r[0])));
            DataTable sent = Server("select MasterId, RefNo, Store, VipNo, Charged from TBusRetail where MasterId <> 'LSOLD1' order by RefNo");
            Assert.Equal(new[] { "000001", "000002" }, sent.Rows.Cast<DataRow>().Select(r => r["RefNo"].ToString()));
            // Ordered by RefNo, Rows[1] is 000002. Its new MasterId must start with LS, the store
            // code and today's date as yyyyMMdd.
            string id = sent.Rows[1]["MasterId"].ToString();
            Assert.StartsWith("LSS01" + DateTime.Today.ToString("yyyyMMdd"), id);
            Assert.Equal(new object[] { "S01", "V0001", 1L }, new[] { sent.Rows[1]["Store"], sent.Rows[1]["VipNo"], Convert.ToInt64(sent.Rows[1]["Charged"]) });
            // Exactly one detail, payment, voucher and salesperson row each is expected under the
            // new id.
            Assert.Equal(new object[] { 1L, 1L, 1L, 1L },
                new[] { "TBusRetailDt", "TBusRetailDtPw", "TBusVouchersUse", "TBusRetailDtUser" }
                    .Select(t => DirectDbHelper.ExecuteScalar("select count(*) from " + t + " where MasterId = @p0", CommandType.Text, id)));
            Assert.Equal("POS促销送券", Server("select SendResult from TBusVouchersUse where MasterId = @p0", id).Rows[0][0]);
            Assert.Equal(Convert.ToInt64(stock) - 1, Convert.ToInt64(Stock("ST00201L")));
            Assert.Equal(new object[] { Today + " 09:00:00", Today + " 18:00:00" },
                Server("select BeginTime, EndTime from TPersnWorkSchedule where UserID = 'E01' and date = @p0 and ClassID = 1", Today).Rows[0].ItemArray);
            Assert.Equal(1L, Convert.ToInt64(StoreData.Query("select TranStatus from UserScheduleInfo").Rows[0][0]));
            // With P003 left at YES, one update stamp is written for S01; the next test sets NO
            // and expects none.
            Assert.Equal(1L, DirectDbHelper.ExecuteScalar("select count(*) from TSysStoreUpDate where Store = 'S01'", CommandType.Text));
        }

        [Fact]
        public void UploadPostsAnUnpostedServerCopyCountsOnlyNewUploadsAndKeepsTheStampOffWhenP003IsNo()
        {
            // 000005 has an unposted server copy and 000006 is new. The upload is expected to post
            // the copy instead of adding a second row, and ST00101M stock falls by 2.
            Sale("000005", 12, "ST00101M");
            Sale("000006", 13, "ST00101M");
            ServerCopy("LSOLD2", "000005", 12, 0);
            StoreData.Insert("UserScheduleInfo", "StoreID", "S01", "UserID", "E01", "InfoDate", Today, "ClassID", 2,
                "BeginTime", Today + " 13:00:00");
            object stock = Stock("ST00101M");
            // P003 is set back to YES in finally, because the other tests run with YES.
            DirectDbHelper.ExecuteNonQuery("update TSysParm set ParmValue = 'NO' where ParmId = 'P003'", CommandType.Text);
            FormDriver driver;
            try
            {
                driver = RunTool(Step(f =>
                {
                    // Both services are stopped before the manual upload from the tray menu. Its
                    // result comes back as a message rather than the label.
                    Invoke(f, "btnTransStop_Click");
                    Invoke(f, "btnDownStop_Click");
                    Invoke(f, "niOperate_Click");
                }));
            }
            finally
            {
                DirectDbHelper.ExecuteNonQuery("update TSysParm set ParmValue = 'YES' where ParmId = 'P003'", CommandType.Text);
            }

            // Two receipts are sent but only one counts as successful, since 000005 was already on
            // the server.
            Assert.Equal(new[] { "共上传2条单据，其中1条成功." }, driver.Messages);
            Assert.Equal(new long[] { 1, 1 }, Server("select Charged from TBusRetail order by RefNo").Rows.Cast<DataRow>()
                .Select(r => Convert.ToInt64(r[0])));
            Assert.Equal(1, Server("select * from TBusRetail where RefNo = '000005'").Rows.Count);
            Assert.Equal(Convert.ToInt64(stock) - 2, Convert.ToInt64(Stock("ST00101M")));
            Assert.Equal(new long[] { 1, 1 }, StoreData.Query("select transstate from td_saled").Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r[0])));
            // The attendance without its end time is sent but stays to be sent again.
            Assert.Equal(Today + " 13:00:00", Server("select BeginTime from TPersnWorkSchedule where date = @p0 and ClassID = 2", Today).Rows[0][0]);
            // The attendance without an end time keeps TranStatus 0.
            Assert.Equal(0L, Convert.ToInt64(StoreData.Query("select TranStatus from UserScheduleInfo").Rows[0][0]));
            Assert.Equal(0L, DirectDbHelper.ExecuteScalar("select count(*) from TSysStoreUpDate", CommandType.Text));
        }

        [Fact]
        public void DownloadRefreshesTheMasterTablesWritesTheParametersAndCopiesStylePricesWhenUnited()
        {
            // Parameters 1104 and 1801 are set to YES and reset to NO in finally. The download is
            // expected to write them into PosConfig.xml as IsUnitedPrice and PandStoreCharge and
            // to fill tc_styleprice.
            DirectDbHelper.ExecuteNonQuery("update TSysParm set ParmValue = 'YES' where ParmId in ('1104', '1801')", CommandType.Text);
            string label = null;
            try
            {
                RunTool(Step(f =>
                {
                    Invoke(f, "downTimer_Elapsed");
                    label = Field<Label>(f, "lblDownText").Text;
                }));
            }
            finally
            {
                DirectDbHelper.ExecuteNonQuery("update TSysParm set ParmValue = 'NO' where ParmId in ('1104', '1801')", CommandType.Text);
            }

            // Twelve tables downloaded, all twelve successful.
            Assert.Equal("本次共下载12个表，其中12个成功.", label);
            Assert.Equal("True", PosStartTests.Setting("PosConfig.xml", "IsUnitedPrice"));
            Assert.Equal("True", PosStartTests.Setting("PosConfig.xml", "PandStoreCharge"));
            string[] server = { "TDefSku", "TDefStyle", "TDefVip", "TAdmUser", "TDefEmp where Store = 'S01'", "TDefPayWay", "TDefStore", "TDefVouchers" };
            // Each store table must hold as many rows as its head-office counterpart; employees
            // are counted for store S01 only.
            Assert.Equal(server.Select(t => DirectDbHelper.ExecuteScalar("select count(*) from " + t, CommandType.Text)),
                new[] { "tc_sku", "tc_style", "tc_vip", "tc_user", "tc_emp", "tc_payway", "tc_store", "tc_vouchers" }
                    .Select(t => StoreData.Query("select count(*) from " + t).Rows[0][0]));
            Assert.Equal(5L, StoreData.Query("select count(*) from tc_payway").Rows[0][0]);
            // Each row prints style, store and fprice, with " ?" appended if fob or pot differ
            // from fprice. The expected strings therefore also require all three prices to be
            // equal.
            Assert.Equal(new[] { "ST001 S01 99", "ST002 S01 399", "ST900 S01 59" },
                StoreData.Query("select style, store, fprice, fob, pot from tc_styleprice order by style").Rows.Cast<DataRow>()
                    .Select(r => r[0] + " " + r[1] + " " + Convert.ToDouble(r[2]) + (r[2].Equals(r[3]) && r[2].Equals(r[4]) ? "" : " ?")));
        }

        [Fact]
        public void DownloadByRowVersionBringsOnlyChangedRowsAndTheStoresOwnPrices()
        {
            // Set to True locally while parameter 1104 is NO on the server, so the download is
            // expected to write it back as False.
            PosStartTests.SetSetting("PosConfig.xml", "IsUnitedPrice", "True");
            // A first download brings the row versions up to date. Then a local sku row is deleted
            // and a style price is changed on the server.
            RunTool(Step(f => Invoke(f, "downTimer_Elapsed")));
            OleDbHelp.Db.ExecuteNonQuery("delete from tc_sku where Sku = 'ST00101M'", CommandType.Text);
            DirectDbHelper.ExecuteNonQuery("update TDefStyle set DPrice = 109 where Style = 'ST001'", CommandType.Text);
            try
            {
                FormDriver driver = RunTool(Step(f =>
                {
                    Invoke(f, "btnTransStop_Click");
                    Invoke(f, "btnDownStop_Click");
                    Invoke(f, "niOperateDown_Click");
                }));
                Assert.Equal(new[] { "共下载12个表，其中12个成功." }, driver.Messages);
            }
            finally
            {
                // ST001's price is put back to 99 for the other tests.
                DirectDbHelper.ExecuteNonQuery("update TDefStyle set DPrice = 99 where Style = 'ST001'", CommandType.Text);
            }

            Assert.Equal("False", PosStartTests.Setting("PosConfig.xml", "IsUnitedPrice"));
            Assert.Equal(109.0, Convert.ToDouble(StoreData.Query("select price from tc_style where style = 'ST001'").Rows[0][0]));
            // ST00101M stays deleted because its server row did not change, while ST001's new
            // price of 109 does arrive.
            Assert.Empty(StoreData.Query("select * from tc_sku where Sku = 'ST00101M'").Rows);
            // With united prices off, tc_styleprice holds the store's own prices, 89 and 359,
            // instead of the style prices.
            Assert.Equal(new[] { "ST001 S01 89", "ST002 S01 359" },
                StoreData.Query("select style, store, fprice from tc_styleprice order by style").Rows.Cast<DataRow>()
                    .Select(r => r[0] + " " + r[1] + " " + Convert.ToDouble(r[2])));
        }

        [Fact]
        public void ProbeWritesOfflineAndStopsTheServicesThenOnlineRestartsThem()
        {
            bool[] offline = null, online = null;
            RunTool(Step(f =>
            {
                MainFormState state = Field<MainFormState>(f, "_formstate");
                // The probe cannot reach this address, so the first call takes the offline path.
                PosStartTests.SetSetting("AppConfig.xml", "ServerURL", "http://127.0.0.1:9/");
                Invoke(f, "netTimer_Elapsed");
                offline = new[] { state.IsNetRun, state.IsTransRun, state.IsDownRun, Field<System.Timers.Timer>(f, "fsTimer").Enabled,
                    PosStartTests.Setting("AppConfig.xml", "PcOnlineNow") == "True" };
                // Restoring the real server URL makes the second probe take the online path.
                PosStartTests.SetSetting("AppConfig.xml", "ServerURL", servers.ServerUrl);
                Invoke(f, "netTimer_Elapsed");
                online = new[] { state.IsNetRun, state.IsTransRun, state.IsDownRun, Field<System.Timers.Timer>(f, "fsTimer").Enabled,
                    PosStartTests.Setting("AppConfig.xml", "PcOnlineNow") == "True" };
            }));
            // Offline: the net service keeps running, upload and download stop, fsTimer is
            // disabled and PcOnlineNow is False.
            Assert.Equal(new[] { true, false, false, false, false }, offline);
            Assert.Equal(new[] { true, true, true, true, true }, online);
        }

        [Fact]
        public void TrayMenuOffersManualRunsOnlyWhenStoppedHidesShowsAndAbout()
        {
            bool[] seen = new bool[5];
            RunTool(Step(f =>
            {
                // The first activation hides the window into the tray.
                Invoke(f, "TransForm_Activated");
                // The popup handler sets the items' Enabled state. While the services run, the
                // manual upload item is expected to be disabled.
                Invoke(f, "menuNI_Popup");
                seen[0] = Field<MenuItem>(f, "niOperateUpLoad").Enabled;
                Invoke(f, "btnTransStop_Click");
                Invoke(f, "btnDownStop_Click");
                Invoke(f, "menuNI_Popup");
                seen[1] = Field<MenuItem>(f, "niOperateUpLoad").Enabled && Field<MenuItem>(f, "niOperateDown").Enabled;
                // The tray's open item shows the window, and the hide button hides it again.
                Invoke(f, "niOpenMain_Click");
                seen[2] = f.Visible;
                Field<Button>(f, "btnHideFrm").PerformClick();
                seen[3] = f.Visible;
            }), Step(f =>
            {
                // The About dialog is read by a separate step that waits until it is open, then
                // checks its name label and closes it.
                Invoke(f, "niAbout_Click");
            }), f =>
            {
                AboutForm about = FormDriver.Find<AboutForm>();
                if (about == null) return false;
                seen[4] = FormDriver.Get<Label>(about, "lblName").Text == "BMS自动传输服务";
                about.Close();
                return true;
            });
            Assert.Equal(new[] { false, true, true, false, true }, seen);
        }

        [Fact]
        public void OptionsSaveAChangedIntervalAndEndTheProgram()
        {
            // There is no tray Exit step here. Main must return on its own, so pressing OK on the
            // options dialog with the changed interval is what ends this run.
            FormDriver driver = new FormDriver(
                () => { TransForm f = Application.OpenForms.OfType<TransForm>().FirstOrDefault(); if (f == null) return false;
                    // Added to Tools by hand, since these steps do not go through Step and Start
                    // still needs the form for its clean-up.
                    Tools.Add(f); Invoke(f, "niOption_Click"); return true; },
                () => { OptionForm o = FormDriver.Find<OptionForm>(); if (o == null) return false;
                    FormDriver.Get<NumericUpDown>(o, "numDown").Value = 45; FormDriver.Get<Button>(o, "btnOK").PerformClick(); return true; });
            Start();
            driver.Dispose();
            driver.Check();
            // Exactly one message is expected, and it must start with the given prefix.
            Assert.StartsWith("更改时间选项", driver.Messages.Single());
            Assert.Equal("45", PosStartTests.Setting("PelvoriaConfig.xml", "DownInterval"));
            // The new interval of 45 must be both in the settings file and in the loaded
            // configuration value.
            Assert.Equal(45, pos.ClientConfig.XmlPelvoriaConfig.DownInterval);
        }
    }
}
