/*
 * Serves as the base form for editing a bill's detail lines in a data grid, with a barcode input
 * bar, a unique-code tab, a pivot "matrix" tab and a bill-status tab. On load it works out
 * ItemData, registers the grid presenter and sets up unique-code support. It then runs the
 * overridable Form_LoadEvent chain, which binds data, styles the grid and applies the enable and
 * read-only rules. Last, it reads the colour and size display modes and accepts pending changes so
 * later change checks see only user edits. Toolbar clicks, barcode results and imports are sent to
 * virtual hooks for subclasses. Price, discount, amount and quantity edits are kept consistent
 * through the COL* column names, which InitUnionBand may rebind and which the cell-change and
 * union-setting handlers read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using EldaLor.CommonFunction;
using EldaLor.CommonItfs;
using EldaLor.CommonConfig;
using EldaLor.DataInvokeTool;
using EldaLor.DExWinLibrary;
using EldaLor.ItfLogicEntity;
using DevExpress.XtraPivotGrid;

namespace EldaLor.BaseModule
{
    public partial class BillFormDetExBase : DockFormModalBase
    {
        #region  唯一码
        /// <summary>
        /// Column names of the unique-code detail table: the barcode, the unique code, the owning
        /// bill id and a status. MethodSkuReturing writes "NA" and 0 into the last two for each new
        /// scan, and SaveOnlySku later overwrites the bill id with the real master id.
        /// </summary>
        public const string ONLYSKUCOL = "Sku";
        public const string ONLYSKUOLYCOL = "SkuOly";
        public const string ONLYMASTERIDCOL = "MasterId";
        public const string ONLYBILLSTATUSCOL = "BillStatus";

        /// <summary>
        /// 单据明细中可导入的资料项目
        /// </summary>
        public DetFileImportMode fileImptMode=DetFileImportMode.Text;

        /// <summary>
        /// 维护单据所要涉及的动态树节点项数据对象
        /// </summary>
        public SysTreeItemData ItemData = null;

        /// <summary>
        /// Set by RegisterPresenter during load; DoPresenter does nothing while it is still null,
        /// so calling DoPresenter earlier is harmless but has no effect.
        /// </summary>
        private GridDetDefaultPresenter presenter = null;
        /// <summary>
        /// When non-empty at load time this value wins: it is copied into ItemData.DirId, creating
        /// ItemData if needed. When empty, ItemData is taken from the modal parent form instead.
        /// </summary>
        public string ExDirId = string.Empty;

        /// <summary>
        /// Defaults used by the grid display-text handler; GetShowMode replaces them at load only
        /// when system parameters C0110 and C0111 hold an integer that is a defined member of the
        /// matching enum.
        /// </summary>
        protected ClrTextMode clrShowMode = ClrTextMode.ClrIdName;
        protected SizeTextMode szShowMode = SizeTextMode.SizeIdName;

        /// <summary>
        /// Parallel arrays matched by index: OnlyInit gives the field at index i the caption at the
        /// same index, so the two must keep the same length and order.
        /// </summary>
        private string[] OnlyCols = { ONLYSKUCOL, ONLYSKUOLYCOL };
        private string[] OnlyColNames = { "条码", "唯一码" };

        /// <summary>
        /// Holds all unique-code tables; only the one named by OnlyDataDetMark is used. Scans add
        /// rows to it, SaveOnlySku sends the whole set to the server and GetOnlySku reloads it for
        /// a given bill.
        /// </summary>
        protected MyOlySkuData OnlyData = new MyOlySkuData();

        /// <summary>
        /// InitializeComponent must run first so the controls exist before their events are wired.
        /// The SkuReturningEvent hookup is undone later by OnlyInit when the bill does not use
        /// unique codes.
        /// </summary>
        public BillFormDetExBase()
        {
            this.InitializeComponent();
            if (this.DesignMode) return;
            skuInputControl1.SkuReturningEvent += new EventHandler<PreSkuTableEventArgs>(skuInputControl1_SkuReturningEvent);
            skuInputControl1.SkuReturnedEvent +=new EventHandler<SkuTableEventArgs>(skuInputControl1_SkuReturnedEvent);
            skuInputControl1.StyleReturnedEvent +=new EventHandler<StyleGettedEventArgs>(skuInputControl1_StyleReturnedEvent);
            this.billStatusControl1.BillStatusViewEvent +=new EventHandler<BillStatusViewEventArgs>(billStatusControl1_BillStatusViewEvent);

            // gridView1 resolves to the detail grid's main view, so these handlers follow that
            // view and not the unique-code or pivot grids.
            this.gridView1.FocusedRowChanged +=new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            this.gridView1.CustomColumnDisplayText+=new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            // A DataMember change means a different table is now bound, and AddColumnStyleClrSize
            // then adds and fills the style, colour, size and price columns for it.
            this.ListGrid.DataSourceChanged+=new System.EventHandler(this.ListGrid_DataSourceChanged);
            this.ListGrid.DataMemberChanged += new EventHandler(ListGrid_DataMemberChanged);

            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);

            // Key presses in the barcode box are routed through this form first so that a subclass
            // can veto them in textSku_PreKeyDown.
            this.skuInputControl1.textSku.KeyDown += new KeyEventHandler(textSku_KeyDown);
        }

        private void textSku_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Alt (Keys.Menu) or Ctrl alone is ignored, so a modifier key held before a
            // shortcut does not reach the barcode handler.
            if (e.KeyCode == Keys.Menu || e.KeyCode == Keys.ControlKey) return;
            if (textSku_PreKeyDown())
            {
                skuInputControl1.textSku_KeyDown(sender, e);
            }
        }
        /// <summary>
        /// Returning false stops the key from being passed on to the barcode control's own handler;
        /// the base version lets every key through.
        /// </summary>
        protected virtual bool textSku_PreKeyDown()
        {
            return true;
        }
        private void ListGrid_DataMemberChanged(object sender, EventArgs e)
        {
            AddColumnStyleClrSize();
        }

        private void ListGrid_DataSourceChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Passes the double-click on only when a real data row is focused. Negative row handles,
        /// such as the grid's group or new-item rows, are left out.
        /// </summary>
        private void ActiveEditor_DoubleClick(object sender, EventArgs e)
        {
            if (this.gridView1.FocusedRowHandle >= 0)
            {
                ExGrid_DoubleClick(sender, e);
            }
        }
        private void billStatusControl1_BillStatusViewEvent(object sender, BillStatusViewEventArgs e)
        {
            MethodBillStatusView(e);
        }
        /// <summary>
        /// Empty hook called whenever the status control raises its view event; subclasses put
        /// their reaction here.
        /// </summary>
        protected virtual void MethodBillStatusView(BillStatusViewEventArgs e)
        {

        }
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        private void skuInputControl1_SkuReturnedEvent(object sender, SkuTableEventArgs e)
        {
            MethodSkuReturned(e);
        }
        /// <summary>
        /// Empty hook for the barcode control's SkuReturnedEvent; subclasses add the looked-up SKU
        /// rows to their detail table here.
        /// </summary>
        protected virtual void MethodSkuReturned(SkuTableEventArgs e)
        {

        }

        private void skuInputControl1_StyleReturnedEvent(object sender, StyleGettedEventArgs e)
        {
            MethodStyleReturned(e);
        }
        /// <summary>
        /// Empty hook for the barcode control's StyleReturnedEvent.
        /// </summary>
        protected virtual void MethodStyleReturned(StyleGettedEventArgs e)
        {

        }

        #region 带资料表格呈现器
        /// <summary>
        /// 带资料表格呈现器对象
        /// </summary>
        private GridDetDefaultPresenter GridPresenter
        {
            get { return presenter; }
        }

        /// <summary>
        /// 作为带资料表格窗体必须实现的方法
        /// </summary>
        protected virtual void RegisterPresenter(Type inputType)
        {
            // A null type leaves the presenter unchanged. Activator.CreateInstance needs a public
            // parameterless constructor. The new presenter is given the detail grid and this form
            // before DoPresenter asks it to style the grid.
            if (null == inputType) return;
            presenter = Activator.CreateInstance(inputType) as GridDetDefaultPresenter;
            presenter.GridEx = this.myDExGridControl1;
            presenter.BillDetForm = this;
        }
        /// <summary>
        /// Runs inside Form_LoadEvent after SetFormDataSource, so the presenter styles columns that
        /// are already bound.
        /// </summary>
        protected void DoPresenter()
        {
            if (null == presenter) return;
            presenter.ShowGridStyle();
        }
        #endregion

        /// <summary>
        /// Every helper that looks for "the bound table" goes through this grid: it takes
        /// DataSource as a DataTable, or a DataSet together with a non-empty DataMember.
        /// </summary>
        public MyDExGridControl ListGrid
        {
            get { return this.myDExGridControl1; }
        }

        /// <summary>
        /// Load order matters. ItemData must exist before the subclass load code runs. OnlyInit
        /// binds the unique-code grid before data is loaded. GetShowMode sets the display modes
        /// before the grid paints. SetDataStatus comes last so that columns filled during load are
        /// not reported as unsaved edits.
        /// </summary>
        private void BillFormDetExBase_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            if (!string.IsNullOrEmpty(ExDirId))
            {
                if (null == ItemData) ItemData = new SysTreeItemData();
                ItemData.DirId = ExDirId;
            }
            else
            {
                // With no ExDirId, ItemData is shared by reference with the modal parent, so
                // changes through either form are seen by both.
                if (!(null == ModalParentForm)) ItemData = (ModalParentForm as BillFormExBase).ItemData;
            }
            // The base always registers the default presenter type; a subclass that overrides
            // RegisterPresenter can create a different presenter from this same call.
            RegisterPresenter(typeof(GridDetDefaultPresenter));
            OnlyInit();
            Form_LoadEvent(sender, e);
            GetShowMode();
            SetDataStatus();

            // The file-import and batch-input buttons appear only when both the input panel and
            // the barcode control are visible. Base Form_LoadEvent hides the panel, so they stay
            // hidden unless a subclass shows it again.
            buttonFileImport.Visible = this.panelInput.Visible && skuInputControl1.Visible;
            buttonBatchInput.Visible = this.panelInput.Visible && skuInputControl1.Visible;

        }
        private void GetShowMode()
        {
            // Reads two system parameters from the shared cache: C0110 picks the colour display
            // mode and C0111 the size mode. If the cache entry is missing, both defaults stay. A
            // value such as " 1 " is trimmed and converted to 1, and is used only if it is defined
            // in the enum.
            MySysParameterData Data = SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache");
            if (null == Data) return;
            MySysParameterData.TSysParmRow parmRow = Data.TSysParm.FindByParmId("C0110");
            if (null != parmRow)
            {
                int key = Convert.ToInt32(parmRow.ParmValue.Trim());
                if (Enum.IsDefined(typeof(ClrTextMode), key))
                {
                    clrShowMode = (ClrTextMode)key;
                }
            }
            parmRow = Data.TSysParm.FindByParmId("C0111");
            if (null != parmRow)
            {
                int key = Convert.ToInt32(parmRow.ParmValue.Trim());
                if (Enum.IsDefined(typeof(SizeTextMode), key))
                {
                    szShowMode = (SizeTextMode)key;
                }
            }
        }
        /// <summary>
        /// Finds the bound table the same way as the other helpers. AcceptChanges marks every row
        /// Unchanged, so the refresh, save and close checks, which call GetChanges, count only
        /// edits made after loading.
        /// </summary>
        private void SetDataStatus()
        {
            DataTable table = null;
            if (ListGrid.DataSource is DataTable)
            {
                table = ListGrid.DataSource as DataTable;
            }
            else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
            {
                DataSet ds = ListGrid.DataSource as DataSet;
                table = ds.Tables[ListGrid.DataMember];
            }
            if (null != table) table.AcceptChanges();
        }
        /// <summary>
        /// The base hides the input panel, the import and export buttons and the quick-query
        /// drop-down. It then builds the style lookup grid, lets the subclass bind data, applies
        /// the presenter and sets the enable and read-only rules. An override that skips base must
        /// do these steps itself.
        /// </summary>
        protected virtual void Form_LoadEvent(object sender, EventArgs e)
        {
            panelInput.Visible = false;

            buttonImport.Visible = false;
            buttonExport.Visible = false;

            toolStripDropDownButton1.Visible = false;

            InitInputPanelGrid();
            SetFormDataSource();
            DoPresenter();
            InitControl();
        }
        /// <summary>
        /// Exclusion names are disabled (flag false) on controls and toolbar items, while inclusion
        /// names make grid columns editable (flag true); both lists come from overridable methods
        /// that depend on CurrentState.
        /// </summary>
        protected void InitControl()
        {
            string excludeStr = GetConrolExclude();
            SetControlExclude(excludeStr, false);
            string inStr = GetGridInclude();
            SetGridInclude(inStr, true);
        }
        /// <summary>
        /// 设定界面控件是否有效
        /// </summary>
        /// <param name="exStr"></param>
        /// <param name="exFlag"></param>
        protected void SetControlExclude(string exStr, bool exFlag)
        {
            // Blank input does nothing. The control-level work is handed to BillHeadControlBase,
            // and this method then disables matching toolbar items itself.
            if (null == exStr || exStr.Trim() == "") return;
            BillHeadControlBase.SetControlExclude(this, exStr, exFlag);
            // Wrapping in commas makes Contains match whole names only: "BillNo,Orig" becomes
            // ",BillNo,Orig,", which contains ",ORIG," but not ",ORI," once both are upper-cased.
            // "$ALL" is left unwrapped and so matches no toolbar item name.
            if (exStr.ToUpper() != "$ALL")
            {
                if (exStr.Substring(0, 1) != ",")
                    exStr = "," + exStr;
                if (exStr.Substring(exStr.Length - 1, 1) != ",")
                    exStr = exStr + ",";
            }
            string temp;
            foreach (ToolStripItem tempCtl in myToolStrip1.Items)
            {
                temp = "," + tempCtl.Name + ",";
                if (exStr.ToUpper().Contains(temp.ToUpper()))
                {
                    tempCtl.Enabled = exFlag;
                }
            }
        }

        /// <summary>
        /// 设定grid哪些列有效时需要编辑
        /// </summary>
        /// <param name="inStr"></param>
        /// <param name="inFlag"></param>
        protected void SetGridInclude(string inStr, bool inFlag)
        {
            // Same comma wrapping and case-insensitive match as SetControlExclude, but against
            // grid column field names. Matched columns get ReadOnly set to the opposite of inFlag.
            // When inFlag is true they are also shown with a blue header, light-yellow cells and
            // blue text; unmatched columns are left as they were.
            if (null == inStr || inStr.Trim() == "") return;
            if (inStr.Substring(0, 1) != ",")
                inStr = "," + inStr;
            if (inStr.Substring(inStr.Length - 1, 1) != ",")
                inStr = inStr + ",";
            string temp;
            for (int i = 0; i < this.gridView1.Columns.Count; i++)
            {
                temp = "," + this.gridView1.Columns[i].FieldName + ",";
                if (inStr.ToUpper().Contains(temp.ToUpper()))
                {
                    this.gridView1.Columns[i].OptionsColumn.ReadOnly = !inFlag;
                    if (inFlag)
                    {
                        this.gridView1.Columns[i].AppearanceHeader.ForeColor = Color.Blue;
                        this.gridView1.Columns[i].AppearanceCell.BackColor = Color.LightYellow;
                        this.gridView1.Columns[i].AppearanceCell.ForeColor = Color.Blue;
                    }
                }
            }
        }

        /// <summary>
        /// 获得界面控件排除规则字符串
        /// </summary>
        /// <returns></returns>
        protected virtual string GetConrolExclude()
        {
            // AddNew returns "$ALL". Return gives "BillNo,Orig,Dest". Every other state, including
            // unlisted ones, gives "BillNo".
            string excludeStr = "BillNo";
            switch (CurrentState)
            {
                case BillOperationState.AddNew:
                    return "$ALL";
                case BillOperationState.Edit:
                    break;
                case BillOperationState.Return:
                    excludeStr += ",Orig,Dest";
                    break;
                case BillOperationState.Submit:
                    break;
                case BillOperationState.Confirm:
                    break;
                case BillOperationState.Cancel:
                    break;
                case BillOperationState.Charge:
                    break;
                case BillOperationState.Remand:
                    break;
                default:
                    break;
            }
            return excludeStr;
        }
        /// <summary>
        /// 获得界面grid排除规则字符串
        /// </summary>
        /// <returns></returns>
        protected virtual string GetGridInclude()
        {
            // The base returns an empty string in every state, so SetGridInclude exits at once;
            // subclasses list the editable field names here.
            string inStr = "";
            switch (CurrentState)
            {
                case BillOperationState.AddNew:
                    return "";
                case BillOperationState.Edit:
                    break;
                case BillOperationState.Return:
                    break;
                case BillOperationState.Submit:
                    break;
                case BillOperationState.Confirm:
                    break;
                case BillOperationState.Cancel:
                    break;
                case BillOperationState.Charge:
                    break;
                case BillOperationState.Remand:
                    break;
                default:
                    break;
            }
            return inStr;
        }

        protected virtual BillStatusEnum SelectedBillStatus
        {
            get
            {
                // Default status for subclasses that do not track a selected status.
                return BillStatusEnum.Orignal;
            }
        }
        /// <summary>
        /// 设置功能按键的启用或者禁止
        /// </summary>
        protected virtual void SetAllProcessButtons()
        {

        }

        private void InitInputPanelGrid()
        {
            // Without the cached style data, the hidden lookup grid is not built and the barcode
            // control gets no ViewStyle.
            MyStyleData model = SharedData.DataCacheTDefStyle;
            if (null == model) return;

            // Columns are cleared first so that repeated calls do not stack duplicate columns. The
            // four columns are style, name, suggested retail price and original factory code,
            // taken from the cached style table's schema.
            myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxColumn(model.TDefStyle.StyleColumn.ColumnName, "款号", 100);
            myDataGridView1.AddTextBoxColumn(model.TDefStyle.StyleNameColumn.ColumnName, "品名", 100);
            myDataGridView1.AddTextBoxColumn(model.TDefStyle.DPriceColumn.ColumnName, "建议零售价", 80);
            myDataGridView1.AddTextBoxColumn(model.TDefStyle.OuterNoColumn.ColumnName, "原厂编码", 100);

            // The hidden grid is bound to the cached style table and handed to the barcode control
            // as its ViewStyle.
            myDataGridView1.MyDataSource.DataSource = model;
            myDataGridView1.MyDataSource.DataMember = model.TDefStyle.TableName;

            skuInputControl1.ViewStyle = myDataGridView1;
        }


        #region 工具栏输入按钮状态
        /// <summary>
        /// The checks below are separate if statements, not one chain, except where noted; since
        /// only one item is clicked, at most one branch acts.
        /// </summary>
        private void myToolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.buttonRefresh)
            {
                // In Edit or Return state, refreshing would throw away edits, so the user is asked
                // first. The dialog defaults to Cancel (Button2). If no table is bound, the click
                // is ignored.
                if (this.CurrentState == BillOperationState.Edit || this.CurrentState == BillOperationState.Return)
                {
                    DataTable table = null;
                    if (ListGrid.DataSource is DataTable)
                    {
                        table = ListGrid.DataSource as DataTable;
                    }
                    else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
                    {
                        DataSet ds = ListGrid.DataSource as DataSet;
                        table = ds.Tables[ListGrid.DataMember];
                    }
                    if (null == table) return;
                    // GetChanges is taken from a copy, so the bound table's row states are read
                    // without being touched.
                    DataTable changes = table.Copy().GetChanges();
                    if (null == changes || changes.Rows.Count == 0)
                    {
                    }
                    else if (MessageBox.Show("数据发生改变，刷新将丢掉修改的数据，\r\n确认刷新吗?", "系统提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        ButtonRefreshClicked(sender, e);
                }
                else
                    ButtonRefreshClicked(sender, e);
            }
            if (e.ClickedItem == this.buttonMultiInput)
            {
                ButtonMultiInputClicked(sender, e);
            }
            if (e.ClickedItem == this.buttonDelete)
            {
                ButtonDeleteClicked(sender, e);
            }
            if (e.ClickedItem == this.buttonAutoFill)
            {
                ButtonAutoFillClicked(sender, e);
            }
            if(e.ClickedItem==this.buttonSave)
            {
                // WaitingCursor is disposed at the end of the using block. The button stays
                // disabled while the save runs so that a second click cannot start it again, and
                // the finally block turns it back on.
                using (WaitingCursor waiting = new WaitingCursor(this))
                {
                    try
                    {
                        buttonSave.Enabled = false;
                        // Focus moves into the barcode box and away from any open grid editor
                        // before the pending changes are inspected.
                        skuInputControl1.textSku.Focus();
                        skuInputControl1.textSku.Select();
                        if (this.CurrentState == BillOperationState.Edit || this.CurrentState == BillOperationState.Return)
                        {
                            DataTable table = null;
                            if (ListGrid.DataSource is DataTable)
                            {
                                table = ListGrid.DataSource as DataTable;
                            }
                            else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
                            {
                                DataSet ds = ListGrid.DataSource as DataSet;
                                table = ds.Tables[ListGrid.DataMember];
                            }
                            if (null == table) return;
                            DataTable changes = table.Copy().GetChanges();
                            if (null == changes || changes.Rows.Count == 0)
                            {
                            }
                            else
                            {
                                // Walks backwards because Delete on a newly added row removes it
                                // from Rows at once; going backwards keeps the indices of rows not
                                // yet visited stable.
                                for (int i = table.Rows.Count - 1; i >= 0; i--)
                                {
                                    // Reading a field of a row that is already deleted throws, so
                                    // those rows are skipped.
                                    if (table.Rows[i].RowState == DataRowState.Deleted)
                                    {
                                        continue;
                                    }

                                    // For the first of these two DirId values a row is dropped
                                    // when QtyOut is 0; for the second, when QtyIn is 0. Either
                                    // way the general quantity-column check below is skipped for
                                    // that row.
                                    if (ItemData.DirId == "A1701001")//采退单
                                    {
                                        if (Convert.ToInt32(table.Rows[i]["QtyOut"]) == 0)
                                            table.Rows[i].Delete();
                                        continue;
                                    }
                                    if (ItemData.DirId == "A1701002")//销退单
                                    {
                                        if (Convert.ToInt32(table.Rows[i]["QtyIn"]) == 0)
                                            table.Rows[i].Delete();
                                        continue;
                                    }

                                    // For other bills, the first column in
                                    // BillQtyColHelper.QtyColList that the table has decides the
                                    // row: a value of 0 deletes it, and break stops further
                                    // columns being tried. For a list [Qty, QtyIn] with both
                                    // present, only Qty is checked.
                                    for (int j = 0; j < BillQtyColHelper.QtyColList.Count; j++)
                                    {
                                        if (table.Columns.Contains(BillQtyColHelper.QtyColList[j]))
                                        {
                                            if (Convert.ToInt32(table.Rows[i][BillQtyColHelper.QtyColList[j]]) == 0)
                                                table.Rows[i].Delete();
                                            break;
                                        }
                                    }
                                }
                                // If pruning leaves no visible rows, the save hook is not called;
                                // the finally block still re-enables the button.
                                if(this.gridView1.RowCount==0)
                                {
                                    MsgBoxHelper.ShowInformation("单据有效明细不能为0!");
                                    return;
                                }
                            }
                        }
                        // Reached when there were no changes, when the state is not Edit or
                        // Return, or after pruning left rows.
                        ButtonSaveClicked(sender, e);
                    }
                    finally
                    {
                        // The button is re-enabled only while IsActivated is true.
                        if (this.IsActivated) 
                            buttonSave.Enabled = true;
                    }
                }
            }
            if (e.ClickedItem == this.buttonCharge)
            {
                // Uses the same disable, call and re-enable pattern as save, but without the
                // zero-quantity pruning.
                using (WaitingCursor waiting = new WaitingCursor(this))
                {
                    try
                    {
                        buttonCharge.Enabled = false;
                        ButtonChargeClicked(sender, e);
                    }
                    finally
                    {
                        if (this.IsActivated) 
                            buttonCharge.Enabled = true;
                    }
                }
            }
            if (e.ClickedItem == this.buttonAccept)
            {
                using (WaitingCursor waiting = new WaitingCursor(this))
                {
                    try
                    {
                        buttonAccept.Enabled = false;
                        ButtonAcceptClicked(sender, e);
                    }
                    finally
                    {
                        if (this.IsActivated) 
                            buttonAccept.Enabled = true;
                    }
                }
            }
            else if (e.ClickedItem == this.buttonFileImport)
            {
                ButtonFileImportClicked(sender, e);
            }
            else if (e.ClickedItem == this.buttonBatchInput)
            {
                ButtonBatchInputClicked(sender, e);
            }
            if (e.ClickedItem == this.buttonImport)
            {
                ButtonImportClicked(sender, e);
            }
            if (e.ClickedItem == this.buttonExport)
            {
                ButtonExportClicked(sender, e);
            }
        }
        protected virtual void ButtonRefreshClicked(object sender, EventArgs e)
        {
        }
        protected virtual void ButtonMultiInputClicked(object sender, EventArgs e)
        {

        }
        protected virtual void ButtonDeleteClicked(object sender, EventArgs e)
        {

        }
        protected virtual void ButtonAutoFillClicked(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The base save, charge and accept hooks only call GetEditData to move the focused row;
        /// subclasses add the real work after or instead of it.
        /// </summary>
        protected virtual void ButtonSaveClicked(object sender, EventArgs e)
        {
            GetEditData();
        }
        protected virtual void ButtonChargeClicked(object sender, EventArgs e)
        {
            GetEditData();
        }
        protected virtual void ButtonAcceptClicked(object sender, EventArgs e)
        {
            GetEditData();
        }

        /// <summary>
        /// 声明SkuFileImportEvent类型的事件
        /// </summary>
        public event EventHandler<SkuFileImportEventArgs> SkuFileImportEvent;
        /// <summary>
        /// Does nothing when there are no subscribers. When called off the UI thread, Invoke runs
        /// the handlers on the UI thread and waits for them, then returns so they are not run a
        /// second time.
        /// </summary>
        public void RaiseEvent_SkuFileImportEvent(SkuFileImportEventArgs e)
        {
            if (null == SkuFileImportEvent) return;
            if (this.InvokeRequired)
            {
                this.Invoke(SkuFileImportEvent, this, e);
                return;
            }
            SkuFileImportEvent(this, e);
        }

        /// <summary>
        /// 条码文件导入按钮点击时调用的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ButtonFileImportClicked(object sender, EventArgs e)
        {
            // fileImptMode is treated as flags: the Text bit wires the barcode-file handler and
            // the Excel bit the spreadsheet handler, so Text|Excel wires both. The default is Text
            // only.
            SkuFileImportForm ifrm = new SkuFileImportForm();
            if ((fileImptMode & DetFileImportMode.Text) > 0)
            {
                ifrm.FileImportedEvent += new EventHandler<FileImportedEventArgs>(ifrm_FileImportedEvent);
            }
            if ((fileImptMode & DetFileImportMode.Excel) > 0)
            {
                ifrm.ExcelImportedEvent += new EventHandler<ExcelImportedEventArgs>(ifrm_ExcelImportedEvent);
            }
            ifrm.ShowDialog();
        }

        private void ifrm_ExcelImportedEvent(object sender, ExcelImportedEventArgs e)
        {
            Event_ExcelImportedEvent(sender, e);
        }
        /// <summary>
        /// Empty hook for spreadsheet imports; the base adds no rows from them.
        /// </summary>
        protected virtual void Event_ExcelImportedEvent(object sender, ExcelImportedEventArgs e)
        {
        }

        /// <summary>
        /// 条码导入时调用的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ifrm_FileImportedEvent(object sender, FileImportedEventArgs e)
        {
            // A null table ends the import. Otherwise the barcode control is switched to SkuScan
            // mode and its quantity-confirm box is unchecked before rows are fed in.
            if (null == e.table) return;

            skuInputControl1.InputMode = SkuInputMode.SkuScan;
            skuInputControl1.checkQtyCfrm.Checked = false;
            if (null != e.progress)
            {
                // The progress bar runs from 0 to the table's row count and the label starts at
                // "0/N". DoEvents lets the label repaint while this loop keeps the UI thread busy.
                e.progress.Maximum = e.table.Rows.Count;
                e.progress.Minimum = 0;
                e.progress.Value = 0;
            }
            if (null != e.lblprogress)
            {
                e.lblprogress.Text = "0/" + e.table.Rows.Count.ToString();
                Application.DoEvents();
            }
            // Each row that is not deleted is entered as if scanned: its Sku and Qty are put into
            // the barcode control and an Enter key is simulated. That goes straight to the
            // control's handler, so textSku_PreKeyDown is not consulted.
            for (int i = 0; i < e.table.Rows.Count; i++)
            {
                DataRow row = e.table.Rows[i];
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                skuInputControl1.textSku.Text = row[ONLYSKUCOL].ToString();
                skuInputControl1.textQty.Value = int.Parse(row["Qty"].ToString());
                KeyEventArgs ke = new KeyEventArgs(Keys.Enter);
                skuInputControl1.textSku_KeyDown(this, ke);
                if (null != e.progress) //进度条
                {
                    e.progress.Value = i + 1;
                }
                if (null != e.lblprogress)//标签
                {
                    e.lblprogress.Text = ((i + 1)).ToString() + "/" + e.table.Rows.Count.ToString();
                    Application.DoEvents();
                }
            }
            // The quantity box is put back to 1 so that the next manual scan counts one item.
            skuInputControl1.textQty.Value = 1;

            StringBuilder sb = new StringBuilder();
            sb.Append("成功导入条码数：" + e.table.Rows.Count.ToString());
            // The summary also lists barcodes the import form reported as unknown or with
            // unreadable quantities, using the event's own formatting helper.
            if (e.notExistList.Count > 0)
            {
                sb.Append("\n不存在条码：" + e.GetStringFormList(e.notExistList));
            }
            if (e.wrongQtyList.Count > 0)
            {
                sb.Append("\n读取出错条码:" + e.GetStringFormList(e.wrongQtyList));
            }
            MsgBoxHelper.ShowInformation(sb.ToString());

            // Subscribers are told after all rows have gone through the barcode control, and they
            // receive that control.
            SkuFileImportEventArgs ce = new SkuFileImportEventArgs(this.skuInputControl1);
            RaiseEvent_SkuFileImportEvent(ce);
        }

        /// <summary>
        /// 条码批量录入界面显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ButtonBatchInputClicked(object sender, EventArgs e)
        {
            // The batch form does its work through BatchInputEvent while it is open; after an OK
            // result it is closed.
            BatchInputForm bfrm = new BatchInputForm();
            bfrm.BatchInputEvent += new EventHandler<BatchInputEventArgs>(bfrm_BatchInputEvent);
            if (bfrm.ShowDialog() == DialogResult.OK)
            {
                bfrm.Close();
            }
        }

        /// <summary>
        /// 批量录入完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bfrm_BatchInputEvent(object sender, BatchInputEventArgs e)
        {
            // A null result is ignored. Each SKU and quantity pair goes through the same simulated
            // Enter path as file import, and the quantity box is reset to 1 after each entry, not
            // only at the end.
            if (null == e.ResultSkuQty) return;
            skuInputControl1.InputMode = SkuInputMode.SkuScan;
            skuInputControl1.checkQtyCfrm.Checked = false;

            foreach (KeyValuePair<string, int> kvp in e.ResultSkuQty)
            {
                skuInputControl1.textSku.Text = kvp.Key;
                skuInputControl1.textQty.Value = kvp.Value;
                KeyEventArgs ke = new KeyEventArgs(Keys.Enter);
                skuInputControl1.textSku_KeyDown(this, ke);
                skuInputControl1.textQty.Value = 1;
            }
        }

        protected virtual void ButtonImportClicked(object sender, EventArgs e)
        {
        }
        protected virtual void ButtonExportClicked(object sender, EventArgs e)
        {
        }
        private void GetEditData()
        {
            // With no rows there is nothing to commit. Otherwise the focused row moves to the next
            // row, or from the last row back to the first. Changing the focused row ends the
            // current row's edit so that typed values reach the DataTable.
            if (gridView1.RowCount < 1) return;
            if (gridView1.FocusedRowHandle < gridView1.RowCount - 1)
            {
                gridView1.MoveNext();
            }
            else
            {
                gridView1.MoveFirst();
            }
        }
        #endregion

        #region 自动加列样式颜色尺码
        #region 事件
        private void gridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // The subclass hook runs first. The rest applies only when the grid is bound to a
            // DataSet, because a bare DataTable source makes the cast null.
            ExGrid_CustomDisplay(sender, e);
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (null == ds) return;
            DataTable table = ds.Tables[myDExGridControl1.DataMember];
            if (null == table) return;
            // An empty MyStyleData instance is used only for its schema column names, to find the
            // colour and size columns.
            MyStyleData model = new MyStyleData();
            if (table.Columns.Contains(model.TDefSku.ClrColumn.ColumnName))
            {
                MyColorData clrData = SharedCacheData.GetValue<MyColorData>("MyColorCache");
                if (null != clrData)
                {
                    // ClrName shows the colour name and ClrIdName shows id plus name. Any other
                    // mode leaves the cell's text as it was.
                    switch (clrShowMode)
                    {
                        case ClrTextMode.ClrName:
                            XtraGridConvert.SetExGridColumnView(
                                e
                                , model.TDefSku.ClrColumn.ColumnName
                                , clrData.TDefClr
                                , clrData.TDefClr.ClrColumn.ColumnName
                                , clrData.TDefClr.ClrNameColumn.ColumnName
                                , XtraGridConvert.GridCustomDisplayMode.Name);
                            break;
                        case ClrTextMode.ClrIdName:
                            XtraGridConvert.SetExGridColumnView(
                                e
                                , model.TDefSku.ClrColumn.ColumnName
                                , clrData.TDefClr
                                , clrData.TDefClr.ClrColumn.ColumnName
                                , clrData.TDefClr.ClrNameColumn.ColumnName
                                , XtraGridConvert.GridCustomDisplayMode.IDName);
                            break;
                        default:
                            break;
                    }
                }
            }
            if (table.Columns.Contains(model.TDefSku.SizeColumn.ColumnName))
            {
                MySizeData szData = SharedCacheData.GetValue<MySizeData>("MySizeCache");
                // A missing size cache ends the handler here; colour text has already been set by
                // this point.
                if (null == szData) return;
                switch (szShowMode)
                {
                    case SizeTextMode.SizeName:
                        XtraGridConvert.SetExGridColumnView(
                            e
                            , model.TDefSku.SizeColumn.ColumnName
                            , szData.TDefSize
                            , szData.TDefSize.SizeColumn.ColumnName
                            , szData.TDefSize.SizeNameColumn.ColumnName
                            , XtraGridConvert.GridCustomDisplayMode.Name);
                        break;
                    case SizeTextMode.SizeIdName:
                        XtraGridConvert.SetExGridColumnView(
                            e
                            , model.TDefSku.SizeColumn.ColumnName
                            , szData.TDefSize
                            , szData.TDefSize.SizeColumn.ColumnName
                            , szData.TDefSize.SizeNameColumn.ColumnName
                            , XtraGridConvert.GridCustomDisplayMode.IDName);
                        break;
                    default:
                        break;
                }
            }
        }

        private void BillFormDetExBase_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.gridView1.FocusedRowHandle >= 0)
            {
                ExGrid_DoubleClick(sender, e);
            }
        }
        #endregion
        #region 处理函数
        /// <summary>
        /// Returns false when no table is bound and true otherwise, even if the table has no SKU
        /// column, in which case it is left untouched. Missing style, name, colour, size, discount
        /// and dprice columns are added. DataColumnCollection lookups ignore case when the match is
        /// unique, so "discount" and "Discount" refer to the same column.
        /// </summary>
        protected bool AddColumnStyleClrSize()
        {
            DataTable table = null;
            if (ListGrid.DataSource is DataTable)
            {
                table = ListGrid.DataSource as DataTable;
            }
            else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
            {
                DataSet ds = ListGrid.DataSource as DataSet;
                table = ds.Tables[ListGrid.DataMember];
            }
            if (null == table) return false;

            // Four cached sets are used: current styles, dated-out styles, current SKUs and
            // dated-out SKUs. Each lookup tries the current set first and the dated-out one
            // second.
            MyStyleData basisData = SharedData.DataCacheTDefStyle;
            MyStyleData basisDataOut = SharedData.DataCacheTDefStyleOutDate;
            MyStyleData basisDataSku = SharedData.DataCacheTDefSku;
            MyStyleData basisDataSkuOut = SharedData.DataCacheTDefSkuOutDate;

            if (!table.Columns.Contains(basisDataSku.TDefSku.SkuColumn.ColumnName)) return true;
            if (!table.Columns.Contains(basisDataSku.TDefSku.StyleColumn.ColumnName))
            {
                table.Columns.Add(basisDataSku.TDefSku.StyleColumn.ColumnName, basisData.TDefSku.StyleColumn.DataType);
            }
            if (!table.Columns.Contains(basisData.TDefStyle.StyleNameColumn.ColumnName))
            {
                table.Columns.Add(basisData.TDefStyle.StyleNameColumn.ColumnName, basisData.TDefStyle.StyleNameColumn.DataType);
            }
            if (!table.Columns.Contains(basisDataSku.TDefSku.ClrColumn.ColumnName))
            {
                table.Columns.Add(basisDataSku.TDefSku.ClrColumn.ColumnName, basisData.TDefSku.ClrColumn.DataType);
            }
            if (!table.Columns.Contains(basisDataSku.TDefSku.SizeColumn.ColumnName))
            {
                table.Columns.Add(basisDataSku.TDefSku.SizeColumn.ColumnName, basisData.TDefSku.SizeColumn.DataType);
            }
            if (!table.Columns.Contains("discount"))
            {
                table.Columns.Add("discount", typeof(double));
            }
            if (!table.Columns.Contains("dprice"))
            {
                table.Columns.Add("dprice", typeof(decimal));
            }
            foreach (DataRow row in table.Rows)
            {
                // Rows that already have a style are skipped, so a rebind does not look up rows
                // that were filled earlier.
                if (row[basisDataSku.TDefSku.StyleColumn.ColumnName].ToString().Length > 0)
                {
                    continue;
                }
                MyStyleData.TDefSkuRow skuRow
                    = basisDataSku.TDefSku.FindBySku(row[basisData.TDefSku.SkuColumn.ColumnName].ToString());
                if (null == skuRow)
                {
                    skuRow = basisDataSkuOut.TDefSku.FindBySku(row[basisData.TDefSku.SkuColumn.ColumnName].ToString());
                }
                if (null == skuRow)
                {
                    continue;
                }
                MyStyleData.TDefStyleRow styleRow = basisData.TDefStyle.FindByStyle(skuRow[basisData.TDefSku.StyleColumn.ColumnName].ToString());
                if (null == styleRow)
                {
                    styleRow = basisDataOut.TDefStyle.FindByStyle(skuRow[basisData.TDefSku.StyleColumn.ColumnName].ToString());
                }
                // If no style row was found, reading it throws after the style code has already
                // been written. The catch logs this, and that row's name, colour, size and price
                // stay empty.
                try
                {
                    row[basisData.TDefSku.StyleColumn.ColumnName] = skuRow[basisData.TDefSku.StyleColumn.ColumnName];
                    row[basisData.TDefStyle.StyleNameColumn.ColumnName] = styleRow[basisData.TDefStyle.StyleNameColumn.ColumnName];
                    row[basisData.TDefSku.ClrColumn.ColumnName] = skuRow[basisData.TDefSku.ClrColumn.ColumnName];
                    row[basisData.TDefSku.SizeColumn.ColumnName] = skuRow[basisData.TDefSku.SizeColumn.ColumnName];
                    row[basisData.TDefStyle.DPriceColumn.ColumnName] = styleRow[basisData.TDefStyle.DPriceColumn.ColumnName];

                }
                catch (Exception exp)
                {
                    LogHelper.RunLogger(exp.Message, exp);
                }

            }

            // A second pass sets Discount to FPrice / DPrice rounded to 4 places for every row;
            // for example DPrice 200 and FPrice 150 give 0.75. A zero DPrice gives 0, and any
            // per-row error, such as a missing FPrice column, is ignored.
            foreach (DataRow row in table.Rows)
            {
                try
                {
                    decimal dprice = 0;
                    Decimal.TryParse(row[COLDprice].ToString(), out dprice);
                    decimal fprice = 0;
                    Decimal.TryParse(row[COLFPrice].ToString(), out fprice);
                    row[COLDiscount] = Decimal.Round(dprice == 0 ? 0 : fprice / dprice, 4);
                }
                catch
                { }
            }
            // Commits every pending change in the table, not only the fills made here, so none of
            // them count as unsaved edits afterwards.
            table.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Single-row version, for a newly added row. Unlike the table version it always sets
        /// discount to 1, fills dprice from the style's suggested price and does not call
        /// AcceptChanges. It returns false when the SKU is in neither SKU cache.
        /// </summary>
        protected bool AddColumnStyleClrSize(DataRow row)
        {
            DataTable table = null;
            if (ListGrid.DataSource is DataTable)
            {
                table = ListGrid.DataSource as DataTable;
            }
            else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
            {
                DataSet ds = ListGrid.DataSource as DataSet;
                table = ds.Tables[ListGrid.DataMember];
            }
            if (null == table) return false;

            MyStyleData basisData = SharedData.DataCacheTDefStyle;
            MyStyleData basisDataOut = SharedData.DataCacheTDefStyleOutDate;
            MyStyleData basisDataSku = SharedData.DataCacheTDefSku;
            MyStyleData basisDataSkuOut = SharedData.DataCacheTDefSkuOutDate;

            if (!table.Columns.Contains(basisData.TDefSku.SkuColumn.ColumnName)) return true;
            if (!table.Columns.Contains(basisData.TDefSku.StyleColumn.ColumnName))
            {
                table.Columns.Add(basisData.TDefSku.StyleColumn.ColumnName, basisData.TDefSku.StyleColumn.DataType);
            }

            if (!table.Columns.Contains(basisData.TDefStyle.StyleNameColumn.ColumnName))
            {
                table.Columns.Add(basisData.TDefStyle.StyleNameColumn.ColumnName, basisData.TDefStyle.StyleNameColumn.DataType);
            }

            if (!table.Columns.Contains(basisData.TDefSku.ClrColumn.ColumnName))
            {
                table.Columns.Add(basisData.TDefSku.ClrColumn.ColumnName, basisData.TDefSku.ClrColumn.DataType);
            }

            if (!table.Columns.Contains(basisData.TDefSku.SizeColumn.ColumnName))
            {
                table.Columns.Add(basisData.TDefSku.SizeColumn.ColumnName, basisData.TDefSku.SizeColumn.DataType);
            }

            if (!table.Columns.Contains("discount"))
            {
                table.Columns.Add("discount", typeof(double));
            }
            // Set before the style check, so even a row that already has a style gets discount 1.
            row["discount"] = 1;

            if (!table.Columns.Contains("dprice"))
            {
                table.Columns.Add("dprice", typeof(decimal));
            }

            if (row[basisData.TDefSku.StyleColumn.ColumnName].ToString().Length > 0) return true;
            MyStyleData.TDefSkuRow skuRow
                = basisDataSku.TDefSku.FindBySku(row[basisData.TDefSku.SkuColumn.ColumnName].ToString());
            if (null == skuRow)
            {
                skuRow = basisDataSkuOut.TDefSku.FindBySku(row[basisData.TDefSku.SkuColumn.ColumnName].ToString());
            }
            if (null == skuRow) return false;
            MyStyleData.TDefStyleRow styleRow = basisData.TDefStyle.FindByStyle(skuRow[basisData.TDefSku.StyleColumn.ColumnName].ToString());
            if (null == styleRow)
            {
                styleRow = basisDataOut.TDefStyle.FindByStyle(skuRow[basisData.TDefSku.StyleColumn.ColumnName].ToString());
            }
            try
            {
                row[basisData.TDefSku.StyleColumn.ColumnName] = skuRow[basisData.TDefSku.StyleColumn.ColumnName];
                row[basisData.TDefStyle.StyleNameColumn.ColumnName] = styleRow[basisData.TDefStyle.StyleNameColumn.ColumnName];
                row[basisData.TDefSku.ClrColumn.ColumnName] = skuRow[basisData.TDefSku.ClrColumn.ColumnName];
                row[basisData.TDefSku.SizeColumn.ColumnName] = skuRow[basisData.TDefSku.SizeColumn.ColumnName];
                row["dprice"] = styleRow[basisData.TDefStyle.DPriceColumn.ColumnName];
            }
            catch (Exception exp)
            {
                LogHelper.RunLogger(exp.Message, exp);
            }
            return true;
        }
        #endregion
        #endregion

        protected virtual void ExGrid_CustomDisplay(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {

        }
        protected virtual void ExGrid_DoubleClick(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Empty hook where subclasses bind myDExGridControl1; it runs before the presenter and the
        /// enable rules are applied.
        /// </summary>
        protected virtual void SetFormDataSource()
        {
        }


        protected GridView gridView1
        {
            get { return myDExGridControl1.MainGridView1; }
        }

        protected GridView gridViewOnlySku
        {
            get { return myDExGridControl2.MainGridView1; }
        }
         
        /// <summary>
        /// 单据唯一码数据表标识
        /// </summary>
        protected virtual string OnlyDataMark
        {
            // Name of the unique-code master table; when empty, OlyBillHelper decides from it and
            // the state whether unique codes are in use.
            get { return string.Empty; }
        }

        /// <summary>
        /// 单据唯一码明细数据表标识
        /// </summary>
        protected virtual string OnlyDataDetMark
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 单据预设数量列（当存在确认数量）
        /// </summary>
        protected virtual string OnlyPreQtyCol
        {
            // Pre-set quantity column. Together with OnlyQtyCol it limits scans in Charge and
            // Confirm states; both must be non-empty for the limit to apply.
            get { return string.Empty; }
        }

        /// <summary>
        /// 单据数量列
        /// </summary>
        protected virtual string OnlyQtyCol
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// 判断单据是否使用唯一码功能
        /// </summary>
        protected bool OnlyIfUse
        {
            // Worked out again on each read from OnlyDataMark and the current CurrentState.
            get { return OlyBillHelper.GetOlyUse(OnlyDataMark, CurrentState); }
        }

        /// <summary>
        /// 唯一码Form初始化
        /// </summary>
        private void OnlyInit()
        {
            // When unique codes are used, the unique-code grid gets one column per OnlyCols entry,
            // and missing columns are added to the detail table as untyped string columns. The
            // barcode control is switched to unique-code mode, and the tab stays only for the MS
            // subsystem.
            if (OnlyIfUse)
            {
                gridViewOnlySku.Columns.Clear();
                for (int i = 0; i < OnlyCols.Length; i++)
                {
                    if (!OnlyData.Tables[OnlyDataDetMark].Columns.Contains(OnlyCols[i]))
                    {
                        OnlyData.Tables[OnlyDataDetMark].Columns.Add(OnlyCols[i]);
                    }
                    gridViewOnlySku.Columns.AddField(OnlyCols[i]);
                    gridViewOnlySku.Columns[OnlyCols[i]].Caption = OnlyColNames[i];
                    gridViewOnlySku.Columns[OnlyCols[i]].Visible = true;
                }
                myDExGridControl2.DataSource = OnlyData;
                myDExGridControl2.DataMember = OnlyDataDetMark;
                skuInputControl1.UseOnlySku = true;

                if (CommonGlobal.CurrentSubSystem != CommonSubSystem.MS)
                {
                    myTabControl1.TabPages.Remove(tabPageOnlySku);
                }
            }
            else
            {
                // Without unique codes the tab is removed and the SkuReturningEvent handler is
                // unhooked; the new delegate has the same target and method as the one added in
                // the constructor, so -= removes it.
                myTabControl1.TabPages.Remove(tabPageOnlySku);
                skuInputControl1.SkuReturningEvent -= new EventHandler<PreSkuTableEventArgs>(skuInputControl1_SkuReturningEvent);
            }
        }
        private void skuInputControl1_SkuReturningEvent(object sender, PreSkuTableEventArgs e)
        {
            MethodSkuReturing(e);
        }
        /// <summary>
        /// Setting e.Cancel rejects the scan. Without unique-code use every scan through this event
        /// is cancelled, though the handler is normally unhooked by OnlyInit in that case.
        /// </summary>
        protected virtual void MethodSkuReturing(PreSkuTableEventArgs e)
        {
            if (!OnlyIfUse)
            {
                e.Cancel = true;
                return;
            }
            string skuStr = e.Sku;
            string skuolyStr = e.Text;
            DataSet ds;
            DataTable dt;
            DataRow[] dra;
            int preQty;
            int qty;
            string tip;

            // In Charge and Confirm states only SKUs already on the bill may be scanned. Quotes
            // are doubled for the Select filter, and a null SKU becomes an empty string.
            if ((CurrentState == BillOperationState.Charge) || (CurrentState == BillOperationState.Confirm) )
            {
                ds = myDExGridControl1.DataSource as DataSet;
                dt = ds.Tables[myDExGridControl1.DataMember];
                dra = dt.Select(ONLYSKUCOL + "='" + (skuStr ?? string.Empty).Replace("'", "''") + "'");
                if (dra == null || dra.Length == 0)
                {
                    MsgBoxHelper.ShowInformation("单据不存在对应的条码[" + skuStr + "].");
                    e.Cancel = true;
                    return;
                }
                if (!string.IsNullOrEmpty(OnlyPreQtyCol) && !string.IsNullOrEmpty(OnlyQtyCol))
                {
                    preQty = 0;
                    qty = 0;
                    int.TryParse(dra[0][OnlyPreQtyCol].ToString(), out preQty);
                    int.TryParse(dra[0][OnlyQtyCol].ToString(), out qty);
                    // A scan is refused once the counted quantity has reached the preset: with
                    // preQty 5, a row at qty 4 accepts one more scan, while qty 5 is rejected. The
                    // message says "inbound" for Charge and "outbound" for Confirm.
                    if (qty >= preQty)
                    {
                        tip = "出库数量";
                        if(CurrentState== BillOperationState.Charge) tip = "入库数量";
                        MsgBoxHelper.ShowInformation("扫描条码[" + skuStr + "]的" + tip + "超出单据数量[" + preQty + "]的限制。");
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // A scanned text that differs from the resolved SKU (ignoring case) is taken as a
            // unique code; when they are equal, no unique-code row is recorded.
            if (e.Sku.ToUpper() != e.Text.ToUpper())
            {
                //分条码唯一码#
                string where = ONLYSKUCOL + "='" + (skuStr ?? string.Empty).Replace("'", "''") + "' and " + ONLYSKUOLYCOL + "='" + (skuolyStr ?? string.Empty).Replace("'", "''") + "'";
                // The same SKU and unique-code pair may be recorded only once per bill.
                DataRow[] rows = OnlyData.Tables[OnlyDataDetMark].Select(where);
                if (null != rows && rows.Length > 0)
                {
                    MsgBoxHelper.ShowInformation("唯一码 " + skuolyStr + " 已扫过.");
                    e.Cancel = true;
                    return;
                }
                else
                {
                    DataRow dr = OnlyData.Tables[OnlyDataDetMark].NewRow();
                    dr[ONLYMASTERIDCOL] = "NA";
                    dr[ONLYSKUCOL] = skuStr;
                    dr[ONLYSKUOLYCOL] = skuolyStr;
                    dr[ONLYBILLSTATUSCOL] = 0;
                    OnlyData.Tables[OnlyDataDetMark].Rows.Add(dr);
                    // Column widths are auto-fitted only while the grid has fewer than 10 rows.
                    if (gridViewOnlySku.RowCount < 10)
                    {
                        gridViewOnlySku.BestFitColumns();
                    }
                }
            }
        }

        /// <summary>
        /// 保存单据后保存唯一码信息
        /// </summary>
        protected void SaveOnlySku(string masterid)
        {
            // Tables other than the detail table are cleared so that only detail rows are sent,
            // and every detail row is stamped with masterid in place of the "NA" placeholder. A
            // failed remote save only shows a message.
            if (!OnlyIfUse) return;

            foreach (DataTable dt in OnlyData.Tables)
            {
                if (dt.TableName != OnlyDataDetMark)
                {
                    dt.Clear();
                }
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        row[ONLYMASTERIDCOL] = masterid;
                    }
                }
            }
            if (!SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).SaveData_OnlySku(OnlyData))
            {
                MsgBoxHelper.ShowInformation("唯一码保存失败!");
            }
        }

        /// <summary>
        /// 获取唯一码信息
        /// </summary>
        /// <param name="masterid"></param>
        protected void GetOnlySku(string masterid)
        {
            // Loads the unique codes of one bill; quotes in masterid are doubled before it goes
            // into the SQL text. Only the six listed table names trigger a fetch, so any other
            // OnlyDataDetMark leaves the table as it was.
            if (!OnlyIfUse) return;
            #region 唯一条码
            string sql="select * from "+OnlyDataDetMark+" where MasterId='"+(masterid ?? string.Empty).Replace("'", "''")+"'";
            if (OnlyDataDetMark == OnlyData.TBusPurchaseOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusPurchaseOly(sql));
            }
            else if (OnlyDataDetMark == OnlyData.TBusPurRetOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusPurRetOly(sql));
            }
            else if (OnlyDataDetMark == OnlyData.TBusSaleOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusSaleOly(sql));
            }
            else if (OnlyDataDetMark == OnlyData.TBusSalRetOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusSalRetOly(sql));
            }
            else if (OnlyDataDetMark == OnlyData.TBusRetailOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusRetailOly(sql));
            }
            else if (OnlyDataDetMark == OnlyData.TBusTranOly.TableName)
            {
                SharedConvert.ConvertDataSet(OnlyDataDetMark, OnlyData, SharedInvoke.GetInvokeType<IMyOlySku>(DataInvokeMode.RemotingNoDB).GetDataBySql_TBusTranOly(sql));
            }

            DataTable dt = OnlyData.Tables[OnlyDataDetMark];
            if (!dt.Columns.Contains(ONLYSKUCOL))
            {
                dt.Columns.Add(ONLYSKUCOL);
            }
            // The barcode is recovered by cutting OlyBillHelper.OlyLength characters off the end
            // of each unique code; if OlyLength were 4, "ABC1230001" would give "ABC123".
            foreach (DataRow dr in dt.Rows)
            {
                string olystr = dr[ONLYSKUOLYCOL].ToString();
                string skustr=olystr.Substring(0, olystr.Length - OlyBillHelper.OlyLength);
                dr[ONLYSKUCOL] = skustr;
            }
            gridViewOnlySku.BestFitColumns();
            #endregion
        }
        #endregion


        #region 矩阵显示
        /// <summary>
        /// 矩阵显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Barcode input is enabled on the detail and unique-code tabs and disabled on the
            // status and matrix tabs.
            skuInputControl1.Enabled = true;
            if (this.myTabControl1.SelectedTab == tabPage2) skuInputControl1.Enabled = false;
            if (this.myTabControl1.SelectedTab == tabPageMatrix)
            {
                skuInputControl1.Enabled = false;
                // Pivot fields are built from the detail grid's columns only on the first visit,
                // so columns added later do not appear in the matrix.
                if (isFirstMatrix)
                {
                    isFirstMatrix = false;
                    this.myPivotGridControl1.DataSource = this.myDExGridControl1.DataSource;
                    this.myPivotGridControl1.DataMember = this.myDExGridControl1.DataMember;
                    this.myPivotGridControl1.Fields.Clear();
                    for (int i = 0; i < this.myDExGridControl1.MainGridView1.Columns.Count; i++)
                    {
                        // Each grid column becomes a pivot field in the row area. Columns whose
                        // table type is Int32, Int64, float, double or decimal are moved to the
                        // data area; other types, and any lookup that throws such as a non-DataSet
                        // source, stay row fields.
                        PivotGridField field = this.myPivotGridControl1.Fields.Add(
                            this.myDExGridControl1.MainGridView1.Columns[i].FieldName
                            , DevExpress.XtraPivotGrid.PivotArea.RowArea);
                        field.Caption = this.myDExGridControl1.MainGridView1.Columns[i].Caption;
                        try
                        {
                            DataSet dataset = this.ListGrid.DataSource as DataSet;
                            DataTable table = dataset.Tables[ListGrid.DataMember];
                            DataColumn col = table.Columns[field.FieldName];
                            if (col.DataType == typeof(Int32) || col.DataType == typeof(Int64) || col.DataType == typeof(float) || col.DataType == typeof(double) || col.DataType == typeof(decimal))
                            {
                                field.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
                            }
                        }
                        catch 
                        { }
                    }

                }
                // Runs on every visit to the tab so that the pivot shows the current edits of the
                // shared data source.
                this.myPivotGridControl1.RefreshData();
            }
        }

        public SkuInputControl FindSkuCtl()
        {
            return this.skuInputControl1;
        }
        /// <summary>
        /// Depth-first search starting with ctl itself; it returns the first SkuInputControl found,
        /// or null if the subtree has none.
        /// </summary>
        private SkuInputControl FindSkuCtl(Control ctl)
        {
            SkuInputControl skuCtl = null;
            if (ctl is SkuInputControl)
            {
                skuCtl = ctl as SkuInputControl;
                return skuCtl;
            }
            if (ctl.Controls.Count > 0)
            {
                for (int i = 0; i < ctl.Controls.Count; i++)
                {
                    skuCtl = FindSkuCtl(ctl.Controls[i]);
                    if (null != skuCtl) return skuCtl;
                }
            }
            return skuCtl;
        }
        #endregion

        /// <summary>
        /// Cleared on the first visit to the matrix tab; see the pivot field set-up in
        /// myTabControl1_SelectedIndexChanged.
        /// </summary>
        bool isFirstMatrix = true;

        /// <summary>
        /// Default names of the price-calculation columns; InitUnionBand can replace them, and the
        /// cell-change and union-setting handlers read whatever names are current.
        /// </summary>
        private string COLQty = "Qty";
        private string COLDiscount = "Discount";
        private string COLFPrice = "FPrice";
        private string COLDprice = "DPrice";
        private string COLFAmount = "Amount";


        #region Cell值编辑器防止自动上下移动所获Focus行变动的机制
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            CellValueChanged(sender, e);
        }
        /// <summary>
        /// Subclasses can override this to replace the built-in recalculation. All rounding here is
        /// to 4 places for discount and 2 for money.
        /// </summary>
        protected virtual void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // The focused row moves on (or back to the first row) right after an edit. The edited
            // row is still found through e.RowHandle, so the recalculation below uses the right
            // row.
            if (gridView1.FocusedRowHandle < gridView1.RowCount - 1)
            {
                gridView1.MoveNext();
            }
            else
            {
                gridView1.MoveFirst();
            }



            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;
            // Recalculation needs the discount, suggested-price and final-price columns; without
            // any of them the edit is kept as typed.
            if (!dt.Columns.Contains(COLDiscount) || !dt.Columns.Contains(COLDprice) || !dt.Columns.Contains(COLFPrice)) return;
            DataRow dr = gridView1.GetDataRow(e.RowHandle);
            if (dr == null) return;
            decimal dprice = 0;
            decimal fprice = 0;
            decimal discount = 0;
            int qty = 0;
            if (e.Column.FieldName.ToUpper() == COLDiscount.ToUpper())
            {
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                decimal.TryParse(dr[COLFPrice].ToString(), out fprice);
                // An unreadable or negative discount is replaced by FPrice / DPrice, which undoes
                // the edit.
                if (!decimal.TryParse(e.Value.ToString(), out discount) || discount < 0)
                {
                    dr[e.Column.FieldName] = Decimal.Round(dprice == 0 ? 0 : fprice / dprice, 4);
                    return;
                }
                // With an editable FPrice, DPrice 200 and discount 0.85 give FPrice 170.00. When
                // FPrice is read-only, Amount becomes DPrice × discount × Qty instead, so 200 ×
                // 0.85 × 3 = 510.00.
                if (!dt.Columns[COLFPrice].ReadOnly)
                {
                    dr[COLFPrice] = Decimal.Round(dprice * discount, 2);
                    // With the same-style-same-price box ticked, every non-deleted row whose
                    // "style" text matches, including this one, gets the entered discount and the
                    // same FPrice.
                    if (myCheckBoxOneStylePrice.Checked)
                    {
                        foreach (DataRow _dr in dt.Rows)
                        {
                            if (_dr.RowState == DataRowState.Deleted) continue;
                            if (_dr["style"].ToString() != dr["style"].ToString()) continue;
                            _dr[COLDiscount] = discount;
                            _dr[COLFPrice] = Decimal.Round(dprice * discount, 2);
                        }
                    }
                }
                else
                {
                    int.TryParse(dr[COLQty].ToString(), out qty);
                    dr[COLFAmount] = Decimal.Round(dprice * discount * qty, 2);
                }
            }

            if (e.Column.FieldName.ToUpper() == COLFPrice.ToUpper())
            {
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                decimal.TryParse(dr[COLDiscount].ToString(), out discount);
                // An unreadable or negative price is replaced by DPrice × Discount. Otherwise
                // Discount = FPrice / DPrice, so 150 against 200 gives 0.75, and with the box
                // ticked the price and discount are copied to same-style rows.
                if (!decimal.TryParse(e.Value.ToString(), out fprice) || fprice < 0)
                {
                    dr[e.Column.FieldName] = Decimal.Round(dprice * discount, 2);
                    return;
                }
                dr[COLDiscount] = Decimal.Round(dprice == 0 ? 0 : fprice / dprice, 4);
                if (myCheckBoxOneStylePrice.Checked)
                {
                    foreach (DataRow _dr in dt.Rows)
                    {
                        if (_dr.RowState == DataRowState.Deleted) continue;
                        if (_dr["style"].ToString() != dr["style"].ToString()) continue;
                        _dr[COLDiscount] = Decimal.Round(dprice == 0 ? 0 : fprice / dprice, 4);
                        _dr[COLFPrice] = fprice;
                    }
                }
            }

            if (e.Column.FieldName.ToUpper() == COLFAmount.ToUpper())
            {
                decimal famount = 0;
                qty = 0;
                int.TryParse(dr[COLQty].ToString(), out qty);
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                decimal.TryParse(dr[COLFPrice].ToString(), out fprice);
                decimal.TryParse(dr[COLDiscount].ToString(), out discount);
                // An unreadable amount is replaced by FPrice × Qty. Otherwise Discount = Amount /
                // Qty / DPrice, so 300 for 2 items at 200 gives 0.75. A zero Qty or DPrice gives
                // 0. FPrice itself is not changed here.
                if (!decimal.TryParse(e.Value.ToString(), out famount))
                {
                    dr[e.Column.FieldName] = Decimal.Round(fprice * qty, 2);
                    return;
                }
                dr[COLDiscount] = Decimal.Round(dprice == 0 || qty == 0 ? 0 : famount / qty / dprice, 4);
            }

            if (e.Column.FieldName.ToUpper() == COLQty.ToUpper())
            {
                // A quantity edit changes nothing when the amount column is read-only or the value
                // is not an integer. Otherwise Amount = DPrice × Discount × Qty unless the
                // quantity column is named QtyApply (any case).
                if (dt.Columns.Contains(COLFAmount))
                    if (dt.Columns[COLFAmount].ReadOnly) return;
                if (!int.TryParse(e.Value.ToString(), out qty)) return;
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                decimal.TryParse(dr[COLDiscount].ToString(), out discount);
                if(COLQty.ToUpper()!="QTYAPPLY") dr[COLFAmount] = Decimal.Round(dprice * discount * qty, 2);
            }
        }
        #endregion

        #region Cell值统一设置
        /// <summary>
        /// 统一设置界面显示
        /// </summary>
        protected void InitUnionBand()
        {
            // Rebinds the COL* names from the grid. Each editable column whose field name contains
            // "qty" becomes the quantity column; otherwise one containing "price" becomes the
            // price column, and otherwise one containing "amount" becomes the amount column; a
            // later match replaces an earlier one. Computed (Expression) columns then override the
            // price and amount choices.
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;

            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                if (!gridView1.Columns[i].OptionsColumn.ReadOnly)
                {
                    if(gridView1.Columns[i].FieldName.ToLower().Contains(COLQty.ToLower())) COLQty=gridView1.Columns[i].FieldName;
                    else if(gridView1.Columns[i].FieldName.ToLower().Contains("Price".ToLower())) COLFPrice=gridView1.Columns[i].FieldName;
                    else if(gridView1.Columns[i].FieldName.ToLower().Contains("Amount".ToLower())) COLFAmount=gridView1.Columns[i].FieldName;

                }
            }
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].Expression.Length > 0)
                {
                    if (dt.Columns[i].ColumnName.ToLower().Contains("Price".ToLower())) COLFPrice = dt.Columns[i].ColumnName;
                    else if (dt.Columns[i].ColumnName.ToLower().Contains("Amount".ToLower())) COLFAmount = dt.Columns[i].ColumnName;
                }
            }
            InitUnionBand(COLQty, COLDiscount, COLFPrice, COLDprice, COLFAmount);
        }


        /// <summary>
        /// The quantity box is shown when that column is editable in the grid. The discount box is
        /// shown when discount is editable and both price columns exist. The price box and the
        /// same-style box are shown when price is editable and suggested price and discount exist.
        /// The band is visible if any of the three applies.
        /// </summary>
        protected void InitUnionBand(string colQty, string colDiscount, string colFPrice, string colDPrice,string colFAmount)
        {
            COLQty = colQty;
            COLDiscount = colDiscount;
            COLFPrice = colFPrice;
            COLDprice = colDPrice;
            COLFAmount = colFAmount;
            bool qtyflag = false;
            bool discountflag = false;
            bool fpriceflag = false;
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;

            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                if (this.gridView1.Columns[i].FieldName.ToLower() == COLQty.ToLower())
                {
                    if (!this.gridView1.Columns[i].OptionsColumn.ReadOnly) qtyflag = true;
                }
                if (this.gridView1.Columns[i].FieldName.ToLower() == COLDiscount.ToLower())
                {
                    if (!this.gridView1.Columns[i].OptionsColumn.ReadOnly)
                        if (dt.Columns.Contains(COLDprice) && dt.Columns.Contains(COLFPrice)) discountflag = true;
                }
                if (this.gridView1.Columns[i].FieldName.ToLower() == COLFPrice.ToLower())
                {
                    if (!this.gridView1.Columns[i].OptionsColumn.ReadOnly)
                        if (dt.Columns.Contains(COLDprice) && dt.Columns.Contains(COLDiscount)) fpriceflag = true;
                }
            }
            this.gbUnionBand.Visible = qtyflag || discountflag ? true : fpriceflag;
            if (this.gbUnionBand.Visible)
            {
                this.lblUnionQty.Visible = qtyflag;
                this.txtUnionQty.Visible = qtyflag;
                this.lblUnionDiscount.Visible = discountflag;
                this.numUnionDiscount.Visible = discountflag;
                this.lblUnionPrice.Visible = fpriceflag;
                this.txtUnionFPrice.Visible = fpriceflag;
                this.myCheckBoxOneStylePrice.Visible = fpriceflag;
            }
        }
        #region 统一设置值过程
        private void numUnionDiscount_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on Enter, with at least one grid row and non-empty text, and then updates
            // every non-deleted row.
            if (e.KeyCode != Keys.Enter) return;
            if (this.gridView1.RowCount == 0 || string.IsNullOrEmpty(this.numUnionDiscount.Text)) return;
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;
            decimal dprice = 0;
            decimal discount = 0;
            int qty = 0;
            // The designer caps the spinner at 1 with four decimals, but the text is what gets
            // parsed, and only a negative value is rejected.
            if (!decimal.TryParse(this.numUnionDiscount.Text, out discount) || discount < 0)
            {
                MsgBoxHelper.ShowInformation("请输入有效值！");
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                // Writable columns only: Discount is rounded to 4 places. FPrice becomes DPrice ×
                // discount, so 200 × 0.9 gives 180.00; when FPrice is read-only the row's Amount
                // is recomputed from quantity instead. UnionSetEvent is called once after all rows
                // are done.
                if(!dt.Columns[COLDiscount].ReadOnly) dr[COLDiscount] = Decimal.Round(discount, 4);
                if (!dt.Columns[COLFPrice].ReadOnly) dr[COLFPrice] = Decimal.Round(dprice * discount, 2);
                else
                {
                    int.TryParse(dr[COLQty].ToString(), out qty);
                    dr[COLFAmount] = Decimal.Round(dprice * discount * qty, 2);
                }
            }
            UnionSetEvent();
        }
        private void txtUnionQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            if (this.gridView1.RowCount == 0 || string.IsNullOrEmpty(this.txtUnionQty.Text)) return;
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;
            decimal dprice = 0;
            decimal discount = 0;
            int qty = 0;
            // Any integer is accepted, including 0 and negatives, and written to every non-deleted
            // row.
            if (!int.TryParse(this.txtUnionQty.Text, out qty))
            {
                MsgBoxHelper.ShowInformation("请输入有效值！");
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr[COLQty] = qty;
                // Amount is recomputed only when FPrice is read-only and Amount is writable; for
                // example DPrice 200, Discount 0.8 and qty 3 give 480.00.
                if (!dt.Columns[COLFPrice].ReadOnly || dt.Columns[COLFAmount].ReadOnly) continue;
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                decimal.TryParse(dr[COLDiscount].ToString(), out discount);
                dr[COLFAmount] = Decimal.Round(dprice * discount * qty, 2);
            }
            UnionSetEvent();
        }

        private void txtUnionFPrice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            if (this.gridView1.RowCount == 0 || string.IsNullOrEmpty(this.txtUnionFPrice.Text)) return;
            DataSet ds = myDExGridControl1.DataSource as DataSet;
            if (ds == null) return;
            DataTable dt = ds.Tables[myDExGridControl1.DataMember];
            if (dt == null) return;
            decimal dprice = 0;
            decimal fprice = 0;
            // FPrice is written rounded to 2 places and Discount as FPrice / DPrice rounded to 4,
            // for example 150 / 200 = 0.75, each only if its column is writable. A zero DPrice
            // gives discount 0, and other columns are left alone.
            if (!decimal.TryParse(this.txtUnionFPrice.Text, out fprice))
            {
                MsgBoxHelper.ShowInformation("请输入有效值！");
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                decimal.TryParse(dr[COLDprice].ToString(), out dprice);
                if(!dt.Columns[COLFPrice].ReadOnly) dr[COLFPrice] = Decimal.Round(fprice, 2);
                if(!dt.Columns[COLDiscount].ReadOnly) dr[COLDiscount] = Decimal.Round(dprice == 0 ? 0 : fprice / dprice, 4);
            }
            UnionSetEvent();
        }
        /// <summary>
        /// Empty hook run after any union setting has been applied to all rows, so subclasses can
        /// refresh totals or status.
        /// </summary>
        protected virtual void UnionSetEvent()
        {

        }
        #endregion
        #endregion


        /// <summary>
        /// 在窗体关闭时操作，在单据业务关闭时执行
        /// </summary>
        protected override void FormClosingPre()
        {
            // Applies only in Edit or Return state when the dialog was not already closed with OK.
            // No pending changes sets Cancel. At the prompt, Cancel closes without saving, while
            // OK calls ButtonSaveClicked directly, without the toolbar's zero-quantity pruning or
            // empty-bill check.
            if ((CurrentState == BillOperationState.Edit || this.CurrentState == BillOperationState.Return) && this.DialogResult != DialogResult.OK)
            {
                DataTable table = null;
                if (ListGrid.DataSource is DataTable)
                {
                    table = ListGrid.DataSource as DataTable;
                }
                else if (ListGrid.DataSource is DataSet && ListGrid.DataMember.Length > 0)
                {
                    DataSet ds = ListGrid.DataSource as DataSet;
                    table = ds.Tables[ListGrid.DataMember];
                }
                if (null == table) return;
                DataTable changes = table.Copy().GetChanges();
                if (null == changes || changes.Rows.Count == 0)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else if (MessageBox.Show("数据发生改变，是否保存?","系统提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)==DialogResult.Cancel)
                    DialogResult = DialogResult.Cancel;
                else
                {
                    ButtonSaveClicked(null, null);
                }
            }

        }
    }
}
