/*
 * Seeds receipt tables with a card-paid receipt and others, then opens the paid-receipt screen
 * from the main window menu. It checks filtering, detail panels, reprinting to a PDF printer, and
 * reversal. Every test runs against the shared stub servers, and the constructor empties the five
 * receipt tables, so each test sees only the receipts it inserts. Reversal checks read the negated
 * copy back from the database, the card balance, the mall text file, the mall database over ODBC
 * and the mall stub's call log. Settings are changed per test with SetSetting and restored by
 * UseSettings in the next constructor.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.ClientDataAccess;
using pos.WinFacade;
using Program.Tests.POS;
using Xunit;

namespace Program.Tests.Store
{
    /// <summary>
    /// The paid-receipt screen (pos.WinFacade's QueryRefNo) opened from the navigation menu: query, reprint, reversal.
    /// </summary>
    [Collection("Servers")]
    public class QueryRefNoTests
    {
        /// <summary>The day of the test, as the program takes it (a run may go on past midnight).</summary>
        private static string Today
        {
            // Read on every use, so it matches the date the program stamps even if the run crosses
            // midnight.
            get { return DateTime.Today.ToString("yyyy-MM-dd"); }
        }

        private readonly Servers servers;

        public QueryRefNoTests(Servers servers)
        {
            this.servers = servers;
            servers.UseSettings();
            foreach (string table in new[] { "td_saled", "td_saled_dt", "td_saled_dt1", "TBusVouchersUse", "TBusRetailDtUser" })
            {
                // Plain deletes of the whole tables, so no receipt from an earlier test stays
                // visible on the screen.
                OleDbHelp.Db.ExecuteNonQuery("delete from " + table, CommandType.Text);
            }
        }

        /// <summary>K01S01000001 of two lines, paid in cash and by the stored-value card V0002, with a used voucher and a salesperson.</summary>
        private static void CardReceipt(string refNo, DateTime date)
        {
            StoreData.Receipt(refNo, date, "ADMIN", "ST00101M", "ST00102M");
            // The cash line is set to 120 and the card line adds 80, so the two payments add up to
            // 200.
            OleDbHelp.Db.ExecuteNonQuery("update td_saled_dt1 set paynum = 120 where ref_no = @p0", CommandType.Text, refNo);
            StoreData.Insert("td_saled_dt1", "ref_no", refNo, "line", 2, "payway", "03", "describ", "储值卡", "paynum", 80, "PrePayId", "V0002");
            StoreData.Insert("TBusVouchersUse", "MasterId", refNo, "VouchNo", "Q001", "VouchName", "满减券", "useType", 2, "ParValue", 20, "UsedAmt", 20);
            StoreData.Insert("TBusRetailDtUser", "MasterId", refNo, "UserID", "E01", "Ex1", "李营业员");
        }

        private static string[] Column(ExtraGrid grid, int col)
        {
            // Only visible rows are read, so the total row at the bottom is included when it is
            // shown.
            return Enumerable.Range(0, grid.VisibleRowCount).Select(i => grid[i, col].ToString()).ToArray();
        }

        private static Func<EldaLor.UIFramework.MainForm, bool> OnQuery(Action<QueryRefNo> act)
        {
            // The step returns false until the paid-receipt window exists, then runs the action on
            // it.
            return m => { QueryRefNo q = FormDriver.Find<QueryRefNo>(); if (q == null) return false; act(q); return true; };
        }

        [Fact]
        public void QueryByDateAndOperatorHidesReversedReceiptsAndShowsTheCurrentOnesDetails()
        {
            CardReceipt("K01S01000001", DateTime.Today);
            StoreData.Receipt("K01S01000002", DateTime.Today, "U01", "ST00201L");
            // K01S01000003 is a negative copy of K01S01000002 linked through Ext2, the same way
            // the reversal tests find the copy.
            StoreData.Insert("td_saled", "ref_no", "K01S01000003", "post_date", Today, "t_qty", -1, "t_amount", -100, "opr", "ADMIN", "Ext2", "K01S01000002");
            string[][] seen = new string[7][];
            PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("小票查询"), OnQuery(q =>
            {
                ExtraGrid refs = FormDriver.Get<ExtraGrid>(q, "RefextraGrid");
                seen[0] = Column(refs, 0);
                // Row 3 is the total row. Its quantity 2 is 2 + 1 - 1 over the three receipts.
                seen[1] = new[] { refs[3, 2].ToString(), Convert.ToDouble(refs[3, 3]).ToString() };
                seen[2] = Column(FormDriver.Get<ExtraGrid>(q, "PaywayextraGrid"), 0);
                seen[3] = Column(FormDriver.Get<ExtraGrid>(q, "RetailextraGrid"), 0);
                // The detail grids show the first receipt. The voucher Q001 appears among its
                // lines, and the card payment carries its card number.
                seen[4] = Column(FormDriver.Get<ExtraGrid>(q, "gvUser"), 1);
                // Filtering by operator U01 leaves only K01S01000002, because the reversal copy
                // was entered by ADMIN.
                FormDriver.Fill(q, "btnQuery", "Opr", "U01");
                seen[5] = Column(refs, 0);
                FormDriver.Get<TextBox>(q, "Opr").Text = "";
                // Ticking the checkbox alone refreshes the list. It hides both the reversed
                // receipt and its negative copy, leaving K01S01000001.
                FormDriver.Get<CheckBox>(q, "ckboxHide").Checked = true;
                seen[6] = Column(refs, 0);
            }));
            Assert.Equal(new[] { "K01S01000001", "K01S01000002", "K01S01000003", "总计" }, seen[0]);
            Assert.Equal(new[] { "2", "200" }, seen[1]);
            Assert.Equal(new[] { "现金", "储值卡[V0002]" }, seen[2]);
            Assert.Equal(new[] { "ST00101M", "ST00102M", "Q001" }, seen[3]);
            Assert.Equal(new[] { "李营业员" }, seen[4]);
            Assert.Equal(new[] { "K01S01000002", "总计" }, seen[5]);
            Assert.Equal(new[] { "K01S01000001", "总计" }, seen[6]);
        }

        [Fact]
        public void ReprintSendsTheReceiptToThePrinter()
        {
            CardReceipt("K01S01000001", DateTime.Today);
            string spool = "/var/spool/cups-pdf/receipts/";
            string[] before = Directory.GetFiles(spool);
            PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("小票查询"), OnQuery(q => FormDriver.Fill(q, "btnPrint")));
            string pdf = null;
            // The spool folder is polled for a new file every half second, for up to 30 seconds.
            // The further second afterwards comes before pdftotext reads the file.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.GetFiles(spool).Except(before).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            Thread.Sleep(1000);
            // The "-" argument makes pdftotext write the text to standard output, which is read in
            // full here.
            Process text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string receipt = text.StandardOutput.ReadToEnd();
            foreach (string part in new[] { "K01S01000001", "ST00101M", "ST00102M", "Q001", "200.00", "120.00", "储值卡" })
            {
                Assert.Contains(part, receipt);
            }
        }

        /// <summary>Reverses the current (first) receipt of the paid-receipt screen, answering yes.</summary>
        private static FormDriver Reverse()
        {
            return PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("小票查询"), OnQuery(q => FormDriver.Fill(q, "button1")));
        }

        private static object MallRows()
        {
            using (System.Data.Odbc.OdbcConnection con = new System.Data.Odbc.OdbcConnection(PosStartTests.Setting("AppConfig.xml", "MallOdbcConnection")))
            {
                con.Open();
                // ExecuteScalar returns only the first column of the first row, so callers get the
                // row count.
                return new System.Data.Odbc.OdbcCommand("select count(*), sum(PayAmt) from dalritia", con).ExecuteScalar();
            }
        }

        private static decimal Deposit(string card)
        {
            return Convert.ToDecimal(DirectDbHelper.ExecuteScalar("select useamount from tbusdeposit where customerno = @p0", CommandType.Text, card));
        }

        [Fact]
        public void ReversalSavesANegatedCopyRestoresTheCardAndFeedsTheMallFileAndDatabase()
        {
            CardReceipt("K01S01000001", DateTime.Today);
            string mallDir = servers.DataDir + "mall/";
            // Writing both the mall text file and the mall database rows is expected for the
            // values set here.
            PosStartTests.SetSetting("AppConfig.xml", "IsUserInter", "1");
            PosStartTests.SetSetting("AppConfig.xml", "ClientPath", mallDir);
            PosStartTests.SetSetting("AppConfig.xml", "IsUserInterSCLO", "2");
            decimal deposit = Deposit("V0002");
            long mallRows = Convert.ToInt64(MallRows());

            FormDriver driver = Reverse();

            Assert.Equal(new[] { "确定冲红？", "冲红成功！" }, driver.Messages.Take(2));
            DataTable copy = StoreData.Query("select * from td_saled where Ext2 = 'K01S01000001'");
            string newNo = copy.Rows[0]["ref_no"].ToString();
            // The new number keeps the first six characters of the original, so replacing the rest
            // with 000001 gives back the original number.
            Assert.Equal(new object[] { "K01S01000001", -2L, -200m }, new object[] { newNo.Substring(0, 6) + "000001", Convert.ToInt64(copy.Rows[0]["t_qty"]), Convert.ToDecimal(copy.Rows[0]["t_amount"]) });
            Assert.Equal(new[] { "-1", "-1" }, StoreData.Query("select qty from td_saled_dt where ref_no = @p0", newNo).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            Assert.Equal(new[] { -120m, -80m }, StoreData.Query("select paynum from td_saled_dt1 where ref_no = @p0 order by line", newNo).Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r[0])));
            // The original receipt's Ext3 points to its copy, just as the copy's Ext2 points to
            // the original.
            Assert.Equal(newNo, StoreData.Query("select Ext3 from td_saled where ref_no = 'K01S01000001'").Rows[0][0]);
            // The card's used amount goes down by its 80 payment, giving the value back to the
            // card.
            Assert.Equal(deposit - 80, Deposit("V0002"));
            string line = File.ReadAllLines(mallDir + DateTime.Today.ToString("yyyyMMdd") + ".txt").Last();
            // The line has the fields store S01, today's date, four digits, 01, the last nine
            // characters of the new number and -200.
            Assert.Matches("^S01 " + DateTime.Today.ToString("yyyyMMdd") + @" \d{4} 01 " + newNo.Substring(newNo.Length - 9) + " -200$", line);
            Assert.Equal(mallRows + 1, Convert.ToInt64(MallRows()));
        }

        [Fact]
        public void ReversalSendsItsLinesPaymentsAndFinishToTheMallSystem()
        {
            StoreData.Receipt("K01S01000005", DateTime.Today, "ADMIN", "ST00201L");
            PosStartTests.SetSetting("AppConfig.xml", "IsUserInterSCLO", "1");
            Reverse();
            string newNo = StoreData.Query("select ref_no from td_saled where Ext2 = 'K01S01000005'").Rows[0][0].ToString();
            // Each log line is split on tabs, field 1 is the call name, and only lines that
            // mention the new receipt are kept.
            string[][] calls = File.ReadAllLines(servers.MallLog).Where(l => l.Contains(newNo)).Select(l => l.Split('\t')).ToArray();
            Assert.Equal(new[] { "SendRetail", "SendPayment", "SendFinish" }, calls.Select(c => c[1]));
            Assert.Contains("sku=ST00201L", calls[0]);
        }

        [Fact]
        public void ReversalRefusesAReceiptBeforeTheStockMonthAndACardReceiptOffline()
        {
            StoreData.Receipt("K01S01000007", new DateTime(2026, 11, 30), "ADMIN", "ST00101M");
            CardReceipt("K01S01000008", DateTime.Today);
            FormDriver old = PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("小票查询"), OnQuery(q =>
            {
                // The query start is moved back so the receipt older than the stock month is
                // listed first and becomes the one reversed.
                FormDriver.Get<DateTimePicker>(q, "StartData").Value = new DateTime(2026, 11, 1);
                FormDriver.Fill(q, "btnQuery");
                FormDriver.Fill(q, "button1");
            }));
            // This points the server setting at an address the test expects not to answer, so
            // reversing the card receipt gets the online-only refusal.
            PosStartTests.SetSetting("AppConfig.xml", "ServerURL", "http://127.0.0.1:9/");
            FormDriver offline = Reverse();
            Assert.Equal("单据日期小于当前库存月。", old.Messages[0]);
            Assert.Equal("本单包含储值卡或会员卡付款方式,只能在线冲红！", offline.Messages[0]);
            // Neither refusal saved a copy, so no receipt has Ext2 set.
            Assert.Equal(0, StoreData.Query("select * from td_saled where Ext2 is not null").Rows.Count);
        }
    }
}
