/*
 * Shows a bill list above its detail lines and leaves loading and confirming to the caller. On
 * load, the InitImportEvent handler fills the form through the event args. The list is then sorted
 * newest first when a date column exists, and its selection drives a filter on the detail grid. On
 * OK, a DetPassEvent handler can set Handled to keep the form open; Cancel closes through the
 * button's DialogResult.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 单据导入窗口：上面网格列出单据，下面网格列出所选单据的明细。
    /// 加载时发出InitImportEvent由调用方设置标题、选择模式、两个网格的数据和传送列；
    /// 确定时发出DetPassEvent，处理方未置Handled则以OK关闭
    /// </summary>
    public class ImportBillForm : PopupModalFormBase
    {
        //单据输入 主窗体标题
        public string FormTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        //单据输入 单据条码显示模式 select=选择 import=输入
        public SelectMode Mode = SelectMode.Single;

        //单据输入 传送单号、传送日期、明细焦点列
        public string ColBillNo = "BillNo";
        public string ColBillDate = "BillDate";
        public string ColStyle = "Style";

        //校验后做处理
        public bool Handled = false;

        public event EventHandler<InitImportEventArgs> InitImportEvent;
        public event EventHandler<DetPassEventArgs> DetPassEvent;

        public ImportBillForm()
        {
            InitializeComponent();
        }

        private void ImportBillForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            if (null != InitImportEvent)
                InitImportEvent(this, new InitImportEventArgs(this));
            // Applied after the init event so that a Mode set by the handler takes effect.
            this.gridMain.MultiSelect = Mode == SelectMode.Multi;
            // 单据按日期从近到远
            if (this.gridMain.MyDataSource.DataSource != null && ColumnOf(this.gridMain, ColBillDate))
                this.gridMain.MyDataSource.Sort = ColBillDate + " desc";
            // Subscribed only after the data is bound, then invoked once so the details are
            // filtered for the initial selection before any click.
            this.gridMain.SelectionChanged += new EventHandler(gridMain_SelectionChanged);
            gridMain_SelectionChanged(this.gridMain, EventArgs.Empty);
        }

        static bool ColumnOf(MyDataGridView grid, string col)
        {
            // Returns false when the grid's list is not a DataView, for example when nothing is
            // bound, which makes the sort and filter steps skip.
            DataView view = grid.MyDataSource.List as DataView;
            return view != null && view.Table.Columns.Contains(col);
        }

        /// <summary>
        /// 明细只显示所选单据的行，焦点放在明细的款号列
        /// </summary>
        void gridMain_SelectionChanged(object sender, EventArgs e)
        {
            // Both grids need the bill-number column; otherwise the detail grid keeps its current
            // filter.
            if (!ColumnOf(this.gridMain, ColBillNo) || !ColumnOf(this.gridDet, ColBillNo))
                return;
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewRow r in this.gridMain.SelectedRows)
            {
                DataRowView v = r.DataBoundItem as DataRowView;
                if (v == null) continue;
                // Builds a quoted IN list; selecting B1 and B'2 gives in ('B1','B''2').
                sb.Append(sb.Length == 0 ? "" : ",").Append("'").Append(v[ColBillNo].ToString().Replace("'", "''")).Append("'");
            }
            // With nothing selected, the list is '' and matches only empty bill numbers, so
            // details normally disappear.
            this.gridDet.MyDataSource.Filter = ColBillNo + " in (" + (sb.Length == 0 ? "''" : sb.ToString()) + ")";
            if (this.gridDet.Rows.Count > 0 && this.gridDet.Columns.Contains(ColStyle))
                this.gridDet.CurrentCell = this.gridDet.Rows[0].Cells[ColStyle];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Reset before each raise so that a Handled left set by an earlier click does not
            // block closing.
            Handled = false;
            if (null != DetPassEvent)
                DetPassEvent(this, new DetPassEventArgs(this));
            if (Handled) return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region 界面控件
        public EldaLor.UtilityLibrary.MyDataGridView gridMain;
        public EldaLor.UtilityLibrary.MyDataGridView gridDet;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private EldaLor.UtilityLibrary.MyButton buttonOK;
        private EldaLor.UtilityLibrary.MyButton buttonCancel;

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridMain = new EldaLor.UtilityLibrary.MyDataGridView();
            this.gridDet = new EldaLor.UtilityLibrary.MyDataGridView();
            this.buttonOK = new EldaLor.UtilityLibrary.MyButton();
            this.buttonCancel = new EldaLor.UtilityLibrary.MyButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.gridMain);
            this.splitContainer1.Panel2.Controls.Add(this.gridDet);
            this.splitContainer1.Size = new System.Drawing.Size(640, 400);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.TabIndex = 0;
            // 
            // gridMain
            // 
            this.gridMain.AllowUserToAddRows = false;
            this.gridMain.AllowUserToDeleteRows = false;
            this.gridMain.AutoGenerateColumns = true;
            this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMain.MyIsBindSourceUsed = true;
            this.gridMain.Name = "gridMain";
            this.gridMain.ReadOnly = true;
            this.gridMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridMain.TabIndex = 0;
            // 
            // gridDet
            // 
            this.gridDet.AllowUserToAddRows = false;
            this.gridDet.AllowUserToDeleteRows = false;
            this.gridDet.AutoGenerateColumns = true;
            this.gridDet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDet.MyIsBindSourceUsed = true;
            this.gridDet.Name = "gridDet";
            this.gridDet.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(460, 410);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(550, 410);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ImportBillForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(640, 445);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "ImportBillForm";
            this.Text = "单据导入";
            this.Load += new System.EventHandler(this.ImportBillForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
