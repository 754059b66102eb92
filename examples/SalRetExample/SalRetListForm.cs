/*
 * Fills the return-bill list from whatever SQL CurrentSqlText holds, binds it to the grid, and
 * runs the bill workflow steps. Each step has the BillStep shape and returns whether it took
 * effect. Single-bill handlers warn on failure, while multi-bill handlers count successes over the
 * selected rows. Every step, a new query, a refresh and a return from editing rebuild the list
 * through Reload. Detail and status steps use the selected bill number, while printing and copying
 * read the bill id from a grid row.
 */
using System;
using System.Data;
using EldaLor.BaseModule;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.ModuleServiceFramework;
using EldaLor.UtilityLibrary;
using pos.WinWSProxy;

namespace SalRetExample
{
    /// <summary>
    /// 销售退货单列表(示例)：按查询条件列出退货单，审核、取消审核、作废、记账、打印、复制，打开明细查看或修改
    /// </summary>
    public class SalRetListForm : BillFormExBase
    {
        /// <summary>
        /// Header table name, used for the list table, the grid DataMember and the copy's bill
        /// type.
        /// </summary>
        public const string TableName = "TBusSalRet";

        private DataSet data = new DataSet();

        public SalRetListForm()
        {
            this.Text = "销售退货单";
            this.TabText = "销售退货单";
        }

        /// <summary>
        /// 列表的数据
        /// </summary>
        public DataTable BillTable
        {
            get { return data.Tables[TableName]; }
        }

        /// <summary>
        /// 单据状态：作废1，制单2，审核4，记账16，验收32
        /// </summary>
        protected override string SqlPrefix
        {
            get
            {
                // Status takes the first set flag in the order abolished, accepted, charged,
                // checked, so a checked and charged bill reads 16, not 4; a bill with no flag set
                // reads 2. PreQty sums the detail quantities and is null for a bill with no lines.
                // Wrapping the query as t turns aliases such as Status and OrigStore, which the
                // query conditions name, into plain columns.
                return "select * from (select a.MasterId as BillId, a.BillDate, a.Orig as OrigStore, a.Dest as DestStore,"
                    + " a.ReturnType, a.Remark, a.Opr as CreateEmp, a.OpDate, a.Checker as CheckEmp, a.CheckDate,"
                    + " a.Charger as ChargeEmp, a.ChargeDate, cast(case when a.Abolished = 1 then 1 when a.Accepted = 1 then 32"
                    + " when a.Charged = 1 then 16 when a.Checked = 1 then 4 else 2 end as integer) as Status,"
                    + " (select sum(PreQty) from TBusSalRetDt d where d.MasterId = a.MasterId) as PreQty from TBusSalRet a) t";
            }
        }

        protected override string SqlSuffix
        {
            get { return " order by BillId"; }
        }

        protected override string CopyStoreProcedure
        {
            get { return "P_BillCopy_SalRet"; }
        }

        protected override void InitQueryCondition()
        {
            BillQueryDefaultForm qry = GetQueryForm();
            qry.AddDate_Begin(BillQueryItemType.Date, "BillDate");
            qry.AddDate_End(BillQueryItemType.Date, "BillDate");
            qry.AddBillStatus_Abolish(BillQueryItemType.BillStatus, "Status");
            qry.AddBillStatus_Check(BillQueryItemType.BillStatus, "Status");
            qry.AddBillStatus_Charge(BillQueryItemType.BillStatus, "Status");
            qry.AddStore_Orig(UserStoreRelation.Self | UserStoreRelation.DownAll, UserStoreDataPri.ViewBill, "OrigStore");
        }

        protected override void MethodFormLoad()
        {
            base.MethodFormLoad();
            button1Find.Visible = true;
            button1New.Visible = false;
            button1Pick.Visible = false;
            button1Accept.Visible = false;
            button1BillEnd.Visible = false;
        }

        protected override void InitFormData()
        {
            // Predeclared columns fix the types and captions of the main fields, and BillDate is
            // kept as a string. The remaining columns only exist after the fill, so their captions
            // are set afterwards.
            DataTable table = new DataTable(TableName);
            table.Columns.Add("BillId", typeof(string)).Caption = "单号";
            table.Columns.Add("BillDate", typeof(string)).Caption = "单据日期";
            table.Columns.Add("OrigStore", typeof(string)).Caption = "退货店仓";
            table.Columns.Add("DestStore", typeof(string)).Caption = "收货店仓";
            table.Columns.Add("Status", typeof(int)).Caption = "状态";
            table.Columns.Add("PreQty", typeof(int)).Caption = "数量";
            DirectDbHelper.FillData(CurrentSqlText, CommandType.Text, table);
            table.Columns["CreateEmp"].Caption = "制单人";
            table.Columns["CheckEmp"].Caption = "审核人";
            table.Columns["ChargeEmp"].Caption = "记账人";
            table.Columns["Remark"].Caption = "备注";
            table.Columns["ReturnType"].Caption = "退货类型";
            table.Columns["OpDate"].Caption = "制单日期";
            table.Columns["CheckDate"].Caption = "审核日期";
            table.Columns["ChargeDate"].Caption = "记账日期";
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            // A fresh DataSet replaces the old one each time, so the grid must be rebound
            // afterwards, as Reload does.
            data = ds;
        }

        protected override void BindGridControl()
        {
            ListGrid.DataSource = data;
            ListGrid.DataMember = TableName;
            // Grid captions are copied from the table's captions. Each grid column's FieldName
            // must exist in BillTable.
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridView1.Columns)
            {
                col.Caption = BillTable.Columns[col.FieldName].Caption;
            }
            // The numeric Status is hidden, and the StatusName column carries the 状态 caption.
            gridView1.Columns["Status"].Visible = false;
            gridView1.Columns["StatusName"].Caption = "状态";
            gridView1.BestFitColumns();
            // Passes the focused handle as both old and new, so the base reacts to the current
            // selection after each rebind.
            GridFocusedRowChanged(this, gridView1.FocusedRowHandle, gridView1.FocusedRowHandle);
        }

        private void Reload()
        {
            InitFormData();
            BindGridControl();
        }

        protected override void buttonRefreshClick(object sender, EventArgs e)
        {
            Reload();
        }

        protected override void buttonQueryClick(object sender, EventArgs e)
        {
            string sql = ShowQueryForm();
            // An empty string from the query form leaves the current SQL and the list as they
            // were.
            if (sql.Length == 0) return;
            CurrentSqlText = sql;
            Reload();
        }

        protected override void buttonFindClick(object sender, EventArgs e)
        {
            // Opens without blocking, owned by this control's form, and searches the list grid.
            MyDExGridFindForm find = new MyDExGridFindForm(ListGrid);
            find.Owner = FindForm();
            find.Show();
        }

        #region 明细
        protected override void buttonViewClick(object sender, EventArgs e)
        {
            OpenDetail(BillOperationState.Confirm);
        }

        protected override void buttonEditClick(object sender, EventArgs e)
        {
            OpenDetail(BillOperationState.Edit);
        }

        private void OpenDetail(BillOperationState state)
        {
            // Needs both a selected bill number and a focused data row; a negative handle is not a
            // data row.
            if (SelectedBillNo.Length == 0 || gridView1.FocusedRowHandle < 0) return;
            SalRetDetForm det = new SalRetDetForm(SelectedBillNo);
            det.ShowModal(this, state);
            // Only editing reloads the list afterwards.
            if (state == BillOperationState.Edit) Reload();
        }
        #endregion

        #region 审核、取消审核、作废、记账
        /// <summary>
        /// 在一张单据上执行一步流程，返回是否执行
        /// </summary>
        public delegate bool BillStep(string billId);

        public static bool CheckBill(string billId)
        {
            // Succeeds only when exactly one row changes. The bill must exist, be unchecked and
            // not abolished, so a second check returns false. The checker and time come from the
            // current user and clock.
            return DirectDbHelper.ExecuteNonQuery("update TBusSalRet set Checked = 1, Checker = @p1, CheckDate = @p2"
                + " where MasterId = @p0 and Checked = 0 and Abolished = 0", CommandType.Text,
                billId, CommonGlobal.UserId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) == 1;
        }

        public static bool UnCheckBill(string billId)
        {
            // Undoing requires a checked, uncharged, unabolished bill, and it clears the checker
            // and check date.
            return DirectDbHelper.ExecuteNonQuery("update TBusSalRet set Checked = 0, Checker = null, CheckDate = null"
                + " where MasterId = @p0 and Checked = 1 and Charged = 0 and Abolished = 0", CommandType.Text, billId) == 1;
        }

        public static bool AbolishBill(string billId)
        {
            // Only an unchecked, unabolished bill can be abolished, after which its Status reads
            // 1.
            return DirectDbHelper.ExecuteNonQuery("update TBusSalRet set Abolished = 1"
                + " where MasterId = @p0 and Checked = 0 and Abolished = 0", CommandType.Text, billId) == 1;
        }

        /// <summary>
        /// 记账：总部过账（退货店出库、收货店入库）
        /// </summary>
        public static bool ChargeBill(string billId)
        {
            // Charging goes through the ProxyTBusSale service call rather than a direct update,
            // and its result is returned as is.
            return new ProxyTBusSale().ChargeSalRet(billId, CommonGlobal.UserId);
        }

        private void RunStep(BillStep step, string name)
        {
            // A failure only warns, and the list reloads either way.
            if (!step(SelectedBillNo)) MsgBoxHelper.ShowWarning("单据" + SelectedBillNo + name + "失败。");
            Reload();
        }

        /// <summary>
        /// 对选中的多张单据逐张执行，主窗口进度条随之前进
        /// </summary>
        private void RunSteps(BillStep step, string name)
        {
            int done = 0;
            // Each entry of indexes is used as a grid row handle. After each processed row, the
            // progress bar is set to i + 1.
            for (int i = 0; i < indexes.Length; i++)
            {
                DataRow row = gridView1.GetDataRow(indexes[i]);
                // Handles with no data row are skipped without advancing the progress bar, yet
                // they stay in the final total. E.g. with 5 selected, one skipped and 3
                // succeeding, the message shows 3/5.
                if (null == row) continue;
                string billId = row[GetColBillNoName()].ToString();
                GlobalMainObj.MainObj.ShowMsgText("正在" + name + "单据：'" + billId + "'......");
                if (step(billId)) done++;
                GlobalMainObj.MainObj.SetProgressBarCurrValue(i + 1);
            }
            GlobalMainObj.MainObj.ShowMsgText(name + "完成：" + done + "/" + indexes.Length);
            Reload();
        }

        /// <summary>
        /// Single-bill buttons go through RunStep and the multi-bill processors through RunSteps,
        /// with matching step and caption pairs.
        /// </summary>
        protected override void buttonCheckClick(object sender, EventArgs e) { RunStep(CheckBill, "审核"); }
        protected override void buttonUnCheckClick(object sender, EventArgs e) { RunStep(UnCheckBill, "取消审核"); }
        protected override void buttonDeleteClick(object sender, EventArgs e) { RunStep(AbolishBill, "作废"); }
        protected override void buttonChargeClick(object sender, EventArgs e) { RunStep(ChargeBill, "记账"); }
        protected override void buttonMultiCheckProcessor() { RunSteps(CheckBill, "审核"); }
        protected override void buttonMultiUnCheckProcessor() { RunSteps(UnCheckBill, "取消审核"); }
        protected override void buttonMultiDeleteProcessor() { RunSteps(AbolishBill, "作废"); }
        protected override void buttonMultiChargeProcessor() { RunSteps(ChargeBill, "记账"); }
        #endregion

        #region 打印、复制
        protected override DataSet GetPrintDataSet()
        {
            // Prints the focused row. The overload returns null when the handle has no data row,
            // and otherwise the same two-table DataSet the detail form loads.
            return GetPrintDataSet(gridView1.FocusedRowHandle);
        }

        protected override DataSet GetPrintDataSet(int rowHandle)
        {
            DataRow row = gridView1.GetDataRow(rowHandle);
            if (null == row) return null;
            return SalRetDetForm.GetBillData(row[GetColBillNoName()].ToString());
        }

        protected override void GetSelectedBillInfo(BillCopyShowForm.BillCopyObject bco)
        {
            DataRow row = gridView1.GetDataRow(gridView1.FocusedRowHandle);
            if (null == row) return;
            // Describes the copy source by bill id, the header table name as bill type, and both
            // store codes from the focused row.
            bco.FormBillId = row["BillId"].ToString();
            bco.FormBillType = TableName;
            bco.FormOrigStore = row["OrigStore"].ToString();
            bco.FormDestStore = row["DestStore"].ToString();
        }

        protected override void Copy_AddStore(PropertyExEventArgs pea)
        {
            // Both stores offered for the new bill are limited to the user's own and all lower
            // stores. The return store requires edit-bill rights, while the receiving store passes
            // UserStoreDataPri.None.
            BillCopyShowForm.AddPropertyStore(pea.GridEx, BillCopyShowForm.OrigStore, "退货店仓", BillCopyShowForm.GetStoreName(pea.CopyValue.FormOrigStore),
                "新单据的退货店仓", UserStoreRelation.Self | UserStoreRelation.DownAll, UserStoreDataPri.EditBill);
            BillCopyShowForm.AddPropertyStore(pea.GridEx, BillCopyShowForm.DestStore, "收货店仓", BillCopyShowForm.GetStoreName(pea.CopyValue.FormDestStore),
                "新单据的收货店仓", UserStoreRelation.Self | UserStoreRelation.DownAll, UserStoreDataPri.None);
        }
        #endregion
    }
}
