/*
 * A drop-down picker that lists rows from a DataTable in a grid and lets the user either pick one
 * row or tick several, reporting the choice through SelectedResult.ValueList. IsShowCheckBox
 * selects between single mode and tick mode. DoRefresh must be given the data before the grid
 * shows anything: it prepares the columns, pre-marks rows already in SelectedResult, and binds a
 * sorted copy of the table. The filter box narrows the rows by Code. OK, Enter and, in single mode
 * only, a double-click rebuild ValueList, raise ButtonOKEvent and then CloseDropDownHolder, so
 * handlers of ButtonOKEvent can read SelectedResult before the drop-down is closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using EldaLor.UtilityLibrary;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 多选界面
    /// </summary>
    public class MultiSelectionPickerUIControl : UserControl, IDropDownUI
    {
      
        /// <summary>
        /// 列名
        /// </summary>
        public const string CODECHECKED = "CodeChecked";
        /// <summary>
        /// 列名
        /// </summary>
        public const string CODE = "Code";
        /// <summary>
        /// 列名
        /// </summary>
        public const string CODENAME = "CodeName";

        /// <summary>
        /// Name of the sort column. DoRefresh adds it as an int column with default 0 when it is
        /// missing, so rows without their own value all sort as 0.
        /// </summary>
        public const string CODEORDER = "Order";

        private MyTextBox myTextBox1;
        private MyLabel myLabel1;
        private MyButton buttonClose;
        private MyDataGridView myDataGridView1;
        private MyButton buttonOK;
        private MyPanel myPanel1;
        private MyCheckBox myCheckBox1;
        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化设计控件
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            myTextBox1 = new MyTextBox();
            myLabel1 = new MyLabel();
            buttonClose = new MyButton();
            myDataGridView1 = new MyDataGridView();
            buttonOK = new MyButton();
            myPanel1 = new MyPanel();
            myCheckBox1 = new MyCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTextBox1
            // 
            this.myTextBox1.IsUsedEnterNext = false;
            this.myTextBox1.Location = new System.Drawing.Point(86, 7);
            this.myTextBox1.Name = "myTextBox1";
            this.myTextBox1.Size = new System.Drawing.Size(192, 21);
            this.myTextBox1.TabIndex = 4;
            this.myTextBox1.TextChanged += new System.EventHandler(this.myTextBox1_TextChanged);
            this.myTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.myTextBox1_KeyDown);
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(15, 11);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(65, 12);
            this.myLabel1.TabIndex = 3;
            this.myLabel1.Text = "输入过滤：";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(197, 37);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "关闭(&C)";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(0, 0);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(291, 256);
            this.myDataGridView1.TabIndex = 4;
            this.myDataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.myDataGridView1_KeyDown);
            this.myDataGridView1.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.myDataGridView1_CellMouseDoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(103, 37);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.myCheckBox1);
            this.myPanel1.Controls.Add(this.myTextBox1);
            this.myPanel1.Controls.Add(this.buttonClose);
            this.myPanel1.Controls.Add(this.myLabel1);
            this.myPanel1.Controls.Add(this.buttonOK);
            this.myPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(0, 256);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(291, 68);
            this.myPanel1.TabIndex = 5;
            // 
            // myCheckBox1
            // 
            this.myCheckBox1.AutoSize = true;
            this.myCheckBox1.Location = new System.Drawing.Point(18, 40);
            this.myCheckBox1.Name = "myCheckBox1";
            this.myCheckBox1.Size = new System.Drawing.Size(48, 16);
            this.myCheckBox1.TabIndex = 6;
            this.myCheckBox1.Text = "全选";
            this.myCheckBox1.UseVisualStyleBackColor = true;
            this.myCheckBox1.CheckedChanged += new System.EventHandler(this.myCheckBox1_CheckedChanged);
            // 
            // MultiSelectionPickerUIControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myDataGridView1);
            this.Controls.Add(this.myPanel1);
            this.Name = "MultiSelectionPickerUIControl";
            this.Size = new System.Drawing.Size(291, 324);
            this.Load += new System.EventHandler(this.MultiSelectionPickerUIControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.myPanel1.ResumeLayout(false);
            this.myPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
         #region 消息事件

             #region 确定按钮消息
        /// <summary>确定按钮消息</summary>
        public event EventHandler ButtonOKEvent;
        /// <summary>
        /// 触发确定按钮消息
        /// </summary>
        public void Raise_ButtonOKEvent()
        {
            // With no subscribers the method returns before checking threads.
            if (null == ButtonOKEvent) return;
            // Invoke runs the handlers on the control's UI thread and waits for them, so a caller
            // on another thread resumes only after the handlers finish.
            if (InvokeRequired)
            {
                Invoke(ButtonOKEvent, new object[] { this, EventArgs.Empty });
            }
            else
            {
                ButtonOKEvent(this, EventArgs.Empty);
            }
        }
             #endregion
    
		 #region 关闭Dropdownholder控件的消息
		/// <summary>关闭Dropdownholder控件的消息</summary>
		public event EventHandler CloseDropDownHolder;
		#endregion

        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool IsShowCheckBox = true;
        /// <summary>
        /// 是否显示全选复选框
        /// </summary>
        public bool IsShowFullCheckBox = true;

        /// <summary>
        /// Created on demand by Load or by the SelectedResult getter, using IsShowCheckBox as it is
        /// at that moment; changing IsShowCheckBox later does not recreate it.
        /// </summary>
        private MultiSelectionPickerResult _result = null;

       
        #region 相关改动
        /// <summary>
        /// 构造函数
        /// </summary>
        public MultiSelectionPickerUIControl()
        {
            InitializeComponent();
             

        }
         /// <summary>
         /// 数据集做好后调用初始化
         /// </summary>
        private void MultiSelectionPickerUIControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            // A result assigned by the host before Load is kept; one is only created when none
            // exists.
            if (_result == null) _result = new MultiSelectionPickerResult(IsShowCheckBox); 
            // IsShowFullCheckBox is read only here, so changes made after Load are not applied.
            myCheckBox1.Visible = IsShowFullCheckBox;
        }
        /// <summary>
        /// 要显示的名称
        /// </summary>
        public string CodeShowName = "代码";
        /// <summary>
        /// 要显示的名称
        /// </summary>
        public string CodeNameShowName = "名称";
        /// <summary>
        /// 要显示的名称
        /// </summary>
        public string CodeAllSelectedName = "所有";

        /// <summary>
        /// 选择的详细
        /// </summary>
        public MultiSelectionPickerResult SelectedResult
        {
            set
            {
                _result = value;
            }
            get
            {
                // The getter never returns null, so the null check in DoRefresh always passes.
                if (_result == null)
                {
                    _result = new MultiSelectionPickerResult(IsShowCheckBox);
                }
                return _result;
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="idCol"></param>
        /// <param name="nameCol"></param>
        /// <param name="allCol"></param>
        public void InitShowName(string idCol, string nameCol, string allCol)
        {
            // Only the texts are stored here. They reach the grid headers on the next DoRefresh,
            // because the columns are rebuilt there.
            CodeShowName = idCol;
            CodeNameShowName = nameCol;
            CodeAllSelectedName = allCol;
        }

        /// <summary>
        /// 数据集
        /// </summary>
        public void DoRefresh(DataTable intable)
        {
            // A null table leaves the grid bound to whatever it showed before.
            if (null == intable) return;

            //定义一些列
            if (!intable.Columns.Contains(CODECHECKED))
            {
                // Missing columns are added to the caller's table itself, not to the copy, so
                // intable keeps these columns after the call.
                intable.Columns.Add(CODECHECKED, typeof (bool));
            }
            if (!intable.Columns.Contains(CODE))
            {
                intable.Columns.Add(CODE, typeof(string));
            }
            if (!intable.Columns.Contains(CODENAME))
            {
                intable.Columns.Add(CODENAME, typeof(string));
            }
            //排序用的
            if (!intable.Columns.Contains(CODEORDER))
            {
                // The column is added with DefaultValue 0, so existing and new rows read 0 instead
                // of DBNull when sorted.
                var dc = new DataColumn();
                dc.ColumnName = CODEORDER;
                dc.DataType = typeof(int);
                dc.DefaultValue = 0;
                intable.Columns.Add(dc);
            }
            myDataGridView1.DataBindings.Clear();
            // Grid columns are cleared and rebuilt on every call. Tick mode uses widths 50/70/100,
            // and single mode uses 90/120 without the check column.
            myDataGridView1.Columns.Clear();
            if (IsShowCheckBox)
            {
                this.myDataGridView1.AddCheckBoxColumn(CODECHECKED, "选择", 50, false);
                this.myDataGridView1.AddTextBoxColumn(CODE, CodeShowName, 70);
                this.myDataGridView1.AddTextBoxColumn(CODENAME, CodeNameShowName, 100);
            }
            else
            {
                this.myDataGridView1.AddTextBoxColumn(CODE, CodeShowName, 90);
                this.myDataGridView1.AddTextBoxColumn(CODENAME, CodeNameShowName, 120);
            }
            
            // The grid is bound to this copy, so ticks and edits made in the grid do not reach
            // intable.
            var table = intable.Copy();

            int showIndex = 0;
            DataRow showRow = null;
            if (null != SelectedResult)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow dr = table.Rows[i];
                    // Rows are matched by the string form of Code. For example, a ValueList key
                    // "A01" ticks the row whose Code is "A01"; a DBNull code converts to "".
                    if (SelectedResult.ValueList.ContainsKey(Convert.ToString(dr[CODE])))
                    {
                        if(IsShowCheckBox)
                            dr[CODECHECKED] = true;
                        else
                        {
                            // In single-pick mode only the first matching row counts. Its index is
                            // looked up in the grid after sorting.
                            showRow = dr; 
                            break;
                        }
                    }
                }
            }
          
            
            var dSource = new DataSet();
            dSource.Tables.Add(table);
            // Binding happens after the ticks are set, so the grid opens with them already shown.
            myDataGridView1.MyDataSource.DataSource = dSource;
            myDataGridView1.MyDataSource.DataMember = dSource.Tables[0].TableName;
            // Sorting by Order changes the grid order, so the loop index i above cannot be used as
            // a grid index; the row is looked up again below.
            myDataGridView1.MyDataSource.Sort = CODEORDER + " ASC ";
            if (showRow != null)
            {
                // Finds the grid position of the remembered DataRow by comparing row references
                // after sorting.
                for (int i = 0; i < myDataGridView1.Rows.Count; i++)
                {
                    DataRowView rv = myDataGridView1.Rows[i].DataBoundItem as DataRowView;
                    if (rv != null && rv.Row == showRow)
                    {
                        showIndex = i;
                        break;
                    }
                }
            }
            // In single mode the current cell moves to the previously picked row, or to the first
            // row when none matched (showIndex stays 0). For example, if that row sorts third,
            // showIndex is 2.
            if(!IsShowCheckBox && myDataGridView1.RowCount>0)
                myDataGridView1.CurrentCell = myDataGridView1[0, showIndex];
        }
        #region IDropDownUI 成员
        /// <summary>
        /// 获得DropDownUI的选定值，返回的类型，只能是值类型，不能是不可值比较的对象．
        /// </summary>
        /// <returns>返回</returns>
        object IDropDownUI.GetSelectedValue()
        {
            // The host receives the text form of SelectedResult, not the ValueList itself.
            return SelectedResult.ToString();
        }
        /// <summary>
        /// 设置DropDownUI的选定值
        /// </summary>
        /// <param name="value">值</param>
        void IDropDownUI.SetSelectedValue(object value)
        {
        }
        //// 触发关闭事件
        private void RaiseCloseDropDown()
        {
            // Without subscribers nothing closes; closing is left entirely to the handler.
            if (CloseDropDownHolder != null) CloseDropDownHolder(this, EventArgs.Empty);
        }
        #endregion
        #endregion


        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Only raises the close request; SelectedResult is left unchanged.
            RaiseCloseDropDown();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no current row, for example a grid emptied by the filter, the click does
            // nothing.
            if (myDataGridView1.CurrentRow == null) return;
            if (!IsShowCheckBox)
            {
                // In single mode, a ticked "全选" box replaces the pick with one "$ALL" entry whose
                // text is CodeAllSelectedName.
                if (myCheckBox1.Checked)
                {
                    SelectedResult.ValueList.Clear();
                    SelectedResult.ValueList.Add("$ALL", CodeAllSelectedName);
                    Raise_ButtonOKEvent();
                    buttonClose_Click(sender,e);
                    return;
                }
            }
            if (myDataGridView1.CurrentCell != null)
            {
                // Commits a cell still being edited, so a tick clicked just before OK is written
                // to the DataRow before the rows are read.
                if (myDataGridView1.CurrentCell.IsInEditMode)
                {
                    myDataGridView1.EndEdit();
                }
            }
            if (myDataGridView1.Rows.Count == 0)
            {
                MsgBoxHelper.ShowInformation("没有行记录.");
            }
            else
            {

                // The new selection replaces the old one rather than being merged with it.
                SelectedResult.ValueList.Clear();

                StringBuilder sbCode = new StringBuilder();//代码串
                if (IsShowCheckBox)
                {
                    // Only grid rows are walked, so ticked rows that the current filter hides are
                    // not collected.
                    for (int i = 0; i < myDataGridView1.Rows.Count; i++)
                    {
                        DataRowView rv = myDataGridView1.Rows[i].DataBoundItem as DataRowView;
                        if (rv == null || null == rv.Row) continue;
                        DataRow dr = rv.Row;
                        // true.Equals skips both false and DBNull, because unticked rows may hold
                        // either.
                        if (true.Equals(dr[CODECHECKED]))
                        {
                            SelectedResult.ValueList.Add(Convert.ToString(dr[CODE]), Convert.ToString(dr[CODENAME]));
                        }
                    }
                }
                else
                {
                    // Single mode takes only the current row.
                    DataRow dr = ((DataRowView)myDataGridView1.CurrentRow.DataBoundItem).Row;
                    SelectedResult.ValueList.Add(Convert.ToString(dr[CODE]), Convert.ToString(dr[CODENAME]));
                }
                // OK is raised before close, so handlers can read SelectedResult while the
                // drop-down is still open.
                Raise_ButtonOKEvent();
                buttonClose_Click(sender, e);

            }
            
            
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms in both modes; in tick mode it collects all ticked rows.
            if (e.KeyCode == Keys.Return)
            {
                buttonOK_Click(sender, e);
                
            }
        }

        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // In tick mode a double-click does nothing here.
            if (!IsShowCheckBox)
            {
                
                buttonOK_Click(null, null);
               
            }
        }
        /// <summary>
        /// 过滤数据集
        /// </summary>
        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            // The old filter is removed first, so empty or blank text shows all rows again.
            myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length == 0) return;
            // Trimmed text "01" gives the filter " Code like '*01*' ", which keeps codes
            // containing 01. The text is escaped first by MyPickerUIControl.EscapeLikeValue.
            myDataGridView1.MyDataSource.Filter = " " + CODE + " like '*" + MyPickerUIControl.EscapeLikeValue(myTextBox1.Text.Trim()) +
                                                  "*' ";
        }


        private void myCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Before the first DoRefresh no DataSet is bound, so toggling does nothing.
            var dSource = myDataGridView1.MyDataSource.DataSource as DataSet;
            if (null == dSource) return;

            DataTable table = dSource.Tables[myDataGridView1.MyDataSource.DataMember];
            if (null == table) return;

            // Every row of the table is set, including rows hidden by the filter.
            for (int i = 0; i < table.Rows.Count;i++)
            {
                DataRow dr = table.Rows[i];
                dr[CODECHECKED] = myCheckBox1.Checked;
            }
            // In single mode a ticked box means "all", so the grid and the filter box are disabled
            // while it stays ticked.
            if (!IsShowCheckBox)
            {
                myDataGridView1.Enabled = !myCheckBox1.Checked;
                myTextBox1.Enabled = !myCheckBox1.Checked;

            }
            // Focus goes to OK after ticking, so Enter or Space confirms at once.
            if (myCheckBox1.Checked) 
                buttonOK.Focus(); 
            else
                this.myDataGridView1.Focus();
        }

        private void myTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsShowCheckBox)
            {
                // In single mode Enter in the filter box confirms the current row, and Up or Down
                // moves focus to the grid so the arrows can step through rows.
                if (e.KeyCode == Keys.Return) buttonOK_Click(null, null);
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) this.myDataGridView1.Focus();
               
            }
           
        }
    }
}
