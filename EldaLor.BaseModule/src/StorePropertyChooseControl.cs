/*
 * Lets the user pick one store, or the all-stores option, from a grid shown in a drop-down, and
 * returns the choice as bracketed text. DoRefresh binds the grid to a copy of the cached
 * organization tree's store data, or to data passed earlier through SetData. The filter box
 * narrows the grid by store-code prefix, and OK, Enter or a double-click writes the result into
 * _store. Closing goes through the editor service when SvrObj is set, and otherwise through the
 * CloseDropDownHolder event. The caller reads the result back through SelectedResult or
 * IDropDownUI.GetSelectedValue.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    public partial class StorePropertyChooseControl : UserControl, IDropDownUI
    {
        /// <summary>
        /// Component创建对象
        /// </summary> 
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 数据容器
        /// </summary> 
        private MyStoreData _data = null;
        /// <summary>
        /// 选择结果
        /// </summary> 
        private string _store = string.Empty;

        public StorePropertyChooseControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 手工定义结果
        /// </summary> 
        public MyStoreData GetData { get { return _data; } }

        /// <summary>
        /// 手工定义结果 data1 为指针对象
        /// </summary>
        /// <param name="data1">设计数据</param>
        public void SetData(MyStoreData data1)
        {
            // The reference is kept as given. DoRefresh(false) binds the grid to this same object,
            // while DoRefresh(true) replaces it.
            _data = data1;
        }

        /// <summary>
        /// When set, the control is hosted by a Windows Forms editor service, and both buttons
        /// close the drop-down through it instead of raising CloseDropDownHolder.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService _svrobj;

        public System.Windows.Forms.Design.IWindowsFormsEditorService SvrObj
        {
            get
            {
                return _svrobj;
            }
            set
            {
                _svrobj = value;
            }
        }

        /// <summary>
        /// Holds text in the form [code]name. For example, store A01 named East gives "[A01]East".
        /// The getter trims, but the setter stores the value as passed.
        /// </summary>
        public string SelectedResult
        {
            get { return _store.Trim(); }
            set
            {
                _store = value;
            }
        }


        private void UserControl1_Load(object sender, EventArgs e)
        {
            // Nothing is loaded here, so the grid stays empty until DoRefresh is called.
            if (this.DesignMode) return;
        }
        /// <summary>
        /// 做下拉数据的刷新：数据取自缓存
        /// </summary>
        /// <param name="useDefaultData">是否使用缺省的字典数据为可选单据</param>
        public void DoRefresh(bool useDefaultData)
        {
            if (useDefaultData)
            {
                // If the cache entry is missing, this returns before _data or the grid is touched.
                // The control then works on the object returned by Copy() rather than on the
                // cached one.
                OrganizationTree ro = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
                if (null == ro) { return; }
                _data = ro.UserStoreData.Copy() as MyStoreData;
            }
            // With no data from either the cache or SetData, the grid is left as it was.
            if (null == _data) return;
            myDataGridView1.OwnerForm = this.ParentForm;
            myDataGridView1.MultiSelect = false;
            myDataGridView1.DataBindings.Clear();
            // Columns are cleared first so that a repeated refresh does not add the two columns
            // again.
            myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxColumn(_data.TDefStore.StoreColumn.ColumnName, "店仓", 90);
            myDataGridView1.AddTextBoxColumn(_data.TDefStore.StoreNameColumn.ColumnName, "店仓名称", 100);
            // Binding goes through MyDataSource, which the text filter acts on. The OK handler
            // reads the bound row back as a DataRowView.
            myDataGridView1.MyDataSource.DataSource = _data;
            myDataGridView1.MyDataSource.DataMember = _data.TDefStore.TableName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // When checked, this overrides any row selected in the grid.
            if (checkAll.Checked)
            {
                _store = "[$ALL]所有店仓";
            }
            else
            {
                DataGridViewRow gr = myDataGridView1.CurrentRow;
                // Each null check returns silently, which leaves _store unchanged and the
                // drop-down open.
                if (gr == null) return;
                DataRowView dr = gr.DataBoundItem as DataRowView;
                if (null == dr) return;
                MyStoreData.TDefStoreRow dg = dr.Row as MyStoreData.TDefStoreRow;
                if (null == dg) return;
                _store = "[" + dg.Store + "]" + dg.StoreName;
            }
            if (null != SvrObj)
            {
                SvrObj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }

        /// <summary>
        /// Cancel leaves _store untouched, so the caller still sees the previous value.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (null != SvrObj)
            {
                SvrObj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }

        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCell c = null;
            try
            {
                // The DataGridView indexer throws for a header double-click, where the row or
                // column index is -1. The exception is logged, and the OK handler still runs if a
                // current cell was already set.
                c = myDataGridView1[e.ColumnIndex, e.RowIndex];
                myDataGridView1.CurrentCell = c;
            }
            catch (Exception ele)
            {
                LogHelper.RunLogger(ele.Message, ele, e);
            }
            if (null == myDataGridView1.CurrentCell) return;
            buttonOK_Click(sender, e);
        }
        /// <summary>
        /// 输入之间变化事件，过滤数据
        /// </summary>
        /// <param name="sender">输送者</param>
        /// <param name="e">参数</param>
        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (null == _data) return;
            // The old filter is removed first, so clearing the box shows every row again.
            myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length > 0)
            {
                // Prefix match on store code, with single quotes doubled and wildcards or brackets
                // bracketed for the filter syntax. For example, O'B becomes like 'O''B*'.
                myDataGridView1.MyDataSource.Filter = _data.TDefStore.StoreColumn.ColumnName + " like '" + MyPickerUIControl.EscapeLikeValue(myTextBox1.Text.Trim()) + "*' ";
            }
        }

        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // While all stores is checked, OK ignores the grid, so the grid and the filter box are
            // disabled.
            myDataGridView1.Enabled = !checkAll.Checked;
            myTextBox1.Enabled = !checkAll.Checked;
        }

        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonOK_Click(sender, e);
            }
            // Up and Down move focus into the grid and then step the current row. At the first row
            // Up does nothing, and at the last row Down does nothing.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                myDataGridView1.Select();
                myDataGridView1.Focus();
            }

            if (e.KeyCode == Keys.Up)
            {
                if(myDataGridView1.CurrentRow != null && myDataGridView1.CurrentRow.Index > 0)
                {
                    myDataGridView1.CurrentCell = myDataGridView1.Rows[myDataGridView1.CurrentRow.Index - 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Down)
            {
                if (myDataGridView1.CurrentRow != null && myDataGridView1.CurrentRow.Index < myDataGridView1.RowCount - 1)
                {
                    myDataGridView1.CurrentCell = myDataGridView1.Rows[myDataGridView1.CurrentRow.Index + 1].Cells[0];
                }
            }
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonOK_Click(sender, e);
            }
        }

        #region IDropDownUI 成员

        private void RaiseCloseDropDown()
        {
            // With no subscribers, nothing happens and the drop-down stays open.
            if (CloseDropDownHolder != null)
                CloseDropDownHolder(this, EventArgs.Empty);
        }

        object IDropDownUI.GetSelectedValue()
        {
            // The value is returned untrimmed, unlike SelectedResult.
            return this._store;
        }

        void IDropDownUI.SetSelectedValue(object value)
        {
            _store = value.ToString();
        }

        public event EventHandler CloseDropDownHolder;

        #endregion
        /// <summary>
        /// 指示是否显示全选复选框
        /// </summary> 
        public bool IsShowFull
        {
            // Hiding the box does not uncheck it. If it is already checked, OK still returns the
            // all-stores value.
            get
            {
                return this.checkAll.Visible;
            }
            set
            {
                this.checkAll.Visible = value;
            }
        }
    }
}
