/*
 * Shows rows with Code and CodeName columns in a filterable grid inside a drop-down and reports
 * the code the user picks. A caller loads rows with DoRefresh. Typing in the text box narrows the
 * rows through the grid's data source filter. OK, Enter or a double-click copies the current row's
 * Code into SelectedResult.Value, raises ButtonOKEvent, then raises CloseDropDownHolder. The
 * drop-down host reads and sets that same MyPickerResult object through IDropDownUI.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using EldaLor.CommonConfig;
using EldaLor.CommonItfs;
using EldaLor.CommonFunction;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    public class MyPickerUIControl : UserControl, IDropDownUI
    {
        /// <summary>
        /// The filter string in myTextBox1_TextChanged spells out "Code" itself, so renaming CODE
        /// also means changing that expression.
        /// </summary>
        public const string CODE = "Code";
        public const string CODENAME = "CodeName";

        private MyDataGridView myDataGridView1;
        private MyButton buttonOK;
        private MyButton buttonClose;
        private MyPanel myPanel1;
        private MyLabel myLabel1;
        private MyTextBox myTextBox1;

        /// <summary>
        /// Starts as an empty result, so OK can write Value into it before any caller has set a
        /// selection.
        /// </summary>
        private MyPickerResult _result = new MyPickerResult();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MyPickerUIControl()
        {
            InitializeComponent();

            // 判断是否为设计模式
            if (DesignMode) return;
        }

        /// <summary>
        /// 选择的结果
        /// </summary>
        public MyPickerResult SelectedResult
        {
            get { return _result; }
            set { _result = value; }
        }

        public event EventHandler ButtonOKEvent;
        public void Raise_ButtonOKEvent()
        {
            if (null == ButtonOKEvent) return;
            // Handlers run on the UI thread even when this is raised from another thread.
            if (InvokeRequired) Invoke(ButtonOKEvent, new object[] { this, EventArgs.Empty });
            else ButtonOKEvent(this, EventArgs.Empty);
        }

        private void MyPickerUIControl_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
            }
        }

        /// <summary>
        /// 数据源刷新
        /// </summary>
        public void DoRefresh(DataTable intable)
        {
            // The grid columns and the text filter bind to Code and CodeName, so they are added as
            // empty string columns when missing. This changes the caller's table.
            if (!intable.Columns.Contains(CODE))
            {
                intable.Columns.Add(CODE, typeof(string));
            }
            if (!intable.Columns.Contains(CODENAME))
            {
                intable.Columns.Add(CODENAME, typeof(string));
            }

            // Clearing the columns first keeps repeated refreshes from adding the two columns
            // again each time.
            this.myDataGridView1.DataBindings.Clear();
            this.myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxColumn(CODE, "代码", 110);
            myDataGridView1.AddTextBoxColumn(CODENAME, "名称", 110);

            DataSet intableds = new DataSet();
            // The table must not already belong to another DataSet, or Tables.Add throws.
            intableds.Tables.Add(intable);
            // The binding source receives the whole DataSet, and DataMember selects the table
            // inside it, so the later Filter and RemoveFilter calls act on this table's rows.
            this.myDataGridView1.MyDataSource.DataSource = intableds;
            this.myDataGridView1.MyDataSource.DataMember = intable.TableName;
        }

        public event EventHandler CloseDropDownHolder;
        /// <summary>
        /// Returns the object that buttonOK_Click writes into, so the host sees the Value set by
        /// the last accepted row.
        /// </summary>
        object IDropDownUI.GetSelectedValue()
        {
            return SelectedResult;
        }
        /// <summary>
        /// A null value or any other type resets the selection to a fresh empty result.
        /// </summary>
        void IDropDownUI.SetSelectedValue(object value)
        {
            if (value is MyPickerResult)
            {
                SelectedResult = (MyPickerResult)value;
            }
            else
            {
                SelectedResult = new MyPickerResult();
            }
        }

        private void RaiseCloseDropDown()
        {
            // If no host has subscribed, Close and OK leave the drop-down as it is.
            if (CloseDropDownHolder != null) CloseDropDownHolder(this, EventArgs.Empty);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.RaiseCloseDropDown();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty or the filter hides every row, and then
            // nothing is accepted.
            DataGridViewRow dataGridViewRow = myDataGridView1.CurrentRow;
            if (dataGridViewRow == null) return;

            DataRowView drv = dataGridViewRow.DataBoundItem as DataRowView;
            if (null == drv) return;

            DataRow dr = drv.Row;
            if (null == dr) return;

            // A DBNull code becomes an empty string. OK is raised before closing so handlers can
            // read the value while the drop-down is still open.
            SelectedResult.Value = dr[CODE].ToString();
            this.Raise_ButtonOKEvent();
            this.buttonClose_Click(sender, e);
        }

        private void myDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter accepts the current row just as the OK button does, and it also raises both
            // events.
            if (e.KeyCode == Keys.Return)
            {
                this.buttonOK_Click(sender, e);
            }
        }

        private void myDataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCell cell = null;
            try
            {
                // Double-clicking a header gives index -1 and the indexer throws. The exception is
                // logged, not rethrown.
                cell = myDataGridView1[e.ColumnIndex, e.RowIndex];
                myDataGridView1.CurrentCell = cell;
            }
            catch (Exception ex)
            {
                LogHelper.RunLogger(ex.Message, ex, e);
            }
            // After a header double-click the indexer throws and CurrentCell keeps its old value,
            // so any row that was already current is still accepted. Only a grid with no current
            // cell stops here.
            if (null == myDataGridView1.CurrentCell) return;
            this.buttonOK_Click(sender, e);
        }

        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            // The old filter is removed first, so blank or whitespace-only text shows every row.
            this.myDataGridView1.MyDataSource.RemoveFilter();
            if (myTextBox1.Text.Trim().Length == 0) return;
            // Matches the trimmed text anywhere inside Code only. CodeName is not searched.
            this.myDataGridView1.MyDataSource.Filter = "Code like '*" + EscapeLikeValue(myTextBox1.Text.Trim()) + "*' ";
        }

        /// <summary>
        /// 转义过滤表达式中的特殊字符
        /// </summary>
        internal static string EscapeLikeValue(string value)
        {
            // Wildcards and brackets are wrapped in brackets so they match literally. Quotes are
            // doubled because the value sits inside a quoted literal, so "a*b'" becomes "a[*]b''".
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']') sb.Append('[').Append(c).Append(']');
                else if (c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is false, so the grid shows only the two columns that DoRefresh
        /// adds, whatever other columns the bound table has. The panel docks at the bottom and the
        /// grid fills the space left above it.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.myDataGridView1 = new MyDataGridView();
            this.buttonOK = new MyButton();
            this.buttonClose = new MyButton();
            this.myPanel1 = new MyPanel();
            this.myTextBox1 = new MyTextBox();
            this.myLabel1 = new MyLabel();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.Dock = DockStyle.Fill;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new Point(0, 0);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new Size(288, 262);
            this.myDataGridView1.TabIndex = 0;
            this.myDataGridView1.KeyDown += new KeyEventHandler(this.myDataGridView1_KeyDown);
            this.myDataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.myDataGridView1_CellMouseDoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(42, 32);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new Point(175, 32);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "关闭(&C)";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.myTextBox1);
            this.myPanel1.Controls.Add(this.myLabel1);
            this.myPanel1.Controls.Add(this.buttonClose);
            this.myPanel1.Controls.Add(this.buttonOK);
            this.myPanel1.Dock = DockStyle.Bottom;
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new Point(0, 262);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new Size(288, 59);
            this.myPanel1.TabIndex = 3;
            // 
            // myTextBox1
            // 
            this.myTextBox1.IsUsedEnterNext = false;
            this.myTextBox1.Location = new Point(50, 4);
            this.myTextBox1.Name = "myTextBox1";
            this.myTextBox1.Size = new Size(200, 21);
            this.myTextBox1.TabIndex = 4;
            this.myTextBox1.TextChanged += new EventHandler(this.myTextBox1_TextChanged);
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new Point(3, 7);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new Size(41, 12);
            this.myLabel1.TabIndex = 3;
            this.myLabel1.Text = "过滤：";
            // 
            // MyPickerUIControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.myDataGridView1);
            this.Controls.Add(this.myPanel1);
            this.Name = "MyPickerUIControl";
            this.Size = new Size(288, 321);
            this.Load += new EventHandler(this.MyPickerUIControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.myPanel1.ResumeLayout(false);
            this.myPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
