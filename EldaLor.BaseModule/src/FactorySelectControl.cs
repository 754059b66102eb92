/*
 * Drop-down picker that lets the user choose one factory, or the all-factories option, and hands
 * the choice back as text of the form "[id]name". DoRefresh takes a copy of the cached factory
 * data (or data given through SetData), deletes rows for which the current user has no privilege
 * record, and binds the rest to the grid. Typing in the text box filters the grid by factory ID
 * prefix. OK, Enter or a double-click writes _factory and closes through the editor service when
 * one is set, otherwise through CloseDropDownHolder; Cancel closes without touching _factory.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using EldaLor.ItfLogicEntity;
using EldaLor.CommonItfs;
using System.Data;
using EldaLor.CommonConfig;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 工厂选择器
    /// </summary>
    public partial class FactorySelectControl : UserControl, IDropDownUI
    {
        #region 变量声明

        /// <summary>
        /// Editor service set by the host; when present it is used to close the drop-down instead
        /// of raising CloseDropDownHolder.
        /// </summary>
        private IWindowsFormsEditorService _svrobj;

        private MyFactoryData _data = null;
        /// <summary>
        /// Selection text, either "[id]name" or the all-factories marker; written by OK and
        /// SetSelectedValue, empty until then.
        /// </summary>
        private string _factory = string.Empty;

        /// <summary>
        /// 弹出窗体控件关闭时，向控件持有者提示请求关闭弹出窗体的事件
        /// </summary>
        public event EventHandler CloseDropDownHolder;
        #endregion
               
        #region 构造函数枚枚举

        /// <summary>
        /// 构造函数
        /// </summary>
        public FactorySelectControl()
        {
            InitializeComponent();
        }

        #endregion

        #region 属性定义

        /// <summary>
        /// After DoRefresh this is the working copy, already trimmed to the rows the user is
        /// permitted to see.
        /// </summary>
        public MyFactoryData FacData
        {
            get {
                return _data;
            }
        }

        public IWindowsFormsEditorService SvrObj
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
        public string SelectedResult//选择器的返回结果（工厂）
        {
            get
            {
                // Trimmed only on read; the stored value and GetSelectedValue keep any surrounding
                // spaces.
                return _factory.Trim();
            }
            set
            {
                _factory = value;
            }
        }

        /// <summary>
        /// Supplies data for DoRefresh(false); the instance is used directly, so FilterData deletes
        /// rows from the caller's dataset.
        /// </summary>
        public void SetData(MyFactoryData inputData)
        {
            _data = inputData;
        }

        #endregion
              
        #region 私有方法

        private void FilterData()
        {
            // Without the cached organization tree, or if the privilege copy is not a
            // MyUserPriData, no rows are removed, but pending changes are still accepted below.
            OrganizationTree OPTree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
            if (null != OPTree)
            {
                MyUserPriData upri = OPTree.UserPriData.Copy() as MyUserPriData;
                if (null != upri)
                {
                    // Iterates from the end so the indexes of rows not yet visited stay valid if a
                    // delete removes a row outright.
                    for (int i = _data.TDefFactory.Count - 1; i >= 0; i--)
                    {
                        if (_data.TDefFactory[i].RowState == DataRowState.Deleted) continue;

                        // A row is kept only if a privilege record exists for the current user ID,
                        // the fixed type code "P004" and this factory ID.
                        MyUserPriData.TSysUserDataPriRow urow = upri.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId,"P004",_data.TDefFactory[i].FactoryId);
                        if (null == urow)
                        {
                            _data.TDefFactory[i].Delete();
                        }
                    }
                }
            }
            // Commits the deletions so that marked rows leave the table and never show in the
            // bound grid.
            _data.TDefFactory.AcceptChanges();

        }
        private void UserControl1_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {

            }
        }

        /// <summary>
        /// Escapes text for a DataView LIKE pattern: [, ], * and % are wrapped in brackets to match
        /// literally, and a single quote is doubled so it cannot end the literal. Example: a'b*
        /// becomes a''b[*].
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%') sb.Append('[').Append(c).Append(']');
                else if (c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion

        #region 界面事件
        public void DoRefresh(bool useDefaultData)
        {
            // True reloads from the shared cache, and the copy keeps FilterData's deletions out of
            // the cached dataset; false reuses what SetData stored.
            if (useDefaultData)
            {
                MyFactoryData mydata = SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache");
                if (null == mydata) return;
                _data = mydata.Copy() as MyFactoryData;
            }
            // Returns quietly, leaving the grid as it was, when neither the cache nor SetData
            // provided data.
            if (null == _data) return;

            FilterData();

            myDataGridView1.OwnerForm = this.ParentForm;
            myDataGridView1.MultiSelect = false;

            // Bindings and columns are cleared first so repeated refreshes do not stack duplicate
            // columns.
            myDataGridView1.DataBindings.Clear();
            myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxColumn(_data.TDefFactory.FactoryIdColumn.ColumnName, "工厂", 90);
            myDataGridView1.AddTextBoxColumn(_data.TDefFactory.FactoryNameColumn.ColumnName, "工厂名称", 100);
            myDataGridView1.MyDataSource.DataSource = _data;
            myDataGridView1.MyDataSource.DataMember = _data.TDefFactory.TableName;
        }

        /// <summary>
        /// 选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The "[$ALL]" prefix lets callers tell this result apart from a real "[id]name"
            // selection.
            if (this.checkAll.Checked)
            {
                _factory = "[$ALL]" + "所有工厂";
            }
            else
            {
                DataGridViewRow returnedRow = this.myDataGridView1.CurrentRow;
                // With no current row, or a row not bound to a factory row, the method returns and
                // the drop-down stays open.
                if (returnedRow == null) return;
                DataRowView drv = returnedRow.DataBoundItem as DataRowView;
                if (null == drv) return;
                MyFactoryData.TDefFactoryRow drow = drv.Row as MyFactoryData.TDefFactoryRow;
                if (null == drow) return;
                _factory = "[" + drow.FactoryId + "]" + drow.FactoryName;
            }

            if (null != _svrobj)
            {
                _svrobj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (null != _svrobj)
            {
                _svrobj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }
        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCell cell = null;

            try
            {
                // Double-clicking a header gives index -1, so the indexer throws; the error is
                // logged and the current cell stays as it was.
                cell = myDataGridView1[e.ColumnIndex, e.RowIndex];
                myDataGridView1.CurrentCell = cell;
            }
            catch (Exception ex)
            {
                LogHelper.RunLogger(ex.Message, ex, e);
            }

            // Acts as OK whenever some cell is current, including the earlier one if setting the
            // clicked cell failed.
            if (null == myDataGridView1.CurrentCell) return;

            buttonOK_Click(sender, e);
        }
        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (null == _data) return;
            // The earlier filter is dropped first, so clearing the text shows all rows again.
            myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length > 0)
			{
                // Prefix match on factory ID: typing 10 gives the filter FactoryId like '10*'.
                myDataGridView1.MyDataSource.Filter = _data.TDefFactory.FactoryIdColumn.ColumnName + " like '" + EscapeLikeValue(myTextBox1.Text.Trim()) + "*' ";
    
            }
        }

        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Grid and filter box are disabled while the all option is checked, because OK ignores
            // the grid in that case.
            myDataGridView1.Enabled = !checkAll.Checked;
            myTextBox1.Enabled = !checkAll.Checked;
        }
        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms the current row; Up and Down move focus to the grid and shift the
            // current row by one, stopping at the first and last rows.
            if (e.KeyCode == Keys.Return)
            {
                buttonOK_Click(sender, e);
            }
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                myDataGridView1.Select();
                myDataGridView1.Focus();
            }
            if (null == myDataGridView1.CurrentRow) return;
            if (e.KeyCode == Keys.Up)//键盘向上键处理
            {
                if (myDataGridView1.CurrentRow.Index > 0)
                {
                    myDataGridView1.CurrentCell = myDataGridView1.Rows[myDataGridView1.CurrentRow.Index - 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Down)//键盘向下键处理
            {
                if (myDataGridView1.CurrentRow.Index < myDataGridView1.RowCount - 1)
                {
                    myDataGridView1.CurrentCell = myDataGridView1.Rows[myDataGridView1.CurrentRow.Index + 1].Cells[0];
                }
            }
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                buttonOK_Click(sender, e);
            }
        }

        #endregion
               
        #region 事件触发
        private void RaiseCloseDropDown()
        {
            // With no subscribers and no editor service set, nothing closes the drop-down.
            if (CloseDropDownHolder != null) CloseDropDownHolder(this, EventArgs.Empty);
        }

        #endregion

        #region 接口实现
        object IDropDownUI.GetSelectedValue()
        {
            return _factory;
        }
        void IDropDownUI.SetSelectedValue(object value)
        {
            // Stores value.ToString() as given, without checking for the "[id]name" shape.
            _factory = value.ToString();
        }
        #endregion

        public bool IsShowFull
        {
            get
            {
                return checkAll.Visible;
            }
            set
            {
                checkAll.Visible = value;
            }
        }
    }
}
