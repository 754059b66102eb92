/*
 * Loads one return bill as a two-table DataSet, puts the header row into a SalRetHeadControl, and
 * binds the detail table to the grid. The form state decides what can change: only Edit enables
 * the input panel, save and delete, and chooses the exclusion and inclusion lists handed to the
 * base. SKU lines arriving from scanning, batch input or file import are merged into DetTable by
 * SKU. Saving deletes the bill's stored detail lines, inserts the remaining rows, then updates the
 * header's date, remark and modification time.
 */
using System;
using System.Data;
using EldaLor.BaseModule;
using EldaLor.DatabaseLibrary;
using EldaLor.UtilityLibrary;

namespace SalRetExample
{
    /// <summary>
    /// 销售退货单明细(示例)：查看或修改一张退货单的明细，扫描、批量输入、文件导入加行，保存
    /// </summary>
    public class SalRetDetForm : BillFormDetExBase
    {
        /// <summary>
        /// Shared name of the detail DataTable and the database table. DetTable, the grid
        /// DataMember and GetBillData all look the table up by it.
        /// </summary>
        public const string DetTableName = "TBusSalRetDt";

        private readonly string billId;
        private DataSet data;
        private SalRetHeadControl head = new SalRetHeadControl();

        public SalRetDetForm(string billId)
        {
            this.billId = billId;
            head.Dock = System.Windows.Forms.DockStyle.Fill;
            panelHead.Controls.Add(head);
            this.Text = "销售退货单 " + billId;
            this.TabText = this.Text;
            // Both flags are combined, so the base file import accepts text as well as Excel
            // files.
            fileImptMode = DetFileImportMode.Text | DetFileImportMode.Excel;
        }

        public DataTable DetTable
        {
            get { return data.Tables[DetTableName]; }
        }

        /// <summary>
        /// 单据表头与明细：表头TBusSalRet，明细TBusSalRetDt(条码、退货数量、零售价、单价，金额为数量×单价)
        /// </summary>
        public static DataSet GetBillData(string billId)
        {
            DataSet ds = new DataSet();
            DataTable head = new DataTable("TBusSalRet");
            DirectDbHelper.FillData("select MasterId, MasterId as BillNo, BillDate, Orig, Dest, ReturnType, Remark, Opr, OpDate, ModifyDate,"
                + " Checker, CheckDate, Charger, ChargeDate from TBusSalRet where MasterId = @p0", CommandType.Text, head, billId);
            // Detail columns and captions are declared before the fill, so the grid gets these
            // types and captions.
            DataTable det = new DataTable(DetTableName);
            det.Columns.Add("Sku", typeof(string)).Caption = "条码";
            det.Columns.Add("PreQty", typeof(int)).Caption = "退货数量";
            det.Columns.Add("DPrice", typeof(decimal)).Caption = "零售价";
            det.Columns.Add("FPrice", typeof(decimal)).Caption = "单价";
            DirectDbHelper.FillData("select Sku, PreQty, DPrice, FPrice from TBusSalRetDt"
                + " where MasterId = @p0 order by Sku", CommandType.Text, det, billId);
            ds.Tables.Add(head);
            // Added after the fill. The DataTable recomputes it whenever PreQty or FPrice changes,
            // e.g. 3 × 19.90 = 59.70; a null in either gives a null amount.
            det.Columns.Add("Amount", typeof(decimal), "PreQty * FPrice").Caption = "金额";
            ds.Tables.Add(det);
            return ds;
        }

        protected override void SetFormDataSource()
        {
            // Replaces the whole DataSet, so unsaved grid changes are discarded. The header
            // control is filled only when the bill's header row exists.
            data = GetBillData(billId);
            ListGrid.DataSource = data;
            ListGrid.DataMember = DetTableName;
            if (data.Tables["TBusSalRet"].Rows.Count > 0) head.SetControlData(data.Tables["TBusSalRet"].Rows[0]);
        }

        protected override void Form_LoadEvent(object sender, EventArgs e)
        {
            base.Form_LoadEvent(sender, e);
            // Outside Edit, the input panel is hidden and save and delete are disabled, leaving a
            // view-only form.
            panelInput.Visible = CurrentState == BillOperationState.Edit;
            buttonSave.Enabled = CurrentState == BillOperationState.Edit;
            buttonDelete.Enabled = CurrentState == BillOperationState.Edit;
            InitUnionBand();
            SetCaptions();
        }

        /// <summary>
        /// 基类加入的款号、品名、颜色、尺码、折扣列的标题
        /// </summary>
        private void SetCaptions()
        {
            gridView1.Columns["Style"].Caption = "款号";
            gridView1.Columns["StyleName"].Caption = "品名";
            gridView1.Columns["Clr"].Caption = "颜色";
            gridView1.Columns["Size"].Caption = "尺码";
            gridView1.Columns["discount"].Caption = "折扣";
        }

        protected override string GetConrolExclude()
        {
            // In Edit, only BillNo, Orig and Dest are listed. Every other state passes "$ALL"
            // instead.
            return CurrentState == BillOperationState.Edit ? "BillNo,Orig,Dest" : "$ALL";
        }

        protected override string GetGridInclude()
        {
            // Other states list no grid column.
            return CurrentState == BillOperationState.Edit ? "PreQty,Discount,FPrice" : "";
        }

        protected override void MethodBillStatusView(BillStatusViewEventArgs e)
        {
            // Without a header row the arguments stay unset. Otherwise each panel gets the header
            // fields that hold its person and date: created, modified, checked and charged.
            if (data.Tables["TBusSalRet"].Rows.Count == 0) return;
            e.Row = data.Tables["TBusSalRet"].Rows[0];
            e.Panel1.txtMan = "Opr";
            e.Panel1.dtcDate = "OpDate";
            e.Panel2.Check = "已修改";
            e.Panel2.txtMan = "Opr";
            e.Panel2.dtcDate = "ModifyDate";
            e.Panel3.Check = "已审核";
            e.Panel3.lblMan = "审核人：";
            e.Panel3.lblDate = "审核日期：";
            e.Panel3.txtMan = "Checker";
            e.Panel3.dtcDate = "CheckDate";
            e.Panel4.Check = "已记账";
            e.Panel4.lblMan = "记账人：";
            e.Panel4.lblDate = "记账日期：";
            e.Panel4.txtMan = "Charger";
            e.Panel4.dtcDate = "ChargeDate";
        }

        /// <summary>
        /// 扫描(或批量输入、文件导入)的条码：已有的行加数量，没有的加一行，单价取零售价
        /// </summary>
        protected override void MethodSkuReturned(SkuTableEventArgs e)
        {
            if (null == e.SkuTable) return;
            foreach (DataRow sku in e.SkuTable.Rows)
            {
                string code = sku[ReturnSkuInputTable.Sku].ToString();
                int qty = Convert.ToInt32(sku[ReturnSkuInputTable.Qty]);
                // Quotes in the code are doubled, so a SKU containing ' still forms a valid Select
                // filter.
                DataRow[] rows = DetTable.Select("Sku = '" + code.Replace("'", "''") + "'");
                // An existing line only gains the quantity and keeps its prices; e.g. PreQty 2
                // plus a scan of 3 gives 5. Only the first match is used.
                if (rows.Length > 0)
                {
                    rows[0]["PreQty"] = Convert.ToInt32(rows[0]["PreQty"]) + qty;
                    continue;
                }
                DataRow row = DetTable.NewRow();
                // A new line starts with its unit price equal to the retail price from the input
                // table.
                decimal price = Convert.ToDecimal(sku[ReturnSkuInputTable.DPrice]);
                row["Sku"] = code;
                row["PreQty"] = qty;
                row["DPrice"] = price;
                row["FPrice"] = price;
                DetTable.Rows.Add(row);
                // Only newly added rows go through AddColumnStyleClrSize, and only after they are
                // in the table.
                AddColumnStyleClrSize(row);
            }
        }

        /// <summary>
        /// Excel文件导入：各条码按扫描加入明细，再列出不存在和数量出错的条码
        /// </summary>
        protected override void Event_ExcelImportedEvent(object sender, ExcelImportedEventArgs e)
        {
            // Each Excel row is replayed through the input control's Enter handler in scan mode,
            // the same path as a typed scan, with the quantity-confirm box cleared.
            skuInputControl1.InputMode = SkuInputMode.SkuScan;
            skuInputControl1.checkQtyCfrm.Checked = false;
            foreach (DataRow row in e.xlstable.Rows)
            {
                skuInputControl1.textSku.Text = row[ExcelImportedDataTable.SKU].ToString();
                skuInputControl1.textQty.Value = Convert.ToInt32(row[ExcelImportedDataTable.QTY]);
                skuInputControl1.textSku_KeyDown(this, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Enter));
            }
            // Quantity goes back to 1 afterwards. The reported count is the row count of the
            // imported table.
            skuInputControl1.textQty.Value = 1;
            MsgBoxHelper.ShowInformation("成功导入条码数：" + e.xlstable.Rows.Count
                + (e.notExistList.Count > 0 ? "\n不存在条码：" + e.GetStringFormList(e.notExistList) : "")
                + (e.wrongQtyList.Count > 0 ? "\n读取出错条码:" + e.GetStringFormList(e.wrongQtyList) : ""));
        }

        protected override void ButtonDeleteClicked(object sender, EventArgs e)
        {
            DataRow row = gridView1.GetDataRow(gridView1.FocusedRowHandle);
            // Delete only marks the focused row, or drops it outright if it was newly added. The
            // database keeps the line until a save skips it.
            if (null != row) row.Delete();
        }

        protected override void ButtonRefreshClicked(object sender, EventArgs e)
        {
            // Reloads from the database, runs DoPresenter and InitControl, marks the fresh rows
            // unchanged, then reapplies the captions to the rebuilt grid.
            SetFormDataSource();
            DoPresenter();
            InitControl();
            DetTable.AcceptChanges();
            SetCaptions();
        }

        /// <summary>
        /// 保存：明细整张替换，记下修改时间
        /// </summary>
        protected override void ButtonSaveClicked(object sender, EventArgs e)
        {
            // The base handler runs first. A header that fails validation stops the save before
            // anything is written.
            base.ButtonSaveClicked(sender, e);
            if (!head.CheckInputValid(true)) return;
            // Copies the edited header values into the header row, so the update below reads the
            // new BillDate and Remark.
            head.MakeResults();
            head.GetControlData(data.Tables["TBusSalRet"].Rows[0]);
            // The detail is replaced wholesale: every stored line is deleted, then each row not
            // marked Deleted is inserted. Amount is not stored.
            DirectDbHelper.ExecuteNonQuery("delete from TBusSalRetDt where MasterId = @p0", CommandType.Text, billId);
            foreach (DataRow row in DetTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                DirectDbHelper.ExecuteNonQuery("insert into TBusSalRetDt (MasterId, Sku, PreQty, DPrice, FPrice) values (@p0, @p1, @p2, @p3, @p4)",
                    CommandType.Text, billId, row["Sku"], row["PreQty"], row["DPrice"], row["FPrice"]);
            }
            DataRow headRow = data.Tables["TBusSalRet"].Rows[0];
            DirectDbHelper.ExecuteNonQuery("update TBusSalRet set BillDate = @p1, Remark = @p2, ModifyDate = @p3 where MasterId = @p0",
                CommandType.Text, billId, headRow["BillDate"], headRow["Remark"], DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // Marks the rows unchanged, which also removes deleted rows from the table.
            DetTable.AcceptChanges();
            MsgBoxHelper.ShowInformation("保存完成.");
        }
    }
}
