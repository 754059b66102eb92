/*
 * Lists style codes from the shared style cache and lets the user narrow them in three ways:
 * attribute choices in the task pane, a typed code prefix, or taking all styles at once. Load
 * binds the grid, fills the pane with the shared attribute data and runs both checkbox handlers,
 * so control enabling starts consistent. MakeSelectedStyles copies the rows currently visible in
 * the grid into a separate data set and returns their codes joined by commas. When all styles is
 * checked, it returns "$ALL" with a full copy instead. ReturnedData and SelectedStyles expose what
 * the last call built.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
using VbPowerPack;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 实现带查询框的款号列表控件
    /// </summary>
    public partial class StyleQueryViewControl : UserControl
    {
        /// <summary>
        /// Component创建对象
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 字段

        private MyAttribData attdata = SharedData.DataAttrib;

        /// <summary>
        /// The grid binds directly to this shared cache object. The styledata field below is this
        /// control's own set, filled by MakeSelectedStyles.
        /// </summary>
        private MyStyleData styledataLeft = SharedData.DataCacheTDefStyle;

        private MyStyleData styledata = new MyStyleData();

        private string _selectedStyles = string.Empty;
        #endregion

        public StyleQueryViewControl()
        {
            InitializeComponent();
        }

        private void StyleQueryViewControl_Load(object sender, EventArgs e)
        {
            InitGridViews();
            styleAttribTaskPane1.InitData(attdata);
            cbAllStyle.Checked = false;
            cbInputStyle.Checked = false;
            // The handlers are called explicitly because setting Checked to its current value
            // raises no CheckedChanged. The all-styles handler runs first because it also unchecks
            // manual input, which the second handler then applies.
            cbAllStyle_CheckedChanged(sender, e);
            cbInputStyle_CheckedChanged(sender, e);
        }

        private void InitGridViews()
        {
            myGridLeft.Columns.Clear();
            myGridLeft.AddTextBoxColumn(styledataLeft.TDefStyle.StyleColumn.ColumnName, "款号", 90);
            myGridLeft.AddTextBoxColumn(styledataLeft.TDefStyle.StyleNameColumn.ColumnName, "品名", 100);
            myGridLeft.MyDataSource.DataSource = styledataLeft;
            myGridLeft.MyDataSource.DataMember = styledataLeft.TDefStyle.TableName;
            // Sorting by code fixes the grid order, and with it the order of codes in the comma
            // list.
            myGridLeft.MyDataSource.Sort = styledataLeft.TDefStyle.StyleColumn.ColumnName;
        }

        private void buttonQuery_Click(object sender, EventArgs e)
        {
            // MakeResult must run before IsNoneSelection and ResultString are read. With no
            // attribute chosen, the filter stays removed and every style shows.
            styleAttribTaskPane1.MakeResult();
            myGridLeft.MyDataSource.RemoveFilter();
            if (!styleAttribTaskPane1.IsNoneSelection)
            {
                myGridLeft.MyDataSource.Filter = styleAttribTaskPane1.ResultString;
            }
        }

        /// <summary>
        /// Returns the text between the first pair of brackets. For example, "[A01]Coat" splits
        /// into "", "A01" and "Coat", giving "A01". Text without '[' or ']' gives an empty string.
        /// </summary>
        private string GetSplitId(string instr)
        {
            string str = instr;
            string[] str_sz;
            str_sz = str.Split(new char[] { '[', ']' });
            if (str_sz.Length > 1) return str_sz[1].Trim(); else return string.Empty;
        }

        private void cbInputStyle_CheckedChanged(object sender, EventArgs e)
        {
            bool bv = cbInputStyle.Checked;
            textStyle.Enabled = bv;
            // While manual input is on, the attribute query button is disabled, and Enter in the
            // text box drives filtering.
            buttonQuery.Enabled = !bv;
        }

        /// <summary>
        /// 回车查询
        /// </summary>
        /// <param name="sender">触发者</param>
        /// <param name="e">参数</param>
        private void textStyle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                //查询部分
                string whereStr = styledataLeft.TDefStyle.StyleColumn.ColumnName + " like '" + MyPickerUIControl.EscapeLikeValue(textStyle.Text.Trim()) + "*' ";
                myGridLeft.MyDataSource.RemoveFilter();
                // This replaces whichever filter is active, including one set from the attribute
                // pane.
                myGridLeft.MyDataSource.Filter = whereStr;
            }
        }

        private void cbAllStyle_CheckedChanged(object sender, EventArgs e)
        {
            bool bv = !cbAllStyle.Checked;
            buttonQuery.Enabled = bv;
            myGridLeft.Enabled = bv;
            cbInputStyle.Enabled = bv;
            // Manual input is also unchecked, so re-enabling the grid does not leave the text box
            // active.
            cbInputStyle.Checked = false;
            styleAttribTaskPane1.Enabled = bv;
        }
        /// <summary>
        /// 获取当前已经选择了款号的清单
        /// </summary>
        public string SelectedStyles
        {
            get { return _selectedStyles; }
            set { _selectedStyles = value; }
        }
        /// <summary>
        /// 获取款号数据
        /// </summary>
        public MyStyleData ReturnedData
        {
            get { return styledata; }
        }
        /// <summary>
        /// 构造目前查询返回的款号
        /// </summary>
        public string MakeSelectedStyles()
        {
            if (cbAllStyle.Checked)
            {
                SelectedStyles = "$ALL";
                // The whole cache is copied, whatever the grid filter shows.
                styledata = styledataLeft.Copy() as MyStyleData;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Previous results are cleared first so that repeated calls do not accumulate
                // rows.
                styledata.TDefStyle.Clear();
                // Only rows that pass the current filter are visited, in the grid's sorted order.
                foreach (DataGridViewRow dgr in myGridLeft.Rows)
                {
                    MyStyleData.TDefStyleRow dtr = (MyStyleData.TDefStyleRow)(dgr.DataBoundItem as DataRowView).Row;
                    if (null == dtr) continue;
                    styledata.TDefStyle.ImportRow(dtr);
                }
                // Codes A01 and A02 give "A01,A02", and no rows gives an empty string.
                for (int i = 0; i < styledata.TDefStyle.Rows.Count; i++)
                {
                    sb.Append(styledata.TDefStyle[i].Style);
                    if (i < styledata.TDefStyle.Rows.Count - 1)
                    {
                        sb.Append(",");
                    }
                }
                SelectedStyles = sb.ToString();
            }
            return SelectedStyles;
        }
    }
}
