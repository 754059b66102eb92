/*
 * Lets the user enter quantities for many SKUs at once and passes the non-zero entries back to the
 * caller. On load, every SKU of a valid style is fetched through the remote SQL helper into
 * skuviewData. That data backs the first tab's grid, whose rows can be narrowed by a fuzzy style
 * match. The second tab builds a color-by-size quantity table for one exact style from the same
 * data. The OK handler reads whichever tab is selected, fills the Sku list, quantity list,
 * Sku-to-quantity map and a result table shaped like the SKU data, raises BatchInputEvent with
 * them and sets DialogResult.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using EldaLor.DataInvokeTool;
using EldaLor.CommonFunction;
using EldaLor.UtilityLibrary;
using System;

namespace EldaLor.BaseModule
{
    public  partial class BatchInputForm : Form
    {
        /// <summary>
        /// Name of the quantity column in both the SKU table and the result table.
        /// </summary>
        const string COLQty = "Qty";

        /// <summary>
        /// Filled once in Load; the first tab's grid edits it in place, and the matrix lookup
        /// filters its DefaultView.
        /// </summary>
        private DataSet skuviewData = null;
        /// <summary>
        /// When true, OK also calls Close after setting DialogResult.
        /// </summary>
        public bool IsButtonOKClose = false;
        /// <summary>
        /// These three collections are cleared and rebuilt on every OK; they stay parallel, with
        /// entry i of the Sku list matching entry i of the quantity list.
        /// </summary>
        private Dictionary<string, int> rstSku = new Dictionary<string, int>();
        private List<string> lstSku = new List<string>();
        private List<int> lstQty = new List<int>();

        /// <summary>
        /// Each getter returns the field itself, not a copy, so a handler that keeps these
        /// references will see them cleared and refilled on the next OK.
        /// </summary>
        public Dictionary<string, int> ResultSkuQty { get { return rstSku; } }
        public List<string> ResultSku { get { return lstSku; } }
        public List<int> ResultQty { get { return lstQty; } }

        //批量输入的对应的结果表
        private DataSet _resultData = new DataSet();
        /// <summary>
        /// Reads the table created by InitGrid1, so it must be read after the form has loaded;
        /// before that the DataSet holds no table.
        /// </summary>
        public DataTable ResultDataTable
        {
            get
            {
                return _resultData.Tables[0];
            }
        }

        //事件定义
        public event EventHandler<BatchInputEventArgs> BatchInputEvent; 

        public BatchInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copying the delegate to a local first means an unsubscribe between the null check and
        /// the call cannot null it; Invoke runs the handlers on the form's UI thread when raised
        /// from another thread.
        /// </summary>
        public void Raise_BatchInputEvent(BatchInputEventArgs e)
        {
            EventHandler<BatchInputEventArgs> handler = BatchInputEvent;
            if (null == handler)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(handler, new object[] { this, e });
            }
            else
            {
                handler(this, e);
            }
        }

        private void BatchInputForm_Load(object sender, System.EventArgs e)
        {
            // Allows any Int32, including negatives, so the (int) casts of Value in the Set
            // handler cannot overflow.
            this.myNumericUpDown1.Minimum = int.MinValue;
            this.myNumericUpDown1.Maximum = int.MaxValue;
            this.myNumericUpDown1.DecimalPlaces = 0;
            this.myNumericUpDown1.Increment = 1;
            this.myNumericUpDown1.Value = 0;
            
            // One row per SKU of a valid style, with Qty starting at 0.
            string sql = "select Sku,a.Style,Clr as ClrName,Size as SizeName,b.Stylename,b.Dprice,0 as Qty \r\n" +
                " from tdefsku a,tdefstyle b where a.style = b.style and b.IsValid = 1";

            skuviewData = SharedInvoke.GetInvokeType<ItfLogicEntity.ISQLHelper>(DataInvokeMode.RemotingMode).ExecuteDataSet(sql, "tmp");
            // On failure the first grid is never initialised.
            if (skuviewData == null || skuviewData.Tables[0] == null)
            {
                MsgBoxHelper.ShowInformation("取条码数据出错.");
                return;
            }

            InitGrid1();
        }

        //条码方式数据初始化
        private void InitGrid1()
        {
            if (skuviewData != null && skuviewData.Tables[0] != null)
            {
                // The query already returns a Qty column, so this only adds one when it is
                // missing.
                if (!skuviewData.Tables[0].Columns.Contains(COLQty))
                {
                    skuviewData.Tables[0].Columns.Add(COLQty, System.Type.GetType("System.Int32"));
                }
            }

            myDataGridView1.OwnerForm = this;
            // Replaces the FullRowSelect set in the designer.
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;

            this.myDataGridView1.DataBindings.Clear();
            this.myDataGridView1.Columns.Clear();

            myDataGridView1.AddTextBoxColumn("Sku", "条码", 100);
            myDataGridView1.AddTextBoxColumn("StyleName", "品名", 100);
            myDataGridView1.AddTextBoxColumn("Style", "款号", 90);
            myDataGridView1.AddTextBoxColumn("ClrName", "颜色", 90);
            myDataGridView1.AddTextBoxColumn("SizeName", "尺码", 90);
            myDataGridView1.AddTextBoxColumn("DPrice", "吊牌价", 80);
            myDataGridView1.AddTextBoxColumn(COLQty, "数量", 70, false);

            // The grid edits the skuviewData table directly, so quantities typed here are what OK
            // reads.
            myDataGridView1.MyDataSource.DataSource = skuviewData;
            myDataGridView1.MyDataSource.DataMember = skuviewData.Tables[0].TableName;

            // Clone copies only the schema, so rows imported later from skuviewData fit the result
            // table's columns.
            _resultData = skuviewData.Clone();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Moving focus off the grids ends any cell still in edit mode, so its value reaches
            // the table before it is read.
            myButton1.Focus();

            // Empties the result table but keeps its columns.
            _resultData.Clear();

            //单SKU方式
            if (this.myTabControl1.SelectedIndex == 0)
            {
                rstSku.Clear();
                lstSku.Clear();
                lstQty.Clear();

                if (skuviewData != null && skuviewData.Tables[0] != null)
                {
                    DataTable t = skuviewData.Tables[0];
                    for (int i = 0; i < t.Rows.Count; i++)
                    {
                        // Reading fields of a deleted DataRow throws, so such rows are skipped.
                        if (t.Rows[i].RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // An empty cell (DBNull) counts as 0; only non-zero quantities, including
                        // negatives, are collected.
                        int qty = t.Rows[i][COLQty] == DBNull.Value ? 0 : Convert.ToInt32(t.Rows[i][COLQty]);
                        if (qty != 0)
                        {
                            lstSku.Add(t.Rows[i]["Sku"].ToString());
                            lstQty.Add(qty);
                            // Dictionary.Add throws if the same Sku appears twice.
                            rstSku.Add(t.Rows[i]["Sku"].ToString(), qty);

                            _resultData.Tables[0].ImportRow(t.Rows[i]);
                        }
                    }
                }
            }
            //矩阵方式
            else
            {
                rstSku.Clear();
                lstSku.Clear();
                lstQty.Clear();

                DataTable t = null;
                try
                {
                    // Throws if the matrix has never been built; the exception is swallowed and t
                    // stays null.
                    t = ((DataSet)myDataGridView2.MyDataSource.DataSource).Tables[myDataGridView2.MyDataSource.DataMember];
                }
                catch
                {
                }
                // Returning here skips the event and leaves DialogResult unset.
                if (null == t)
                    return;
                for (int r = 0; r < t.Rows.Count; r++)
                {
                    // Column 0 is the color name; every later column is one size, named by its
                    // size.
                    for (int col = 1; col < t.Columns.Count; col++)
                    {
                        int qty = t.Rows[r][col] == DBNull.Value ? 0 : Convert.ToInt32(t.Rows[r][col]);
                        if (qty != 0)
                        {
                            if (null == viewmatrix)
                                continue;
                            // The color comes from the row and the size from the column name; a
                            // match also appends that SKU row to the result table.
                            string tempsku = GetSkuByStyleClrSize(viewmatrix, stylematrix, t.Rows[r]["颜色"].ToString(), t.Columns[col].ColumnName);

                            // An empty string means no matching SKU, so nothing was imported and
                            // the cell is ignored.
                            if (tempsku.Length > 0)
                            {
                                // Relies on the lookup above having just appended the row, so the
                                // last row is the one for this SKU.
                                _resultData.Tables[0].Rows[_resultData.Tables[0].Rows.Count - 1][COLQty] = qty;
                                lstSku.Add(tempsku);
                                lstQty.Add(qty);
                                rstSku.Add(tempsku, qty);
                            }
                        }
                    }
                }
            }

            //引发事件
            BatchInputEventArgs e1 = new BatchInputEventArgs();
            e1.ResultQty = this.ResultQty;
            e1.ResultSku = this.ResultSku;
            e1.ResultSkuQty = this.ResultSkuQty;

            this.Raise_BatchInputEvent(e1);

            // Assigning DialogResult ends a modal ShowDialog; Close is called only when the caller
            // set IsButtonOKClose.
            DialogResult = DialogResult.OK;
            if (IsButtonOKClose)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Scans the view linearly, comparing style, color and size after trimming and uppercasing,
        /// and returns the first match's Sku, uppercased and trimmed. As a side effect it imports
        /// that row into the result table; it returns an empty string when nothing matches.
        /// </summary>
        private string GetSkuByStyleClrSize(DataView view, string style, string clrname,string sizename)
        {
            string result = string.Empty;
            
            for (int i = 0; i < view.Count; i++)
            {
                if (style.ToUpper().Trim() == view[i]["Style"].ToString().ToUpper().Trim()
                    &&
                    clrname.ToUpper().Trim() == view[i]["ClrName"].ToString().ToUpper().Trim()
                    &&
                    sizename.ToUpper().Trim() == view[i]["SizeName"].ToString().ToUpper().Trim())
                {
                    result = view[i]["Sku"].ToString().ToUpper().Trim();

                    _resultData.Tables[0].ImportRow(view[i].Row);
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Sets the same quantity on many cells at once: on the first tab for matching SKU rows, on
        /// the second tab for every size cell.
        /// </summary>
        private void myButton1_Click(object sender, System.EventArgs e)
        {
            //单SKU方式
            if (this.myTabControl1.SelectedIndex == 0)
            {
                //设置明细的数量列
                if (skuviewData != null && skuviewData.Tables[0] != null)
                {
                    string filter = this.textStyle.Text.Trim().ToUpper();

                    DataTable t = skuviewData.Tables[0];
                    for (int i = 0; i < t.Rows.Count; i++)
                    {
                        if (t.Rows[i].RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        // Matches the text against Sku, not Style. An empty filter is contained in
                        // every Sku, so every row gets the value.
                        if (t.Rows[i]["Sku"].ToString().ToUpper().Contains(filter))
                        {
                            t.Rows[i][COLQty] = (int)this.myNumericUpDown1.Value;
                        }
                        else
                        {
                            // Rows that do not match are reset to 0, so only matching SKUs remain
                            // selected.
                            t.Rows[i][COLQty] = 0;
                        }
                    }
                }
            }
            //矩阵方式
            else
            {
                DataTable t = null;
                try
                {
                    t = ((DataSet)myDataGridView2.MyDataSource.DataSource).Tables[myDataGridView2.MyDataSource.DataMember];
                }
                catch
                {
                }
                if (null == t)
                    return;
                for (int r = 0; r < t.Rows.Count; r++)
                {
                    for (int col = 1; col < t.Columns.Count; col++)
                    {
                        // Starts at column 1 so the color column is left alone.
                        t.Rows[r][col] = (int)this.myNumericUpDown1.Value;
                    }
                }
            }
        }

        private void textStyle_TextChanged(object sender, System.EventArgs e)
        {
            // Clearing first means an empty box shows all rows again.
            myDataGridView1.MyDataSource.RemoveFilter();
            if (this.textStyle.Text.Trim().Length > 0)
            {
                // Quotes are doubled for the filter syntax; typing AB'C gives Style like
                // '%AB''C%'.
                myDataGridView1.MyDataSource.Filter = "Style like '%" + this.textStyle.Text.Trim().Replace("'", "''") + "%' ";
            }
        }

        private void textStyle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }

        #region "矩阵方式"

        //用于保存款号对应的SKU
        private DataView viewmatrix = null;
        /// <summary>
        /// Style and filtered view used by the last successful matrix lookup; the view is the
        /// table's DefaultView itself, not a copy.
        /// </summary>
        private string stylematrix = string.Empty;
        
        //矩阵方式
        private void buttonMatrixButton_Click(object sender, EventArgs e)
        {
            if(  skuviewData == null 
                ||
                skuviewData.Tables[0] == null)
            {
                MsgBoxHelper.ShowInformation("初始化条码数据出错。请关闭窗口重新打开试试。");
                return;
            }

            DataTable t = skuviewData.Tables[0];

            DataView view = t.DefaultView;
            string oldFilter = view.RowFilter;
            // Exact style match; the textbox uppercases what is typed.
            view.RowFilter = "Style='" + this.textMatrixStyle.Text.Trim().Replace("'", "''") + "' ";

            if (view.Count == 0)
            {
                // Restores the previous filter so a failed lookup leaves viewmatrix and the
                // current matrix as they were.
                view.RowFilter = oldFilter;
                MsgBoxHelper.ShowInformation("款号" + this.textMatrixStyle.Text.Trim() + "不存在.");
                return;
            }
            stylematrix = this.textMatrixStyle.Text.Trim();
            viewmatrix = view;

            //读取颜色列表
            List<string> clrList = GetColFormView(viewmatrix, "ClrName");
            // For example, colors RED and BLUE with sizes S and M give two rows with the columns
            // 颜色, S and M.
            List<string> sizeList = GetColFormView(viewmatrix, "SizeName");

            DataTable newTable = new DataTable();
            newTable.TableName = "MatrixTable";
            newTable.Columns.Add("颜色", typeof(string));

            for (int i = 0; i < sizeList.Count; i++)
            {
                newTable.Columns.Add(sizeList[i], typeof(int));
            }

            for (int i = 0; i < clrList.Count; i++)
            {
                DataRow ro = newTable.NewRow();
                ro["颜色"] = clrList[i];
                for (int col = 1; col < newTable.Columns.Count; col++)
                {
                    // Cells start at 0; one cleared by the user counts as 0 on confirm.
                    ro[col] = 0;
                }
                newTable.Rows.Add(ro);
            }
            // The OK and Set handlers cast the grid's DataSource to DataSet and index it by
            // DataMember, so the table must be wrapped in one.
            DataSet tempset = new DataSet();
            tempset.Tables.Add(newTable);

            myDataGridView2.OwnerForm = this;
            this.myDataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;

            this.myDataGridView2.DataBindings.Clear();
            // Unlike the first grid, columns are generated from the table because the sizes differ
            // from one style to the next.
            this.myDataGridView2.AutoGenerateColumns = true;

            myDataGridView2.MyDataSource.DataSource = tempset;
            myDataGridView2.MyDataSource.DataMember = newTable.TableName;

            this.myDataGridView2.AutoResizeColumns();
        }

        //获得视图中某列的列表
        private List<string> GetColFormView(DataView view, string colname)
        {
            // Returns the distinct values, trimmed and uppercased, in first-seen order.
            List<string> result = new List<string>();
            for (int i = 0; i < view.Count; i++)
            {
                if (!result.Contains(view[i][colname].ToString().ToUpper().Trim()))
                {
                    result.Add(view[i][colname].ToString().ToUpper().Trim());
                }
            }

            return result;
        }

        //输入款号后的回车事件
        private void textMatrixStyle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same lookup as the query button.
            if (e.KeyChar == '\r')
            {
                buttonMatrixButton_Click(sender, e);
            }
        }

        #endregion
    }
}
