/*
 * Drives the base module's combo boxes, pickers, query controls and small forms against a
 * head-office database that is built once for the class, checking the lists and returned values
 * for the two sample users. Each test starts with the data directory pointed at that database and
 * ADMIN's rights loaded; a test that needs U01 calls LoadAs itself. Controls are reached through
 * the helpers: Show docks a control in the host form, Open clicks a picker's button and returns
 * its drop-down's control, and Click, Call and TypeAndEnter press buttons, run private handlers or
 * send Enter, each pumping messages afterwards so posted work has run before the test reads a
 * result.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.UtilityLibrary;
using Xunit;

namespace Program.Tests.Pickers
{
    /// <summary>
    /// The base module's pickers, selectors and query controls on the sample head office, as ADMIN (rights on both
    /// stores, the supplier and the factory, company HQ) and U01 (store S02 only, dealer B01).
    /// </summary>
    public class PickerTests : IDisposable
    {
        /// <summary>
        /// Static, so the database is created once, when the class is first used, and is shared by
        /// every test in it; anything a test writes is still there for the tests that run after it.
        /// </summary>
        private static readonly string dataDir = TestDb.CreateHeadOffice();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own host form, and
        /// Dispose gets rid of it.
        /// </summary>
        private readonly Form host = new Form { Width = 900, Height = 600 };

        public PickerTests()
        {
            // DataDirectory is process-wide AppDomain data that TestDb.CreateHeadOffice resets for
            // every new folder, so it is pointed back at this class's folder before each test.
            TestDb.UseDataDirectory(dataDir);
            LoadAs("ADMIN", "HQ");
        }

        public void Dispose()
        {
            // Copied to a list first because disposing a form takes it out of
            // Application.OpenForms, which would break the enumeration of the live collection;
            // this also closes forms shown outside the host, such as the query and date forms and
            // open drop-downs.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            host.Dispose();
        }

        /// <summary>
        /// Sets the global user and buyer, then refreshes the cached organization tree with
        /// RefreshUpdateNoThd, so controls that fill their lists afterwards see the new user's
        /// rights; StyleQueryTests uses it too.
        /// </summary>
        internal static void LoadAs(string user, string buyer)
        {
            CommonGlobal.UserId = user;
            CommonGlobal.BuyerId = buyer;
            SharedCacheData.CacheItems[MyOrgTreeCache.CACHEKEY].RefreshUpdateNoThd();
        }

        /// <summary>
        /// DoEvents lets the control's load and layout handlers run before the test reads it; the
        /// same control is returned so the call can wrap its construction.
        /// </summary>
        private T Show<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
            host.Show();
            Application.DoEvents();
            return control;
        }

        internal static void Call(object owner, string method)
        {
            // Runs a private handler by name with the owner as sender and empty event args, as its
            // click or double-click would; if no such non-public instance method exists, GetMethod
            // gives null and Invoke throws a NullReferenceException.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        /// <summary>Types the text into a text box field and presses Enter there.</summary>
        internal static void TypeAndEnter(object owner, string field, string text)
        {
            TextBox box = FormDriver.Get<TextBox>(owner, field);
            box.Text = text;
            // OnKeyPress is protected on Control, so it is reached by reflection; '\r' is the
            // character Enter produces, so the box's KeyPress handlers run as for a typed Enter.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            Application.DoEvents();
        }

        private static void Click(object owner, string button)
        {
            // PerformClick raises Click only when the button is visible and enabled, so a hidden
            // button leaves the result unchanged.
            FormDriver.Get<Button>(owner, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Opens a picker's drop-down and gives the control it shows.</summary>
        private static TDrop Open<TDrop>(Control picker) where TDrop : Control
        {
            // Every picker here opens its drop-down from a field named "button"; DropDownForm is
            // read through dynamic because T is only known to be a Control, and the shown control
            // is the form's first child.
            Click(picker, "button");
            return (TDrop)((dynamic)picker).DropDownForm.Controls[0];
        }

        private static string[] Items(ComboBox combo)
        {
            return combo.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        private static string[] Column(DataGridView grid, int col)
        {
            // Convert.ToString gives an empty string for a null cell, where ToString would throw.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToArray();
        }

        [Fact]
        public void ListsHoldOnlyWhatTheUsersRightsAllow()
        {
            // Each pass reloads the rights and builds new controls, so every list is filled for
            // that user alone.
            foreach (string[] user in new[] { new[] { "ADMIN", "HQ" }, new[] { "U01", "B01" } })
            {
                LoadAs(user[0], user[1]);
                BuyerComboBoxControl buyers = new BuyerComboBoxControl();
                FactoryComboBoxControl factories = new FactoryComboBoxControl();
                ProvideComboBoxControl suppliers = new ProvideComboBoxControl();
                StoreComboBoxControl stores = new StoreComboBoxControl();
                buyers.DoRefresh(true);
                factories.DoRefresh(true);
                suppliers.DoRefresh(true);
                stores.DoRefresh(true);
                // Lists are joined with "," inside and "|" between, so U01's empty factory and
                // supplier lists show as "|||" between the dealer and the store.
                string lists = string.Join(",", Items(buyers)) + "|" + string.Join(",", Items(factories)) + "|" +
                    string.Join(",", Items(suppliers)) + "|" + string.Join(",", Items(stores));
                Assert.Equal(user[0] == "ADMIN"
                    ? "[HQ]维拉服饰总部,[B01]华东经销商|[F01]苏州服装厂|[P01]江南面料供应商|[S01]南京路店,[S02]淮海路店"
                    : "[B01]华东经销商|||[S02]淮海路店", lists);
            }
        }

        [Fact]
        public void StoreRightsFollowRelationAndRightBits()
        {
            // As ADMIN, relation Self gives only S01 and ChildStore with EditBill gives only S02.
            StorePriProcessor p = new StorePriProcessor { StoreRelation = UserStoreRelation.Self };
            p.DoRefresh(true);
            Assert.Equal(new[] { "[S01]南京路店" }, p.StoreList.ToArray());
            p = new StorePriProcessor { StoreRelation = UserStoreRelation.ChildStore, StorePri = UserStoreDataPri.EditBill };
            p.DoRefresh(true);
            Assert.Equal(new[] { "[S02]淮海路店" }, p.StoreList.ToArray());

            LoadAs("U01", "B01");
            // U01's right on S02 covers ViewBill but not EditBill, so the EditBill list comes back
            // empty.
            p = new StorePriProcessor { StorePri = UserStoreDataPri.ViewBill };
            p.DoRefresh(true);
            Assert.Equal(new[] { "[S02]淮海路店" }, p.StoreList.ToArray());
            p = new StorePriProcessor { StorePri = UserStoreDataPri.EditBill };
            p.DoRefresh(true);
            Assert.Empty(p.StoreList);
        }

        [Fact]
        public void PickerFiltersByPrefixAndReturnsIdNameOrAll()
        {
            BuyerControl buyer = Show(new BuyerControl());
            BuyerSelectControl drop = Open<BuyerSelectControl>(buyer);
            Assert.Equal(new[] { "HQ", "B01" }, Column(drop.myDataGridView1, 0));
            // A lower-case "b" still keeps B01, so the prefix match is checked not to depend on
            // case.
            FormDriver.Get<TextBox>(drop, "myTextBox1").Text = "b";
            Assert.Equal(new[] { "B01" }, Column(drop.myDataGridView1, 0));
            Click(drop, "buttonOK");
            // After OK, Value holds "[id]name", BuyerId and BuyerName hold its parts,
            // SelectedValue the id, and the drop-down form is gone.
            Assert.Equal(new[] { "[B01]华东经销商", "B01", "华东经销商", "B01" }, new[] { buyer.Value, buyer.BuyerId, buyer.BuyerName, buyer.SelectedValue });
            Assert.Null(buyer.DropDownForm);

            drop = Open<BuyerSelectControl>(buyer);
            // Cancel leaves the value chosen before.
            Click(drop, "buttonCancel");
            Assert.Equal("[B01]华东经销商", buyer.Value);
            drop = Open<BuyerSelectControl>(buyer);
            // With checkAll ticked, OK gives the "$ALL" entry instead of a buyer.
            drop.checkAll.Checked = true;
            Click(drop, "buttonOK");
            Assert.Equal("[$ALL]所有经销商", buyer.Value);

            // Never shown: setting SelectedValue alone fills the text, the store id and the
            // store's buyer B01; an unknown id such as F99 gives an empty Value rather than an
            // exception.
            StoreControl store = new StoreControl();
            store.SelectedValue = "S02";
            Assert.Equal(new[] { "[S02]淮海路店", "S02", "B01" }, new[] { store.Text, store.StoreId, store.SelectedBuyerId });
            FactoryControl factory = new FactoryControl();
            factory.SelectedValue = "F99";
            Assert.Equal("", factory.Value);
        }

        [Fact]
        public void StoreQueryNarrowsByItsPanesAndReturnsTheChosenStores()
        {
            StoreQueryForm form = new StoreQueryForm();
            form.SetData(true);
            form.Show();
            Application.DoEvents();
            StoreQueryControl query = FormDriver.Get<StoreQueryControl>(form, "storeQueryControl1");
            StoreTaskPane panes = FormDriver.Get<StoreTaskPane>(query, "StoreTaskPane1");
            // The first of the four panes lists the buyers; ticking B01 and querying leaves only
            // its store S02 on the left.
            Assert.Equal(4, panes.TaskFrames.Count);
            CheckedListBox buyers = (CheckedListBox)panes.TaskFrames[0].Controls[0];
            buyers.SetItemChecked(buyers.Items.IndexOf("[B01]华东经销商"), true);
            Click(query, "buttonQuery");
            Assert.Equal(new[] { "S02" }, Column(FormDriver.Get<DataGridView>(query, "myGridLeft"), 0));
            Click(query, "button2RightAll");
            // The stores the filter hid stay on the left.
            FormDriver.Get<CheckBox>(query, "cbInputStore").Checked = true;
            TypeAndEnter(query, "textStore", "S");
            // S02 has already moved to the right, so the prefix "S" finds only S01 on the left.
            Assert.Equal(new[] { "S01" }, Column(FormDriver.Get<DataGridView>(query, "myGridLeft"), 0));
            Click(form, "buttonOK");
            // ReturnStores holds the ids on the right after OK, here S02 alone.
            Assert.Equal(new object[] { "S02", DialogResult.OK }, new object[] { form.ReturnStores, form.DialogResult });
        }

        [Fact]
        public void DealerQueryNarrowsByOrganizationType()
        {
            BuyerQueryControl query = Show(new BuyerQueryControl());
            BuyerTaskPane pane = FormDriver.Get<BuyerTaskPane>(query, "buyerTaskPane1");
            CheckedListBox types = (CheckedListBox)pane.TaskFrames[0].Controls[0];
            Assert.Equal(new[] { "[01]总部", "[02]分公司", "[03]经销商" }, types.Items.Cast<string>().ToArray());
            // Index 2 is the dealer type, so the query and move-all give B01 alone; the later
            // prefix "H" then shows only HQ left on the left.
            types.SetItemChecked(2, true);
            Click(query, "buttonQuery");
            Click(query, "button2RightAll");
            Assert.Equal("B01", query.MakeSelectedBuyerIds());
            FormDriver.Get<CheckBox>(query, "cbInputBuyerId").Checked = true;
            TypeAndEnter(query, "textBuyerId", "H");
            Assert.Equal(new[] { "HQ" }, Column(FormDriver.Get<DataGridView>(query, "myGridLeft"), 0));
        }

        [Fact]
        public void VipDropDownFiltersByCardAndNoneGivesEmpty()
        {
            VipSelectControl vip = Show(new VipSelectControl());
            vip.DoRefresh(true);
            // The prefix "100" keeps the three VIPs; OK without moving the row gives the first as
            // "[id]name", and with checkAll ticked it gives an empty string rather than an all
            // entry.
            vip.myTextBox1.Text = "100";
            Assert.Equal(new[] { "V1001", "V1002", "V1003" }, Column(vip.myDataGridView1, 0));
            Click(vip, "buttonOK");
            Assert.Equal("[V1001]钱小姐", ((IDropDownUI)vip).GetSelectedValue());
            FormDriver.Get<CheckBox>(vip, "checkAll").Checked = true;
            Click(vip, "buttonOK");
            Assert.Equal("", ((IDropDownUI)vip).GetSelectedValue());
        }

        [Fact]
        public void MultiSelectionGivesTheTickedCodesOrOnePairAndTellsItsOwner()
        {
            DataTable codes = MultiSelectionButton.GetInitialTable();
            // The first column is left null; the other two hold code and name.
            codes.Rows.Add(null, "01", "普通卡");
            codes.Rows.Add(null, "02", "金卡");
            codes.Rows.Add(null, "03", "白金卡");
            MultiSelectionButton multi = Show(new MultiSelectionButton { InputData = codes });
            int told = 0;
            multi.PickerButtonOKEvent += delegate { told++; };
            MultiSelectionPickerUIControl drop = Open<MultiSelectionPickerUIControl>(multi);
            DataGridView grid = FormDriver.Get<DataGridView>(drop, "myDataGridView1");
            // Ticked through the bound DataRowView, so the change is in the table the button
            // reads, not only in the grid cells.
            foreach (int i in new[] { 0, 2 }) ((DataRowView)grid.Rows[i].DataBoundItem)["CodeChecked"] = true;
            Click(drop, "buttonOK");
            // Rows 0 and 2 give "01,03", and PickerButtonOKEvent is raised once for the single OK.
            Assert.Equal(new object[] { "01,03", 1 }, new object[] { multi.Value, told });

            // Uses the same table, where rows 0 and 2 are still ticked; without the check-box
            // button the result is still the current row's pair, row 1 giving "[02]金卡".
            MultiSelectionButton single = new MultiSelectionButton { InputData = codes, IsShowCheckBoxButton = false };
            host.Controls.Add(single);
            drop = Open<MultiSelectionPickerUIControl>(single);
            grid = FormDriver.Get<DataGridView>(drop, "myDataGridView1");
            grid.CurrentCell = grid.Rows[1].Cells[1];
            Click(drop, "buttonOK");
            Assert.Equal(new[] { "[02]金卡", "02", "金卡" }, new[] { single.Value, single.SelectedId, single.SelectedName });
        }

        [Fact]
        public void PolicyBuilderInsertsFieldsAndPickedValuesAndTranslatesTheText()
        {
            TextBox text = new TextBox();
            PolicyInputAutoControl policy = new PolicyInputAutoControl { BindedTextBox = text };
            Show(policy);
            ListBox single = FormDriver.Get<ListBox>(policy, "myListSingle");
            // Index 1 of the single-item list puts in the [款号] field; the equal picker then adds
            // the style picked from row 1, ST002.
            single.SelectedIndex = 1;
            Call(policy, "listDanpin_DoubleClick");
            MyPickerButton equal = FormDriver.Get<MyPickerButton>(policy, "myPickerEqual");
            MyPickerUIControl drop = Open<MyPickerUIControl>(equal);
            DataGridView grid = FormDriver.Get<DataGridView>(drop, "myDataGridView1");
            Assert.Equal(new[] { "ST001", "ST002" }, Column(grid, 0));
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Click(drop, "buttonOK");
            Click(policy, "myButton6");
            ListBox vip = FormDriver.Get<ListBox>(policy, "myListVip");
            // Index 2 of the VIP list puts in [性别]; the not-equal picker shows names in column 1
            // but puts in column 0's code, so row 1 ("男") adds '1'.
            vip.SelectedIndex = 2;
            Call(policy, "myListVip_DoubleClick");
            drop = Open<MyPickerUIControl>(FormDriver.Get<MyPickerButton>(policy, "myPickerNotEqual"));
            grid = FormDriver.Get<DataGridView>(drop, "myDataGridView1");
            Assert.Equal(new[] { "女", "男" }, Column(grid, 1));
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Click(drop, "buttonOK");
            Assert.Equal("[款号] = 'ST002'  and [性别] <> '1' ", text.Text);

            // The hand-typed [季节] condition is translated along with the picked ones, and
            // GetPairTextFromCode turns the code back into the same text, so the two calls
            // round-trip.
            string code = policy.GetPairCodeFromText(text.Text + " and [季节] = 'S'");
            Assert.Equal("TDefStyle.Style = 'ST002'  and VipGender <> '1'  and TDefStyle.Attrib1 = 'S'", code);
            Assert.Equal(text.Text + " and [季节] = 'S'", policy.GetPairTextFromCode(code));
        }

        [Fact]
        public void DateRangeGivesItsWhereFragmentAndTheTitleFormCloses()
        {
            QueryDateForm dates = new QueryDateForm();
            FormDriver.Get<DateTimePicker>(dates, "myDateTimePicker1").Value = new DateTime(2026, 11, 1);
            FormDriver.Get<DateTimePicker>(dates, "myDateTimePicker2").Value = new DateTime(2026, 11, 30);
            dates.Show();
            Click(dates, "myButton1");
            // The result starts with a space and bounds both dates inclusively, written as
            // yyyy-MM-dd.
            Assert.Equal(" [日期]>='2026-11-01' and [日期]<='2026-11-30'", dates.retStr);

            TitleForm title = new TitleForm { Text = "标题" };
            title.Show();
            Application.DoEvents();
            Assert.Equal("标题", FormDriver.Get<Label>(title, "labelText").Text);
            // The close picture's handler disposes the form, not just hides it.
            Call(title, "picClose_Click");
            Assert.True(title.IsDisposed);
        }
    }
}
