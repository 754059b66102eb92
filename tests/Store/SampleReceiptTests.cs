/*
 * Tests the paid-receipt query screen against the store database. The constructor empties the
 * receipt, detail, payment, voucher and salesperson tables and reloads only the sample section of
 * store.sql, so each test starts from the same receipts. Reverse opens the screen, records the
 * first column of every visible row and presses button1 on the chosen row. The tests then check
 * the driver's messages, the store rows and, for the stored-value receipt, the card's used amount
 * in the head-office tbusdeposit.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.ClientDataAccess;
using pos.WinFacade;
using Program.Tests.POS;
using Xunit;

namespace Program.Tests.Store
{
    /// <summary>
    /// The store database's sample receipts (POS/store.sql) on the paid-receipt screen: shown at once, reversed, and a
    /// reversal whose save the database refuses.
    /// </summary>
    [Collection("Servers")]
    public class SampleReceiptTests
    {
        public SampleReceiptTests(Servers servers)
        {
            servers.UseSettings();
            foreach (string table in new[] { "td_saled", "td_saled_dt", "td_saled_dt1", "TBusVouchersUse", "TBusRetailDtUser" })
            {
                // Every row of each listed table is deleted. The table names are fixed literals,
                // so string concatenation only builds the statement.
                OleDbHelp.Db.ExecuteNonQuery("delete from " + table, CommandType.Text);
            }
            string schema = File.ReadAllText(TestDb.BaseDir + "store.sql");
            // Runs store.sql only from the "-- Sample receipts" marker onward. If the marker were
            // missing, IndexOf would return -1 and Substring would throw, so the marker must stay
            // in the file.
            OleDbHelp.Db.ExecuteNonQuery(schema.Substring(schema.IndexOf("-- Sample receipts")), CommandType.Text);
        }

        private static decimal Deposit(string card)
        {
            return Convert.ToDecimal(DirectDbHelper.ExecuteScalar("select useamount from tbusdeposit where customerno = @p0", CommandType.Text, card));
        }

        /// <summary>Opens the paid-receipt screen, notes its receipts, makes the row current and reverses it.</summary>
        private static FormDriver Reverse(int row, out string[] shown)
        {
            // seen is filled inside the step and copied to the out parameter after RunMainWindow
            // returns, because a lambda cannot capture an out parameter.
            string[] seen = null;
            FormDriver driver = PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("小票查询"), m =>
            {
                QueryRefNo q = FormDriver.Find<QueryRefNo>();
                if (q == null) return false;
                ExtraGrid refs = FormDriver.Get<ExtraGrid>(q, "RefextraGrid");
                seen = Enumerable.Range(0, refs.VisibleRowCount).Select(i => refs[i, 0].ToString()).ToArray();
                // The index counts visible rows, so 2 is the third row shown, K01S01000004 in the
                // list the first test expects.
                refs.CurrentRowIndex = row;
                FormDriver.Fill(q, "button1");
                return true;
            });
            shown = seen;
            return driver;
        }

        [Fact]
        public void TheDaysSampleReceiptsShowAtOnceAndTheStoredValueOneIsReversed()
        {
            decimal used = Deposit("V0002");
            string[] shown;
            // Reversing K01S01000004 is expected to add receipt K01S01000006 with t_amount -399
            // and Ext2 pointing back to the original. It is also expected to lower card V0002's
            // used amount by 200.
            FormDriver driver = Reverse(2, out shown);
            // The final visible row is not a receipt number; it is included because Reverse
            // collects every visible row.
            Assert.Equal(new[] { "K01S01000002", "K01S01000003", "K01S01000004", "K01S01000005", "总计" }, shown);
            Assert.Equal(new[] { "确定冲红？", "冲红成功！" }, driver.Messages.Take(2));
            DataTable copy = StoreData.Query("select ref_no, t_amount from td_saled where Ext2 = 'K01S01000004'");
            Assert.Equal(new object[] { "K01S01000006", -399m }, new object[] { copy.Rows[0][0], Convert.ToDecimal(copy.Rows[0][1]) });
            Assert.Equal(used - 200, Deposit("V0002"));
        }

        [Fact]
        public void AReversalWhoseSaveFailsShowsTheFailureAndWritesNothing()
        {
            // The SQLite trigger aborts every insert into TBusRetailDtUser, so the reversal fails
            // while saving its salesperson rows.
            OleDbHelp.Db.ExecuteNonQuery("create trigger refuse_user before insert on TBusRetailDtUser begin select raise(abort, 'disk full'); end", CommandType.Text);
            try
            {
                string[] shown;
                FormDriver driver = Reverse(0, out shown);
                Assert.Equal(new[] { "确定冲红？", "冲红失败！" }, driver.Messages.Take(2));
            }
            finally
            {
                // The trigger is dropped in finally so it is removed even when an assert above
                // fails, and later tests can insert into the table again.
                OleDbHelp.Db.ExecuteNonQuery("drop trigger refuse_user", CommandType.Text);
            }
            // The table counts must equal those of the freshly loaded sample, with no Ext3 mark
            // and no K01S01000006. Nothing written by the failed reversal may remain.
            Assert.Equal(5, StoreData.Query("select * from td_saled").Rows.Count);
            Assert.Equal(0, StoreData.Query("select * from td_saled where Ext3 is not null or ref_no = 'K01S01000006'").Rows.Count);
            Assert.Equal(6, StoreData.Query("select * from td_saled_dt1").Rows.Count);
        }
    }
}
