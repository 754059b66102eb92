/*
 * Tests the sales-return screens by handing PosStartTests.RunMainWindow a login, a menu entry to
 * open and a list of step functions, then checking the messages the driver collected and the rows
 * left in the head-office tables. Each step looks for one form and acts on it, and reports false
 * without acting while that form is not open. The steps therefore act, in the order given, on the
 * list or bill form as it appears. Every database read here goes through DirectDbHelper rather
 * than the store connection.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.Win32UIOnOperate;
using pos.Win32UIOnOperate.SosFroms;
using Program.Tests.POS;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.Store
{
    /// <summary>
    /// The sales-return bill (pos.Win32UIOnOperate's TBusSalRetDtForm) from its list in the navigation menu, on the head-office server stand-in.
    /// </summary>
    [Collection("Servers")]
    public class SalesReturnTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test method, so UseSettings is called before every
        /// test in this class.
        /// </summary>
        public SalesReturnTests(Servers servers)
        {
            servers.UseSettings();
        }

        /// <summary>
        /// Wraps an action as a step. The step yields false while no form of type T is found, and
        /// true once the action has run on the found form.
        /// </summary>
        private static Func<MainForm, bool> OnForm<T>(Action<T> act) where T : Form
        {
            return m => { T f = FormDriver.Find<T>(); if (f == null) return false; act(f); return true; };
        }

        /// <summary>Makes the bill's row of the list current and clicks the button.</summary>
        private static Func<MainForm, bool> OnBill(string billId, string button)
        {
            // The bill is matched on column 0 over the visible rows only. If the bill is not
            // shown, First throws, which fails the test rather than selecting a wrong row.
            return OnForm<TBusSalRetListForm>(list =>
            {
                ExtraGrid grid = FormDriver.Get<ExtraGrid>(list, "extraGrid1");
                grid.CurrentRowIndex = Enumerable.Range(0, grid.VisibleRowCount).First(i => grid[i, 0].ToString() == billId);
                FormDriver.Fill(list, button);
            });
        }

        /// <summary>
        /// Puts the sku and quantity into the bill's controls and then calls the form's own
        /// non-public InputSkuText by reflection, as entering a barcode would. The quantity is set
        /// before the call so it is already in place when the call runs.
        /// </summary>
        private static void Scan(TBusSalRetDtForm bill, string sku, int qty)
        {
            FormDriver.Get<TextBox>(bill, "tbSku").Text = sku;
            FormDriver.Get<NumericUpDown>(bill, "nudQty").Value = qty;
            StoreData.Call(bill, "InputSkuText");
        }

        private static DataTable Rows(string sql, params object[] parms)
        {
            DataTable table = new DataTable();
            DirectDbHelper.FillData(sql, CommandType.Text, table, parms);
            return table;
        }

        [Fact]
        public void NewBillTakesBarcodesQuantityAndPriceChangesChecksItsInputAndIsSavedUnderANewId()
        {
            // Records the bill ids that exist before the test. The one bill added by the
            // successful save can then be picked out afterwards, whatever bills other tests left
            // in the table.
            string[] before = Rows("select MasterId from TBusSalRet").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            // The first save on the empty bill, the unknown barcode, the save with the return type
            // cleared and the save with the same store as destination are expected to yield the
            // four messages checked at the end, in that order. Only the final save is expected to
            // succeed.
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("销售退货"),
                OnForm<TBusSalRetListForm>(list => FormDriver.Fill(list, "btnNew")),
                OnForm<TBusSalRetDtForm>(bill => FormDriver.Fill(bill, "btnSave")),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    Scan(bill, "ST00101M", 2);
                    Scan(bill, "ST00201L", 1);
                }),
                OnForm<TBusSalRetDtForm>(bill => Scan(bill, "NOSUCHSKU", 1)),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    ExtraGrid lines = FormDriver.Get<ExtraGrid>(bill, "dtGrid");
                    // The saved lines are asserted as ST00101M with quantity 3 and ST00201L with
                    // FPrice 350. The quantity and price changes on the first two grid rows must
                    // therefore land on those two skus.
                    lines.CurrentRowIndex = 0;
                    FormDriver.Get<NumericUpDown>(bill, "nudQty").Value = 3;
                    FormDriver.Fill(bill, "btnUpdateQty");
                    lines.CurrentRowIndex = 1;
                    FormDriver.Fill(bill, "button1RetPrice", "textBox1RetPrice", "350");
                    // SelectedIndex -1 leaves no return type chosen, so this save is refused and
                    // the bill stays open for the next step.
                    FormDriver.Get<ComboBox>(bill, "cbRetType").SelectedIndex = -1;
                    FormDriver.Fill(bill, "btnSave");
                }),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    FormDriver.Get<ComboBox>(bill, "cbRetType").SelectedIndex = 0;
                    // Destination S01 equals the origin the bill is saved with, since Orig is
                    // asserted as S01. This save is refused, and the next step changes only the
                    // destination, to S02.
                    FormDriver.Get<ComboBox>(bill, "cbDestStore").SelectedValue = "S01";
                    FormDriver.Fill(bill, "btnSave");
                }),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    FormDriver.Get<ComboBox>(bill, "cbDestStore").SelectedValue = "S02";
                    FormDriver.Fill(bill, "btnSave");
                }));
            // Take(4) compares only the first four messages the driver collected; any later ones
            // are not checked.
            Assert.Equal(new[] { "没有明细数据，不能保存.", "条码不存在.", "退货类型没有选择.", "收货店仓和发货店仓不能一样." }, driver.Messages.Take(4));
            DataTable bills = Rows("select MasterId, Orig, Dest from TBusSalRet");
            // Single fails the test if the run saved no new bill or more than one.
            DataRow saved = bills.Rows.Cast<DataRow>().Single(r => !before.Contains(r[0].ToString()));
            Assert.Equal(new object[] { "S01", "S02" }, new[] { saved["Orig"], saved["Dest"] });
            // Ordering by Sku makes Rows[1] the ST00201L line, which is the one whose price was
            // changed to 350.
            DataTable lines = Rows("select Sku, PreQty, FPrice from TBusSalRetDt where MasterId = @p0 order by Sku", saved["MasterId"]);
            Assert.Equal(new[] { "ST00101M 3", "ST00201L 1" }, lines.Rows.Cast<DataRow>().Select(r => r["Sku"] + " " + r["PreQty"]));
            // The column value goes through Convert.ToDecimal so the check does not depend on the
            // type the provider returns for FPrice.
            Assert.Equal(350m, Convert.ToDecimal(lines.Rows[1]["FPrice"]));
        }

        [Fact]
        public void BillsReopenInViewAndEditShowTheirMatrixAndAreChargedOnlyOnceChecked()
        {
            // These locals are filled inside the steps while the window runs, and are asserted
            // only after RunMainWindow has returned.
            int viewLines = 0;
            string matrix = null;
            // Stock of ST00101M at store S01 before any charge. The last assert expects it to be 3
            // lower once bill THS0120261201001 is charged.
            int stock = Convert.ToInt32(DirectDbHelper.ExecuteScalar("select Qty from TAccStock where Store = 'S01' and Sku = 'ST00101M'", CommandType.Text));
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("销售退货"),
                OnBill("THS0120261201001", "btnView"),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    // Line count of the bill opened in view mode, asserted as 2.
                    viewLines = FormDriver.Get<ExtraGrid>(bill, "dtGrid").VisibleRowCount;
                    FormDriver.Fill(bill, "btnMatrixView");
                }),
                OnForm<BusCommonMatrixVIewForm_DEV>(m =>
                {
                    // The matrix grid is bound to a DataTable. Each row's values are joined with
                    // commas and rows with semicolons, giving for example
                    // "ST001,01,3,0,3;ST002,01,0,1,1".
                    DataTable t = (DataTable)FormDriver.Get<DataGridView>(m, "gridMatrix").DataSource;
                    matrix = string.Join(";", t.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
                    // Both the matrix and the viewed bill are closed, so the later
                    // TBusSalRetDtForm steps act on the bill opened by the next OnBill rather than
                    // this one.
                    m.Close();
                    FormDriver.Find<TBusSalRetDtForm>().Close();
                }),
                OnBill("THS0120261205001", "btnEdit"),
                OnForm<TBusSalRetDtForm>(bill =>
                {
                    FormDriver.Get<ExtraGrid>(bill, "dtGrid").CurrentRowIndex = 0;
                    FormDriver.Get<NumericUpDown>(bill, "nudQty").Value = 5;
                    FormDriver.Fill(bill, "btnUpdateQty");
                    // Saving the edited bill stores PreQty 5 but does not check it. The charge
                    // tried next on this bill is therefore expected to be refused with the
                    // not-yet-checked message.
                    FormDriver.Fill(bill, "btnSave");
                }),
                OnBill("THS0120261205001", "btnCharge"),
                OnForm<TBusSalRetDtForm>(bill => { FormDriver.Fill(bill, "btnCharge"); bill.Close(); }),
                OnBill("THS0120261201001", "btnCharge"),
                OnForm<TBusSalRetDtForm>(bill => FormDriver.Fill(bill, "btnCharge")));
            Assert.Equal(2, viewLines);
            Assert.Equal("ST001,01,3,0,3;ST002,01,0,1,1", matrix);
            Assert.Equal("5", DirectDbHelper.ExecuteScalar("select PreQty from TBusSalRetDt where MasterId = 'THS0120261205001'", CommandType.Text).ToString());
            Assert.Contains("单据THS0120261205001还未审核，不能记帐出库.", driver.Messages);
            Assert.Contains("是否记帐单据THS0120261201001?", driver.Messages);
            // The quantities on the checked bill are expected to match, so no difference prompt
            // appears before the charge.
            Assert.DoesNotContain("账面数量和出库数量存在差异，是否继续？", driver.Messages);
            // Charged is expected to be 1 on the bill that was checked and charged.
            Assert.Equal("1", DirectDbHelper.ExecuteScalar("select Charged from TBusSalRet where MasterId = 'THS0120261201001'", CommandType.Text).ToString());
            Assert.Equal(stock - 3, Convert.ToInt32(DirectDbHelper.ExecuteScalar("select Qty from TAccStock where Store = 'S01' and Sku = 'ST00101M'", CommandType.Text)));
        }
    }
}
