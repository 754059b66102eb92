/*
 * Drives the VIP card list window and the dialogs it opens through RunMainWindow steps, then
 * checks the head-office TDefVip, tdefcard and TDefCardValueView tables. OnList and OnDialog
 * return false while their form is absent. OnList also returns false when Select throws
 * NotYetException because the wanted card is not yet in the grid. This lets a list step wait until
 * the list shows the card saved by the previous dialog. Cards reads column 4 of the visible rows,
 * sorted, as the card numbers.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.ClientEntity;
using pos.Win32UIOnOperate;
using Program.Tests.POS;
using Xunit;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.Store
{
    /// <summary>
    /// The VIP card list (pos.Win32UIOnOperate's TDefVipListForm) opened from the navigation menu, on the head-office server stand-in.
    /// </summary>
    [Collection("Servers")]
    public class VipListTests
    {
        public VipListTests(Servers servers)
        {
            servers.UseSettings();
        }

        private static Func<MainForm, bool> OnList(Action<TDefVipListForm> act)
        {
            // A step that finds the list before it has reloaded after a dialog is tried again.
            return m =>
            {
                TDefVipListForm f = FormDriver.Find<TDefVipListForm>();
                if (f == null) return false;
                try
                {
                    act(f);
                }
                catch (NotYetException)
                {
                    return false;
                }
                return true;
            };
        }

        private static Func<MainForm, bool> OnDialog<T>(Action<T> act) where T : Form
        {
            return m => { T f = FormDriver.Find<T>(); if (f == null) return false; act(f); return true; };
        }

        private static string[] Cards(TDefVipListForm list)
        {
            ExtraGrid grid = FormDriver.Get<ExtraGrid>(list, "extraGrid1");
            // Column 4 holds the card number. Sorting makes every comparison independent of the
            // grid's row order.
            return Enumerable.Range(0, grid.VisibleRowCount).Select(i => grid[i, 4].ToString()).OrderBy(s => s).ToArray();
        }

        /// <summary>
        /// Thrown only by Select, as a signal for OnList to retry rather than as a test failure.
        /// </summary>
        private class NotYetException : Exception
        {
        }

        /// <summary>Makes the card's row the current one.</summary>
        private static void Select(TDefVipListForm list, string card)
        {
            ExtraGrid grid = FormDriver.Get<ExtraGrid>(list, "extraGrid1");
            // DefaultIfEmpty(-1) turns a card that is not shown into -1 instead of letting First
            // throw, so the missing card becomes a retry.
            int row = Enumerable.Range(0, grid.VisibleRowCount).Where(i => grid[i, 4].ToString() == card).DefaultIfEmpty(-1).First();
            if (row < 0) throw new NotYetException();
            grid.CurrentRowIndex = row;
        }

        private static object Vip(string column, string card)
        {
            // The column name is concatenated into the SQL; only the card number is bound as a
            // parameter.
            return DirectDbHelper.ExecuteScalar("select " + column + " from TDefVip where CardNo = @p0", CommandType.Text, card);
        }

        [Fact]
        public void ClientHelperReadsTheVipParametersFromHeadOffice()
        {
            // Expected values of the three settings: the Common client type, other stores' cards
            // shown, and other stores' cards not editable.
            Assert.Equal(new object[] { VipClientType.Common, true, false },
                new object[] { TDefVipClientHelper.CurVipForClient, TDefVipClientHelper.IsShowOtherStoreVIP, TDefVipClientHelper.IsEditOtherStoreVIP });
        }

        [Fact]
        public void ListFiltersByStatusAndTheQueryDialogByStoreAndCardNumber()
        {
            // One snapshot per stage: default filters, both status boxes cleared, the query
            // limited to the own store, and the query for card numbers from V1 including other
            // stores.
            string[][] seen = new string[4][];
            PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("VIP卡管理"), OnList(list =>
            {
                seen[0] = Cards(list);
                // With both boxes cleared, seen[1] is expected to be a strict subset of seen[0]:
                // V0003, V0004, V1002 and V1003 drop out.
                FormDriver.Get<CheckBox>(list, "cbNoValid").Checked = false;
                FormDriver.Get<CheckBox>(list, "cbNoChecked").Checked = false;
                seen[1] = Cards(list);
                FormDriver.Fill(list, "btnQuery");
            }), OnDialog<TDefVipQueryForm>(q =>
            {
                q.IsOtherStore = false;
                FormDriver.Fill(q, "btnOk");
            }), OnList(list =>
            {
                seen[2] = Cards(list);
                FormDriver.Fill(list, "btnQuery");
            }), OnDialog<TDefVipQueryForm>(q =>
            {
                q.IsUseCard = true;
                q.LeftCardNo = "V1";
                q.IsOtherStore = true;
                FormDriver.Fill(q, "btnOk");
            }), OnList(list => seen[3] = Cards(list)));
            // Cards whose second character is '9', such as V9001 made by the card test, are left
            // out, so the expected lists do not depend on test order. seen[0] is also limited to
            // five-character numbers starting with V.
            Assert.Equal(new[] { "V0001", "V0002", "V0003", "V0004", "V1001", "V1002", "V1003" }, seen[0].Where(c => c.Length == 5 && c.StartsWith("V") && c[1] != '9'));
            Assert.Equal(new[] { "V0001", "V0002", "V1001" }, seen[1].Where(c => c[1] != '9'));
            Assert.Equal(new[] { "V0001", "V0002" }, seen[2].Where(c => c[1] != '9'));
            // The status filters still apply to the card-number query, so of V1001 to V1003 only
            // V1001 remains.
            Assert.Equal(new[] { "V1001" }, seen[3]);
        }

        [Fact]
        public void CardsAreCreatedEditedViewedAndTheirPasswordAndBalanceChanged()
        {
            // Removes any V9001 left by an earlier run, so the new-card save does not meet an
            // existing number.
            DirectDbHelper.ExecuteNonQuery("delete from TDefVip where CardNo = 'V9001'", CommandType.Text);
            decimal balance = Convert.ToDecimal(DirectDbHelper.ExecuteScalar("select baseamt from tdefcard where cardno = 'V0001'", CommandType.Text));
            bool viewReadOnly = false;
            int history = 0;
            // Each list step that follows a dialog calls Select for the saved card, so it waits
            // until the reloaded list shows that card before pressing the next button.
            PosStartTests.RunMainWindow("ADMIN", "123", StoreData.OpenMenu("VIP卡管理"), OnList(list => FormDriver.Fill(list, "btnNew")),
                OnDialog<TDefVipEditForm>(f => FormDriver.Fill(f, "btnSave", "txtCardNo", "V9001", "txtVipName", "新会员", "txtTel", "021-1234")),
                OnList(list => { Select(list, "V9001"); FormDriver.Fill(list, "btnEdit"); }),
                OnDialog<TDefVipEditForm>(f => FormDriver.Fill(f, "btnSave", "txtVipName", "改名会员")),
                OnList(list => { Select(list, "V9001"); FormDriver.Fill(list, "btnView"); }),
                OnDialog<TDefVipEditForm>(f => { viewReadOnly = !FormDriver.Get<Button>(f, "btnSave").Visible && FormDriver.Get<TextBox>(f, "txtVipName").ReadOnly; f.Close(); }),
                OnList(list => { Select(list, "V0001"); FormDriver.Fill(list, "btnPwd"); }),
                OnDialog<VarPwdChangeForm>(f => FormDriver.Fill(f, "btnOk", "txtOld", "1234", "txtNew", "5678", "txtConfirm", "5678")),
                OnList(list => FormDriver.Fill(list, "btnChong")),
                OnDialog<VIPChongForm>(f => { FormDriver.Get<NumericUpDown>(f, "nudAmount").Value = 50; FormDriver.Fill(f, "btnOk", "txtMemo", "测试充值"); }),
                OnList(list =>
                {
                    // V0001 is still the current row from the password step. Invoking the grid's
                    // current-cell handler reloads extraGrid2 with that card's value history.
                    StoreData.Call(list, "extraGrid1_CurrentCellChanged", list, EventArgs.Empty);
                    history = FormDriver.Get<ExtraGrid>(list, "extraGrid2").VisibleRowCount;
                }));
            // Store S01 is expected to be filled in for the new card, although the dialog set only
            // the number, name and phone.
            Assert.Equal(new object[] { "改名会员", "021-1234", "S01" }, new[] { Vip("VipName", "V9001"), Vip("Phone", "V9001"), Vip("Store", "V9001") });
            Assert.True(viewReadOnly);
            Assert.Equal("5678", Vip("Password", "V0001"));
            // The balance must rise by exactly the 50 entered in the recharge dialog.
            Assert.Equal(balance + 50, Convert.ToDecimal(DirectDbHelper.ExecuteScalar("select baseamt from tdefcard where cardno = 'V0001'", CommandType.Text)));
            Assert.Equal(Convert.ToInt32(DirectDbHelper.ExecuteScalar("select count(*) from TDefCardValueView where cardno = 'V0001'", CommandType.Text)), history);
            // Requires at least two history rows, so the count match above cannot be met by two
            // empty results.
            Assert.True(history >= 2);
        }
    }
}
