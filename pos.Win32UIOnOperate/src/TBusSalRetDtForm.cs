/*
 * Edits, views and posts one sales-return bill. The bill is a header row in TBusSalRet plus detail
 * rows in TBusSalRetDt, each held in a TBusSalRetData set that is fetched and saved through
 * ProxyTBusSale. GetDataViewState loads both sets and copies header values into fields, and
 * MethodFormLoad then fills the controls, binds the grid and shows totals. Barcode entry goes
 * through CheckSkuExistInData, UpdateNewSku and AddNewSku. Saving runs PreSaveCheck, then the New,
 * Edit or Charge save event, then SaveData2DB. CurOpState picks which quantity column a change
 * lands in: QtyOut while charging, PreQty while drafting.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using pos.WinWSProxy;
using pos.WinFacade;
using pos.Win32UICommon;
using pos.ServerDataModel;
using pos.Win32UIOnOperate.ServerAccessEntity;
using pos.Win32UIOnOperate.SosFroms;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// 退货单
	/// </summary>
	public class TBusSalRetDtForm : BillDtBaseForm
	{
        private TextBox tbRemark;
        private ComboBox cbRetType;
        private ComboBox cbDestStore;
        private Label lblOrigStore;
        private DateTimePicker dtBillDate;
        private Label label1;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label lblMasterId;
        private Label label8;
        private Label lblTotalPrice;
        private Label label11;
        private Label lblTotalOutQty;
        private Label label9;
        private Label lblTotalPreQty;
        private Label label10;
        /// <summary>
        /// Footer pair that overwrites FPrice of the selected grid row; SetFootState disables both
        /// in View and Charge states.
        /// </summary>
        private Button button1RetPrice;
        private TextBox textBox1RetPrice;

        /// <summary>
        /// Header values that GetDataViewState copies out of the loaded TBusSalRet row and
        /// InitHeadValue pushes into the controls; a new bill keeps these defaults.
        /// </summary>
        private DateTime _billdate = DateTime.Now;
        private string _rettypeid = string.Empty;
        private string _rettypename = string.Empty;
        private string _remark = string.Empty;
        /// <summary>
        /// Defaults to the logged-in store. PreSaveCheck compares this against the chosen
        /// destination, while NewSaveEvent writes GlobalVars.StoreId as Orig directly.
        /// </summary>
        private string _origstoreid = GlobalVars.StoreId;
        private string _origstorename = GlobalVars.StoreName;
        private string _deststoreid = string.Empty;
        private string _deststorename = string.Empty;

        /// <summary>
        /// Single service proxy used for every fetch, new-id request, save, return check and charge
        /// call in this form.
        /// </summary>
        private ProxyTBusSale mysale = new ProxyTBusSale();

        /// <summary>
        /// Starts true and is set true again when the Charged column cannot be read, so an
        /// unreadable flag makes MethodChargeButton refuse to charge.
        /// </summary>
        private bool _isBillCharged = true;                 // 单据是否已出库过账
        /// <summary>
        /// Set from the header's Checked column inside MethodChargeButton; an unreadable value
        /// counts as not checked.
        /// </summary>
        private bool _isBillChecked = false;                // 单据是否已审核

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds only the controls; it sets no operation state, bill id or data sets.
        /// </summary>
        private TBusSalRetDtForm()
        {
            //
            // Windows Form 设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// The base receives the operation state and bill id. The Accept and print-preview buttons
        /// are hidden for this bill type.
        /// </summary>
        public TBusSalRetDtForm(BillOpState bostate, string bmid)
            : base(bostate, bmid)
        {
            //
            // Windows Form 设计器支持所必需的
            //
            InitializeComponent();

            this.Width = FORMWIDTH;
            this.Height = FORMHEIGHT;

            SetButtonNoVisible(btnAccept);
            SetButtonNoVisible(btnPrintPreview);

            // Empty sets give the grid and totals tables to work on until GetDataViewState
            // replaces them with fetched data.
            _maindata = new TBusSalRetData();
            _dtdata = new TBusSalRetData();

            IsAllowNewAdded = true;

            this.Text = "退货明细";
        }

        #region UI底层逻辑

        /// <summary>
        /// FORM加载后需执行的方法
        /// </summary>
        public override void MethodFormLoad()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            InitGrid();                 // 必须放在这里，因为设置状态会调用到相关的GRID表格
            // The base load runs after the grid columns exist and before any header or footer
            // values are set.
            base.MethodFormLoad();
            // The date floor must be in place before InitHeadValue, which compares the loaded bill
            // date against dtBillDate.MinDate.
            SetBillDateMin();
            InitData();
            InitHeadValue();
            InitFootValue();
            // Binding comes after header and footer setup, and before ShowTotalText and the
            // cell-change call, which both read the bound rows.
            BindDtData();

            SetButtonsState();

            SetHeadState();
            SetFootState();
            ShowTotalText();
            MethodDtGridCellChange(); 

            // Opening in Charge state copies PreQty into QtyOut for every live row, so the
            // operator only corrects rows that differ.
            if (CurOpState == BillOpState.Charge)
            {
                MethodAutoFillButton();
            }

            // For one client type a new bill cannot be dated before today. This runs after
            // SetBillDateMin and so overrides the stock-month floor.
            if ((GlobalVars.CurrentClient == ClientType.pos老鹰) && (CurOpState == BillOpState.New))
            {
                dtBillDate.MinDate = DateTime.Now;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// 根据单据性质，设置录入日期
        /// </summary>
        private void SetBillDateMin()
        {
            // Every state other than View and None (New, Edit, Charge) limits the earliest date to
            // the start of the stock month; View and None keep the picker's default minimum.
            if (!((CurOpState == BillOpState.View) || (CurOpState == BillOpState.None)))
            {
                // 如果是编辑状态
                // 可以是月结月月初1日起至今
                dtBillDate.MinDate = OnLineGlobals.SysStockMonthDate;
            }
        }

        /// <summary>
        /// 取得一初始化时的数据状态
        /// true ： 表示打开窗体时能正常显示数据
        /// false ： 打开窗体后，无法正常显示数据
        /// </summary>
        /// <returns></returns>
        public override bool GetDataViewState()
        {
            bool mybl = false;

            // Single quotes are doubled so the bill id stays inside the quoted SQL literal it is
            // concatenated into.
            string mybillid = CurBillId.Trim().Replace("'", "''");

            // The header query adds the return-type name, the operator, checker, charger and
            // accepter names, the origin and destination store names, and a yes/no text for
            // Abolished. The inner joins on return type and both stores mean a header without a
            // matching type or store returns no row, which counts as failure below.
            string mysql1 = @"select a.*,b.RetTypeName as SaleTypeName,  copr.EmpName as OprName,cchecker.EmpName as CheckerName,ccharger.EmpName as ChargerName, caccepter.EmpName as AccepterName,    dorig.StoreName as OrigName,ddest.StoreName as DestName,    case a.Abolished when 0 then '否' else '是' end as AbolishedText    from TBusSalRet a   inner join VDefSaleRetType b on a.ReturnType = b.RetType    left join TDefEmp copr on a.Opr = copr.EmpId    left join TDefEmp cchecker on a.Checker = cchecker.EmpId    left join TDefEmp ccharger on a.Charger = ccharger.EmpId    left join TDefEmp caccepter on a.Accepter = caccepter.EmpId    inner join TDefStore dorig on a.Orig = dorig.Store    inner join TDefStore ddest on a.Dest = ddest.Store  ";
            mysql1 += " where a.MasterId='" + mybillid + "' ";

            // Left joins keep every detail row even when its SKU or style has no definition;
            // Style, Clr, Size and StyleName are then empty.
            string mysql2 = @"select a.*,b.Style,b.Clr,b.Size,c.StyleName  from TBusSalRetDt a  left join TDefSku b on a.Sku = b.Sku  left join TDefStyle c on b.Style = c.Style ";
            mysql2 += " where a.MasterId='" + mybillid + "' ";

            // If either call throws, the error is swallowed and that field keeps whatever set it
            // held before; the checks below decide the result.
            try
            {
                _maindata = mysale.GetRetDataBySql(mysql1);
                _dtdata = mysale.GetRetDtDataBySql(mysql2);
            }
            catch
            {
                //ignore;
            }

            // Returns false when the header set, table or first row is missing, or the detail
            // table is missing. An empty detail table is still accepted.
            if ((_maindata == null) || (_maindata.Tables["TBusSalRet"] == null) || (_maindata.Tables["TBusSalRet"].Rows.Count == 0)
                || (_dtdata == null) || (_dtdata.Tables["TBusSalRetDt"] == null))
            {
                mybl = false;
            }
            else
            {
                mybl = true;
                // Only the first header row is read; the query filters on a single MasterId.
                DataRow dr = _maindata.Tables["TBusSalRet"].Rows[0];

                try
                {
                    // An unparsable date leaves _billdate at its earlier value, which is the time
                    // the form was created.
                    _billdate = DateTime.Parse(dr["BillDate"].ToString());
                }
                catch
                {
                    //ignore;
                }
                _origstoreid = dr["Orig"].ToString();
                _origstorename = dr["OrigName"].ToString();
                _deststoreid = dr["Dest"].ToString();
                _rettypeid = dr["ReturnType"].ToString();
                _remark = dr["Remark"].ToString();

                // If DestName cannot be read, _rettypename keeps its earlier value as well,
                // because both reads share one try block.
                try
                {
                    _deststorename = dr["DestName"].ToString();
                    _rettypename = dr["SaleTypeName"].ToString();
                }
                catch
                {
                    //ignore;
                }
            }
            return mybl;
        }

        /// <summary>
        /// 初始化头表数据
        /// </summary>
        protected override void InitHeadValue()
        {
            base.InitHeadValue();

            lblMasterId.Text = CurBillId;

            // A bill dated before the stock-month start cannot be shown, because the picker would
            // reject it. The picker shows today instead and the operator is warned, so saving such
            // a bill writes today's date.
            if (_billdate.CompareTo(dtBillDate.MinDate) < 0)
            {
                // 如果单据的录入日期小于允许的最小日期
                // 以当前日期为准
                dtBillDate.Value = DateTime.Now;
                MessageBox.Show("单据日期小于月结月" + StrFormat.GetDateShortDateString(dtBillDate.Value) + "。该单据不建议编辑。");
            }
            else
            {
                dtBillDate.Value = _billdate;
            }

            lblOrigStore.Text = _origstorename;
            tbRemark.Text = _remark;

            DataSet mydataset;
            // The destination choices are the stores that MyUserStore returns for the current user
            // under these condition flags, sorted by store id. If no set comes back, the combo
            // stays unbound and PreSaveCheck later blocks the save.
            mydataset = OnLineGlobals.MyUserStore.GetDataByCon(ConSel.AND, ConSel.OR, ConSel.EqualTo, ConSel.EqualTo, ConSel.EqualTo, ConSel.OR);
            if ((mydataset != null) && (mydataset.Tables["FGetStoreByUser"] != null))
            {
                mydataset.Tables["FGetStoreByUser"].DefaultView.Sort = "Store";
                cbDestStore.DataSource = mydataset.Tables["FGetStoreByUser"].DefaultView;
                cbDestStore.DisplayMember = "StoreName";
                cbDestStore.ValueMember = "Store";
            }

            DataSet dsRetType;
            dsRetType = mysale.GetVDefSalRetType(0);
            if ((dsRetType != null) && (dsRetType.Tables["VDefSaleRetType"] != null))
            {
                cbRetType.DataSource = dsRetType.Tables["VDefSaleRetType"].DefaultView;
                cbRetType.DisplayMember = "RetTypeName";
                cbRetType.ValueMember = "RetType";
            }

            // A new bill starts on the first entry. Existing bills select their saved id, and a
            // failed selection is ignored, leaving whatever entry was current.
            if (cbRetType.Items.Count > 0)
            {
                if (CurOpState == BillOpState.New)
                {
                    cbRetType.SelectedIndex = 0;
                }
                else
                {
                    try
                    {
                        cbRetType.SelectedValue = _rettypeid;
                    }
                    catch
                    {
                        //ignore;
                    }

                    if ((CurOpState == BillOpState.View) && (cbRetType.SelectedText == null))
                    {
                        cbRetType.Text = _rettypename;
                    }
                }
            }
            if (cbDestStore.Items.Count > 0)
            {
                if (CurOpState == BillOpState.New)
                {
                    cbDestStore.SelectedIndex = 0;
                }
                else
                {
                    try
                    {
                        cbDestStore.SelectedValue = _deststoreid;
                    }
                    catch
                    {
                        //ignore;
                    }

                    if ((CurOpState == BillOpState.View) && (cbDestStore.SelectedText == null))
                    {
                        cbDestStore.Text = _deststorename;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化脚表数据
        /// </summary>
        protected override void InitFootValue()
        {
            base.InitFootValue();

            // The minimum is widened to int.MinValue so negative quantities can be entered.
            // MethodUpdateQtyClick writes the value straight into the row, so a negative entry is
            // stored as is.
            nudQty.Minimum = new decimal(int.MinValue);
            nudQty.Value = 1;
            tbSku.Text = string.Empty;
            // Resets the footer for the next scan: quantity 1, empty barcode, focus on the barcode
            // box.
            tbSku.Focus();
        }

        /// <summary>
        /// 设置BUTTON的状态
        /// </summary>
        protected override void SetButtonsState()
        {
            base.SetButtonsState();

            // In Charge state, the charge and auto-fill buttons work only when both sets and their
            // tables exist. Rows cannot be deleted or multi-entered while charging.
            if (CurOpState == BillOpState.Charge)
            {
                bool mybl = ((_maindata != null) && (_dtdata != null) && (_maindata.Tables["TBusSalRet"] != null) && (_dtdata.Tables["TBusSalRetDt"] != null));
                btnCharge.Enabled = mybl;
                btnAutoFill.Enabled = mybl;

                btnDelete.Enabled = false;
                btnDeleteAll.Enabled = false;
                btnMulInput.Enabled = false;
            }
            else
            {
                // Outside Charge state both buttons stay off, so posting is reachable only from a
                // form opened for charging.
                btnCharge.Enabled = false;
                btnAutoFill.Enabled = false;
            }
        }


        /// <summary>
        /// 设置头表数据的状态
        /// 数据查看状态
        /// </summary>
        protected override void SetHeadState()
        {
            base.SetHeadState();
            if ((CurOpState == BillOpState.View) || (CurOpState == BillOpState.None))
            {
                // 如果是查看状态
                dtBillDate.Enabled = false;
                tbRemark.Enabled = false;

                cbRetType.Enabled = false;
                cbDestStore.Enabled = false;
            }
            else
            {
                // Charge locks date, type and destination but leaves the remark editable, matching
                // ChargeSaveEvent, which writes only Remark back to the header.
                if (CurOpState == BillOpState.Charge)
                {
                    dtBillDate.Enabled = false;
                    cbRetType.Enabled = false;
                    cbDestStore.Enabled = false;
                }
                else
                {
                    dtBillDate.Enabled = true;
                    tbRemark.Enabled = true;

                    cbRetType.Enabled = true;
                    cbDestStore.Enabled = true;
                }
                
            }
        }

        /// <summary>
        /// 设置脚表数据的状态
        /// 数据查看状态
        /// </summary>
        protected override void SetFootState()
        {
            base.SetFootState();

            // View locks barcode, quantity and price entry. Charge locks only the price, so QtyOut
            // can still be scanned or typed.
            if (BillOpState.View == CurOpState)
            {
                tbSku.Enabled = false;

                nudQty.Enabled = false;
                btnUpdateQty.Enabled = false;

                textBox1RetPrice.Enabled = false;
                button1RetPrice.Enabled = false;
            }

            if (BillOpState.Charge == CurOpState)
            {
                textBox1RetPrice.Enabled = false;
                button1RetPrice.Enabled = false;
            }
        }


        /// <summary>
        /// 初始化grid
        /// </summary>
        private void InitGrid()
        {
            // 为详细数据表格定制表格样式
            BindedTableName = "TBusSalRetDt";
            // The grid's mapping name is the same table name the bound view comes from,
            // TBusSalRetDt.
            this.dtGrid.MappingName = "TBusSalRetDt";

            dtGrid.AddTextColumn("Sku", "条码", 110);
            dtGrid.AddTextColumn("Style", "款号", 100);
            dtGrid.AddTextColumn("StyleName", "品名", 120);

            dtGrid.AddTextColumn("Clr", "颜色", 70);
            dtGrid.AddTextColumn("Size", "尺寸", 70);
            dtGrid.AddTextColumn("PreQty", "退货数量", 60);
            dtGrid.AddTextColumn("QtyOut", "出库数量", 60);
            dtGrid.AddTextColumn("QtyIn", "入库数量", 80);

            // The two price columns use the grid's money formatting; FPrice is the return price
            // that ShowTotalText multiplies by PreQty.
            dtGrid.AddTextMoneyColumns("DPrice", "吊牌价", 100);
            dtGrid.AddTextMoneyColumns("FPrice", "退货价", 100);
        }

        /// <summary>
        /// table 和DATAGRID表格绑定
        /// </summary>
        private void BindDtData()
        {
            // A null set is replaced by an empty one so the grid always has a table to bind.
            if (null == _dtdata)
            {
                _dtdata = new TBusSalRetData();
            }
            DataView myview = _dtdata.Tables["TBusSalRetDt"].DefaultView;
            // The grid cannot create blank rows; rows are added only through AddNewSku.
            myview.AllowNew = false;
            dtGrid.BindGrid(myview);
        }

        /// <summary>
        /// 检查输入的条码是否在表格中已存在
        /// </summary>
        /// <param name="tsku"></param>
        /// <returns></returns>
        protected override bool CheckSkuExistInData(string tsku)
        {
            foreach (DataRow dr in _dtdata.Tables["TBusSalRetDt"].Rows)
            {
                // Deleted rows are skipped because reading a column of a deleted DataRow throws.
                if (dr.RowState != DataRowState.Deleted)
                {
                    // Both sides are trimmed and upper-cased, so " ab12 " matches a stored "AB12".
                    if (tsku.Trim().ToUpper() == dr["Sku"].ToString().Trim().ToUpper())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 根据条码更新表格数据
        /// </summary>
        /// <param name="tsku"></param>
        /// <param name="iqty"></param>
        protected override void UpdateNewSku(string tsku, int iqty)
        {
            base.UpdateNewSku(tsku, iqty);

            foreach (DataRow dr in _dtdata.Tables[BindedTableName].Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    // The stored Sku is upper-cased but not trimmed. The first matching live row
                    // gets iqty added: with PreQty 3, a scan with quantity 1 makes it 4 while
                    // drafting, and the same scan raises QtyOut instead while charging.
                    if (dr["Sku"].ToString().ToUpper() == tsku.Trim().ToUpper())
                    {
                        if (BillOpState.Charge == CurOpState)
                        {
                            dr["QtyOut"] = int.Parse(dr["QtyOut"].ToString()) + iqty;
                        }
                        else
                        {
                            dr["PreQty"] = int.Parse(dr["PreQty"].ToString()) + iqty;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据条码插入表格新数据
        /// </summary>
        /// <param name="tsku"></param>
        /// <param name="iqty"></param>
        protected override bool AddNewSku(string tsku, int iqty)
        {
            base.AddNewSku(tsku, iqty);

            // The SKU is looked up for the current buyer. A query error or an unknown code shows a
            // message and returns false, and no row is added.
            BusTranInputSku mysku = new BusTranInputSku(tsku, GlobalVars.BuyerId);
            if (mysku.IsQueryError)
            {
                MessageBox.Show("查询数据错误.");
                return false;
            }
            if (!mysku.IsSkuExist)
            {
                MessageBox.Show("条码不存在.");
                return false;
            }

            DataRow dr = _dtdata.Tables[BindedTableName].NewRow();
            dr["Sku"] = mysku.TranDtSkuRow["Sku"];
            dr["Style"] = mysku.TranDtSkuRow["Style"];
            dr["StyleName"] = mysku.TranDtSkuRow["StyleName"];

            dr["Clr"] = mysku.TranDtSkuRow["Clr"];
            dr["Size"] = mysku.TranDtSkuRow["Size"];

            dr["DPrice"] = mysku.TranDtSkuRow["Price"];

            // Every quantity and cost column starts at zero, so the int.Parse calls in
            // ShowTotalText and MethodChargeButton find numbers in new rows.
            dr["PreQty"] = 0;
            dr["QtyOut"] = 0;
            dr["QtyIn"] = 0;

            dr["FobOut"] = 0;
            dr["FobIn"] = 0;

            dr["DPrice"] = mysku.TranDtSkuRow["DPrice"];
            // The return price comes from the lookup's MyRetPrice column and can later be changed
            // with button1RetPrice.
            dr["FPrice"] = mysku.TranDtSkuRow["MyRetPrice"];

            // A row first scanned during charging gets PreQty 0 and QtyOut iqty. Such a row later
            // triggers the quantity-difference prompt in MethodChargeButton.
            if (BillOpState.Charge == CurOpState)
            {
                dr["QtyOut"] = iqty;
            }
            else
            {
                dr["PreQty"] = iqty;
            }

            _dtdata.Tables[BindedTableName].Rows.Add(dr);
            return true;
        }

        /// <summary>
        /// 修改数量按扭的实现过程
        /// </summary>
        protected override void MethodUpdateQtyClick()
        {
            base.MethodUpdateQtyClick();

            // Does nothing when no grid row is selected.
            if (dtGrid.CurrentRowIndex >= 0)
            {
                int myrowindex = dtGrid.CurrentRowIndex;
                // The SKU is read from the selected grid cell and matched case-insensitively
                // against the table rows; only the first live match is changed.
                string mysku = dtGrid[myrowindex, ColNoSku].ToString();

                foreach (DataRow dr in _dtdata.Tables[BindedTableName].Rows)
                {
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        if (dr["Sku"].ToString().ToUpper() == mysku.ToUpper())
                        {
                            // The typed quantity replaces the value rather than adding to it.
                            // Charge writes QtyOut, New and Edit write PreQty, and any other state
                            // writes QtyIn.
                            if (BillOpState.Charge == CurOpState)
                            {
                                dr["QtyOut"] = (int)nudQty.Value;
                            }
                            else if ((BillOpState.New == CurOpState) || (BillOpState.Edit == CurOpState))
                            {
                                dr["PreQty"] = (int)nudQty.Value;
                            }
                            else
                            {
                                dr["QtyIn"] = (int)nudQty.Value;
                            }
                            break;
                        }
                    }
                }

                ShowTotalText();
                // Marks the bill as changed; SaveData2DB clears this flag after a successful save.
                _ischangeddata = true;
            }
        }

        /// <summary>
        /// 显示封脚统计数据
        /// </summary>
        protected override void ShowTotalText()
        {
            base.ShowTotalText();
            int itotalpreqty = 0;
            int itotaloutqty = 0;
            int itotalrealqty = 0;
            double totalMoney = 0;

            // The money total is FPrice times PreQty, not QtyOut: an FPrice of 59.5 with PreQty 2
            // adds 119. A row whose FPrice fails to parse adds nothing to the money, but an
            // unparsable quantity column throws out of the method.
            foreach (DataRow dr in _dtdata.Tables[BindedTableName].Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    itotalpreqty += int.Parse(dr["PreQty"].ToString());
                    itotaloutqty += int.Parse(dr["QtyOut"].ToString());
                    itotalrealqty += int.Parse(dr["QtyIn"].ToString());
                    try
                    {
                        totalMoney += double.Parse(dr["FPrice"].ToString()) * int.Parse(dr["PreQty"].ToString());
                    }
                    catch
                    {
                        //ignore;
                    }
                }
            }

            lblTotalPreQty.Text = itotalpreqty.ToString();
            lblTotalOutQty.Text = itotaloutqty.ToString();
            // The "c" format renders the total in the current culture's currency style.
            lblTotalPrice.Text = totalMoney.ToString("c");
        }

        /// <summary>
        /// 保存到DB数据库之前的预先检查工作
        /// </summary>
        public override bool PreSaveCheck()
        {
            // Starts from the base result. Each failing check shows a message and returns false at
            // once, and passing every check returns the base result unchanged.
            bool mybl = base.PreSaveCheck();

            // 检查数据
            if (dtGrid.VisibleRowCount == 0)
            {
                mybl = false;
                MessageBox.Show("没有明细数据，不能保存.");
                return mybl;
            }

            // 检查数据
            if ((BillOpState.New == CurOpState) || (BillOpState.Edit == CurOpState))
            {
                // The header checks run only in New and Edit, the states in which those combos can
                // change.
                if (cbRetType.SelectedValue == null)
                {
                    mybl = false;
                    MessageBox.Show("退货类型没有选择.");
                    return mybl;
                }
                if (cbDestStore.SelectedValue == null)
                {
                    mybl = false;
                    MessageBox.Show("收货店仓没有选择.");
                    return mybl;
                }
                // The destination must differ from _origstoreid, which is the loaded Orig for
                // existing bills or the logged-in store for new ones.
                if (_origstoreid == cbDestStore.SelectedValue.ToString())
                {
                    mybl = false;
                    MessageBox.Show("收货店仓和发货店仓不能一样.");
                    return mybl;
                }
            }
            return mybl;
        }

        /// <summary>
        /// 新增数据调用
        /// </summary>
        public override void NewSaveEvent()
        {
            base.NewSaveEvent();
            // Nothing is written when the sets or the header table are missing; the later save
            // then sends whatever the sets hold.
            if ((null == _maindata) || (null == _dtdata) || (null == _maindata.Tables["TBusSalRet"]))
            {
                return;
            }

            // Clear empties only the header set; the detail rows live in the separate _dtdata set
            // and are kept.
            _maindata.Clear();

            DataRow mydr1 = _maindata.Tables["TBusSalRet"].NewRow();

            // The server issues the id for the current store, and CurBillId takes it so that the
            // header and every live detail row carry the same MasterId.
            string strnewid = mysale.GetSalRetNewMasterId(GlobalVars.StoreId);
            if (strnewid != CurBillId)
            {
                CurBillId = strnewid;
            }

            mydr1["MasterId"] = CurBillId;
            mydr1["Orig"] = GlobalVars.StoreId;
            mydr1["Opr"] = GlobalVars.UserId;
            // OpDate is stored as a string in the local default date format, and BillDate in the
            // short date form.
            mydr1["OpDate"] = DateTime.Now.ToString();

            mydr1["BillDate"] = StrFormat.GetDateShortDateString(dtBillDate.Value);
            mydr1["ReturnType"] = cbRetType.SelectedValue;
            mydr1["Dest"] = cbDestStore.SelectedValue;
            mydr1["Remark"] = tbRemark.Text.Trim();

            _maindata.Tables["TBusSalRet"].Rows.Add(mydr1);

            foreach (DataRow myitem in _dtdata.Tables["TBusSalRetDt"].Rows)
            {
                if (myitem.RowState != DataRowState.Deleted)
                {
                    myitem["MasterId"] = CurBillId;
                }
            }
        }

        /// <summary>
        /// 编辑状态时的数据保存动作
        /// </summary>
        public override void EditSaveEvent()
        {
            base.EditSaveEvent();
            if ((null == _maindata) || (null == _dtdata) || (null == _maindata.Tables["TBusSalRet"]) || (_maindata.Tables["TBusSalRet"].Rows.Count == 0))
            {
                return;
            }

            // Updates the existing header row in place, so it is sent as a modified row rather
            // than a new one.
            DataRow mydr1 = _maindata.Tables["TBusSalRet"].Rows[0];
            mydr1["BillDate"] = StrFormat.GetDateShortDateString(dtBillDate.Value);
            mydr1["ReturnType"] = cbRetType.SelectedValue;
            mydr1["Dest"] = cbDestStore.SelectedValue;
            mydr1["Remark"] = tbRemark.Text.Trim();

            foreach (DataRow myitem in _dtdata.Tables["TBusSalRetDt"].Rows)
            {
                if (myitem.RowState != DataRowState.Deleted)
                {
                    // Detail rows added during editing have no MasterId; a DBNull value turns into
                    // an empty string, so they pick up CurBillId. Rows that already had an id are
                    // untouched.
                    if ((null == myitem["MasterId"]) || (myitem["MasterId"].ToString().Length == 0))
                    {
                        myitem["MasterId"] = CurBillId;
                    }
                }
            }
        }
        /// <summary>
        /// 记帐时的数据保存动作
        /// </summary>
        public override void ChargeSaveEvent()
        {
            base.ChargeSaveEvent();
            if ((null == _maindata) || (null == _dtdata) || (null == _maindata.Tables["TBusSalRet"]) || (_maindata.Tables["TBusSalRet"].Rows.Count == 0))
            {
                return;
            }

            DataRow mydr1 = _maindata.Tables["TBusSalRet"].Rows[0];
            // Charging saves only the remark change from the header; the quantities travel in the
            // detail set.
            mydr1["Remark"] = tbRemark.Text.Trim();
        }

        /// <summary>
        /// 保存数据到数据库
        /// </summary>
        public override bool SaveData2DB()
        {
            // The base result is overwritten by the service's answer.
            bool mybl = base.SaveData2DB();

            try
            {
                mybl = mysale.SaveSalRetData(_maindata, _dtdata);
            }
            catch (Exception e)
            {
                mybl = false;
                MessageBox.Show("保存失败." + e.Message);
                // DialogResult None keeps the form open after a failure, so the operator can retry
                // without losing edits.
                DialogResult = DialogResult.None;

                return false;
            }

            if (!mybl)
            {
                MessageBox.Show("保存失败.");
                DialogResult = DialogResult.None;

                return false;
            }

            // The changed flag is cleared before the form closes with OK, so closing does not
            // report unsaved data.
            _ischangeddata = false;

            DialogResult = DialogResult.OK;
            Close();

            return mybl;
        }

        #endregion UI底层逻辑

        #region 用户界面设置

        #region 事件控制

        #region 打印预览

        /// <summary>
        /// 触发打印预览事件
        /// </summary>
        public override void MethodPrintPreviewButton()
        {
            if ((_dtdata == null) || (_dtdata.Tables["TBusAdjDt"] == null)) return;

            Cursor = Cursors.WaitCursor;

            Cursor = Cursors.Default;
        }

        #endregion 打印预览

        #region 数量自动重填
        /// <summary>
        /// 数量自动重填
        /// </summary>
        public override void MethodAutoFillButton()
        {
            base.MethodAutoFillButton();
            // Copies PreQty into QtyOut for each live row: a row with PreQty 5 and QtyOut 2 ends
            // with QtyOut 5. Totals are then recomputed.
            foreach (DataRow dr in _dtdata.Tables["TBusSalRetDt"].Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    dr["QtyOut"] = dr["PreQty"];
                }
            }
            ShowTotalText();
        }
        #endregion 数量自动重填

        #region 记帐
        /// <summary>
        /// 出库记帐
        /// </summary>
        public override void MethodChargeButton()
        {
            base.MethodAcceptButton();
            // The button is disabled while charging runs, and every refusing path turns it back on
            // before returning.
            btnCharge.Enabled = false;

            // 检查单据是否已审核
            _isBillChecked = true;
            try
            {
                // The bill counts as checked when the header's Checked value parses to a number
                // above zero.
                _isBillChecked = (int.Parse(_maindata.Tables["TBusSalRet"].Rows[0]["Checked"].ToString()) > 0);
            }
            catch
            {
                _isBillChecked = false;
            }
            if (!_isBillChecked)
            {
                MessageBox.Show("单据" + CurBillId + "还未审核，不能记帐出库.");
                btnCharge.Enabled = true;
                DialogResult = DialogResult.None;
                return;
            }

            // 检查单据是否已过账
            try
            {
                // A Charged value above zero means the bill was already posted; an unreadable
                // value is treated as posted.
                _isBillCharged = (int.Parse(_maindata.Tables["TBusSalRet"].Rows[0]["Charged"].ToString()) > 0);
            }
            catch
            {
                _isBillCharged = true;
            }
            if (_isBillCharged)
            {
                MessageBox.Show("单据" + CurBillId + "已记帐，不能再记帐。");
                btnCharge.Enabled = true;
                DialogResult = DialogResult.None;
                return;
            }
            // 如果没有记过帐
            // 则提示操作员是否真要记帐
            if (MessageBox.Show("是否记帐单据" + CurBillId + "?", "提示",
                MessageBoxButtons.YesNo) == DialogResult.No)
            {
                btnCharge.Enabled = true;
                DialogResult = DialogResult.None;
                return;
            }

            // 检查账面数量和出库数量是否有差异
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            bool qtyMatches = true;
            // The scan stops at the first live row whose QtyOut differs from PreQty. The prompt
            // that follows defaults to No, so pressing Enter cancels the charge.
            foreach (DataRow dr in _dtdata.Tables["TBusSalRetDt"].Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    if (int.Parse(dr["QtyOut"].ToString()) != int.Parse(dr["PreQty"].ToString()))
                    {
                        qtyMatches = false;
                        break;
                    }
                }
            }
            if (!qtyMatches)
            {
                if (MessageBox.Show("账面数量和出库数量存在差异，是否继续？", "操作提示",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    btnCharge.Enabled = true;

                    DialogResult = DialogResult.None;

                    return;
                }
            }

            // The order is fixed: write the remark into the header, save both sets, ask the server
            // whether the return may proceed, then post. The save is not undone when a later step
            // refuses, so the edited quantities stay stored.
            bool mybl = false;
            try
            {
                // 先在客户端这边强行修改数据状态
                ChargeSaveEvent();
                // 再修改数据，并保存到数据库
                mybl = mysale.SaveSalRetData(_maindata, _dtdata);
                if (mybl)
                {
                    if (_isBillChecked)
                    {
                        // 如果单据已审核，需要检查记帐额是否已发生变化
                        // 检查该单据的数据是否和后台数据一样
                        // 如果数据已发生变化，则返回提示信息，提示店铺需重新审核才能进行后续的处理
                        string retinfostr = string.Empty;
                        // A false return means the check itself failed. A non-empty retinfostr
                        // carries the server's reason for refusing, and is shown as is.
                        bool ret = mysale.CheckIfCanRet(CurBillId, ref retinfostr);
                        if (!ret)
                        {
                            MessageBox.Show("检查审核信息失败.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            btnCharge.Enabled = true;
                            this.Cursor = System.Windows.Forms.Cursors.Default;

                            DialogResult = DialogResult.None;
                            return;
                        }
                        if (retinfostr.Length > 0)
                        {
                            MessageBox.Show(retinfostr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            btnCharge.Enabled = true;
                            this.Cursor = System.Windows.Forms.Cursors.Default;

                            DialogResult = DialogResult.None;
                            return;
                        }
                        
                        // Posting is done by ChargeSalRet with the bill id and current user; its
                        // result alone decides success from here.
                        mybl = mysale.ChargeSalRet(CurBillId, GlobalVars.UserId);
                    }
                }
            }
            catch
            {
                mybl = false;
            }

            if (!mybl)
            {
                MessageBox.Show("出库记帐失败.");
                DialogResult = DialogResult.None;
                btnCharge.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion 记帐

        #region 矩阵

        /// <summary>
        /// Opens a modeless matrix view built from the detail set and its PreQty column; the bill
        /// form stays usable while it is open.
        /// </summary>
        public override void MethodMatrixViewButton()
        {
            if (null != _dtdata)
            {
                BusCommonMatrixVIewForm_DEV mypfrm = new BusCommonMatrixVIewForm_DEV(_dtdata, typeof(TBusSalRetData), "TBusSalRetDt", "PreQty");
                mypfrm.Show();
            }
        }

        #endregion 矩阵

        #endregion 事件控制

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposes the designer component container when disposing managed resources, then
			// lets the base release its own.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbRemark = new System.Windows.Forms.TextBox();
            this.cbRetType = new System.Windows.Forms.ComboBox();
            this.cbDestStore = new System.Windows.Forms.ComboBox();
            this.lblOrigStore = new System.Windows.Forms.Label();
            this.dtBillDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMasterId = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblTotalPrice = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblTotalOutQty = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblTotalPreQty = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox1RetPrice = new System.Windows.Forms.TextBox();
            this.button1RetPrice = new System.Windows.Forms.Button();
            this.panelHead.SuspendLayout();
            this.panelFoot.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelBodyMain.SuspendLayout();
            this.panelBodyDt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).BeginInit();
            this.SuspendLayout();
            // 
            // panelFoot
            // 
            this.panelFoot.Controls.Add(this.button1RetPrice);
            this.panelFoot.Controls.Add(this.textBox1RetPrice);
            this.panelFoot.Controls.Add(this.lblTotalPrice);
            this.panelFoot.Controls.Add(this.label11);
            this.panelFoot.Controls.Add(this.lblTotalOutQty);
            this.panelFoot.Controls.Add(this.label9);
            this.panelFoot.Controls.Add(this.lblTotalPreQty);
            this.panelFoot.Controls.Add(this.label10);
            this.panelFoot.Location = new System.Drawing.Point(0, 484);
            this.panelFoot.Size = new System.Drawing.Size(774, 64);
            this.panelFoot.Controls.SetChildIndex(this.tbSku, 0);
            this.panelFoot.Controls.SetChildIndex(this.btnUpdateQty, 0);
            this.panelFoot.Controls.SetChildIndex(this.nudQty, 0);
            this.panelFoot.Controls.SetChildIndex(this.label10, 0);
            this.panelFoot.Controls.SetChildIndex(this.lblTotalPreQty, 0);
            this.panelFoot.Controls.SetChildIndex(this.label9, 0);
            this.panelFoot.Controls.SetChildIndex(this.lblTotalOutQty, 0);
            this.panelFoot.Controls.SetChildIndex(this.label11, 0);
            this.panelFoot.Controls.SetChildIndex(this.lblTotalPrice, 0);
            this.panelFoot.Controls.SetChildIndex(this.textBox1RetPrice, 0);
            this.panelFoot.Controls.SetChildIndex(this.button1RetPrice, 0);
            // 
            // panelBody
            // 
            this.panelBody.Size = new System.Drawing.Size(774, 444);
            // 
            // panelBodyMain
            // 
            this.panelBodyMain.Controls.Add(this.tbRemark);
            this.panelBodyMain.Controls.Add(this.cbRetType);
            this.panelBodyMain.Controls.Add(this.cbDestStore);
            this.panelBodyMain.Controls.Add(this.lblOrigStore);
            this.panelBodyMain.Controls.Add(this.dtBillDate);
            this.panelBodyMain.Controls.Add(this.label1);
            this.panelBodyMain.Controls.Add(this.label6);
            this.panelBodyMain.Controls.Add(this.label5);
            this.panelBodyMain.Controls.Add(this.label4);
            this.panelBodyMain.Controls.Add(this.label3);
            this.panelBodyMain.Controls.Add(this.lblMasterId);
            this.panelBodyMain.Controls.Add(this.label8);
            this.panelBodyMain.Size = new System.Drawing.Size(774, 119);
            // 
            // panelBodyDt
            // 
            this.panelBodyDt.Location = new System.Drawing.Point(0, 119);
            this.panelBodyDt.Size = new System.Drawing.Size(774, 325);
            // 
            // dtGrid
            // 
            this.dtGrid.Location = new System.Drawing.Point(5, 4);
            this.dtGrid.Size = new System.Drawing.Size(764, 317);
            // 
            // tbRemark
            // 
            this.tbRemark.Location = new System.Drawing.Point(98, 90);
            this.tbRemark.MaxLength = 255;
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.Size = new System.Drawing.Size(544, 21);
            this.tbRemark.TabIndex = 26;
            // 
            // cbRetType
            // 
            this.cbRetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRetType.Location = new System.Drawing.Point(98, 39);
            this.cbRetType.Name = "cbRetType";
            this.cbRetType.Size = new System.Drawing.Size(184, 20);
            this.cbRetType.TabIndex = 23;
            // 
            // cbDestStore
            // 
            this.cbDestStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDestStore.Location = new System.Drawing.Point(474, 63);
            this.cbDestStore.Name = "cbDestStore";
            this.cbDestStore.Size = new System.Drawing.Size(168, 20);
            this.cbDestStore.TabIndex = 25;
            // 
            // lblOrigStore
            // 
            this.lblOrigStore.Location = new System.Drawing.Point(98, 63);
            this.lblOrigStore.Name = "lblOrigStore";
            this.lblOrigStore.Size = new System.Drawing.Size(208, 23);
            this.lblOrigStore.TabIndex = 15;
            this.lblOrigStore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtBillDate
            // 
            this.dtBillDate.Location = new System.Drawing.Point(474, 15);
            this.dtBillDate.Name = "dtBillDate";
            this.dtBillDate.Size = new System.Drawing.Size(168, 21);
            this.dtBillDate.TabIndex = 24;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 22;
            this.label1.Text = "备注：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(394, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 23);
            this.label6.TabIndex = 21;
            this.label6.Text = "收货店仓：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(394, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 23);
            this.label5.TabIndex = 20;
            this.label5.Text = "单据日期：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 23);
            this.label4.TabIndex = 19;
            this.label4.Text = "发货店仓：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 18;
            this.label3.Text = "退货类型：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMasterId
            // 
            this.lblMasterId.Location = new System.Drawing.Point(98, 15);
            this.lblMasterId.Name = "lblMasterId";
            this.lblMasterId.Size = new System.Drawing.Size(176, 23);
            this.lblMasterId.TabIndex = 16;
            this.lblMasterId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(12, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 23);
            this.label8.TabIndex = 17;
            this.label8.Text = "单据编号：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalPrice
            // 
            this.lblTotalPrice.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalPrice.Location = new System.Drawing.Point(600, 37);
            this.lblTotalPrice.Name = "lblTotalPrice";
            this.lblTotalPrice.Size = new System.Drawing.Size(152, 23);
            this.lblTotalPrice.TabIndex = 31;
            this.lblTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(512, 37);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 23);
            this.label11.TabIndex = 30;
            this.label11.Text = "退货金额：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalOutQty
            // 
            this.lblTotalOutQty.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalOutQty.Location = new System.Drawing.Point(344, 37);
            this.lblTotalOutQty.Name = "lblTotalOutQty";
            this.lblTotalOutQty.Size = new System.Drawing.Size(144, 23);
            this.lblTotalOutQty.TabIndex = 26;
            this.lblTotalOutQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(264, 37);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 23);
            this.label9.TabIndex = 29;
            this.label9.Text = "出库总数：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalPreQty
            // 
            this.lblTotalPreQty.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalPreQty.Location = new System.Drawing.Point(96, 37);
            this.lblTotalPreQty.Name = "lblTotalPreQty";
            this.lblTotalPreQty.Size = new System.Drawing.Size(144, 23);
            this.lblTotalPreQty.TabIndex = 27;
            this.lblTotalPreQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 37);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(72, 23);
            this.label10.TabIndex = 28;
            this.label10.Text = "退货总数：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1RetPrice
            // 
            this.textBox1RetPrice.Location = new System.Drawing.Point(546, 10);
            this.textBox1RetPrice.Name = "textBox1RetPrice";
            this.textBox1RetPrice.Size = new System.Drawing.Size(76, 21);
            this.textBox1RetPrice.TabIndex = 32;
            this.textBox1RetPrice.Text = "0";
            // 
            // button1RetPrice
            // 
            this.button1RetPrice.Location = new System.Drawing.Point(645, 8);
            this.button1RetPrice.Name = "button1RetPrice";
            this.button1RetPrice.Size = new System.Drawing.Size(75, 23);
            this.button1RetPrice.TabIndex = 33;
            this.button1RetPrice.Text = "更改退货价";
            this.button1RetPrice.UseVisualStyleBackColor = true;
            this.button1RetPrice.Click += new System.EventHandler(this.button1RetPrice_Click);
            // 
            // TBusSalRetDtForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 548);
            this.Name = "TBusSalRetDtForm";
            this.Text = "TBusSalRetDtForm";
            this.panelHead.ResumeLayout(false);
            this.panelFoot.ResumeLayout(false);
            this.panelFoot.PerformLayout();
            this.panelBody.ResumeLayout(false);
            this.panelBodyMain.ResumeLayout(false);
            this.panelBodyMain.PerformLayout();
            this.panelBodyDt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Sets FPrice of the selected grid row's SKU to the number typed in the price box, then
        /// refreshes the totals and marks the bill changed. With no selection it does nothing, and
        /// an empty or non-numeric entry shows a message and changes nothing. The text is parsed
        /// with current-culture number rules, and only the first live row whose SKU matches,
        /// ignoring case, is updated. Entering 45 for a row with PreQty 3 makes that row add 135 to
        /// the money total.
        /// </summary>
        private void button1RetPrice_Click(object sender, EventArgs e)
        {
            if (dtGrid.CurrentRowIndex < 0)
            {
                return;
            }

            if (textBox1RetPrice.Text.Trim().Length == 0)
            {
                MessageBox.Show("退货价没有输入。");
            }
            else
            {
                double myd = 0;
                try
                {
                    myd = double.Parse(textBox1RetPrice.Text.Trim());
                }
                catch
                {
                    MessageBox.Show("请输入数值。");
                    return;
                }

                int myrowindex = dtGrid.CurrentRowIndex;
                string mysku = dtGrid[myrowindex, ColNoSku].ToString();

                foreach (DataRow dr in _dtdata.Tables[BindedTableName].Rows)
                {
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        if (dr["Sku"].ToString().ToUpper() == mysku.ToUpper())
                        {

                            dr["FPrice"] = myd;

                            break;
                        }
                    }
                }

                ShowTotalText();
                _ischangeddata = true;
            }
        }
		#endregion

        #endregion 用户界面设置
    }
}
