/*
 * Lets the user pick styles and turns the pick into a selection string. On Load, style rows and
 * all SKU rows come from the remote service into styledataLeft, and the left grid is narrowed with
 * DataView filter strings built from the attribute pane, the expired-style box or typed text.
 * Moves copy rows into styledataRight with ImportRow and delete them on the left; AcceptChanges
 * before and after each move commits the deletes. The radio buttons pick the mode: they rebind the
 * right grid to TDefStyle or TDefSku and enable or disable the controls. MakeSelectedStyles then
 * reads the right-hand data or the pane's result.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;

using EldaLor.ServerDataModels;
using EldaLor.ItfLogicEntity;
using EldaLor.DataInvokeTool;
using EldaLor.CommonFunction;

using EncodingTools;

/*
 * 款号查询控件：
 * 提供款号属性查询导，并对款号信息导入到右边区域进行操作。
 * 
 */
namespace EldaLor.BaseModule
{
    public partial class StyleQueryControl : UserControl
    {
        /// <summary>
        /// Returned by MakeSelectedStyles when the all-styles radio button is checked.
        /// </summary>
        public const string AllString = "$ALL";

        /// <summary>
        /// Set from SharedData.DataAttrib on Load and handed to the attribute pane.
        /// </summary>
        private MyAttribData attdata = null;

        //从数据库获得的所有款号信息。（提供给组件的界面左边）
        public MyStyleData styledataLeft = new MyStyleData();
 

        //用户选择并导入的款号信息。（提供组件的界面右边）
        private MyStyleData styledataRight = new MyStyleData();

        //查询款号类别为正常款还是样品款
        public StyleType QueryStyleType = StyleType.NormalStyle;

        //款号，品名。采购专用
        public MyStyleData myStyleData = new MyStyleData();

        //选中的方案名；选择的款号，多个款号用','分割;属性查询的条件;全部表示为$ALL
        private string _selectedStyles = string.Empty;



        public StyleQueryControl()
        {
            InitializeComponent();

            if (this.DesignMode) return;
          
        }

        private void StyleQueryControl_Load(object sender, EventArgs e)
        {
            // Skips the remote loading and grid setup when the control is hosted in the designer.
            if (this.DesignMode) return;

            // Setting Checked to false on a box that is already unchecked raises no event, so the
            // handler is called by hand two lines below to sync textStyle and buttonQuery.
            cbInputStyle.Checked = false;

            attdata = SharedData.DataAttrib;

            // Columns and bindings must exist before InitStyleLeft fills the dataset the grids
            // show.
            InitGridViews();

            styleAttribTaskPane1.InitData(attdata);

            // Returns at once unless rbAttr is checked; the designer checks rbMulti, so by default
            // this does nothing.
            rbAttr_CheckedChanged(sender, e);

            cbInputStyle_CheckedChanged(sender, e);

            // QueryStyleType must be set before the control loads, because this is the only place
            // it is read.
            InitStyleLeft();

            myGridLeft.MyDataSource.RemoveFilter();
            // The first filter has no attribute clause, so with the expired box unchecked only
            // rows with IsValid = 1 show.
            myGridLeft.MyDataSource.Filter = MakeFilter(false);
        }

        //初始化Grid对话框
        private void InitGridViews()
        {
            //左边款号列表
            myGridLeft.OwnerForm = this.ParentForm;
            // Clearing bindings and columns first means a second call does not add the columns
            // twice.
            myGridLeft.DataBindings.Clear();
            myGridLeft.Columns.Clear();

            // Columns are bound by the typed tables' column names, so the grid follows any rename
            // in MyStyleData.
            myGridLeft.AddTextBoxColumn(styledataLeft.TDefStyle.StyleColumn.ColumnName, "款号", 90);
            myGridLeft.AddTextBoxColumn(styledataLeft.TDefStyle.StyleNameColumn.ColumnName, "品名", 100);
            myGridLeft.MyDataSource.DataSource = styledataLeft;
            myGridLeft.MyDataSource.DataMember = styledataLeft.TDefStyle.TableName;
            myGridLeft.MyDataSource.Sort = styledataLeft.TDefStyle.StyleColumn.ColumnName;

            //右边款号列表
            myGridRight.OwnerForm = this.ParentForm;
            myGridRight.DataBindings.Clear();
            myGridRight.Columns.Clear();
            // The SKU column comes first because the mode handlers and Move2Left find it by index
            // 0.
            myGridRight.AddTextBoxColumn(styledataRight.TDefSku.SkuColumn.ColumnName, "条码", 90);
            myGridRight.AddTextBoxColumn(styledataRight.TDefStyle.StyleColumn.ColumnName, "款号", 90);
            myGridRight.AddTextBoxColumn(styledataRight.TDefStyle.StyleNameColumn.ColumnName, "品名", 100);
            myGridRight.MyDataSource.DataSource = styledataRight;
            myGridRight.MyDataSource.DataMember = styledataRight.TDefStyle.TableName;
            myGridRight.MyDataSource.Sort = styledataRight.TDefStyle.StyleColumn.ColumnName;
            // Hidden outside SKU mode; Move2Left reads this flag to tell which table the right
            // grid shows.
            myGridRight.Columns[0].Visible = false;
        }


        //初始化显示款号基本信息
        private void InitStyleLeft()
        {
            //从数据库获得所有款号信息,并显示到Grid视图。

            string sql = "";

            // Picks the IsYangpin condition from QueryStyleType; any value other than the two
            // named ones loads every style.
            if (QueryStyleType == StyleType.NormalStyle)
            {
                // Each returned row also gets an empty Sku column.
                sql = "select *,'' Sku from tdefstyle where IsYangpin <> 1";
            }
            else if (QueryStyleType == StyleType.YangPinStyle)
            {
                sql = "select *,'' Sku from tdefstyle where IsYangpin = 1";
            }
            else //All
            {
                sql = "select *,'' Sku from tdefstyle ";
            }

            // Fetched through the remote web service invoke type and converted into
            // styledataLeft's TDefStyle table.
            SharedConvert.ConvertDataSet(styledataLeft.TDefStyle.TableName, styledataLeft,SharedInvoke.GetInvokeType<ITDefStyle>(DataInvokeMode.RemoteWebService).GetDataBySql_TDefStyle(sql));

            //采购专用
            SharedConvert.ConvertDataSet(styledataLeft.TDefSku.TableName, styledataLeft, SharedInvoke.GetInvokeType<ITDefStyle>(DataInvokeMode.RemoteWebService).GetDataAll_TDefSku());
           

            // Rebinding after the load points the left grid's source at the refilled table again.
            myGridLeft.MyDataSource.DataSource = styledataLeft;
            myGridLeft.MyDataSource.DataMember = styledataLeft.TDefStyle.TableName;
            myGridLeft.MyDataSource.Sort = styledataLeft.TDefStyle.StyleColumn.ColumnName;


            //采购专用
            myStyleData = styledataLeft;
        }


        //查询符合属性的款号
        private void buttonQuery_Click(object sender, EventArgs e)
        {
            // Must run before MakeFilter, which reads the pane's ResultString.
            styleAttribTaskPane1.MakeResult();

            // The old filter is removed before the new one is assigned.
            myGridLeft.MyDataSource.RemoveFilter();
            myGridLeft.MyDataSource.Filter = MakeFilter(true);
        }

        //设置查询条件
        private string MakeFilter(bool incAttrib)
        {
            string strFilter = string.Empty;

            // The always-true seed lets every further clause be appended with " and ".
            // MakeFilter(false) therefore shows every loaded row the expired-style box lets through.
            strFilter =  " (1=1) ";

            // The attribute clause is added only when asked for and when the pane has a selection;
            // a pane result Season in ('15') with the expired box unchecked gives " (1=1)  and (
            // Season in ('15') )  and (IsValid = 1) ".
            if (incAttrib)
            {
                if (!styleAttribTaskPane1.IsNoneSelection)
                {
                    strFilter += " and ( " + styleAttribTaskPane1.ResultString + " ) ";
                }
            }
            // 不包括过期款号时只显示有效款
            if (!checkOutDate.Checked) strFilter += " and (IsValid = 1) ";



            return strFilter;
        }

        //移动款号到右边显示区域
        private void button2Right_Click(object sender, EventArgs e)
        {
            // Committing pending deletes first lets the duplicate scans read Style on every row; a
            // row left in the Deleted state cannot be read.
            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();

            foreach (DataGridViewRow row in myGridLeft.SelectedRows)
            {
                Move2Right(row);
            }

            // Removes the rows Move2Right marked Deleted, so they leave the left table and grid.
            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();

        }

        //移单行款号到右边显示区域
        private void Move2Right(DataGridViewRow gridrow)
        {
            // The grid row's bound item is a DataRowView over the typed style row.
            MyStyleData.TDefStyleRow styleRow = (MyStyleData.TDefStyleRow)((DataRowView)gridrow.DataBoundItem).Row;
            if (null == styleRow) return;

            //判断是否已经导入目标列表

            bool alreadyImport = false;

            // Linear scan by Style so a style already on the right is not imported twice.
            for (int i = 0; i < styledataRight.TDefStyle.Rows.Count; i++)
            {
                if (styledataRight.TDefStyle[i].Style == styleRow.Style)
                {
                    alreadyImport = true;
                    break;
                }
            }

            if (!alreadyImport)
            {
                // ImportRow adds a copy of the row, with its values, to the right table.
                styledataRight.TDefStyle.ImportRow(styleRow);
            }

            // The left row is deleted even when it was a duplicate, so the style ends up only on
            // the right.
            styleRow.Delete();

        }

        //从右边删除款号到左边
        private void button2Left_Click(object sender, EventArgs e)
        {
            // Same before and after commit as button2Right_Click, here for moves back to the left.
            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();

            foreach (DataGridViewRow row in myGridRight.SelectedRows)
            {
                Move2Left(row);
            }

            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();
        }

        //移单行款号到左边显示区域
        private void Move2Left(DataGridViewRow gridrow)
        {
            // In SKU mode the right grid shows TDefSku rows rather than style rows, so single
            // moves back to the left do nothing there.
            if (myGridRight.Columns[0].Visible) return;

            MyStyleData.TDefStyleRow styleRow = (MyStyleData.TDefStyleRow)((DataRowView)gridrow.DataBoundItem).Row;
            if (null == styleRow) return;

            //判断是否已经导入目标列表
            bool alreadyImport = false;

            // A style that is still in the left table, perhaps hidden by the filter, is not added
            // a second time.
            for (int i = 0; i < styledataLeft.TDefStyle.Rows.Count; i++)
            {
                if (styledataLeft.TDefStyle[i].Style == styleRow.Style)
                {
                    alreadyImport = true;
                    break;
                }
            }

            if (!alreadyImport)
            {
                styledataLeft.TDefStyle.ImportRow(styleRow);
            }

            // Deleting the right row finishes the move; the caller's AcceptChanges removes it.
            styleRow.Delete();
        }

        //移动所有款号到右边显示区域
        private void button2RightAll_Click(object sender, EventArgs e)
        {
            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();

            // Grid rows are only those the current filter lets through, so hidden styles are not
            // copied.
            foreach (DataGridViewRow rowGrid in myGridLeft.Rows)
            {
                MyStyleData.TDefStyleRow row = (MyStyleData.TDefStyleRow)((DataRowView)rowGrid.DataBoundItem).Row;

                //判断是否已经导入目标列表

                bool alreadyImport = false;

                // Right-side styles are checked first so repeated clicks add nothing new.
                for (int i = 0; i < styledataRight.TDefStyle.Rows.Count; i++)
                {
                    if (row.Style == styledataRight.TDefStyle[i].Style)
                    {
                        alreadyImport = true;
                        break;
                    }
                }

                if (!alreadyImport)
                {
                    styledataRight.TDefStyle.ImportRow(row);
                }

            }

            // Only the rows the current filter shows were copied across, so only they leave the
            // left list. Hidden styles and the SKUs the imports look up stay.
            foreach (DataRow row in styledataLeft.TDefStyle.Select(myGridLeft.MyDataSource.Filter)) row.Delete();

            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();
 
        }

        //移动所有款号到左边显示区域
        private void button2LeftAll_Click(object sender, EventArgs e)
        {
            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();

            // Every right-hand style row goes back unless the left table already holds that style.
            foreach (DataGridViewRow rowGrid in myGridRight.Rows)
            {
                MyStyleData.TDefStyleRow row = (MyStyleData.TDefStyleRow)((DataRowView)rowGrid.DataBoundItem).Row;

                //判断是否已经导入目标列表

                bool alreadyImport = false;

                for (int i = 0; i < styledataLeft.TDefStyle.Rows.Count; i++)
                {
                    if (styledataLeft.TDefStyle[i].Style == row.Style)
                    {
                        alreadyImport = true;
                        break;
                    }
                }

                if (!alreadyImport)
                {
                    styledataLeft.TDefStyle.ImportRow(row);
                }

            }

            // Clear empties every table of the right dataset, its SKU rows included, not just the
            // styles.
            styledataRight.Clear();

            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();
        }


        //表果手工录入款号
        private void cbInputStyle_CheckedChanged(object sender, EventArgs e)
        {
            // Manual entry turns on the text box and turns off the attribute query, and the
            // reverse.
            bool bInputKeyStyle = cbInputStyle.Checked;

            textStyle.Enabled = bInputKeyStyle;
            buttonQuery.Enabled = !bInputKeyStyle;
        }

        //响应回车
        private void textStyle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter applies the typed value; other keys reach the text box as usual.
            if (e.KeyChar == '\r')
            {
                // Prefix match in DataView syntax, where * is the wildcard, quotes are doubled and
                // wildcards or brackets typed in are bracketed. For example, input A'1 gives Style
                // like 'A''1*'.
                string strValue = styledataLeft.TDefStyle.StyleColumn.ColumnName
                                + " like '" + MyPickerUIControl.EscapeLikeValue(textStyle.Text.Trim()) + "*' ";

                myGridLeft.MyDataSource.RemoveFilter();

                // The attribute pane plays no part here; typing A1 with the expired box unchecked
                // gives " (1=1)  and (IsValid = 1)  and ( Style like 'A1*'  ) ".
                myGridLeft.MyDataSource.Filter = " (1=1) ";
                if (!checkOutDate.Checked)
                {
                    myGridLeft.MyDataSource.Filter += " and (IsValid = 1) ";
                }

                myGridLeft.MyDataSource.Filter +=  " and ( " + strValue + " ) ";
            }
        }


        //选中的方案名；选择的款号，多个款号用','分割;属性查询的条件 ;全部表示为$ALL
        public string SelectedStyles
        {
            get { return _selectedStyles; }
            // Set by MakeSelectedStyles; callers can also set it.
            set { _selectedStyles = value; }
        }

        /// <summary>
        /// Returns the live right-hand dataset, so callers see every later move and import.
        /// </summary>
        public MyStyleData ReturnedData
        {
            get { return styledataRight; }
        }

        //获得选择的款号字符串,多个款号用','分割。
        //如果选择的是款号属性，则转成为款号SQl查询条件。
        public string MakeSelectedStyles()
        {
            //选择的款号，多个款号用','分割  
            if (rbAll.Checked)
            {
                // The four radio buttons share one parent, so at most one branch below runs; with
                // none checked the previous value is returned.
                SelectedStyles = AllString;
            }

            if (rbMulti.Checked)
            {
                StringBuilder sb = new StringBuilder();


                // Joins right-hand styles with commas and no trailing comma: rows A1 and B2 give
                // "A1,B2", an empty list gives "".
                for (int i = 0; i < styledataRight.TDefStyle.Rows.Count; i++)
                {
                    sb.Append(styledataRight.TDefStyle[i].Style);
                    if (i < styledataRight.TDefStyle.Rows.Count - 1)
                    {
                        sb.Append(",");
                    }
                }

                SelectedStyles = sb.ToString();
            }

            //格式为  Attrib = Season in ('15','16'),作为  iif( @styleattrib("款号条件"),true,false) 的参数
            if (rbAttr.Checked)
            {
                styleAttribTaskPane1.MakeResult();
                // Every "true" in the text is replaced, so a pane result of true becomes "Attrib =
                // 1=1".
                SelectedStyles = string.Format("Attrib = {0}", styleAttribTaskPane1.ResultString).Replace("true", "1=1");

            }

            if (rbSku.Checked)
            {
                StringBuilder sb = new StringBuilder();


                for (int i = 0; i < styledataRight.TDefSku.Rows.Count; i++)
                {
                    sb.Append(styledataRight.TDefSku[i].Sku);
                    if (i < styledataRight.TDefSku.Rows.Count - 1)
                    {
                        sb.Append(",");
                    }
                }

                // Same join over the SKU table, prefixed: SKUs 111 and 222 give "SKU = 111,222".
                SelectedStyles = string.Format("SKU = {0}", sb.ToString());
            }
            return SelectedStyles;
        }

        private void myGridLeft_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a double-click on the column header.
            if (e.RowIndex < 0) return;
            Move2Right(myGridLeft.Rows[e.RowIndex]);
            styledataLeft.AcceptChanges();
            // Commits here too, since single moves do not commit by themselves.
            styledataRight.AcceptChanges();

        }

        private void myGridRight_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            // In SKU mode Move2Left returns at once, so this double-click changes nothing.
            Move2Left(myGridRight.Rows[e.RowIndex]);

            styledataLeft.AcceptChanges();
            styledataRight.AcceptChanges();
        }

        private void checkOutDate_CheckedChanged(object sender, EventArgs e)
        {
            // Re-runs whichever filter is active, with the new expired-style setting.
            if (cbInputStyle.Checked)
            {
                KeyPressEventArgs e1 = new KeyPressEventArgs('\r');
                textStyle_KeyPress(sender, e1);
            }
            else
            {
                // This path also rebuilds the pane result and includes its attribute clause.
                buttonQuery_Click(sender, e);
            }
        }

        private void RefreshStatus(bool benable)
        {
            // One switch for the whole picking area; callers re-enable single controls after it
            // where a mode needs them.
            buttonQuery.Enabled = benable;

            myGridLeft.Enabled = benable;
            myGridRight.Enabled = benable;

            button2Left.Enabled = benable;
            button2LeftAll.Enabled = benable;
            button2Right.Enabled = benable;
            button2RightAll.Enabled = benable;



            cbInputStyle.Enabled =  benable;
            // Leaving manual entry off means the filter falls back to the query path.
            cbInputStyle.Checked = false;

            styleAttribTaskPane1.Enabled = benable;

            btnImportStyle.Enabled = benable;
        }

        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing the check too, so each handler acts only
            // on the newly checked one.
            if (!rbAll.Checked) return;
            myGridRight.MyDataSource.DataSource = styledataRight;
            myGridRight.MyDataSource.DataMember = styledataRight.TDefStyle.TableName;
            myGridRight.MyDataSource.Sort = styledataRight.TDefStyle.StyleColumn.ColumnName;
            myGridRight.Columns[0].Visible = false;
            myGridRight.Columns[1].Visible = true;
            myGridRight.Columns[2].Visible = true;

            // Passes false, since the all-styles mode needs no picking.
            RefreshStatus(!rbAll.Checked);
        }

        private void rbMulti_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbMulti.Checked) return;


            myGridRight.MyDataSource.DataSource = styledataRight;
            myGridRight.MyDataSource.DataMember = styledataRight.TDefStyle.TableName;
            myGridRight.MyDataSource.Sort = styledataRight.TDefStyle.StyleColumn.ColumnName;
            myGridRight.Columns[0].Visible = false;
            myGridRight.Columns[1].Visible = true;
            myGridRight.Columns[2].Visible = true;

            // Multi-select is the only mode that enables every picking control.
            RefreshStatus(rbMulti.Checked);
        }

        private void rbAttr_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbAttr.Checked) return;

            myGridRight.MyDataSource.DataSource = styledataRight;
            myGridRight.MyDataSource.DataMember = styledataRight.TDefStyle.TableName;
            myGridRight.MyDataSource.Sort = styledataRight.TDefStyle.StyleColumn.ColumnName;
            myGridRight.Columns[0].Visible = false;
            myGridRight.Columns[1].Visible = true;
            myGridRight.Columns[2].Visible = true;

            // Everything is disabled, then the attribute pane alone is re-enabled on the next
            // line.
            RefreshStatus(!rbAttr.Checked);
            styleAttribTaskPane1.Enabled = true;
        }

        private void rbSku_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbSku.Checked) return;

            // Disables everything, then re-enables only the right grid for viewing the imported
            // SKUs.
            RefreshStatus(!rbSku.Checked);
            myGridRight.Enabled = true;
            // Sends any picked styles back to the left and clears the right dataset before the
            // grid is bound to SKUs.
            button2LeftAll_Click(null, null);

            myGridRight.MyDataSource.DataSource = styledataRight;
            myGridRight.MyDataSource.DataMember = styledataRight.TDefSku.TableName;
            myGridRight.MyDataSource.Sort = styledataRight.TDefSku.StyleColumn.ColumnName;
            // Shows only the SKU column, which also makes Move2Left refuse single moves.
            myGridRight.Columns[0].Visible = true;
            myGridRight.Columns[1].Visible = false;
            myGridRight.Columns[2].Visible = false;

            OpenFileDialog ofd = new OpenFileDialog();
            // If the dialog is cancelled the right SKU list stays empty after the clear above.
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                string ext = Path.GetExtension(ofd.FileName);

                DataTable dt = TTHelper.GetDataTableByFileFormat(ofd.FileName, ext);
                // The file must contain a column headed 条码; otherwise nothing is imported.
                if (!dt.Columns.Contains("条码"))
                {
                    MessageBox.Show("导入Excel未发现条码列,不能导入！", "提示");
                    this.Cursor = Cursors.Default;
                    return;
                }
                foreach (DataRow row in dt.Rows)
                {
                    // Single quotes are doubled so the value is a valid literal in Select.
                    string sku = row["条码"].ToString().Replace("'", "''");
                    if (styledataRight.TDefSku.Select(string.Format("sku = '{0}'", sku)).Length == 0)
                    {
                        // myStyleData is the same dataset as styledataLeft after InitStyleLeft, so
                        // lookups use the SKU table loaded there; unknown SKUs are skipped without
                        // a message.
                        DataRow[] drArr = myStyleData.TDefSku.Select(string.Format("sku = '{0}'", sku));
                        if (drArr.Length > 0) styledataRight.TDefSku.ImportRow(drArr[0]);
                    }
                }

                // Commits the imported rows so later moves and selections see them as unchanged.
                styledataRight.AcceptChanges();
                this.Cursor = Cursors.Default;
            }
        }

        private void btnImportStyle_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                string ext = Path.GetExtension(ofd.FileName);

                // The file is read into a DataTable by the helper, chosen by the file's extension.
                DataTable dt = TTHelper.GetDataTableByFileFormat(ofd.FileName, ext);

                // The file must contain a column headed 款号; otherwise nothing is imported.
                if (!dt.Columns.Contains("款号"))
                {
                    MessageBox.Show("导入Excel未发现款号列,不能导入！", "提示");
                    this.Cursor = Cursors.Default;
                    return;
                }
                foreach (DataRow row in dt.Rows)
                {
                    string style = row["款号"].ToString().Replace("'", "''");
                    // Styles already on the right are skipped, so repeated imports add nothing
                    // twice.
                    if (styledataRight.TDefStyle.Select(string.Format("style = '{0}'", style)).Length == 0)
                    {

                        // Lookup runs against the full left table, so styles hidden by the filter
                        // are found; imported styles stay in the left list as well.
                        DataRow[] drArr = myStyleData.TDefStyle.Select(string.Format("style = '{0}'", style));
                        if (drArr.Length > 0) styledataRight.TDefStyle.ImportRow(drArr[0]);
                    }
                }

                styledataRight.AcceptChanges();
                this.Cursor = Cursors.Default;
            }
        }




    }
}
