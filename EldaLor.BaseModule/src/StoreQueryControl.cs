/*
 * Lets the user pick stores from a full store list into a chosen list. It works on two copies: a
 * left table rebuilt from StoreData and filtered by the task pane or by typed text, and a right
 * table holding the chosen stores. The move buttons and double-clicks import rows into the other
 * table and delete them from the source. StoreData and BuyerData must be set, through a
 * constructor or SetData, before Load, because Load copies them. MakeSelectedStores then returns
 * the choice as one comma-joined string, or as the current right row when multi-select is off.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.ModuleServiceFramework;
using EldaLor.CommonFunction;
using EldaLor.CommonConfig;
using EldaLor.CommonItfs;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public partial class StoreQueryControl : UserControl
    {
        /// <summary>
        /// Separator placed between store values in the string MakeSelectedStores builds.
        /// </summary>
        public const string SPLITSTRING = ",";

        /// <summary>
        /// Working copy shown in the left grid; InitStoreLeft replaces it with a fresh copy of
        /// _storedata, so moves never change _storedata itself.
        /// </summary>
        private MyStoreData storedataLeft = new MyStoreData();
        /// <summary>
        /// Chosen stores shown in the right grid; ReturnedData hands out this same object, so later
        /// moves show through it.
        /// </summary>
        private MyStoreData storedataRight = new MyStoreData();

        private MyBuyerData _buyerdata = new MyBuyerData();
        /// <summary>
        /// Full store list; it is the source for each left rebuild and for the all-stores branch of
        /// MakeSelectedStores.
        /// </summary>
        private MyStoreData _storedata=new MyStoreData();

        /// <summary>
        /// Starts true, so a control built without the three-argument constructor allows multiple
        /// selection.
        /// </summary>
        private bool _multiSelect = true;
        private string _selectedStores = string.Empty;

        public UserStoreRelation StoreRelation = UserStoreRelation.None;
        public UserStoreDataPri StorePri = UserStoreDataPri.None;

        public StoreQueryControl()
        {
            // Controls must exist before the MultiSelect setter runs in the chained constructor,
            // because the setter changes the grid and checkbox.
            InitializeComponent();
            if (this.DesignMode)
                return;
            cbAllStore.Checked = false;
            cbInputStore.Checked = false;           
        }

        public StoreQueryControl(MyStoreData data1,MyBuyerData data2):this()
        {
            if (this.DesignMode)
                return;

            StoreData = data1;
            BuyerData = data2;            
        }

        public StoreQueryControl(MyStoreData data1, MyBuyerData data2,bool select)
            : this(data1,data2)
        {
            if (this.DesignMode)
                return;
            MultiSelect = select;
        } 

        public MyBuyerData BuyerData
        {
            get { return _buyerdata; }
            set 
            { 
                _buyerdata = value;
            }
        }

        public MyStoreData StoreData
        {
            get { return _storedata; }
            set 
            { 
                _storedata = value;                
            }
        }

        public bool MultiSelect
        {
            get { return _multiSelect; }
            set 
            { 
                // Turning multi-select on again does not show cbAllStore again.
                _multiSelect = value;
                if (!_multiSelect)
                {
                    // In single mode the right grid fills its panel and allows one row, so the
                    // current row is the single answer read by MakeSelectedStores.
                    myGridRight.Dock = DockStyle.Fill;
                    myGridRight.MultiSelect = false;
                    cbAllStore.Visible = false;
                }
                else
                {
                    myGridRight.Dock = DockStyle.None;
                    myGridRight.MultiSelect = true;
                }
            }
        }

        private void StoreQueryControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            // Columns and bindings are set first; InitStoreLeft then rebinds the left grid to a
            // fresh copy of the data set before Load.
            InitGridViews();
            StoreTaskPane1.InitData(_storedata, _buyerdata);
            InitStoreLeft();
            // The two checkbox handlers are called directly so the enabled states match the
            // checkboxes. The input-box handler runs second, so its setting of buttonQuery.Enabled
            // is the one kept.
            cbAllStore_CheckedChanged(sender, e);
            cbInputStore_CheckedChanged(sender, e);
            if (!MultiSelect)
            {
                // In single mode the right grid mirrors whatever the left grid shows, so the user
                // picks from it directly.
                Copy2Right();
            }
        }

        private void InitGridViews()
        {
            myGridLeft.OwnerForm = this.ParentForm;
            myGridLeft.DataBindings.Clear();
            myGridLeft.Columns.Clear();
            myGridLeft.AddTextBoxColumn(storedataLeft.TDefStore.StoreColumn.ColumnName, "店仓",90);
            myGridLeft.AddTextBoxColumn(storedataLeft.TDefStore.StoreNameColumn.ColumnName, "店仓名称", 100);

            myGridLeft.MyDataSource.DataSource = storedataLeft;
            myGridLeft.MyDataSource.DataMember = storedataLeft.TDefStore.TableName;            
            myGridLeft.MyDataSource.Sort = storedataLeft.TDefStore.StoreColumn.ColumnName;

            myGridRight.OwnerForm = this.ParentForm;
            myGridRight.DataBindings.Clear();
            myGridRight.Columns.Clear();
            myGridRight.AddTextBoxColumn(storedataRight.TDefStore.StoreColumn.ColumnName, "店仓",90);
            myGridRight.AddTextBoxColumn(storedataRight.TDefStore.StoreNameColumn.ColumnName, "店仓名称", 100);

            myGridRight.MyDataSource.DataSource = storedataRight;
            myGridRight.MyDataSource.DataMember = storedataRight.TDefStore.TableName;
            myGridRight.MyDataSource.Sort = storedataRight.TDefStore.StoreColumn.ColumnName;                        
        }

        private void InitStoreLeft()
        {
            // Rebuilding from _storedata brings back rows moved to the right earlier; the right
            // table is left as it is.
            storedataLeft = (MyStoreData)_storedata.Copy();
            myGridLeft.MyDataSource.DataSource = storedataLeft;
            myGridLeft.MyDataSource.DataMember = storedataLeft.TDefStore.TableName;
            myGridLeft.MyDataSource.Sort = storedataLeft.TDefStore.StoreColumn.ColumnName;
        }

        private void buttonQuery_Click(object sender, EventArgs e)
        {
            InitStoreLeft();
       
            StoreTaskPane1.MakeResult();
            myGridLeft.MyDataSource.RemoveFilter();
            // With no selection in the task pane the filter stays removed, so the left grid shows
            // every store.
            if (!StoreTaskPane1.IsNoneSelection)
            {
                myGridLeft.MyDataSource.Filter = StoreTaskPane1.ResultString;
            }
            if (!MultiSelect)
            {
                Copy2Right();
            }
        }

        private void button2Right_Click(object sender, EventArgs e)
        {
            // Committing first makes Delete in Move2Right mark rows as Deleted instead of removing
            // them during the loop. The commit after the loop then drops the marked rows.
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
            foreach (DataGridViewRow gridrow in myGridLeft.SelectedRows)
            {
                Move2Right(gridrow);
            }
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void Move2Right(DataGridViewRow gridrow)
        {
            // Takes the data row behind the grid row through its DataRowView.
            MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)gridrow.DataBoundItem).Row;
            if (null == store)
                return;

            bool existsInRight = false;
            for (int i = 0; i < storedataRight.TDefStore.Rows.Count; i++)
            {
                if (storedataRight.TDefStore[i].Store == store.Store)
                {
                    existsInRight = true;
                    break;
                }
            }

            // A store already on the right is not added again, but the left row is still deleted.
            // For example, after a new query re-lists a store that is already chosen, moving it
            // again only removes it from the left.
            if (!existsInRight)
            {
                storedataRight.TDefStore.ImportRow(store);
            }
            store.Delete();
        }

        private void button2Left_Click(object sender, EventArgs e)
        {
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
            foreach (DataGridViewRow gridrow in myGridRight.SelectedRows)
            {
                Move2Left(gridrow);
            }
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void Move2Left(DataGridViewRow gridrow)
        {
            MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)gridrow.DataBoundItem).Row;
            if (null == store)
                return;

            bool existsInLeft = false;
            for (int i = 0; i < storedataLeft.TDefStore.Rows.Count; i++)
            {
                if (storedataLeft.TDefStore[i].Store == store.Store)
                {
                    existsInLeft = true;
                    break;
                }
            }

            if (!existsInLeft)
            {
                storedataLeft.TDefStore.ImportRow(store);
            }
            store.Delete();
        }

        private void button2RightAll_Click(object sender, EventArgs e)
        {
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
            // Only rows shown by the current left filter are copied, and only they leave the left
            // table; hidden rows stay.
            foreach (DataGridViewRow gridrow in myGridLeft.Rows)
            {
                MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)gridrow.DataBoundItem).Row;
                if (null == store)
                    return;

                bool existsInRight = false;
                for (int i = 0; i < storedataRight.TDefStore.Rows.Count; i++)
                {
                    if (store.Store == storedataRight.TDefStore[i].Store)
                    {
                        existsInRight = true;
                        break;
                    }
                }

                if (!existsInRight)
                {
                    storedataRight.TDefStore.ImportRow(store);
                }
            }

            // Deletes only the rows matching the current filter, the same rows the loop walked. An
            // empty filter selects every row. A grid row with no bound store returns from the loop
            // before this step, so no left rows are deleted.
            foreach (DataRow row in storedataLeft.TDefStore.Select(myGridLeft.MyDataSource.Filter)) row.Delete();
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void button2LeftAll_Click(object sender, EventArgs e)
        {
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
            foreach (DataGridViewRow gridrow in myGridRight.Rows)
            {
                MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)gridrow.DataBoundItem).Row;
                if (null == store)
                    return;

                bool existsInLeft = false;
                for (int i = 0; i < storedataLeft.TDefStore.Rows.Count; i++)
                {
                    if (store.Store == storedataLeft.TDefStore[i].Store)
                    {
                        existsInLeft = true;
                        break;
                    }
                }

                if (!existsInLeft)
                {
                    storedataLeft.TDefStore.ImportRow(store);
                }
            }

            // The right grid has no filter, so every right row was walked above and the right
            // table can be emptied outright.
            storedataRight.Clear();
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void cbInputStore_CheckedChanged(object sender, EventArgs e)
        {
            bool check = cbInputStore.Checked;
            // Manual input and the task-pane query are exclusive: checking the box enables the
            // text box and disables the query button.
            textStore.Enabled = check;
            buttonQuery.Enabled = !check;
        }

        private void textStore_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Builds a prefix match on the store column, with single quotes doubled to escape
                // them in the filter expression. For example, typing " 01 " gives "like '01*' ",
                // which keeps stores starting with 01.
                string filter = storedataLeft.TDefStore.StoreColumn.ColumnName + " like '" 
                + textStore.Text.Trim().Replace("'", "''") + "*' ";
                // The typed filter replaces any task-pane filter instead of narrowing it; the left
                // rows are not rebuilt from _storedata here.
                myGridLeft.MyDataSource.RemoveFilter();
                myGridLeft.MyDataSource.Filter = filter;
                if (!MultiSelect)
                {
                    Copy2Right();
                }
            }
        }

        private void cbAllStore_CheckedChanged(object sender, EventArgs e)
        {
            // When "all stores" is checked, every picking control is disabled and manual input is
            // unchecked, since MakeSelectedStores then ignores the right table.
            bool check = !cbAllStore.Checked;
            buttonQuery.Enabled = check;
            myGridLeft.Enabled = check;
            myGridRight.Enabled = check;
            button2Left.Enabled = check;
            button2LeftAll.Enabled = check;
            button2Right.Enabled = check;
            button2RightAll.Enabled = check;
            cbInputStore.Enabled = check;
            cbInputStore.Checked = false;
            StoreTaskPane1.Enabled = check;
        }

        public string SelectedStores
        {
            get { return _selectedStores; }
            set { _selectedStores = value; }
        }

        public MyStoreData ReturnedData
        {
            // Returns the live right data set, not a copy.
            get { return storedataRight; }
        }

        public string MakeSelectedStores()
        {
            if (!MultiSelect)
            {
                // In single mode an empty right grid shows a message and returns an empty string,
                // and SelectedStores is not changed.
                if (myGridRight.CurrentRow == null)
                {
                    MessageBox.Show("请选择或查询店仓!");
                    return string.Empty;
                }

                MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)myGridRight.CurrentRow.DataBoundItem).Row;
                
                return store.Store;
            }
            else
            {
                if (cbAllStore.Checked)
                {
                    StringBuilder storestring = new StringBuilder();
                    // Joins every store in _storedata with commas, trimming each value. For
                    // example, stores A, B and C give "A,B,C", and an empty table gives "".
                    for (int i = 0; i < _storedata.TDefStore.Count; i++)
                    {
                        storestring.Append(_storedata.TDefStore[i].Store.Trim());
                        if (i < _storedata.TDefStore.Count - 1)
                        {
                            storestring.Append(SPLITSTRING);
                        }
                    }
                    SelectedStores = storestring.ToString();
                }
                else
                {
                    StringBuilder storestring = new StringBuilder();
                    for (int i = 0; i < storedataRight.TDefStore.Rows.Count; i++)
                    {
                        // Values from the right table are joined without trimming, unlike the
                        // all-stores branch.
                        storestring.Append(storedataRight.TDefStore[i].Store);
                        if (i < storedataRight.TDefStore.Rows.Count - 1)
                        {
                            storestring.Append(SPLITSTRING);
                        }
                    }
                    SelectedStores = storestring.ToString();
                }
                return SelectedStores;
            }
        }

        private void myGridLeft_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header was double-clicked, so there is no row to
            // move.
            if (e.RowIndex < 0)
                return;
            // Works in both modes; Move2Right leaves the row Deleted on the left, and the commits
            // below remove it.
            Move2Right(myGridLeft.Rows[e.RowIndex]);
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void myGridRight_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // In single mode the right list only mirrors the left, so rows cannot be sent back.
            if (!MultiSelect)
                return;
            if (e.RowIndex < 0)
                return;
            Move2Left(myGridRight.Rows[e.RowIndex]);
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        private void Copy2Right()
        {
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
            // Unlike the move methods, this copies rows: the right table is emptied, then filled
            // with every row the left grid shows, and the left rows stay. The duplicate check
            // stops the same store from being added twice in one pass.
            storedataRight.Clear();
            foreach (DataGridViewRow gridrow in myGridLeft.Rows)
            {
                MyStoreData.TDefStoreRow store = (MyStoreData.TDefStoreRow)((DataRowView)gridrow.DataBoundItem).Row;
                if (null == store)
                    return;

                bool existsInRight = false;
                for (int i = 0; i < storedataRight.TDefStore.Rows.Count; i++)
                {
                    if (store.Store == storedataRight.TDefStore[i].Store)
                    {
                        existsInRight = true;
                        break;
                    }
                }

                if (!existsInRight)
                {
                    storedataRight.TDefStore.ImportRow(store);
                }
            }
            storedataLeft.AcceptChanges();
            storedataRight.AcceptChanges();
        }

        public void SetData(bool useDefaultData)
        {
            // If the shared cache has no organization tree, BuyerData keeps its current value.
            // With useDefaultData set, StoreData does too.
            OrganizationTree Orgtree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");

            if (null != Orgtree)
            {
                BuyerData = Orgtree.UserBuyerData.Copy() as MyBuyerData;//get the buyer data

                if (useDefaultData)
                {
                    StoreData = Orgtree.UserStoreData.Copy() as MyStoreData;
                }
            }

            // Without default data the store list comes from StorePriProcessor, using the StorePri
            // and StoreRelation fields, so set those before this call.
            if (!useDefaultData)
            {
                StorePriProcessor StorePriDeal = new StorePriProcessor();
                StorePriDeal.StorePri = StorePri;
                StorePriDeal.StoreRelation = StoreRelation;
                StorePriDeal.DoRefresh(true);
                StoreData = StorePriDeal.StoreData;
            }
        }

        /// <summary>
        /// Like the other overload, this only takes effect if it runs before Load or a later query
        /// click, which rebuild the left list from StoreData.
        /// </summary>
        public void SetData(MyBuyerData data1, MyStoreData data2)
        {
            BuyerData = data1;
            StoreData = data2;
        }
    }
}
