/*
 * Shows bills in a grid, tracks the focused bill's status and number, and enables the process
 * buttons and multi-row actions from them. On load it builds the query SQL from the query form,
 * then loads data either inline or on a background worker, with InitFormData run under a lock.
 * Grid binding, the user-column display setup and the presenter style follow the load on both
 * paths. When the grid's data member changes, a status-label column is added and filled.
 * Subclasses supply the data loading, binding, SQL pieces, copy and print hooks, and the
 * processors for the multi-row actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using EldaLor.CommonConfig;
using EldaLor.CommonFunction;
using EldaLor.DataInvokeTool;
using EldaLor.DExWinLibrary;
using EldaLor.ItfLogicEntity;
using EldaLor.ModuleServiceFramework;
using EldaLor.PrinterTool;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public partial class BillFormExBase : BillFormBase
    {
        /// <summary>
        /// Grid created in InitializeComponent and docked to fill the form; ListGrid and gridView1
        /// both reach it.
        /// </summary>
        protected MyDExGridControl myDExGridControl1;
        /// <summary>
        /// Its DoWork and RunWorkerCompleted handlers are wired in InitializeComponent; it is
        /// started only from MethodFormLoad, and only when asynchronous loading is on.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private bool _isUseAsyn = false;
        /// <summary>
        /// Row handles of the selected rows. The multi check, uncheck, delete, charge and accept
        /// handlers and direct print capture them here just before processing. It starts empty and
        /// keeps the last selection until the next capture.
        /// </summary>
        protected int[] indexes = new int[0];
        public BillFormExBase()
        {
            // Must run first, because gridView1 reads the grid's main view and the event hookups
            // below need that grid to exist.
            InitializeComponent();
            // In design mode no presenter is created and no grid events are wired.
            if (DesignMode) return;
            // The presenter is bound to this grid and form here; DoPresenter applies its style
            // after each data load.
            RegisterPresenter(typeof(GridDefaultPresenter));
            gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            gridView1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(gridView1_CustomColumnDisplayText);
            gridView1.RowStyle += new RowStyleEventHandler(gridView1_RowStyle);
            gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            // Each change of data member runs AddColumnAdditional again, so the status labels are
            // rebuilt for the newly shown table.
            this.ListGrid.DataMemberChanged += new System.EventHandler(ListGrid_DataMemberChanged);
        }

        private void ListGrid_DataMemberChanged(object sender, EventArgs e)
        {
            AddColumnAdditional();
        }


        /// <summary>
        /// Read once, in MethodFormLoad, so it has to be set before the form loads to have any
        /// effect.
        /// </summary>
        public bool IsUseAsynLoadData
        {
            get
            {
                return this._isUseAsyn;
            }
            set
            {
                this._isUseAsyn = value;
            }
        }
        /// <summary>
        /// 返回单据状态字段,用于处理自定义单据状态的情况
        /// </summary>
        /// <returns></returns>
        protected virtual string GetColStatusName()
        {
            // AddColumnAdditional and GetBillStatus both read this name, so an override changes
            // where status labels, row colours and button states all come from.
            return "Status";
        }

        /// <summary>
        /// 返回单号字段,用于处理自定义单号的情况
        /// </summary>
        /// <returns></returns>
        protected virtual string GetColBillNoName()
        {
            // GridFocusedRowChanged reads this column into SelectedBillNo.
            return "BillId";
        }

        protected void SetGridInclude(string inStr)
        {
            SetGridInclude(inStr, false);
        }
        /// <summary>
        /// Takes a comma-separated list of field names. Each grid column whose field name is in the
        /// list is made read-only when inFlag is false and editable when it is true, and is
        /// coloured blue on light yellow. Null, empty or blank input changes nothing.
        /// </summary>
        protected void SetGridInclude(string inStr, bool inFlag)
        {
            if (inStr == null || inStr.Trim() == "") return;
            // Wrapping the list in commas makes matches whole-name only: "CheckEmp,PickEmp"
            // becomes ",CheckEmp,PickEmp,". A column "PickEmp" then matches through ",PICKEMP,",
            // but a column "Emp" would need ",EMP," and does not match.
            if (inStr.Substring(0, 1) != ",") inStr = "," + inStr;
            if (inStr.Substring(inStr.Length - 1, 1) != ",") inStr = inStr + ",";

            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                string lsColName = "," + gridView1.Columns[i].FieldName + ",";
                // Both sides are upper-cased, so letter case in the list does not matter.
                if (inStr.ToUpper().Contains(lsColName.ToUpper()))
                {
                    gridView1.Columns[i].OptionsColumn.ReadOnly = !inFlag;
                    gridView1.Columns[i].AppearanceHeader.ForeColor = Color.Blue ;
                    gridView1.Columns[i].AppearanceCell.BackColor = Color.LightYellow ;
                    gridView1.Columns[i].AppearanceCell.ForeColor = Color.Blue ;
                }
            }
        }
        /// <summary>
        /// Set only by RegisterPresenter; while it is null, DoPresenter does nothing.
        /// </summary>
        private EldaLor.DExWinLibrary.GridDefaultPresenter presenter = null;
        private GridDefaultPresenter GridPresenter
        {
            get
            {
                return presenter;
            }
        }
        /// <summary>
        /// Creates the presenter by reflection, using the type's parameterless constructor, and
        /// binds it to this grid and form. A null type leaves the current presenter unchanged.
        /// </summary>
        protected virtual void RegisterPresenter(Type inputType)
        {
            if (null == inputType) return;
            presenter = System.Activator.CreateInstance(inputType) as GridDefaultPresenter;
            presenter.GridEx = myDExGridControl1;
            presenter.BillForm = this;
        }
        private void DoPresenter()
        {
            // Called after each data load and bind, on both the inline and the background path.
            if (null == presenter) return;
            presenter.ShowGridStyle();
        }

        /// <summary>
        /// Status of the focused bill, written by GridFocusedRowChanged and read by
        /// SetAllProcessButtons. It starts as Orignal.
        /// </summary>
        private BillStatusEnum _billstatus = BillStatusEnum.Orignal;
        protected BillStatusEnum SelectedBillStatus
        {
            get
            {
                return _billstatus;
            }
            set
            {
                _billstatus = value;
            }
        }

        /// <summary>
        /// Stays empty until a row that has the bill-number column gets focus.
        /// </summary>
        private string _billno = string.Empty;
        protected string SelectedBillNo
        {
            get
            {
                return _billno;
            }
            set
            {
                _billno = value;
            }
        }




        /// <summary>
        /// Enables buttons from SelectedBillStatus. Orignal enables edit, delete and check; Checked
        /// enables uncheck, pick, charge and bill end; OutCharged enables accept; any other status
        /// disables all of them. For example, a Checked bill gets uncheck, pick, charge and bill
        /// end enabled, and edit, delete, check and accept disabled.
        /// </summary>
        public virtual void SetAllProcessButtons()
        {
            this.button1Edit.Enabled = this.SelectedBillStatus == BillStatusEnum.Orignal;
            this.button1Delete.Enabled = this.SelectedBillStatus == BillStatusEnum.Orignal;

            //重复按钮也加进来了
            this.button2Edit.Enabled = this.button1Edit.Enabled;
            this.button2Delete.Enabled = this.button1Delete.Enabled;

            this.button1Check.Enabled = this.SelectedBillStatus == BillStatusEnum.Orignal;
            this.button1UnCheck.Enabled = this.SelectedBillStatus == BillStatusEnum.Checked;
            this.button1Pick.Enabled = this.SelectedBillStatus == BillStatusEnum.Checked;
            this.button1Charge.Enabled = this.SelectedBillStatus == BillStatusEnum.Checked;
            this.button1Accept.Enabled = this.SelectedBillStatus == BillStatusEnum.OutCharged;
            this.button1BillEnd.Enabled = this.SelectedBillStatus == BillStatusEnum.Checked;

            // Copy is only ever enabled here, never disabled, and only while the button is
            // visible.
            if (this.button1Copy.Visible)
            {
                this.button1Copy.Enabled = true;
            }
        }


        /// <summary>
        /// Loading message form, created only on the asynchronous path and closed in
        /// RunWorkerCompleted.
        /// </summary>
        private MsgLoadShowForm mlsfrm = null;
        /// <summary>
        /// Cached user table used to display the employee columns; InitCustomColumnDisplayText
        /// replaces it with the shared cache entry.
        /// </summary>
        private MyUserData userdata = new MyUserData();
        /// <summary>
        /// Field names whose display text ExGrid_CustomDisplay changes; it stays empty until the
        /// first load finishes, so no conversion happens before that.
        /// </summary>
        private List<string> userlist = new List<string>();
        /// <summary>
        /// Serializes InitFormData calls made through GetDataIncThread.
        /// </summary>
        private object lockdata = new object();

        protected override void MethodFormLoad()
        {
            if (this.DesignMode) return;
            base.MethodFormLoad();

            button1Find.Visible = false;
            button1Filter.Visible = false;
            button1Sort.Visible = false;
            // The SQL is built before either load path, so CurrentSqlText is already set when
            // InitFormData runs.
            MakeInitialSql();
            // The asynchronous path shows a loading form owned by this form and returns at once;
            // binding and styling then happen in RunWorkerCompleted. The inline path runs the same
            // steps, in the same order, before returning.
            if (IsUseAsynLoadData)
            {
                mlsfrm = new MsgLoadShowForm();
                mlsfrm.Owner = this;
                mlsfrm.Show();

                backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                GetDataIncThread();
                BindGridControl();
                InitCustomColumnDisplayText();
                DoPresenter();
            }

            // The system parameter's value goes through Convert.ToInt32, so a non-numeric value
            // throws here.
            int multiSelectStyle = Convert.ToInt32((SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache")).TSysParm.FindByParmId("D0109").ParmValue);
            // Style 1 gives single-row selection. Style 2 turns on multi-select and keeps the
            // current selection mode. Any other value gives multi-select by cells. This runs on
            // both paths right after the load starts or finishes.
            switch (multiSelectStyle)                      
            {
                case 1:
                    gridView1.OptionsSelection.MultiSelect = false;
                    gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                    break;
                case 2:
                    gridView1.OptionsSelection.MultiSelect = true;
                    break;
                default:
                    gridView1.OptionsSelection.MultiSelect = true;
                    gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
                    break;
            }


        }
        /// <summary>
        /// Runs after each load, so the user-name display uses the current cache entry. The list
        /// names the employee fields whose values are shown through the user table.
        /// </summary>
        private void InitCustomColumnDisplayText()
        {
            userdata = SharedCacheData.GetValue<MyUserData>("MyUserCache");
            userlist.Clear();
            userlist.Add("CreateEmp");
            userlist.Add("ModifyEmp");
            userlist.Add("CheckEmp");
            userlist.Add("PickEmp");
            userlist.Add("ChargeEmp");
            userlist.Add("AcceptEmp");
            userlist.Add("AbolishEmp");
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row acts like the View button.
            this.buttonViewClick(sender, e);
        }

        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Sets each row's colour from GetBillStatus. None and any status not listed keep the
            // default appearance; OutCharged and BillEnded share maroon.
            DataRow row = gridView1.GetDataRow(e.RowHandle);
            if (null == row) return;
            switch (GetBillStatus(row))
            {
                case BillStatusEnum.Orignal:
                    e.Appearance.ForeColor = Color.Black;
                    break;
                case BillStatusEnum.Checked:
                    e.Appearance.ForeColor = Color.Blue;
                    break;
                case BillStatusEnum.OutPicked:
                    e.Appearance.ForeColor = Color.Gold;
                    break;
                case BillStatusEnum.InAccepted:
                    e.Appearance.ForeColor = Color.Green;
                    break;
                case BillStatusEnum.OutCharged:
                    e.Appearance.ForeColor = Color.Maroon;
                    break;
                case BillStatusEnum.Abolished:
                    e.Appearance.ForeColor = Color.DarkGray;
                    break;
                case BillStatusEnum.BillEnded:
                    e.Appearance.ForeColor = Color.Maroon;
                    break;
            }
        }


        public MyDExGridControl ListGrid
        {
            get
            {
                return this.myDExGridControl1;
            }
        }

        //由于需要作为线程运行，就简单的放在一个地方吧，不需要参数，在派生类里面初始化表就可以了，返回void，但是要求线程安全，采用lockdata专用锁。
        protected virtual void InitFormData()
        {

        }
        private void GetDataIncThread()
        {
            // The lock keeps two loads from running InitFormData at the same time. In asynchronous
            // mode InitFormData runs on the worker thread, so overrides must not touch controls.
            lock (lockdata)
            {
                InitFormData();
            }
        }
        /// <summary>
        /// Hook that binds the loaded data to the grid; it runs after InitFormData finishes and
        /// before the presenter style is applied.
        /// </summary>
        protected virtual void BindGridControl()
        {
        }

        protected virtual void AddColumnAdditional()
        {
            // Finds the table behind the grid: a DataTable data source is used as is, and a
            // DataSet is used through the table named by a non-blank DataMember. Any other source
            // stops the method here.
            DataTable dt = null;
            if (this.ListGrid.DataSource is DataTable)
            {
                dt = this.ListGrid.DataSource as DataTable;
            }
            else if (this.ListGrid.DataSource is DataSet && this.ListGrid.DataMember.Trim().Length > 0)
            {
                DataSet ds = this.ListGrid.DataSource as DataSet;
                dt = ds.Tables[this.ListGrid.DataMember.Trim()];
            }
            if (null == dt) return;
            string columnstatus = GetColStatusName();
            string columnstatusname = "StatusName";
            // Does nothing without the status column. The "StatusName" string column is added only
            // once and then refilled row by row.
            if (!dt.Columns.Contains(columnstatus)) return;
            if (!dt.Columns.Contains(columnstatusname))
            {
                dt.Columns.Add(columnstatusname, typeof(string));
            }
            foreach (DataRow row in dt.Rows)
            {
                // Rows with a null status are skipped. The value is parsed from its text, so an
                // integer or a numeric string works, but non-integer text makes Convert.ToInt32
                // throw. A value that matches no case keeps its previous label, which is DBNull in
                // a newly added column.
                if (row.IsNull(columnstatus)) continue;
                switch (Convert.ToInt32(row[columnstatus].ToString()))
                {
                    case (int)BillStatusEnum.Orignal:
                        row[columnstatusname] = "制单";
                        break;
                    case (int)BillStatusEnum.Checked:
                        row[columnstatusname] = "审核";
                        break;
                    case (int)BillStatusEnum.OutPicked:
                        row[columnstatusname] = "拣货";
                        break;
                    case (int)BillStatusEnum.OutCharged:
                        row[columnstatusname] = "记账";
                        break;
                    case (int)BillStatusEnum.InAccepted:
                        row[columnstatusname] = "验收";
                        break;
                    case (int)BillStatusEnum.Abolished:
                        row[columnstatusname] = "作废";
                        break;
                    case (int)BillStatusEnum.BillEnded:
                        row[columnstatusname] = "结案";
                        break;
                }
            }
        }

        private void  gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            GridFocusedRowChanged(sender, e.FocusedRowHandle, e.PrevFocusedRowHandle);
        }

        /// <summary>
        /// Copies the focused row's status and bill number into the form and refreshes the buttons.
        /// When the handle has no data row, nothing changes and the buttons keep their previous
        /// state.
        /// </summary>
        protected virtual void GridFocusedRowChanged(object sender, int focuseRow, int prevFocuseRow)
        {
            DataRow row = gridView1.GetDataRow(focuseRow);
            if (null == row)
            {
            }
            else
            {
                // Failures reading the status and the bill number are swallowed separately, so one
                // bad value does not stop the other read or the button refresh. A property whose
                // read fails keeps its previous value.
                try
                {
                    this.SelectedBillStatus = GetBillStatus(row);
                }
                catch
                {
                }
                try
                {
                    this.SelectedBillNo = row[GetColBillNoName()].ToString();
                }
                catch
                {
                }
                this.SetAllProcessButtons();
            }
        }

        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            this.ExGrid_CustomDisplay(sender, e);
        }
        /// <summary>
        /// Only fields listed in userlist are handed to XtraGridConvert, together with the cached
        /// user table and its user-id and user-name column names. Other columns keep their default
        /// text.
        /// </summary>
        protected virtual void ExGrid_CustomDisplay(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (this.userlist.Contains(e.Column.FieldName))
            {
                XtraGridConvert.SetExGridColumnView(e, e.Column.FieldName, this.userdata.TAdmUser, this.userdata.TAdmUser.UserIdColumn.ColumnName, this.userdata.TAdmUser.UserNameColumn.ColumnName);
            }
        }
        /// <summary>
        /// Returns None when the status column is missing, the value is DBNull, or the value is not
        /// a defined member. Non-string values are turned into int first, so a number stored as,
        /// say, a long or a decimal is checked against the enum as an int.
        /// </summary>
        protected virtual BillStatusEnum GetBillStatus(DataRow row)
        {
            BillStatusEnum status = BillStatusEnum.None;
            if (row.Table.Columns.Contains(GetColStatusName()))
            {
                object value = row[GetColStatusName()];
                if (value is DBNull) return status;
                if (!(value is string)) value = Convert.ToInt32(value);
                if (Enum.IsDefined(typeof(BillStatusEnum), value))
                    status = (BillStatusEnum)Convert.ToInt32(value);
            }
            return status;
        }

        /// <summary>
        /// Main view of the grid. All the event wiring, selection and row lookups in this form go
        /// through it.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gridView1
        {
            get
            {
                return this.myDExGridControl1.MainGridView1;
            }
        }

        /// <summary>
        /// Query form, kept between uses and created again once it has been disposed.
        /// </summary>
        private BillQueryDefaultForm qryfrm = null;
        protected BillQueryDefaultForm GetQueryForm()
        {
            // InitQueryCondition runs only when a new instance is made, so subclasses set up the
            // conditions once for each query form instance.
            if (qryfrm == null || qryfrm.IsDisposed)
            {
                qryfrm = new BillQueryDefaultForm();
                this.InitQueryCondition();
            }
            return qryfrm;
        }
        /// <summary>
        /// 查询初始化
        /// </summary>
        protected virtual void InitQueryCondition()
        {
        }

        //需要统一定义一个SQLTEXT全局变量，和自定义查询窗口一起实现SQLServer查询的灵活性。
        private string _sqltext = string.Empty;
        /// <summary>
        /// Holds the SQL assembled by MakeInitialSql.
        /// </summary>
        protected virtual string CurrentSqlText
        {
            get
            {
                return _sqltext;
            }
            set
            {
                _sqltext = value;
            }
        }

        /// <summary>
        /// Sets CurrentSqlText to SqlPrefix, then the query form's condition, then SqlSuffix. The
        /// query form is refreshed before its condition is read. With the default prefix and
        /// suffix, only the condition text remains.
        /// </summary>
        protected virtual void MakeInitialSql()
        {
            this.CurrentSqlText = SqlPrefix;
            BillQueryDefaultForm qryfrm = this.GetQueryForm();
            if (!(null == qryfrm))
            {
                qryfrm.DoRefresh();
                this.CurrentSqlText += qryfrm.GetSqlCondition();
            }
            this.CurrentSqlText += SqlSuffix;
        }
        /// <summary>
        /// Shows the query form modally. OK hides it for reuse and returns prefix, condition and
        /// suffix, without storing that text in CurrentSqlText. Cancel hides it and returns an
        /// empty string. Any other result returns an empty string without hiding the form. A blank
        /// title keeps the current caption.
        /// </summary>
        protected virtual string ShowQueryForm(string newTitle)
        {
            BillQueryDefaultForm fm = this.GetQueryForm();
            if (newTitle.Trim() != "") fm.Text = newTitle;
            DialogResult res = fm.ShowDialog();
            if (res == DialogResult.OK)
            {
                fm.Hide();
                return SqlPrefix + fm.GetSqlCondition() + SqlSuffix;
            }
            else if (res == DialogResult.Cancel)
            {
                fm.Hide();
                return string.Empty;
            }
            else return string.Empty;
        }
        protected virtual string ShowQueryForm()
        {
            return this.ShowQueryForm("");
        }
        /// <summary>
        /// Empty by default; subclasses supply the text placed before the query condition.
        /// </summary>
        protected virtual string SqlPrefix
        {
            get
            {
                return string.Empty;
            }
        }

        protected virtual string SqlSuffix
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Moves ctl under destCtl, first detaching it from its current parent if it has one, and
        /// adds it only if destCtl does not already hold it.
        /// </summary>
        protected void MoveControl(System.Windows.Forms.Control ctl, System.Windows.Forms.Control destCtl)
        {
            System.Windows.Forms.Control srcCtl = ctl.Parent;
            if (!(null == srcCtl))
            {
                srcCtl.Controls.Remove(ctl);
            }
            if (!destCtl.Controls.Contains(ctl))
            {
                destCtl.Controls.Add(ctl);
            }
        }

        /// <summary>
        /// Copies one bill. With more than one selected row it only shows a message.
        /// GetSelectedBillInfo fills the copy object, and an empty FormBillId ends the method
        /// before the dialog is shown. The dialog's store-adding and value-check events are
        /// forwarded to Copy_AddStore and Copy_CheckValue. On OK, DoBillCopy runs, and on success
        /// the list is refreshed.
        /// </summary>
        protected override void buttonCopyClick(object sender, EventArgs e)
        {
            if (this.gridView1.SelectedRowsCount > 1)
            {
                MsgBoxHelper.ShowInformation("多选没有处理!");
            }
            else
            {
                BillCopyShowForm cpyfrm = new BillCopyShowForm();
                this.GetSelectedBillInfo(cpyfrm.CopyValue);
                if (cpyfrm.CopyValue.FormBillId.Length == 0) return;
                cpyfrm.PropertyStoreAdding += new System.EventHandler<PropertyExEventArgs>(cpyfrm_PropertyStoreAdding);
                cpyfrm.PropertyCheckValue += new System.EventHandler<CheckCancelEventArgs>(cpyfrm_PropertyCheckValue);
                if (cpyfrm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    BillCopyShowForm.BillCopyObject bco = cpyfrm.CopyValue;
                    bool res = DoBillCopy(bco);
                    if (res)
                    {
                        MsgBoxHelper.ShowInformation("复制完成.");
                        this.buttonRefreshClick(sender, e);
                    }
                    else
                    {
                        MsgBoxHelper.ShowWarning("复制失败."); ;
                    }
                    // Reached only after OK; a cancelled dialog is not closed here.
                    cpyfrm.Close();
                }
            }
        }
        private void cpyfrm_PropertyCheckValue(object sender, CheckCancelEventArgs e)
        {
            this.Copy_CheckValue(e);
        }
        protected virtual void Copy_CheckValue(CheckCancelEventArgs e)
        {
        }
        private void cpyfrm_PropertyStoreAdding(object sender, PropertyExEventArgs e)
        {
            this.Copy_AddStore(e);
        }
        protected virtual void Copy_AddStore(PropertyExEventArgs pea)
        {
        }
        /// <summary>
        /// Hook that must put the selected bill's id and related values into bco; the base version
        /// does nothing.
        /// </summary>
        protected virtual void GetSelectedBillInfo(BillCopyShowForm.BillCopyObject bco)
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// "a'b" becomes "a''b". Null stays null.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns false when no procedure name is set. Otherwise it builds "Exec" with the
        /// procedure and eight quoted arguments in a fixed order: original bill id, original bill
        /// type, bill date, original store, destination store, quantity rate, direction and
        /// operator.
        /// </summary>
        protected virtual bool DoBillCopy(BillCopyShowForm.BillCopyObject bco)
        {
            if (this.CopyStoreProcedure.Length == 0) return false;
            string sql = "Exec " + this.CopyStoreProcedure;
            sql += " '" + "[OrigBillId]" + "','" + "[OrigBillType]" + "','" + "[BillDate]" + "','" + "[OrigStore]" + "','" + "[DestStore]" + "','" + "[QtyRate]" + "','" + "[Positive]" + "','" + "[Operator]" + "'";

            // String values pass through SqlQuote, the date is formatted yyyy-MM-dd, and rate and
            // direction use ToString. A null string value removes its placeholder and leaves an
            // empty quoted argument.
            sql = sql.Replace ("[OrigBillId]", SqlQuote(bco.FormBillId));
            sql = sql.Replace("[OrigBillType]", SqlQuote(bco.FormBillType));
            sql = sql.Replace("[BillDate]", bco.BillDate.ToString ("yyyy-MM-dd"));
            sql = sql.Replace("[OrigStore]", SqlQuote(bco.OrigStore));
            sql = sql.Replace("[DestStore]", SqlQuote(bco.DestStore));
            sql = sql.Replace("[QtyRate]", bco.QtyRate.ToString ());
            sql = sql.Replace("[Positive]", bco.QtyDirection.ToString());
            sql = sql.Replace("[Operator]", SqlQuote(CommonGlobal.UserId));

            // The ISQLHelper result is returned as the copy's success flag.
            return SharedInvoke.GetInvokeType<ISQLHelper>(DataInvokeMode.BusinessLogicLayer).ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Empty by default, which makes DoBillCopy return false.
        /// </summary>
        protected virtual string CopyStoreProcedure
        {
            get
            {
                return string.Empty;
            }
        }

        protected override void buttonMultiCheckClick(object sender, EventArgs e)
        {
            // Does nothing without a focused data row. With several selected rows, the handles are
            // stored in indexes, and after confirmation the progress bar range is set to their
            // count, the processor runs, and the bar is reset.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                if (MessageBox.Show("确定审核选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    GlobalMainObj.MainObj.SetProgressBarValue(0, indexes.Length);
                    buttonMultiCheckProcessor();
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                }
            }
            else
            {
                // For the directory item with this id, the single-bill check runs with no
                // confirmation here.
                if (this.ItemData.DirId == "A1901006")
                {
                    buttonCheckClick(sender, e);
                }
                else
                {
                    if (MessageBox.Show("确定审核选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // Maps the focused handle to a data-source row index and reads
                            // "billid" from the table under the DataView. Any failure, such as a
                            // source that is not a DataView, only skips the status text.
                            object billId =
                                ((DataView)gridView1.DataSource).Table.Rows[gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle)]["billid"];
                            GlobalMainObj.MainObj.ShowMsgText("正在审核单据：'" + billId + "'......");
                        }
                        catch
                        {
                        }
                        // The range is 0 to 10. The check runs first, then the bar is stepped to
                        // 10, and DoEvents lets the window repaint before the bar is reset to 0.
                        GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                        buttonCheckClick(sender, e);
                        for (int k = 1; k <= 10; k++)
                        {
                            GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                        }
                        Application.DoEvents();
                        GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                    }
                }
            }
        }

        /// <summary>
        /// Default processors only show a not-handled message; overrides do the work for the rows
        /// in indexes.
        /// </summary>
        protected virtual void buttonMultiCheckProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }
        protected override void buttonMultiUnCheckClick(object sender, EventArgs e)
        {
            // Same flow as buttonMultiCheckClick, applied to uncheck.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                if (MessageBox.Show("确定取消审核选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    GlobalMainObj.MainObj.SetProgressBarValue(0, indexes.Length);
                    buttonMultiUnCheckProcessor();
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                }
            }
            else
            {
                if (this.ItemData.DirId == "A1901006")
                {
                    buttonUnCheckClick(sender, e);
                }
                else
                {
                    if (MessageBox.Show("确定取消审核选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            object billId =
                                ((DataView)gridView1.DataSource).Table.Rows[gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle)]["billid"];
                            GlobalMainObj.MainObj.ShowMsgText("正在取消审核单据：'" + billId + "'......");
                        }
                        catch
                        {
                        }
                        GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                        buttonUnCheckClick(sender, e);
                        for (int k = 1; k <= 10; k++)
                        {
                            GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                        }
                        Application.DoEvents();
                        GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                    }
                }
            }
        }

        protected virtual void buttonMultiUnCheckProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }

        protected override void buttonMultiDeleteClick(object sender, EventArgs e)
        {
            // Same flow as buttonMultiCheckClick, applied to delete.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                if (MessageBox.Show("确定作废选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    GlobalMainObj.MainObj.SetProgressBarValue(0, indexes.Length);
                    buttonMultiDeleteProcessor();
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                }
            }
            else
            {
                if (this.ItemData.DirId == "A1901006")
                {
                    buttonDeleteClick(sender, e);
                }
                else
                {
                    if (MessageBox.Show("确定作废选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            object billId =
                                ((DataView)gridView1.DataSource).Table.Rows[gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle)]["billid"];
                            GlobalMainObj.MainObj.ShowMsgText("正在作废单据：'" + billId + "'......");
                        }
                        catch
                        {
                        }
                        GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                        buttonDeleteClick(sender, e);
                        for (int k = 1; k <= 10; k++)
                        {
                            GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                        }
                        Application.DoEvents();
                        GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                    }
                }
            }
        }

        protected virtual void buttonMultiDeleteProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }

        protected override void buttonMultiChargeClick(object sender, EventArgs e)
        {
            // Same flow as buttonMultiCheckClick, applied to charge.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                if (MessageBox.Show("确定记帐选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    GlobalMainObj.MainObj.SetProgressBarValue(0, indexes.Length);
                    buttonMultiChargeProcessor();
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                }
            }
            else
            {
                if (this.ItemData.DirId == "A1901006")
                {
                    buttonChargeClick(sender, e);
                }
                else
                {
                    if (MessageBox.Show("确定记帐选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            object billId =
                                ((DataView)gridView1.DataSource).Table.Rows[gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle)]["billid"];
                            GlobalMainObj.MainObj.ShowMsgText("正在记帐单据：'" + billId + "'......");
                        }
                        catch
                        {
                        }
                        GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                        buttonChargeClick(sender, e);
                        for (int k = 1; k <= 10; k++)
                        {
                            GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                        }
                        Application.DoEvents();
                        GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                    }
                }
            }
        }

        protected virtual void buttonMultiChargeProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }

        protected override void buttonMultiAcceptClick(object sender, EventArgs e)
        {
            // Same flow as buttonMultiCheckClick, applied to accept.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                if (MessageBox.Show("确定验收选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    GlobalMainObj.MainObj.SetProgressBarValue(0, indexes.Length);
                    buttonMultiAcceptProcessor();
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                }
            }
            else
            {
                if (this.ItemData.DirId == "A1901006")
                {
                    buttonAcceptClick(sender, e);
                }
                else
                {
                    if (MessageBox.Show("确定验收选中的单据吗?", "系统提示", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            object billId =
                                ((DataView)gridView1.DataSource).Table.Rows[gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle)]["billid"];
                            GlobalMainObj.MainObj.ShowMsgText("正在验收单据：'" + billId + "'......");
                        }
                        catch
                        {
                        }
                        GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                        buttonAcceptClick(sender, e);
                        for (int k = 1; k <= 10; k++)
                        {
                            GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                        }
                        Application.DoEvents();
                        GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
                    }
                }
            }
        }

        protected virtual void buttonMultiAcceptProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }

        protected override void buttonMultiBillEndClick(object sender, EventArgs e)
        {
            // Asks for no confirmation. With several selected rows the processor runs without
            // indexes being captured or the progress bar being set, so an override has to read the
            // selection itself.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                this.buttonMultiBillEndProcessor();
            }
            else
            {
                GlobalMainObj.MainObj.SetProgressBarValue(0, 10);
                buttonBillEndClick(sender , e);
                for (int k = 1; k <= 10; k++)
                {
                    GlobalMainObj.MainObj.SetProgressBarCurrValue(k);
                }
                Application.DoEvents();
                GlobalMainObj.MainObj.SetProgressBarCurrValue(0);
            }
        }
        protected virtual void buttonMultiBillEndProcessor()
        {
            MsgBoxHelper.ShowInformation("多选没有处理!");
        }
        protected override void buttonPrintDirectClick(object sender, EventArgs e)
        {

            // With several selected rows, each selected handle gets its own data set from
            // GetPrintDataSet(index) and is printed separately; handles that yield no data set are
            // skipped. A single row uses GetPrintDataSet() and stops when it returns null.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                indexes = gridView1.GetSelectedRows();
                if (indexes.Length < 1) return;
                foreach (int index in indexes)
                {
                    DataSet ds = GetPrintDataSet(index);
                    if (null == ds) continue;
                    SysTreeItemData item = GetPrintItemData();
                    PrtManager.DirectPrint(ds , item);
                }
            }
            else
            {
                DataSet ds = GetPrintDataSet();
                if (null == ds) return;
                SysTreeItemData item = GetPrintItemData();
                PrtManager.DirectPrint(ds,item);
            }
        }

        protected override void buttonPrintPreviewClick(object sender, EventArgs e)
        {
            // Preview handles one row only; a multi-row selection just shows a message.
            if (this.gridView1.FocusedRowHandle < 0) return;
            if (this.gridView1.SelectedRowsCount > 1)
            {
                MsgBoxHelper.ShowInformation("多选没有处理!");
            }
            else
            {
                DataSet ds = GetPrintDataSet();
                if (null == ds) return;
                SysTreeItemData item = GetPrintItemData();
                PrtManager.ShowPreview(ds, item);
            }
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Cancel) return;
            // Only the data load runs on the worker thread; binding waits for RunWorkerCompleted.
            this.GetDataIncThread();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
       {
            // The loading form is closed first, even when the load failed.
            if (this.mlsfrm != null && !this.mlsfrm.IsDisposed )
            {
                mlsfrm.ShowFinish();
                mlsfrm.Close();
            }
            // On error a warning is shown and binding is skipped, so the grid keeps what it showed
            // before.
            if (e.Error != null)
            {
                MsgBoxHelper.ShowWarning("加载数据失败: " + e.Error.Message);
                return;
            }
            // Same steps, in the same order, as the inline path in MethodFormLoad.
            this.BindGridControl();
            InitCustomColumnDisplayText();
            this.DoPresenter();
        }

        protected void SelectRow(int index)
        {
            // In multi-select mode the row is both selected and focused; otherwise focusing alone
            // is enough. A change of focus goes through gridView1_FocusedRowChanged, which
            // refreshes SelectedBillStatus, SelectedBillNo and the buttons.
            if (gridView1.OptionsSelection.MultiSelect)
            {
                gridView1.SelectRow(index);
                gridView1.FocusedRowHandle = index;
             }
            else
             gridView1.FocusedRowHandle = index;
        }
    }

}
