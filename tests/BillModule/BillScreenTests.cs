/*
 * Drives the example return-bill list and detail forms through the full POS main window. Each test
 * inserts its own bills with direct SQL and starts the main window as ADMIN with a chain of steps.
 * It then asserts on values the steps captured, on the message boxes the driver recorded and on
 * database rows. A step is a function of the main window; the ones built by On return false while
 * their form is not found and act on it once it is. Run and RunWithSelection put the menu opening
 * first and the disposal of hidden dialogs last. Private handlers are called by name through
 * StoreData.Call where the test needs to raise an event directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using EldaLor.BaseModule;
using EldaLor.DatabaseLibrary;
using EldaLor.ServerDataModels;
using Program.Tests.POS;
using Program.Tests.Store;
using SalRetExample;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.BillModule
{
    /// <summary>
    /// EldaLor.BaseModule's bill list and bill detail base forms as the example module joins them (menu entry 退货单(示例)), from the
    /// POS start, on the head-office server stand-in. Each test works on bills of its own, dated today.
    /// </summary>
    [Collection("BillServers")]
    public class BillScreenTests : IDisposable
    {
        /// <summary>
        /// The menu entry's text; the print preview's document name is expected to equal it as
        /// well.
        /// </summary>
        private const string Menu = "退货单(示例)";
        /// <summary>
        /// Shared by all tests of the class, so successive NewBill calls give distinct numbers;
        /// Interlocked keeps the increment atomic.
        /// </summary>
        private static int billNo;

        public BillScreenTests(Servers servers)
        {
            // Points the program's settings at the collection's servers before each test, because
            // the fixture is shared by every class in the collection.
            servers.UseSettings();
        }

        /// <summary>Forms of the run that are still open (the program has ended) go with it.</summary>
        public void Dispose()
        {
            // ToList copies the open forms first, because disposing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        }

        /// <summary>A new bill of today from S01 to S02 (status 2 made, 4 checked), with lines "sku qty price".</summary>
        private static string NewBill(int status, params string[] lines)
        {
            // The id is THT, a three-digit counter and the time of day to the millisecond: the
            // fifth bill made at 14:03:07.123 is THT005140307123. The time keeps ids distinct from
            // bills of earlier runs in the same database, and the THT prefix is what the find test
            // searches for.
            string id = "THT" + Interlocked.Increment(ref billNo).ToString("000") + DateTime.Now.ToString("HHmmssfff");
            // Status 4 stores Checked 1 with ADMIN as checker and the current time as check date;
            // any other status stores 0 and two nulls. Orig is S01 and Dest S02 on every bill.
            DirectDbHelper.ExecuteNonQuery("insert into TBusSalRet (MasterId, BillDate, Orig, Dest, ReturnType, Opr, OpDate, Checked, Checker, CheckDate)"
                + " values (@p0, @p1, 'S01', 'S02', '01', 'ADMIN', @p1, @p2, @p3, @p4)", CommandType.Text, id, DateTime.Today.ToString("yyyy-MM-dd"),
                status == 4 ? 1 : 0, status == 4 ? "ADMIN" : null, status == 4 ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : null);
            foreach (string line in lines)
            {
                // Each line is "sku qty price" split on single spaces. The quantity fills PreQty,
                // QtyOut and QtyIn, and the price fills both DPrice and FPrice, so "ST00101M 2 99"
                // is two units at 99.
                string[] p = line.Split(' ');
                DirectDbHelper.ExecuteNonQuery("insert into TBusSalRetDt (MasterId, Sku, PreQty, QtyOut, QtyIn, DPrice, FPrice) values (@p0, @p1, @p2, @p2, @p2, @p3, @p3)",
                    CommandType.Text, id, p[0], int.Parse(p[1]), decimal.Parse(p[2]));
            }
            return id;
        }

        private static string Scalar(string sql, params object[] parms)
        {
            // Convert.ToString gives an empty string for a null or DBNull result instead of
            // throwing.
            return Convert.ToString(DirectDbHelper.ExecuteScalar(sql, CommandType.Text, parms));
        }

        private static DataTable Rows(string sql, params object[] parms)
        {
            DataTable table = new DataTable();
            DirectDbHelper.FillData(sql, CommandType.Text, table, parms);
            return table;
        }

        private static Func<MainForm, bool> On<T>(Action<T> act) where T : Form
        {
            // The returned step does nothing and returns false while no form of type T is found;
            // otherwise it acts on that form and returns true.
            return m => { T f = FormDriver.Find<T>(); if (f == null) return false; act(f); return true; };
        }

        private static GridView View(SalRetListForm list)
        {
            return list.ListGrid.MainGridView1;
        }

        private static int Handle(SalRetListForm list, string billId)
        {
            // Returns the first row whose BillId matches. First throws if this test's bill is
            // missing from the list, which fails the step.
            return Enumerable.Range(0, View(list).RowCount).First(i => View(list).GetDataRow(i)["BillId"].ToString() == billId);
        }

        /// <summary>Makes the bill's row of the list current, as a click on it does, and clicks the toolbar button.</summary>
        private static Func<MainForm, bool> OnBill(string billId, string button)
        {
            return On<SalRetListForm>(list =>
            {
                Focus(list, billId);
                FormDriver.Get<ToolStripItem>(list, button).PerformClick();
            });
        }

        /// <summary>Makes the bill's row current as a click on it does: the selection is that row only.</summary>
        private static void Focus(SalRetListForm list, string billId)
        {
            // The list's grid holds a DataGridView as its first child. The row index from the
            // GridView is used for it directly, so both must list the rows in the same order.
            DataGridView grid = (DataGridView)list.ListGrid.Controls[0];
            grid.CurrentCell = grid.Rows[Handle(list, billId)].Cells[0];
        }

        private static Func<MainForm, bool> OnDetail(Action<SalRetDetForm> act)
        {
            return On<SalRetDetForm>(act);
        }

        /// <summary>Takes the detail's lines ("sku qty", by SKU), then drops the edits and closes the detail.</summary>
        private static Func<MainForm, bool> ReadLines(Action<string[]> take)
        {
            return OnDetail(d =>
            {
                // Lines are sorted by Sku for a stable comparison, and PreQty is the quantity
                // taken.
                take(d.DetTable.Rows.Cast<DataRow>().OrderBy(r => r["Sku"]).Select(r => r["Sku"] + " " + r["PreQty"]).ToArray());
                // Rejecting the edits leaves the table unchanged, so closing has no changes to ask
                // about saving.
                d.DetTable.RejectChanges();
                d.Close();
            });
        }

        /// <summary>Clicks an item of the detail form's toolbar, which acts on the toolbar's ItemClicked.</summary>
        private static void Click(Form form, string item)
        {
            // The handler is raised with the toolbar as sender and an event naming the item, as
            // the toolbar reports a click on that item.
            StoreData.Call(form, "myToolStrip1_ItemClicked", FormDriver.Get<ToolStrip>(form, "myToolStrip1"),
                new ToolStripItemClickedEventArgs(FormDriver.Get<ToolStripItem>(form, item)));
        }

        /// <summary>The messages before the POS's closing question.</summary>
        private static string[] Messages(FormDriver driver)
        {
            // Every run ends by closing the POS, so its closing question would otherwise be in
            // every list.
            return driver.Messages.Where(m => m != "确定退出系统？").ToArray();
        }

        private static FormDriver Run(params Func<MainForm, bool>[] steps)
        {
            // Logs in as ADMIN. The menu opening runs first, then the test's steps, and hidden
            // dialogs are disposed last, before the window closes.
            return PosStartTests.RunMainWindow("ADMIN", "123", new[] { StoreData.OpenMenu(Menu) }.Concat(steps).Concat(new[] { DisposeClosedDialogs }).ToArray());
        }

        /// <summary>
        /// Dialogs that the forms close but do not dispose (batch input, file import, copy, query) stay among the open
        /// forms under Mono, and the program's end waits for every open form: they are disposed before it closes.
        /// </summary>
        private static bool DisposeClosedDialogs(MainForm m)
        {
            // Only invisible forms are disposed; ToList copies the collection first because
            // disposing a form changes Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.Visible).ToList()) f.Dispose();
            return true;
        }

        /// <summary>Runs with the grid-selection parameter D0109 set in the parameter cache the forms read.</summary>
        private static FormDriver RunWithSelection(string d0109, params Func<MainForm, bool>[] steps)
        {
            // Stays null if the setting step never ran, and then the finally block restores
            // nothing.
            string old = null;
            Func<MainForm, bool> set = m =>
            {
                // The row of the cached data is changed in memory, not in the database, so the
                // forms read the new value without a reload.
                MySysParameterData.TSysParmRow row = SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache").TSysParm.FindByParmId("D0109");
                old = row.ParmValue;
                row.ParmValue = d0109;
                return true;
            };
            try
            {
                return PosStartTests.RunMainWindow("ADMIN", "123", new[] { set, StoreData.OpenMenu(Menu) }.Concat(steps).Concat(new[] { DisposeClosedDialogs }).ToArray());
            }
            finally
            {
                // Restores the cached value even when the run throws, because later tests read the
                // same cache.
                if (old != null) SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache").TSysParm.FindByParmId("D0109").ParmValue = old;
            }
        }

        [Fact]
        public void ListShowsTheBillsOfTheQueryWithStatusNamesUserNamesColoursAndButtonsByStatus()
        {
            string made = NewBill(2, "ST00101M 1 99");
            string checkedBill = NewBill(4, "ST00102M 2 99");
            string[] statusNames = null, creators = null;
            bool[] madeButtons = null, checkedButtons = null;
            Color madeColour = Color.Empty, checkedColour = Color.Empty;
            // The captured values start at values the assertions reject, so a step that never ran
            // fails the test.
            bool multi = true;
            int found = -1;
            // Selection value "1" is expected to give a single-select list, as the MultiSelect
            // assertion below checks; the multi-row tests run with "2".
            RunWithSelection("1", On<SalRetListForm>(list =>
            {
                GridView view = View(list);
                DataGridView grid = (DataGridView)list.ListGrid.Controls[0];
                int[] rows = { Handle(list, made), Handle(list, checkedBill) };
                statusNames = rows.Select(r => view.GetDataRow(r)["StatusName"].ToString()).ToArray();
                int col = grid.Columns["CreateEmp"].Index;
                creators = rows.Select(r => grid.Rows[r].Cells[col].FormattedValue.ToString()).ToArray();
                // The RowStyle handler is called by name with a new event for each row, and the
                // foreground colour it sets is read back: black for the made bill, blue for the
                // checked one.
                Color[] colours = rows.Select(r =>
                {
                    RowStyleEventArgs e = new RowStyleEventArgs(r);
                    StoreData.Call(list, "gridView1_RowStyle", view, e);
                    return e.Appearance.ForeColor;
                }).ToArray();
                madeColour = colours[0];
                checkedColour = colours[1];
                // Focusing each bill updates these buttons. Per the assertions, the made bill
                // enables edit, delete, check and copy, and the checked bill enables uncheck,
                // charge and copy.
                string[] buttons = { "button1Edit", "button1Delete", "button1Check", "button1UnCheck", "button1Charge", "button1Copy" };
                view.FocusedRowHandle = rows[0];
                madeButtons = buttons.Select(b => FormDriver.Get<ToolStripItem>(list, b).Enabled).ToArray();
                view.FocusedRowHandle = rows[1];
                checkedButtons = buttons.Select(b => FormDriver.Get<ToolStripItem>(list, b).Enabled).ToArray();
                multi = view.OptionsSelection.MultiSelect;
                FormDriver.Get<ToolStripItem>(list, "button1Query").PerformClick();
            }), On<BillQueryDefaultForm>(q =>
            {
                // Tomorrow to the day after contains none of the bills, all dated today, so the
                // reloaded list must be empty.
                q.QryPropertyGridEx.Item[BillQueryDefaultForm.C_DateBegin].Value = DateTime.Today.AddDays(1);
                q.QryPropertyGridEx.Item[BillQueryDefaultForm.C_DateEnd].Value = DateTime.Today.AddDays(2);
                FormDriver.Fill(q, "buttonOK");
            }), On<SalRetListForm>(list =>
            {
                found = View(list).RowCount;
            }));
            Assert.Equal(new[] { "制单", "审核" }, statusNames);
            Assert.Equal(new[] { "系统管理员", "系统管理员" }, creators);
            Assert.Equal(Color.Black, madeColour);
            Assert.Equal(Color.Blue, checkedColour);
            Assert.Equal(new[] { true, true, true, false, false, true }, madeButtons);
            Assert.Equal(new[] { false, false, false, true, true, true }, checkedButtons);
            Assert.False(multi);
            Assert.Equal(0, found);
        }

        [Fact]
        public void RefreshReloadsTheRowsWithTheFocusInTheStatusColumn()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string b = null;
            int rows = 0;
            FormDriver driver = Run(On<SalRetListForm>(list =>
            {
                DataGridView grid = (DataGridView)list.ListGrid.Controls[0];
                // The current cell is put in the status column before the refresh. The second bill
                // is inserted after the list has loaded, so it can only appear through the
                // refresh.
                grid.CurrentCell = grid.Rows[Handle(list, a)].Cells["StatusName"];
                b = NewBill(2, "ST00102M 1 99");
                FormDriver.Get<ToolStripItem>(list, "button1Refresh").PerformClick();
            }), On<SalRetListForm>(list =>
            {
                list.ListGrid.Controls[0].Refresh();
                // Only this test's two bills are counted, because other tests add bills to the
                // same list.
                rows = Enumerable.Range(0, View(list).RowCount).Count(i => new[] { a, b }.Contains(View(list).GetDataRow(i)["BillId"].ToString()));
            }));
            Assert.Equal(2, rows);
            Assert.Empty(Messages(driver));
        }

        /// <summary>
        /// Selects the query dialog's store row and clicks its drop-down button; in the store list that opens, picks a store
        /// (noting whether the list's window takes input) and confirms it.
        /// </summary>
        private static Func<MainForm, bool> PickStore(int row, List<bool> buttonShown, List<bool> enabled)
        {
            return On<BillQueryDefaultForm>(q =>
            {
                // Climbs to the root grid item so that the store row can be found by its label
                // among the items of every category.
                GridItem root = q.QryPropertyGridEx.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                q.QryPropertyGridEx.SelectedGridItem = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == "发货店仓");
                Control view = FormDriver.Get<Control>(q.QryPropertyGridEx, "property_grid_view");
                Control box = FormDriver.Get<Control>(view, "grid_textbox");
                // Records whether the edit box, which holds the drop-down button, ends within the
                // view's visible width.
                buttonShown.Add(box.Right <= view.ClientSize.Width);
                // Messages still due to the dialog (its activation, its frame) would close the drop-down as a click beside it does.
                Application.DoEvents();
                // The picking is queued before the click below, so that it runs from the message
                // loop while the drop-down's store list is open.
                q.BeginInvoke((MethodInvoker)delegate
                {
                    StorePropertyChooseControl c = Application.OpenForms.Cast<Form>().Where(f => f.Visible)
                        .SelectMany(f => f.Controls.OfType<StorePropertyChooseControl>()).FirstOrDefault();
                    // Whether the list's window takes input is read through Mono's internal
                    // XplatUI.IsEnabled by reflection on its handle. A list that was not found is
                    // recorded as false.
                    enabled.Add(c != null && (bool)typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("IsEnabled",
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { c.FindForm().Handle }));
                    if (c == null) return;
                    DataGridView grid = FormDriver.Get<DataGridView>(c, "myDataGridView1");
                    // Per the picked values asserted later, row 0 is S01 and row 1 is S02.
                    grid.CurrentCell = grid.Rows[row].Cells[0];
                    FormDriver.Get<Button>(c, "buttonOK").PerformClick();
                });
                FormDriver.Get<Button>(box, "dropdown_button").PerformClick();
            });
        }

        [Fact]
        public void StoreDropDownOpensWithItsButtonEachTimeTheQueryDialogIsShown()
        {
            List<bool> buttonShown = new List<bool>(), enabled = new List<bool>();
            List<object> picked = new List<object>();
            Func<MainForm, bool> query = On<SalRetListForm>(list => FormDriver.Get<ToolStripItem>(list, "button1Query").PerformClick());
            Func<MainForm, bool> confirm = On<BillQueryDefaultForm>(q =>
            {
                picked.Add(q.QryPropertyGridEx.Item[BillQueryDefaultForm.C_OrigStore].Value);
                FormDriver.Fill(q, "buttonOK");
            });
            // The query dialog is shown twice, each time picking a different row, so that the
            // drop-down is checked on a second showing as well.
            Run(query, PickStore(0, buttonShown, enabled), confirm, query, PickStore(1, buttonShown, enabled), confirm);
            Assert.Equal(new[] { true, true }, buttonShown);
            Assert.Equal(new[] { true, true }, enabled);
            Assert.Equal(new object[] { "[S01]南京路店", "[S02]淮海路店" }, picked);
        }

        [Fact]
        public void QueryDialogBuildsTheWhereOfDatesStatusAndStore()
        {
            // The dialog is used without being shown: the query items are added in code and the
            // SQL condition is read back.
            BillQueryDefaultForm q = new BillQueryDefaultForm();
            q.AddDate_Begin(BillQueryItemType.Date, "BillDate");
            q.AddDate_End(BillQueryItemType.Date, "BillDate");
            q.AddBillStatus_Abolish(BillQueryItemType.BillStatus, "Status", BillStatusValueSelection.No);
            q.AddBillStatus_Check(BillQueryItemType.BillStatus, "Status", BillStatusValueSelection.Yes);
            q.AddBillStatus_Charge(BillQueryItemType.BillStatus, "Status", BillStatusValueSelection.No);
            q.AddStore("OrigStore", "发货店仓", "", UserStoreRelation.Self | UserStoreRelation.DownAll, UserStoreDataPri.ViewBill, BillQueryItemType.Store, "OrigStore");
            q.QryPropertyGridEx.Item["DateBegin"].Value = new DateTime(2026, 11, 1);
            q.QryPropertyGridEx.Item["DateEnd"].Value = new DateTime(2026, 11, 30);
            q.QryPropertyGridEx.Item["OrigStore"].Value = "[S01]南京路店";
            // The three status choices become comparisons on the Status code, and the store text
            // becomes an equality on the bracketed code, S01.
            Assert.Equal(" where (1=1)  and BillDate >= '2026-11-01' and BillDate <= '2026-11-30' and Status >'1'  and Status >='4'  and Status <'16'  and OrigStore = 'S01' ",
                q.GetSqlCondition());
            // With the all-stores text and every status choice set to all, the condition ends with
            // an in-list of the stores ADMIN may view, S01 and S02.
            q.QryPropertyGridEx.Item["OrigStore"].Value = BillQueryDefaultForm.ALLSTORETEXT;
            q.QryPropertyGridEx.Item["Abolished"].Value = "所有";
            q.QryPropertyGridEx.Item["Checked"].Value = "所有";
            q.QryPropertyGridEx.Item["Charged"].Value = "所有";
            Assert.EndsWith("and OrigStore in  ('S01','S02')  ", q.GetSqlCondition());
            q.Dispose();
        }

        [Fact]
        public void CheckUncheckAbolishAndChargeOneBillAndSeveralAfterTheirConfirmations()
        {
            string a = NewBill(2, "ST00101M 1 99"), b = NewBill(2, "ST00102M 1 99"), c = NewBill(2, "ST00201L 1 399");
            int stock = Convert.ToInt32(DirectDbHelper.ExecuteScalar("select Qty from TAccStock where Store = 'S01' and Sku = 'ST00201L'", CommandType.Text));
            string status = null;
            int progress = -1;
            // Focusing a and then selecting b leaves both rows selected, which the multi-select
            // setting "2" allows.
            Func<MainForm, bool> selectAll = On<SalRetListForm>(list =>
            {
                Focus(list, a);
                View(list).SelectRow(Handle(list, b));
            });
            FormDriver driver = RunWithSelection("2",
                selectAll, On<SalRetListForm>(list => FormDriver.Get<ToolStripItem>(list, "button1Check").PerformClick()),
                m =>
                {
                    // Read from the main window's status bar after the check of two bills: the
                    // text counts the bills done, and the progress maximum equals the number
                    // selected.
                    status = FormDriver.Get<ToolStripStatusLabel>(m, "statusLabelMsg").Text;
                    progress = FormDriver.Get<ToolStripProgressBar>(m, "statusProgressBar").Maximum;
                    return true;
                },
                selectAll, On<SalRetListForm>(list => FormDriver.Get<ToolStripItem>(list, "button1UnCheck").PerformClick()),
                OnBill(a, "button1Delete"),
                OnBill(c, "button1Check"),
                OnBill(c, "button1Charge"));
            Assert.Equal(new[] { "确定审核选中的单据吗?", "确定取消审核选中的单据吗?", "确定作废选中的单据吗?", "确定审核选中的单据吗?", "确定记帐选中的单据吗?" },
                Messages(driver));
            Assert.Equal("审核完成：2/2", status);
            Assert.Equal(2, progress);
            Assert.Equal("0 1", Scalar("select Checked || ' ' || Abolished from TBusSalRet where MasterId = @p0", a));
            Assert.Equal("0 0", Scalar("select Checked || ' ' || Abolished from TBusSalRet where MasterId = @p0", b));
            Assert.Equal("1 1 ADMIN", Scalar("select Checked || ' ' || Charged || ' ' || Charger from TBusSalRet where MasterId = @p0", c));
            // Charging c, a return of one ST00201L from S01, lowers S01's stock of that SKU by
            // one.
            Assert.Equal(stock - 1, Convert.ToInt32(DirectDbHelper.ExecuteScalar("select Qty from TAccStock where Store = 'S01' and Sku = 'ST00201L'", CommandType.Text)));
        }

        [Fact]
        public void SelectedBillsArePrintedAndPreviewed()
        {
            string a = NewBill(2, "ST00101M 1 99"), b = NewBill(2, "ST00102M 3 99");
            // Printing is expected to write PDF files into this folder; files already there are
            // left out so that only this run's output counts.
            string spool = "/var/spool/cups-pdf/receipts/";
            string[] before = Directory.GetFiles(spool);
            string previewTitle = null;
            RunWithSelection("2", On<SalRetListForm>(list =>
            {
                Focus(list, a);
                View(list).SelectRow(Handle(list, b));
                FormDriver.Get<ToolStripItem>(list, "button1Print").PerformClick();
                // Focusing b alone makes the preview cover one bill, while the print above covered
                // both selected bills.
                Focus(list, b);
                FormDriver.Get<ToolStripItem>(list, "button1Preview").PerformClick();
            }), On<PrintPreviewDialog>(p => { previewTitle = p.Document.DocumentName; p.Close(); }));
            Assert.Equal(Menu, previewTitle);
            string[] pdfs = new string[0];
            // Waits up to 30 seconds, in half-second steps, for two new files, one for each
            // printed bill.
            for (int i = 0; i < 60 && pdfs.Length < 2; i++)
            {
                Thread.Sleep(500);
                pdfs = Directory.GetFiles(spool).Except(before).ToArray();
            }
            // Gives the last file time to be completely written before it is read.
            Thread.Sleep(1000);
            string printed = string.Join("\n", pdfs.Select(pdf =>
            {
                // With "-" as the output, pdftotext writes the text to standard output, which is
                // read in full.
                Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                return text.StandardOutput.ReadToEnd();
            }));
            Assert.Contains(a, printed);
            Assert.Contains(b, printed);
            Assert.Contains("ST00102M", printed);
        }

        [Fact]
        public void BillIsCopiedToAnotherStoreWithAQuantityRateButNotToItsOwnStore()
        {
            string a = NewBill(2, "ST00101M 2 99", "ST00201L 1 399");
            string[] before = Rows("select MasterId from TBusSalRet").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            FormDriver driver = Run(OnBill(a, "button1Copy"), On<BillCopyShowForm>(f =>
            {
                // The bill's origin is S01, so S01 as destination is refused with the first
                // message and the dialog stays open for the second attempt.
                MyPropertyGridExOf(f).Item[BillCopyShowForm.DestStore].Value = "[S01]南京路店";
                FormDriver.Fill(f, "buttonOK");
            }), On<BillCopyShowForm>(f =>
            {
                MyPropertyGridExOf(f).Item[BillCopyShowForm.OrigStore].Value = "[S02]淮海路店";
                MyPropertyGridExOf(f).Item[BillCopyShowForm.DestStore].Value = "[S01]南京路店";
                // A rate of 3 multiplies each line quantity: 2 and 1 become 6 and 3.
                MyPropertyGridExOf(f).Item[BillCopyShowForm.QtyRate].Value = 3;
                FormDriver.Fill(f, "buttonOK");
            }));
            Assert.Equal(new[] { "发货方和收货方不能相同", "复制完成." }, Messages(driver));
            // The copy is the single row that did not exist before the run.
            DataRow copy = Rows("select * from TBusSalRet").Rows.Cast<DataRow>().Single(r => !before.Contains(r["MasterId"].ToString()));
            // The copy's id holds its new origin store S02 and today's date as yyyyMMdd.
            Assert.StartsWith("THS02" + DateTime.Today.ToString("yyyyMMdd"), copy["MasterId"].ToString());
            Assert.Equal("S02 S01 ADMIN 0", copy["Orig"] + " " + copy["Dest"] + " " + copy["Opr"] + " " + copy["Checked"]);
            Assert.Equal(new[] { "ST00101M 6", "ST00201L 3" }, Rows("select Sku, PreQty from TBusSalRetDt where MasterId = @p0 order by Sku",
                copy["MasterId"]).Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
        }

        private static EldaLor.UtilityLibrary.MyPropertyGridEx MyPropertyGridExOf(Form f)
        {
            return FormDriver.Get<EldaLor.UtilityLibrary.MyPropertyGridEx>(f, "myPropertyGridEx1");
        }

        [Fact]
        public void DetailOpensForViewAndEditWithStyleColourSizeMatrixAndStatus()
        {
            string a = NewBill(4, "ST00101M 3 99", "ST00201L 1 399");
            string[] line = null, shown = null, pivot = null;
            bool editable = true, statusShown = false;
            string checker = null;
            // View opens the checked bill's detail, where the quantity column is read-only.
            Run(OnBill(a, "button1View"), OnDetail(d =>
            {
                DataRow r = d.DetTable.Rows[0];
                line = new[] { r["Style"], r["StyleName"], r["Clr"], r["Size"] }.Select(o => o.ToString()).ToArray();
                DataGridView grid = (DataGridView)d.ListGrid.Controls[0];
                // The table keeps the colour and size codes, while the grid shows their formatted
                // names.
                shown = new[] { "Clr", "Size" }.Select(c => grid.Rows[0].Cells[grid.Columns[c].Index].FormattedValue.ToString()).ToArray();
                editable = !d.ListGrid.MainGridView1.Columns["PreQty"].OptionsColumn.ReadOnly;
                TabControl tabs = FormDriver.Get<TabControl>(d, "myTabControl1");
                // The matrix tab is selected before its pivot result is read. The result gives
                // each SKU's quantity and then a total row, 3 + 1 = 4.
                tabs.SelectedTab = FormDriver.Get<TabPage>(d, "tabPageMatrix");
                DataTable result = FormDriver.Get<EldaLor.DExWinLibrary.MyPivotGridControl>(d, "myPivotGridControl1").ResultTable;
                pivot = result.Rows.Cast<DataRow>().Select(x => x["Sku"] + " " + x["PreQty"]).ToArray();
                tabs.SelectedTab = FormDriver.Get<TabPage>(d, "tabPage2");
                BillStatusControl status = FormDriver.Get<BillStatusControl>(d, "billStatusControl1");
                // For a checked bill, the status control's third custom panel is visible and names
                // the checker.
                statusShown = status.PanelCust3.Visible;
                checker = status.Cust3_txtMan.Text;
                d.Close();
            }));
            Assert.Equal(new[] { "ST001", SharedData.DataCacheTDefStyle.TDefStyle.FindByStyle("ST001").StyleName, "01", "M" }, line);
            Assert.Equal(new[] { "[01]黑色", "M码" }, shown);
            Assert.False(editable);
            Assert.Equal(new[] { "ST00101M 3", "ST00201L 1", "总计 4" }, pivot);
            Assert.True(statusShown);
            Assert.Equal("ADMIN", checker);
        }

        [Fact]
        public void PricesFollowDiscountPriceAndQuantityAndTheBulkBandSetsEveryLine()
        {
            string a = NewBill(2, "ST00101M 2 99", "ST00102M 1 99", "ST00201L 1 399");
            decimal[] afterPrice = null, afterDiscount = null;
            int[] afterQty = null;
            Run(OnBill(a, "button1Edit"), OnDetail(d =>
            {
                DataTable t = d.DetTable;
                Action<int, string, object> edit = (row, col, value) =>
                {
                    t.Rows[row][col] = value;
                    // The table value is set first, and then the CellValueChanged handler is
                    // called by name with the same row, column and value, as the grid raises it
                    // after an edit.
                    StoreData.Call(d, "CellValueChanged", d, new DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs(row, d.ListGrid.MainGridView1.Columns[col], value));
                };
                edit(0, "FPrice", 79.2m);
                afterPrice = new[] { Convert.ToDecimal(t.Rows[0]["discount"]), Convert.ToDecimal(t.Rows[1]["FPrice"]), Convert.ToDecimal(t.Rows[2]["FPrice"]) };
                // Discount 0.5 on the 399 line gives FPrice 199.5, and Amount 199.5 for its
                // quantity of 1.
                edit(2, "discount", 0.5m);
                afterDiscount = new[] { Convert.ToDecimal(t.Rows[2]["FPrice"]), Convert.ToDecimal(t.Rows[2]["Amount"]) };
                TextBox qty = FormDriver.Get<TextBox>(d, "txtUnionQty");
                qty.Text = "4";
                // Enter in the quantity box sets every line's PreQty to the 4 typed there.
                StoreData.Call(d, "txtUnionQty_KeyDown", qty, new KeyEventArgs(Keys.Enter));
                afterQty = t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PreQty"])).ToArray();
                // Rejecting the edits leaves nothing changed, so closing asks no save question.
                t.RejectChanges();
                d.Close();
            }));
            Assert.Equal(new[] { 0.8m, 79.2m, 399m }, afterPrice);
            Assert.Equal(new[] { 199.5m, 199.5m }, afterDiscount);
            Assert.Equal(new[] { 4, 4, 4 }, afterQty);
        }

        [Fact]
        public void FileImportAddsTheLinesOfATextFileAndListsUnknownCodesAndBadQuantities()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string file = Path.GetTempFileName();
            // Lines are "sku qty": two are valid, one has an unknown code and one an unreadable
            // quantity. ST00101M 3 adds to the bill's existing 1, making 4.
            File.WriteAllText(file, "ST00102M 2\nNOSUCH 1\nST00201L x\nST00101M 3\n");
            string[] lines = null;
            FormDriver driver = Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonFileImport")), On<SkuFileImportForm>(f =>
            {
                FormDriver.Get<TextBox>(f, "textFileName").Text = file;
                FormDriver.Get<Button>(f, "buttonImport").PerformClick();
                f.Close();
            }), ReadLines(l => lines = l));
            File.Delete(file);
            Assert.Equal(new[] { "ST00101M 4", "ST00102M 2" }, lines);
            // The summary counts the two imported lines and names both the unknown code and the
            // SKU whose quantity could not be read.
            Assert.Contains("成功导入条码数：2\n不存在条码：NOSUCH\n读取出错条码:ST00201L", driver.Messages);
        }

        [Fact]
        public void ExcelImportAddsTheKnownBarcodesAndListsTheUnknownOnes()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string[] lines = null;
            FormDriver driver = Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonFileImport")), On<SkuFileImportForm>(f =>
            {
                FormDriver.Fill(f, "buttonImport", "textFileName", Servers.RepoDir + "tests/BillModule/skus.xlsx");
                f.Close();
            }), ReadLines(l => lines = l));
            // ST00101M rises from the bill's 1 to 3 and ST00201L is added, so the workbook's known
            // codes are added to the existing lines.
            Assert.Equal(new[] { "ST00101M 3", "ST00201L 1" }, lines);
            Assert.Contains("成功导入条码数：2\n不存在条码：NOSUCH", driver.Messages);
        }

        [Fact]
        public void BatchInputMatrixSetsOneQuantityForEveryColourAndSizeOfTheStyle()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string[] lines = null;
            Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonBatchInput")), On<BatchInputForm>(f =>
            {
                // The second tab holds the style matrix.
                FormDriver.Get<TabControl>(f, "myTabControl1").SelectedIndex = 1;
                FormDriver.Fill(f, "buttonMatrixButton", "textMatrixStyle", "ST001");
                FormDriver.Get<NumericUpDown>(f, "myNumericUpDown1").Value = 3;
                // The quantity 3 is put in every colour and size cell of style ST001. OK then adds
                // 3 to each of its SKUs, so ST00101M becomes 1 + 3 = 4.
                FormDriver.Fill(f, "myButton1");
                FormDriver.Fill(f, "buttonOK");
            }), ReadLines(l => lines = l));
            Assert.Equal(new[] { "ST00101L 3", "ST00101M 4", "ST00102M 3" }, lines);
        }

        [Fact]
        public void BatchInputMatrixIsRebuiltForTheNextStyleWhileAQuantityIsBeingTyped()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string[] columns = null;
            int rows = 0;
            FormDriver driver = Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonBatchInput")), On<BatchInputForm>(f =>
            {
                FormDriver.Get<TabControl>(f, "myTabControl1").SelectedIndex = 1;
                FormDriver.Fill(f, "buttonMatrixButton", "textMatrixStyle", "ST001");
                DataGridView grid = FormDriver.Get<DataGridView>(f, "myDataGridView2");
                // A cell is left in edit with a typed value while the style switches to ST002,
                // whose matrix has one colour row and the single size L.
                grid.CurrentCell = grid.Rows[1].Cells[2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "2";
                FormDriver.Fill(f, "buttonMatrixButton", "textMatrixStyle", "ST002");
            }), On<BatchInputForm>(f =>
            {
                DataGridView grid = FormDriver.Get<DataGridView>(f, "myDataGridView2");
                grid.Refresh();
                columns = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                rows = grid.Rows.Count;
                f.Close();
            }), OnDetail(d => d.Close()));
            Assert.Equal(new[] { "颜色", "L" }, columns);
            Assert.Equal(1, rows);
            Assert.Empty(Messages(driver));
        }

        [Fact]
        public void BatchInputMatrixKeepsItsStyleAfterAnUnknownOneAndTakesAClearedQuantityAsNone()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string[] lines = null;
            FormDriver driver = Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonBatchInput")), On<BatchInputForm>(f =>
            {
                FormDriver.Get<TabControl>(f, "myTabControl1").SelectedIndex = 1;
                FormDriver.Fill(f, "buttonMatrixButton", "textMatrixStyle", "ST001");
                FormDriver.Get<NumericUpDown>(f, "myNumericUpDown1").Value = 3;
                FormDriver.Fill(f, "myButton1");
                DataGridView grid = FormDriver.Get<DataGridView>(f, "myDataGridView2");
                // Clearing colour 01's L cell to DBNull leaves ST00101L out of the result, so a
                // cleared cell counts as no quantity.
                grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "01").Cells["L"].Value = DBNull.Value;
                // An unknown style gives its message but keeps the ST001 matrix, whose remaining
                // quantities are still added.
                FormDriver.Fill(f, "buttonMatrixButton", "textMatrixStyle", "NOSUCH");
                FormDriver.Fill(f, "buttonOK");
            }), ReadLines(l => lines = l));
            Assert.Equal(new[] { "款号NOSUCH不存在." }, Messages(driver));
            Assert.Equal(new[] { "ST00101M 4", "ST00102M 3" }, lines);
        }

        [Fact]
        public void BatchInputAddsTheLinesGivenAQuantity()
        {
            string a = NewBill(2, "ST00101M 1 99");
            string[] lines = null;
            Run(OnBill(a, "button1Edit"), OnDetail(d => Click(d, "buttonBatchInput")), On<BatchInputForm>(f =>
            {
                // The SKU list is the first table of the form's data set, and the Qty set on its
                // rows is what OK adds to the bill.
                DataTable skus = FormDriver.Get<DataSet>(f, "skuviewData").Tables[0];
                // Fails with a plain message when the list loaded empty, instead of at the Select
                // index below.
                if (skus.Rows.Count == 0) throw new InvalidOperationException("no SKUs");
                skus.Select("Sku = 'ST00201L'")[0]["Qty"] = 2;
                skus.Select("Sku = 'ST00101M'")[0]["Qty"] = 1;
                FormDriver.Fill(f, "buttonOK");
            }), ReadLines(l => lines = l));
            Assert.Equal(new[] { "ST00101M 2", "ST00201L 2" }, lines);
        }

        [Fact]
        public void SaveDropsZeroLinesRefusesAnEmptyBillAndClosingWithEditsAsks()
        {
            string a = NewBill(2, "ST00101M 2 99", "ST00201L 1 399");
            FormDriver driver = Run(OnBill(a, "button1Edit"), OnDetail(d =>
            {
                d.DetTable.Rows[1]["PreQty"] = 0;
                d.DetTable.Rows[0]["PreQty"] = 5;
                Click(d, "buttonSave");
                foreach (DataRow r in d.DetTable.Rows) r["PreQty"] = 0;
                Click(d, "buttonSave");
                // RejectChanges returns to the last saved state, ST00101M at 5, before 6 is typed
                // as an unsaved change.
                d.DetTable.RejectChanges();
                d.DetTable.Rows[0]["PreQty"] = 6;
                // What closing runs first (a message box inside Mono's closing of a modal form upsets later modal loops).
                StoreData.Call(d, "FormClosingPre");
                // The recorded save question, followed by a save message and 6 stored in the
                // database, shows the question was answered by saving.
                d.DialogResult = DialogResult.OK;
            }));
            Assert.Equal(new[] { "保存完成.", "单据有效明细不能为0!", "数据发生改变，是否保存?", "保存完成." }, Messages(driver));
            Assert.Equal(new[] { "ST00101M 6" }, Rows("select Sku, PreQty from TBusSalRetDt where MasterId = @p0", a)
                .Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
        }

        [Fact]
        public void FindMovesToTheExactOrContainingMatchesInTurn()
        {
            string a = NewBill(2, "ST00101M 1 99"), b = NewBill(2, "ST00101M 1 99");
            string[] focused = new string[3];
            Run(On<SalRetListForm>(list => FormDriver.Get<ToolStripItem>(list, "button1Find").PerformClick()), On<MyDExGridFindForm>(f =>
            {
                SalRetListForm list = FormDriver.Find<SalRetListForm>();
                ComboBox column = FormDriver.Get<ComboBox>(f, "myComboBox1");
                // The column box's items are data rows, and the one whose Value is BillId is
                // chosen.
                column.SelectedIndex = Enumerable.Range(0, column.Items.Count).First(i => ((DataRowView)column.Items[i])["Value"].ToString() == "BillId");
                // Unchecked, a bill id containing "THT" matches, and a second OK moves to the next
                // match. Checked, the lower-case id still finds b.
                FormDriver.Get<CheckBox>(f, "myCheckBox1").Checked = false;
                FormDriver.Fill(f, "buttonOk", "myTextBox1", "THT");
                focused[0] = View(list).GetDataRow(View(list).FocusedRowHandle)["BillId"].ToString();
                FormDriver.Fill(f, "buttonOk");
                focused[1] = View(list).GetDataRow(View(list).FocusedRowHandle)["BillId"].ToString();
                FormDriver.Get<CheckBox>(f, "myCheckBox1").Checked = true;
                FormDriver.Fill(f, "buttonOk", "myTextBox1", b.ToLower());
                focused[2] = View(list).GetDataRow(View(list).FocusedRowHandle)["BillId"].ToString();
                f.Close();
            }));
            // The expected first two matches are the two lowest THT ids in the database in id
            // order, bills of other tests included.
            string[] ours = Rows("select MasterId from TBusSalRet where MasterId like 'THT%' order by MasterId").Rows.Cast<DataRow>()
                .Select(r => r[0].ToString()).ToArray();
            Assert.Equal(ours[0], focused[0]);
            Assert.Equal(ours[1], focused[1]);
            Assert.Equal(b, focused[2]);
        }
    }

    /// <summary>The bill screens get server stand-ins and databases of their own.</summary>
    [CollectionDefinition("BillServers")]
    public class BillServersCollection : ICollectionFixture<Servers>
    {
    }
}
