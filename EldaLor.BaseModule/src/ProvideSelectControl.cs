/*
 * A drop-down picker for one supplier, or for every supplier at once. DoRefresh gets its data from
 * a fresh copy of the shared supplier cache or from the data set given to SetData. It then deletes
 * the rows the current user has no "P003" permission row for, and binds the supplier id and name
 * columns to the grid. Typing in the text box narrows the grid by id prefix. OK, Enter or a
 * double-click stores "[id]name" or the all-suppliers marker, then closes through the editor
 * service or, when there is none, through CloseDropDownHolder. SetData alone binds nothing until
 * DoRefresh(false) runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using EldaLor.UtilityLibrary;
using EldaLor.CommonConfig;
using EldaLor.ServerDataModels;
using EldaLor.CommonFunction;
using EldaLor.ModuleServiceFramework;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 供应商弹出窗体控件
    /// </summary>
    public class ProvideSelectControl : System.Windows.Forms.UserControl, IDropDownUI
    {
        /// <summary>
        /// When set, closing goes through this service's CloseDropDown; when null, closing raises
        /// CloseDropDownHolder instead.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService _svrobj;
        /// <summary>
        /// FilterData deletes rows from this set in place, so a set passed to SetData and refreshed
        /// with DoRefresh(false) is itself changed.
        /// </summary>
        private MyProvideData _data = null;
        /// <summary>
        /// Holds "[id]name" or the all-suppliers marker; GetSelectedValue returns it as stored,
        /// SelectedResult returns it trimmed.
        /// </summary>
        private string _provide = string.Empty;//要返回的数据

        private System.ComponentModel.IContainer components = null;
        private MyButton buttonOK;
        private MyButton buttonCancel;
        private MyLabel myLabel1;
        public MyDataGridView myDataGridView1;
        public MyCheckBox checkAll;
        public MyTextBox myTextBox1;

        public System.Windows.Forms.Design.IWindowsFormsEditorService SvrObj
        {
            get
            { return this._svrobj; }
            set
            { this._svrobj = value; }
        }

        public ProvideSelectControl()
        {
            InitializeComponent();
        }

        #region 属性
        /// <summary>
        /// 获取供应商数据集
        /// </summary>
        public MyProvideData ProData
        {
            get
            { return _data; }
        }

        /// <summary>
        /// 选择结果
        /// </summary>
        public string SelectedResult
        {
            get { return this._provide.Trim(); }

            set { this._provide = value; }
        }
        #endregion






        #region 公共方法
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="inputData"></param>
        public void SetData(MyProvideData inputData)
        {
            // Only keeps the reference; the grid shows the data only after DoRefresh(false).
            _data = inputData;
        }



        #endregion


        #region 私有方法

        /// <summary>
        /// 过滤供应商（删除没有权限的供应商）
        /// </summary>
        private void FilterData()
        {
            // If the organization tree is not cached, no row is removed, but AcceptChanges below
            // still runs.
            OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
            if (!(null == tree))
            {
                MyUserPriData tempPriData = tree.UserPriData.Copy() as MyUserPriData;
                if (!(null == tempPriData))
                {
                    // Runs backwards because Delete on an Added row removes it from the table at
                    // once, which would shift the later indexes.
                    for (int i = _data.TDefProvide.Count - 1; i >= 0; i--)
                    {
                        // Rows already marked Deleted are skipped, since reading ProvideId from a
                        // deleted row throws.
                        if (_data.TDefProvide[i].RowState == DataRowState.Deleted)
                        { }
                        else
                        {
                            // Looks up the row keyed by current user, type "P003" and this
                            // supplier id; no row means the user may not see the supplier.
                            MyUserPriData.TSysUserDataPriRow priRow = tempPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId, "P003", _data.TDefProvide[i].ProvideId);
                            if (null == priRow)
                            {
                                _data.TDefProvide[i].Delete();
                            }
                        }
                    }
                }
           }            
            // Commits the deletions so the deleted rows leave the table and never appear in the
            // bound grid; any other pending changes are committed too.
            _data.TDefProvide.AcceptChanges();
        }

        /// <summary>
        /// 转义过滤条件中的特殊字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeLikeValue(string value)
        {
            // Turns text into a literal for a DataView LIKE filter: wildcards and brackets go
            // inside brackets, and a single quote is doubled. Example: A*'B becomes A[*]''B.
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion



        #region 事件

        private void UserControl1_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)//设计模式
            {
            }
        }

        /// <summary>
        /// 数据刷新与绑定
        /// </summary>
        public void DoRefresh(bool useDefaultData)
        {
            // True takes a copy from the cache, so the deletions FilterData makes never touch the
            // shared cached set.
            if (useDefaultData)
            {
                MyProvideData provideData = SharedCacheData.GetValue<MyProvideData>("MyProvideCache");
                // With no cached data, this returns and leaves the earlier data and grid as they
                // were.
                if (null == provideData) return;
                this._data = provideData.Copy() as MyProvideData;//值必须拷贝
            }

            if (null == _data) return;

            // Filters before binding, so rows without permission are never shown.
            this.FilterData();

            this.myDataGridView1.OwnerForm = this.ParentForm;
            this.myDataGridView1.MultiSelect = false;
            // Clears the existing columns, so calling DoRefresh again does not add the two columns
            // twice.
            this.myDataGridView1.DataBindings.Clear();
            this.myDataGridView1.Columns.Clear();
            this.myDataGridView1.AddTextBoxColumn(_data.TDefProvide.ProvideIdColumn.ColumnName, "供应商", 90);
            this.myDataGridView1.AddTextBoxColumn(_data.TDefProvide.ProvideNameColumn.ColumnName, "供应商名称", 100);
            // The text filter in myTextBox1_TextChanged works on this same binding source.
            this.myDataGridView1.MyDataSource.DataSource = _data;
            this.myDataGridView1.MyDataSource.DataMember = _data.TDefProvide.TableName;
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // When every supplier is chosen, the grid selection is ignored.
            if (checkAll.Checked)
            {
                _provide = "[$ALL]所有供应商";
            }
            else
            {
                // With no current row, it returns without closing and keeps the earlier result.
                DataGridViewRow gridRow = this.myDataGridView1.CurrentRow;
                if (gridRow == null) return;

                DataRowView tmpRowView = gridRow.DataBoundItem as DataRowView;
                if (null == tmpRowView) return;
                MyProvideData.TDefProvideRow tmpProvideRow = tmpRowView.Row as MyProvideData.TDefProvideRow;
                if (null == tmpProvideRow) return;
                // Example: id S01 with name East gives "[S01]East".
                _provide = "[" + tmpProvideRow.ProvideId + "]" + tmpProvideRow.ProvideName;
            }

            if (SvrObj != null)
            {
                SvrObj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (SvrObj != null)
            {
                SvrObj.CloseDropDown();
            }
            else
            {
                RaiseCloseDropDown();
            }
        }

        /// <summary>
        /// 双击事件, 这里要保证鼠标在双击时对应的行被选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            System.Windows.Forms.DataGridViewCell cell = null;
            try
            {
                // Header cells have index -1, so the indexer throws there; the exception is logged
                // and nothing is confirmed.
                cell = myDataGridView1[e.ColumnIndex, e.RowIndex];
                myDataGridView1.CurrentCell = cell;
            }
            catch (Exception exp)
            {
                LogHelper.RunLogger(exp.Message, exp, e);
                return;
            }
            if (null == myDataGridView1.CurrentCell) return;            
            this.buttonOK_Click(sender, e);
        }

        /// <summary>
        /// 查询的数据过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (null == _data) return;
            // Removes the filter first, so clearing the text shows all rows again.
            this.myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length > 0)
            {
                // Matches the supplier id prefix only, not the name; typing S0 gives "<id column>
                // like 'S0*' ".
                this.myDataGridView1.MyDataSource.Filter = _data.TDefProvide.ProvideIdColumn.ColumnName + " like '" + EscapeLikeValue(myTextBox1.Text.Trim()) + "*' ";
            }
        }

        /// <summary>
        /// 选择所有供应商时禁用列表和过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            // While every supplier is chosen, the grid and the filter box cannot be used.
            this.myDataGridView1.Enabled = !this.checkAll.Checked;
            this.myTextBox1.Enabled = !this.checkAll.Checked;
        }

        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonOK_Click(sender, e);
            }
            // Focus moves to the grid before its current cell changes.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                //一定要先定焦点
                this.myDataGridView1.Select();
                this.myDataGridView1.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                // Stops at the first row and does not wrap around.
                if (this.myDataGridView1.CurrentRow != null && this.myDataGridView1.CurrentRow.Index > 0)
                {
                    this.myDataGridView1.CurrentCell = this.myDataGridView1.Rows[this.myDataGridView1.CurrentRow.Index - 1].Cells[0];
                }
            }

            if (e.KeyCode == Keys.Down)
            {
                // Stops at the last row and does not wrap around.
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
        #endregion

        #region IDropDownUI 成员

        public event EventHandler CloseDropDownHolder;

        private void RaiseCloseDropDown()
        {
            // Reached only when no editor service is set.
            if (CloseDropDownHolder != null)
                CloseDropDownHolder(this, EventArgs.Empty);
        }

        /// <summary>
        /// 获取选中的供应商
        /// </summary>
        /// <returns></returns>
        object IDropDownUI.GetSelectedValue()
        {
            return this._provide;
        }

        /// <summary>
        /// 设置默认供应商
        /// </summary>
        /// <param name="value"></param>
        void IDropDownUI.SetSelectedValue(object value)
        {
            // value must not be null; its string form is stored as given and is not checked
            // against the grid rows.
            this._provide = value.ToString();
        }

        #endregion

        public bool IsShowFull
        {
            // Shows or hides the all-suppliers option.
            get { return this.checkAll.Visible; }
            set { this.checkAll.Visible = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is false, so only the columns DoRefresh adds appear. OK has
        /// DialogResult left unset, so it does not close any dialog by itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle alternatingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.myDataGridView1 = new MyDataGridView();
            this.buttonOK = new MyButton();
            this.buttonCancel = new MyButton();
            this.checkAll = new MyCheckBox();
            this.myTextBox1 = new MyTextBox();
            this.myLabel1 = new MyLabel();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            alternatingCellStyle.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.myDataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(3, 3);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(282, 233);
            this.myDataGridView1.TabIndex = 0;
            this.myDataGridView1.KeyDown += new KeyEventHandler(this.myDataGridView1_KeyDown);
            this.myDataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.myDataGridView1_CellMouseDoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(103, 273);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(204, 273);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // checkAll
            // 
            this.checkAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.checkAll.AutoSize = true;
            this.checkAll.Location = new System.Drawing.Point(14, 277);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new System.Drawing.Size(84, 16);
            this.checkAll.TabIndex = 3;
            this.checkAll.Text = "所有供应商";
            this.checkAll.UseVisualStyleBackColor = true;
            this.checkAll.CheckedChanged += new EventHandler(this.checkAll_CheckedChanged);
            // 
            // myTextBox1
            // 
            this.myTextBox1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.myTextBox1.IsUsedEnterNext = false;
            this.myTextBox1.Location = new System.Drawing.Point(92, 242);
            this.myTextBox1.Name = "myTextBox1";
            this.myTextBox1.Size = new System.Drawing.Size(192, 21);
            this.myTextBox1.TabIndex = 4;
            this.myTextBox1.TextChanged += new EventHandler(this.myTextBox1_TextChanged);
            this.myTextBox1.KeyDown += new KeyEventHandler(this.myTextBox1_KeyDown);
            // 
            // myLabel1
            // 
            this.myLabel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(12, 245);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(65, 12);
            this.myLabel1.TabIndex = 5;
            this.myLabel1.Text = "输入过滤：";
            // 
            // ProvideSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.myTextBox1);
            this.Controls.Add(this.checkAll);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.myDataGridView1);
            this.Name = "ProvideSelectControl";
            this.Size = new System.Drawing.Size(288, 303);
            this.Load += new EventHandler(this.UserControl1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
