/*
 * Drop-down picker for a VIP card, producing "[CardNo]VipName" or an empty string. DoRefresh
 * passes the local ITDefVip GetDataAll_TDefVip result with _data to SharedConvert.ConvertDataSet
 * and binds _data to a two-column grid; the text box narrows rows by card number and arrow keys
 * move through the grid. OK, Enter or a double-click stores the current row in _vip, or an empty
 * string when checkAll is ticked. The drop-down then closes through the editor service if SvrObj
 * is set, else through CloseDropDownHolder, and Cancel closes it without changing _vip.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.CommonFunction ;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using EldaLor.CommonItfs;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public partial class VipSelectControl : UserControl ,IDropDownUI 
    {
        /// <summary>
        /// Created up front because DoRefresh reads _data.TDefVip before any null check; SetData
        /// replaces it.
        /// </summary>
        private MyVipData _data = new MyVipData();
        /// <summary>
        /// Holds the chosen text; empty until OK or SetSelectedValue sets it.
        /// </summary>
        private string _vip = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public VipSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 包含的数据
        /// </summary>
        public MyVipData vipData
        {
            get { return _data; }
        }

        System.Windows.Forms.Design.IWindowsFormsEditorService _svrobj = null;
        /// <summary>
        /// 服务对象
        /// </summary>
        public System.Windows.Forms.Design.IWindowsFormsEditorService SvrObj
        {
            get { return _svrobj; }
            set { _svrobj = value; }
        }

        /// <summary>
        /// 结果
        /// </summary>
        public string SelectedResult
        {
            get { return _vip.Trim(); }
            set { _vip = value; }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(MyVipData inputData)
        {
            _data = inputData;
        }

        private void FilterData()
        {
        }
        private void UserControl1_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
           }           
        }
        /// <summary>
        /// 执行刷新
        /// </summary>
        public void DoRefresh(bool useDefaultData)
        {
            //装载数据
            SharedConvert.ConvertDataSet(_data.TDefVip.TableName, _data, SharedInvoke.GetInvokeType<ITDefVip>(DataInvokeMode.Local).GetDataAll_TDefVip());
            if (null == _data) return;
            this.FilterData();
            //导入行数
            this.myDataGridView1.OwnerForm = this.ParentForm;
            // Single selection keeps CurrentRow the one row that OK reads.
            this.myDataGridView1.MultiSelect = false;
            //填充数据
            this.myDataGridView1.DataBindings.Clear();
            // Columns are cleared first so a repeated DoRefresh does not add the two columns
            // again.
            this.myDataGridView1.Columns.Clear();
            this.myDataGridView1.AddTextBoxColumn(_data.TDefVip.CardNoColumn.ColumnName, "卡号", 90);
            this.myDataGridView1.AddTextBoxColumn(_data.TDefVip.VipNameColumn.ColumnName, "姓名", 100);
            // Binding through MyDataSource is what the text-box filter later acts on.
            this.myDataGridView1.MyDataSource.DataSource = _data;
            this.myDataGridView1.MyDataSource.DataMember = _data.TDefVip.TableName;
        }

        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void buttonOK_Click(object sender, EventArgs e)
        {

            if (this.checkAll.Checked)
            {
                _vip = "";
            }
            else
            {
                // Without a usable current row the method returns early, leaving _vip unchanged
                // and the drop-down open.
                DataGridViewRow row = this.myDataGridView1.CurrentRow;
                if (row == null) return;
                DataRowView dataRowView = row.DataBoundItem as DataRowView;
                if (null == dataRowView) return;
                MyVipData.TDefVipRow v = dataRowView.Row as MyVipData.TDefVipRow;
                if (null == v) return;
                _vip = "[" + v.CardNo + "]" + v.VipName;
            }
            
            //关闭
            if (null != SvrObj)
            {
                // When hosted by a Windows Forms editor service, that service closes the
                // drop-down; otherwise the subscribers of CloseDropDownHolder are told to close
                // it.
                SvrObj.CloseDropDown();
            }
            else
            {
                this.RaiseCloseDropDown();
            }

        }

        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (null != SvrObj)
            {
                SvrObj.CloseDropDown();
            }
            else
            {
                this.RaiseCloseDropDown();
            }
        }

        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCell cell = null;
            try
            {
                // A header double-click has row index -1, which the indexer rejects; the exception
                // is logged and the check below then uses whichever cell was already current.
                cell = this.myDataGridView1[e.ColumnIndex, e.RowIndex];
                this.myDataGridView1.CurrentCell = cell;
            }
            catch (Exception ex)
            {
                LogHelper.RunLogger(ex.Message, ex, e);
            }
            if (null == this.myDataGridView1.CurrentCell) return;
            buttonOK_Click(sender, e);
        }

        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (null == _data) return;
            //过滤数据
            myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length > 0)
            {
                // Example: typing 88 gives a filter of the card column like '*88*', a contains
                // match; single quotes are doubled so the typed text cannot end the literal.
                myDataGridView1.MyDataSource.Filter = _data.TDefVip.CardNoColumn.ColumnName +  " like '*" + this.myTextBox1.Text.Trim().Replace("'", "''") + "*' ";
            }
        }

        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking checkAll disables the grid and the filter box because OK then ignores the
            // row and stores an empty result.
            this.myDataGridView1.Enabled = !this.checkAll.Checked;
            this.myTextBox1.Enabled = !this.checkAll.Checked;
        }

        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonOK_Click(sender, e);
            }
            // Up and Down hand focus to the grid and move one row, stopping at the first and last
            // rows; for example, on row 0 Up only moves focus.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                this.myDataGridView1.Select();
                this.myDataGridView1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                if (this.myDataGridView1.CurrentRow != null && this.myDataGridView1.CurrentRow.Index > 0)
                {
                    this.myDataGridView1.CurrentCell = this.myDataGridView1.Rows[this.myDataGridView1.CurrentRow.Index - 1].Cells[0];
                }
            }
            if (e.KeyCode == Keys.Down)
            {
                if (this.myDataGridView1.CurrentRow != null && this.myDataGridView1.CurrentRow.Index < this.myDataGridView1.RowCount - 1)
                {
                    this.myDataGridView1.CurrentCell = this.myDataGridView1.Rows[this.myDataGridView1.CurrentRow.Index + 1].Cells[0];
                }
            }
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonOK_Click(sender, e);
            }
        }

        #region IDropDownUI Members

        private EventHandler _closeDropDownHolder ;

        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void RaiseCloseDropDown()
        {
            if (_closeDropDownHolder != null)
                _closeDropDownHolder(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns _vip untrimmed, unlike SelectedResult.
        /// </summary>
        object IDropDownUI.GetSelectedValue()
        {
            return _vip;
        }

        public event EventHandler CloseDropDownHolder
        {
            // Custom accessors keep the handlers in _closeDropDownHolder, which RaiseCloseDropDown
            // calls.
            add { _closeDropDownHolder += value; }
            remove { _closeDropDownHolder -= value; }
        }

        [PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        void IDropDownUI.SetSelectedValue(object value)
        {
            _vip = value.ToString();
        }

        #endregion


        /// <summary>
        /// 是否展示全部
        /// </summary>
        public bool IsShowFull
        {
            // Hiding checkAll hides the empty-result choice; its Checked state is left as it is.
            get { return this.checkAll.Visible; }
            set { this.checkAll.Visible = value; }
        }
    }
}
