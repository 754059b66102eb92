/*
 * Shows buyers in a filterable grid as a drop-down editor and turns the user's choice into a text
 * value. DoRefresh loads data, either a copy of the shared set or whatever SetData supplied. It
 * then prunes buyers that no shared store row references and rebinds the grid. Typing filters the
 * grid by id prefix. OK, Enter or a double-click writes the chosen row, or the all-buyers marker,
 * into the held result, then asks the editor service, or failing that the CloseDropDownHolder
 * subscriber, to close the drop-down.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 经销商选择器：列出用户有权限的经销商（持有用户有权限门店的经销商），按编号前缀过滤，
    /// 返回“[编号]名称”，选“所有经销商”时返回“[$ALL]所有经销商”
    /// </summary>
    public partial class BuyerSelectControl : UserControl, IDropDownUI
    {
        private IWindowsFormsEditorService _svrobj;
        private MyBuyerData _data = null;
        /// <summary>
        /// Held result. Cancel leaves it untouched, so a holder reading it after Cancel sees
        /// whatever value was set before the drop-down opened.
        /// </summary>
        private string _buyer = string.Empty;

        /// <summary>
        /// 弹出窗体控件关闭时，向控件持有者提示请求关闭弹出窗体的事件
        /// </summary>
        public event EventHandler CloseDropDownHolder;

        public BuyerSelectControl()
        {
            InitializeComponent();
        }

        public IWindowsFormsEditorService SvrObj
        {
            get { return _svrobj; }
            set { _svrobj = value; }
        }

        public string SelectedResult
        {
            // Trimmed on read, whereas the IDropDownUI getter returns the same field untrimmed.
            get { return _buyer.Trim(); }
            set { _buyer = value; }
        }

        public void SetData(MyBuyerData inputData)
        {
            // Keeps the caller's reference without copying, so DoRefresh(false) prunes and accepts
            // changes on the caller's own dataset.
            _data = inputData;
        }

        /// <summary>
        /// 只留下组织机构树中用户有权限的门店所属的经销商
        /// </summary>
        private void FilterData()
        {
            MyStoreData stores = SharedData.DataStore;
            // With no shared store set, nothing is pruned and every buyer stays listed.
            if (null == stores) return;
            // Walks backward because deleting a row that was added but never accepted removes it
            // from the collection at once, which would shift the indices still to visit.
            for (int i = _data.TDefBuyer.Count - 1; i >= 0; i--)
            {
                if (_data.TDefBuyer[i].RowState == DataRowState.Deleted) continue;
                // Doubling quotes keeps the id valid inside the quoted Select literal; for
                // example, A'B becomes A''B.
                string id = _data.TDefBuyer[i].BuyerId.Replace("'", "''");
                if (stores.TDefStore.Select("BuyerId = '" + id + "'").Length == 0) _data.TDefBuyer[i].Delete();
            }
            // Commits the deletions, so the pruned rows leave the table instead of remaining as
            // Deleted rows.
            _data.TDefBuyer.AcceptChanges();
        }

        /// <summary>
        /// Prepares text for a DataView LIKE filter by bracketing wildcard and bracket characters
        /// so they match literally, and by doubling single quotes; for example, a*b' becomes
        /// a[*]b''.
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

        public void DoRefresh(bool useDefaultData)
        {
            // A fresh copy is taken so that pruning never alters the shared buyer set; when
            // neither source has data, the grid is left as it was.
            if (useDefaultData)
            {
                MyBuyerData mydata = SharedData.DataBuyer;
                if (null == mydata) return;
                _data = mydata.Copy() as MyBuyerData;
            }
            if (null == _data) return;

            FilterData();

            myDataGridView1.OwnerForm = this.ParentForm;
            myDataGridView1.MultiSelect = false;
            // Bindings and columns are cleared first so that repeated refreshes do not stack
            // duplicate columns.
            myDataGridView1.DataBindings.Clear();
            myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxColumn(_data.TDefBuyer.BuyerIdColumn.ColumnName, "经销商", 90);
            myDataGridView1.AddTextBoxColumn(_data.TDefBuyer.BuyerNameColumn.ColumnName, "经销商名称", 100);
            myDataGridView1.MyDataSource.DataSource = _data;
            myDataGridView1.MyDataSource.DataMember = _data.TDefBuyer.TableName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.checkAll.Checked)
            {
                _buyer = "[$ALL]" + "所有经销商";
            }
            else
            {
                DataGridViewRow returnedRow = this.myDataGridView1.CurrentRow;
                // Any missing link between the current grid row and a typed buyer row leaves the
                // result unchanged and keeps the drop-down open.
                if (returnedRow == null) return;
                DataRowView drv = returnedRow.DataBoundItem as DataRowView;
                if (null == drv) return;
                MyBuyerData.TDefBuyerRow drow = drv.Row as MyBuyerData.TDefBuyerRow;
                if (null == drow) return;
                _buyer = "[" + drow.BuyerId + "]" + drow.BuyerName;
            }
            CloseDropDown();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseDropDown();
        }

        private void CloseDropDown()
        {
            // The editor service takes precedence, and the event is raised only when no SvrObj was
            // assigned.
            if (null != _svrobj) _svrobj.CloseDropDown();
            else if (CloseDropDownHolder != null) CloseDropDownHolder(this, EventArgs.Empty);
        }

        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header-row double-clicks (row -1) are ignored. A row-header column index of -1 is
            // clamped to 0 so CurrentCell lands on a real cell of the clicked row.
            if (e.RowIndex < 0) return;
            myDataGridView1.CurrentCell = myDataGridView1[Math.Max(0, e.ColumnIndex), e.RowIndex];
            buttonOK_Click(sender, e);
        }

        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (null == _data) return;
            // The old filter is removed first, so an empty box shows every row; typing A1 filters
            // on the id column with like 'A1*'.
            myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length > 0)
            {
                myDataGridView1.MyDataSource.Filter = _data.TDefBuyer.BuyerIdColumn.ColumnName + " like '" + EscapeLikeValue(myTextBox1.Text.Trim()) + "*' ";
            }
        }

        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // While all buyers is checked, the grid and filter box are disabled, so the choice
            // cannot be narrowed.
            myDataGridView1.Enabled = !checkAll.Checked;
            myTextBox1.Enabled = !checkAll.Checked;
        }

        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) buttonOK_Click(sender, e);
            // Up and Down step the grid's current row from the filter box within its first and
            // last rows. Focus moves to the grid even when the step is out of range.
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && null != myDataGridView1.CurrentRow)
            {
                int i = myDataGridView1.CurrentRow.Index + (e.KeyCode == Keys.Up ? -1 : 1);
                myDataGridView1.Focus();
                if (i >= 0 && i < myDataGridView1.RowCount) myDataGridView1.CurrentCell = myDataGridView1.Rows[i].Cells[0];
            }
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) buttonOK_Click(sender, e);
        }

        private void UserControl1_Load(object sender, EventArgs e)
        {
        }

        object IDropDownUI.GetSelectedValue()
        {
            // Returns the raw, untrimmed result; the setter below maps null to an empty string.
            return _buyer;
        }

        void IDropDownUI.SetSelectedValue(object value)
        {
            _buyer = null == value ? string.Empty : value.ToString();
        }
    }
}
