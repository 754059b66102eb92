/*
 * Modal popup where the user picks SKUs and quantities in one of two ways: a matrix tab driven by
 * skuInputControl1, which looks styles up through the hidden DGV_Filter grid, and a selection tab,
 * where a SKU table loaded from the database is filtered by attributes chosen in
 * styleAttribTaskPane1. Load creates ReturnSku, then InitView sets up columns and bindings, then
 * InitData hosts the input control's grid and fills SelectSku. Either OK button fills ReturnSku
 * and sets DialogResult to OK, which ends the dialog, so the caller reads ReturnSku afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
using EldaLor.DatabaseLibrary;

namespace EldaLor.BaseModule
{
    public partial class BatchInputForm_bak : PopupModalFormBase
    {
        /// <summary>
        /// Result rows for the caller. A new instance is created on each Load.
        /// </summary>
        public ReturnSkuInputTable ReturnSku = null;

        //中转条码户结果
        public DataTable SelectSku = null;

        /// <summary>
        /// Cached style data from SharedData. It is the binding source for DGV_Filter.
        /// </summary>
        public MyStyleData StyleData = null;

        /// <summary>
        /// Joins style, SKU, colour and size rows. Qty starts at 0 in every row for the user to
        /// edit, and a.* brings in style columns such as Style and StyleName for the grid.
        /// </summary>
        private string sql_SelectSku = "select distinct b.Sku,b.Clr,c.ClrName,b.Size,d.SizeName,a.DPrice ,0 as 'Qty',a.*  from TDefStyle a,TDefSku b,TDefClr c ,tmerchsize d  where a.style = b.style and b.clr = c.clr and b.size=d.sizeid and a.SizeGId=d.SizeGrp and a.ClrGId=c.ClrGId";

        public BatchInputForm_bak()
        {
            InitializeComponent();
        }

        private void BatchInputForm_Load(object sender, EventArgs e)
        {
            // Inside the designer there is no cache or database, so nothing is loaded.
            if (this.DesignMode == true)
                return;
            ReturnSku = new ReturnSkuInputTable() ;
            this.InitView();
            this.InitData();
        }

        private void InitView()
        { 
            StyleData = SharedData.DataCacheTDefStyle;

            DGV_Filter.AddTextBoxColumn(StyleData.TDefStyle.StyleColumn.ColumnName, "款号", 100);
            DGV_Filter.AddTextBoxColumn(StyleData.TDefStyle.StyleNameColumn.ColumnName, "品名", 120);
            DGV_Filter.AddTextBoxColumn(StyleData.TDefStyle.DPriceColumn.ColumnName, "吊牌价", 100);
            DGV_Filter.AddTextBoxColumn(StyleData.TDefStyle.OuterNoColumn.ColumnName, "原厂编码", 100);

            // Binds the filter grid to the TDefStyle table of the cached DataSet.
            DGV_Filter.MyDataSource.DataSource = StyleData;
            DGV_Filter.MyDataSource.DataMember = StyleData.TDefStyle.TableName;

            // Hands the hidden filter grid to the input control as its style lookup view and
            // switches it from the designer's StyleMatrix mode to StyleFilter.
            this.skuInputControl1.ViewStyle = DGV_Filter;
            this.skuInputControl1.InputMode = SkuInputMode.StyleFilter;

            this.DGV_Select.AddTextBoxColumn("Sku", "条码", 100);
            this.DGV_Select.AddTextBoxColumn("Style", "款号", 100);
            this.DGV_Select.AddTextBoxColumn("StyleName", "品名", 120);
            this.DGV_Select.AddTextBoxHideColumn("Clr", "颜色Id", 100);
            this.DGV_Select.AddTextBoxColumn("ClrName", "颜色", 100);
            this.DGV_Select.AddTextBoxHideColumn("SizeId", "尺寸Id", 100);
            this.DGV_Select.AddTextBoxColumn("SizeName", "尺寸", 100);
            this.DGV_Select.AddTextBoxColumn("Qty", "数量", 100,false);
            this.DGV_Select.AddTextBoxColumn("DPrice", "零售价", 100);
        }

        private void InitData()
        {
            // The SKU grid owned by the input control is moved into myPanel1 and fills it.
            MyDataGridView_SkuInput datagridview_sku = skuInputControl1.ViewSku;
            this.myPanel1.Controls.Add(datagridview_sku);
            datagridview_sku.Dock = DockStyle.Fill;
            datagridview_sku.Parent = myPanel1;

            MyAttribData sharedata_attrib = SharedData.DataAttrib;
            this.styleAttribTaskPane1.InitData(sharedata_attrib); 
            
            // Each form load reads the whole SKU list from the database.
            SelectSku = new DataTable();
            DirectDbHelper.FillData(sql_SelectSku, CommandType.Text, SelectSku);

            this.DGV_Select.MyDataSource.DataSource = SelectSku;
        }

        private void Btn_Query_Click(object sender, EventArgs e)
        {
            // MakeResult must run before IsNoneSelection and ResultString are read. The filter is
            // removed first, so with no attribute chosen every row shows.
            this.styleAttribTaskPane1.MakeResult();
            this.DGV_Select.MyDataSource.RemoveFilter();
            if (!this.styleAttribTaskPane1.IsNoneSelection)
            {
                this.DGV_Select.MyDataSource.Filter = styleAttribTaskPane1.ResultString;
            }
        }

        private void chk_ShowInput_CheckedChanged(object sender, EventArgs e)
        {
            this.DGV_Select.MyDataSource.RemoveFilter();
            // When checked, only rows with a positive Qty are shown. When unchecked, the attribute
            // filter is rebuilt and applied.
            if (this.chk_ShowInput.Checked == true)
            {
                this.DGV_Select.MyDataSource.Filter = "Qty>0";
            }
            else
            {
                this.styleAttribTaskPane1.MakeResult();
                this.DGV_Select.MyDataSource.Filter = styleAttribTaskPane1.ResultString;
            }
        }

        private void Btn_SelOk_Click(object sender, EventArgs e)
        {
            // RowCount counts only the rows visible under the current filter.
            if (this.DGV_Select.RowCount == 0)
            {
                MessageBox.Show("请选择条码并输入数量!");
                return;
            }
            ReturnSku.Clear();

            string text ;
            int iValue=0;

            // Walks SelectSku itself rather than the grid, so rows hidden by a filter still count.
            // For example, Qty "5" is imported, while "0", blank or "abc" are skipped.
            foreach (DataRow dr in SelectSku.Rows)
            {
                text = dr["Qty"].ToString();
                if ((text != null) && (text.Trim() != "") && (int.TryParse(text, out iValue)))
                {
                    if (iValue > 0)
                        ReturnSku.ImportRow(dr);
                }
            }

            // Every row had zero or an unparsable quantity.
            if (ReturnSku.Rows.Count == 0)
            {
                MessageBox.Show("请输入有效数量!");
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void Btn_MatrixOk_Click(object sender, EventArgs e)
        {
            // The return table is built from the input control's DataSku. An empty result keeps
            // the dialog open.
            ReturnSku.GenReturnTable(this.skuInputControl1.DataSku);

            if (ReturnSku.Rows.Count == 0)
            {
                MessageBox.Show("请输入款号和有效数量!");
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
