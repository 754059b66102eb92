/*
 * Opens a new sales-return bill from the main menu, enters two barcodes, and deletes the second,
 * which is the last line. It then sends a mouse-down to the remaining line, changes its quantity
 * and saves. Each step waits for its form with a FormDriver step that returns false until the form
 * exists. Exceptions from the click and the program's message boxes are both collected. The test
 * then finds the single new bill by comparing bill ids before and after, and checks that it holds
 * one line with the edited quantity.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.Win32UIOnOperate;
using Program.Tests.POS;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.Store
{
    /// <summary>
    /// Deleting the last line of a new sales-return bill (pos.Win32UIOnOperate's TBusSalRetDtForm), then clicking in the grid, editing and saving.
    /// </summary>
    [Collection("Servers")]
    public class ReturnBillLastLineTests
    {
        public ReturnBillLastLineTests(Servers servers)
        {
            // Each test resets the configuration to the shared stub servers.
            servers.UseSettings();
        }

        private static Func<MainForm, bool> OnBill(Action<TBusSalRetDtForm> act)
        {
            return m => { TBusSalRetDtForm f = FormDriver.Find<TBusSalRetDtForm>(); if (f == null) return false; act(f); return true; };
        }

        private static DataTable Rows(string sql, params object[] parms)
        {
            DataTable table = new DataTable();
            // Parameters are passed through as @p0, @p1 and so on, in order.
            DirectDbHelper.FillData(sql, CommandType.Text, table, parms);
            return table;
        }

        [Fact]
        public void AfterDeletingTheLastLineTheGridTakesClicksAndTheBillIsSaved()
        {
            Exception clickError = null;
            // Ids that exist before the run, so the new bill can be found later with Single.
            string[] before = Rows("select MasterId from TBusSalRet").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("销售退货"),
                m => { TBusSalRetListForm l = FormDriver.Find<TBusSalRetListForm>(); if (l == null) return false; FormDriver.Fill(l, "btnNew"); return true; },
                OnBill(bill =>
                {
                    foreach (string sku in new[] { "ST00101M", "ST00201L" })
                    {
                        FormDriver.Get<TextBox>(bill, "tbSku").Text = sku;
                        // InputSkuText is called the same way the program handles a barcode typed
                        // into the box. Two barcodes give two lines, at rows 0 and 1.
                        StoreData.Call(bill, "InputSkuText");
                    }
                    FormDriver.Get<ExtraGrid>(bill, "dtGrid").CurrentRowIndex = 1;
                    // Row 1 is the last line, so deleting it leaves only ST00101M and shows the
                    // delete confirmation.
                    FormDriver.Fill(bill, "btnDelete");
                }),
                OnBill(bill =>
                {
                    // A click on the first line's cell, as the mouse gives it.
                    ExtraGrid lines = FormDriver.Get<ExtraGrid>(bill, "dtGrid");
                    Rectangle cell = lines.GetCellBounds(0, 1);
                    try
                    {
                        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(lines, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Reflection wraps any exception thrown by the handler, so the inner
                        // exception is kept for the assertion below.
                        clickError = ex.InnerException;
                    }
                    FormDriver.Get<NumericUpDown>(bill, "nudQty").Value = 4;
                    FormDriver.Fill(bill, "btnUpdateQty");
                    FormDriver.Get<ComboBox>(bill, "cbDestStore").SelectedValue = "S02";
                    FormDriver.Fill(bill, "btnSave");
                }),
                m =>
                {
                    // A bill its save left open would keep the program running.
                    TBusSalRetDtForm open = FormDriver.Find<TBusSalRetDtForm>();
                    // This closing step disposes any bill window still open, so the main window's
                    // loop can finish.
                    if (open != null) open.Dispose();
                    return true;
                });
            Assert.Null(clickError);
            Assert.Contains("是否删除条码ST00201L这一行?", driver.Messages);
            // No message box may carry an out-of-range index error from the click after the
            // delete.
            Assert.DoesNotContain(driver.Messages, s => s.Contains("Index was outside"));
            string saved = Rows("select MasterId from TBusSalRet").Rows.Cast<DataRow>().Select(r => r[0].ToString()).Single(id => !before.Contains(id));
            DataTable lines = Rows("select Sku, PreQty from TBusSalRetDt where MasterId = @p0", saved);
            Assert.Equal(new[] { "ST00101M 4" }, lines.Rows.Cast<DataRow>().Select(r => r["Sku"] + " " + r["PreQty"]));
        }
    }
}
