/*
 * Provides the shared window for editing a bill's detail lines: a toolbar, a header area left to
 * subclasses, a read-only grid bound to the DefaultView of table BindedTableName in _dtdata, and a
 * footer for barcode and quantity entry. The private _curopstate drives most of the behaviour.
 * IsEditableState, the enabled buttons and footer controls, and the bracketed state label all
 * derive from it; InitData can drop it to None when loading fails, and a successful save moves it
 * to View. Barcodes typed in the footer or listed in BillMulInputForm all pass through InputSku,
 * which sets _ischangeddata. Deletions set it too, and FormClosing uses it to ask before unsaved
 * edits are discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using NorriLioOld.WinControls;

namespace pos.Win32UICommon
{
    /// <summary>
    /// 单据明细窗口的基类
    /// 上：工具栏（panelHead）；中：单据头（panelBodyMain）和明细表格（panelBodyDt 中的 dtGrid）；
    /// 下：条码、数量录入和合计（panelFoot）。
    /// 子类的做法：
    /// 1. 构造时给 _maindata、_dtdata 一个空的数据集；
    /// 2. 重载 MethodFormLoad：设置 BindedTableName 和表格的列，调用 base.MethodFormLoad、InitData、
    ///    InitHeadValue、InitFootValue，绑定明细，再调用 SetButtonsState、SetHeadState、SetFootState、ShowTotalText；
    /// 3. 重载 GetDataViewState（读取已有单据）、CheckSkuExistInData / UpdateNewSku / AddNewSku（条码录入）、
    ///    PreSaveCheck / NewSaveEvent / EditSaveEvent / ChargeSaveEvent / SaveData2DB（保存）以及各按钮的 Method...Button。
    /// 保存按钮：PreSaveCheck → 按状态 NewSaveEvent / EditSaveEvent / ChargeSaveEvent → SaveData2DB → 查看状态。
    /// 条码框回车：CheckSkuExistInData ? UpdateNewSku : (IsAllowNewAdded ? AddNewSku : 提示)。
    /// </summary>
    public class BillDtBaseForm : DockFormBase
    {
        /// <summary>
        /// 窗口的标准宽度、高度（设计时的大小）
        /// </summary>
        private const int DESIGNFORMWIDTH = 790;
        private const int DESIGNFORMHEIGHT = 590;

        protected Panel panelHead;
        protected Panel panelFoot;
        protected Panel panelBody;
        protected Panel panelBodyMain;
        protected Panel panelBodyDt;
        protected ExtraGrid dtGrid;
        protected NumericUpDown nudQty;
        protected TextBox tbSku;
        protected Button btnUpdateQty;

        /// <summary>
        /// ArrangeHeadButtons lays the toolbar out in the order of these ten fields, not in the
        /// order of their designer positions.
        /// </summary>
        protected Button btnSave;
        protected Button btnAccept;
        protected Button btnCharge;
        protected Button btnAutoFill;
        protected Button btnDelete;
        protected Button btnDeleteAll;
        protected Button btnMulInput;
        protected Button btnMatrixView;
        protected Button btnPrintPreview;
        protected Button btnClose;

        private Label lblSku;
        private Label lblQty;
        private Label lblOpState;
        private DataGridTableStyle dataGridTableStyle1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 单据头数据
        /// </summary>
        protected DataSet _maindata;
        /// <summary>
        /// 单据明细数据
        /// </summary>
        protected DataSet _dtdata;
        /// <summary>
        /// 数据是否已修改（未保存）
        /// </summary>
        protected bool _ischangeddata = false;
        /// <summary>
        /// 明细表在 _dtdata 中的表名，也是表格的 MappingName
        /// </summary>
        protected string BindedTableName = string.Empty;
        /// <summary>
        /// 条码在表格中的列号
        /// </summary>
        protected int ColNoSku = 0;

        /// <summary>
        /// Stays None when the parameterless constructor is used, which leaves the editing controls
        /// disabled once the Set...State methods run.
        /// </summary>
        private BillOpState _curopstate = BillOpState.None;
        private string _curbillid = string.Empty;
        private bool _isallownewadded = false;
        /// <summary>
        /// Product of every factor passed to ScaleControl, starting at 1 by 1; FORMWIDTH and
        /// FORMHEIGHT multiply the design size by it.
        /// </summary>
        private SizeF _scalefactor = new SizeF(1F, 1F);

        /// <summary>
        /// 被隐藏的按钮（窗口显示之前 Visible 总是 false，所以另外记录）
        /// </summary>
        private readonly List<Button> _hiddenbuttons = new List<Button>();

        public BillDtBaseForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        public BillDtBaseForm(BillOpState bostate, string bmid)
            : this()
        {
            _curopstate = bostate;
            // A null id is stored as an empty string, so messages built from CurBillId never
            // contain null.
            _curbillid = (bmid == null) ? string.Empty : bmid;
        }

        #region 属性

        /// <summary>
        /// 当前的操作状态
        /// </summary>
        [Browsable(false)]
        public BillOpState CurOpState
        {
            get { return _curopstate; }
            set { _curopstate = value; }
        }

        /// <summary>
        /// 当前单据编号
        /// </summary>
        [Browsable(false)]
        public string CurBillId
        {
            get { return _curbillid; }
            set { _curbillid = (value == null) ? string.Empty : value; }
        }

        /// <summary>
        /// 是否允许录入单据中还没有的条码
        /// </summary>
        [Browsable(false)]
        public bool IsAllowNewAdded
        {
            get { return _isallownewadded; }
            set { _isallownewadded = value; }
        }

        /// <summary>
        /// 窗口的标准宽度：设计时的宽度乘以窗口自动缩放（AutoScaleMode）的比例，
        /// 控件按字体放大后（字体与设计时不同，如 Mono 下）窗口仍容得下
        /// </summary>
        protected int FORMWIDTH
        {
            // Example: with an accumulated factor of 1.25 the width is 790 × 1.25 = 987.5, which
            // Math.Round's default round-half-to-even makes 988. The height is 590 × 1.25 = 737.5,
            // which becomes 738.
            get { return ScaleDesignSize(DESIGNFORMWIDTH, _scalefactor.Width); }
        }

        /// <summary>
        /// 窗口的标准高度（同 FORMWIDTH）
        /// </summary>
        protected int FORMHEIGHT
        {
            get { return ScaleDesignSize(DESIGNFORMHEIGHT, _scalefactor.Height); }
        }

        /// <summary>
        /// 记下自动缩放的比例
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Factors multiply rather than replace, so repeated scaling passes accumulate: scaling
            // by 1.25 and then by 1.2 leaves 1.5.
            _scalefactor = new SizeF(_scalefactor.Width * factor.Width, _scalefactor.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        private static int ScaleDesignSize(int size, float factor)
        {
            // A NaN, infinite, zero or negative factor falls back to the unscaled design size, so
            // FORMWIDTH stays at 790 instead of becoming a meaningless or non-positive size.
            if (float.IsNaN(factor) || float.IsInfinity(factor) || (factor <= 0))
            {
                return size;
            }
            return (int)Math.Round(size * factor);
        }

        /// <summary>
        /// 当前状态下能否修改数据
        /// </summary>
        protected bool IsEditableState
        {
            get
            {
                // View and None are the read-only states. Save and footer entry are enabled only
                // in these four states.
                return (_curopstate == BillOpState.New) || (_curopstate == BillOpState.Edit)
                    || (_curopstate == BillOpState.Charge) || (_curopstate == BillOpState.Accept);
            }
        }

        #endregion 属性

        #region UI底层逻辑

        /// <summary>
        /// FORM加载后需执行的方法
        /// 基类只做表格和工具栏的准备，读取和显示数据由子类在重载中调用 InitData 等方法完成
        /// </summary>
        public virtual void MethodFormLoad()
        {
            // The base behaviour keeps the grid read-only, so rows change only through footer
            // entry, multi-input and the delete buttons.
            dtGrid.ReadOnly = true;
            dtGrid.CaptionVisible = false;
            ArrangeHeadButtons();
            ShowOpStateText();
        }

        /// <summary>
        /// 初始化数据：已有的单据先读取（GetDataViewState），再把明细表 BindedTableName 绑定到表格
        /// </summary>
        protected virtual void InitData()
        {
            // Only an existing bill (Edit, View, Charge or Accept) is read. New starts from the
            // empty data sets the subclass built, and None has nothing to load.
            if ((_curopstate != BillOpState.New) && (_curopstate != BillOpState.None))
            {
                bool mybl = false;
                try
                {
                    mybl = GetDataViewState();
                }
                catch (Exception e)
                {
                    MessageBox.Show("读取单据数据出错：" + e.Message);
                    mybl = false;
                }
                // A thrown exception and a false result are handled the same way. The user is
                // told, and the state drops to None, which IsEditableState treats as read-only and
                // the label shows as 只读.
                if (!mybl)
                {
                    // 单据读取失败，只能查看
                    MessageBox.Show("单据" + _curbillid + "的数据无法读取，只能查看。");
                    _curopstate = BillOpState.None;
                }
            }

            // Binding happens even after a failed read, so whatever table exists is still shown;
            // BindDetailData returns without binding if the table is missing.
            BindDetailData();
            // Loading fills tables but is not a user change, so the flag is cleared and the close
            // prompt does not fire for it.
            _ischangeddata = false;
            ShowOpStateText();
        }

        /// <summary>
        /// 取得一初始化时的数据状态
        /// true ： 表示打开窗体时能正常显示数据
        /// false ： 打开窗体后，无法正常显示数据
        /// </summary>
        public virtual bool GetDataViewState()
        {
            // The base result is true only when a table named BindedTableName exists in _dtdata;
            // InitData treats false as an unreadable bill.
            return (_dtdata != null) && (BindedTableName.Length > 0) && (_dtdata.Tables[BindedTableName] != null);
        }

        /// <summary>
        /// 初始化头表数据
        /// </summary>
        protected virtual void InitHeadValue()
        {
        }

        /// <summary>
        /// 初始化脚表数据
        /// </summary>
        protected virtual void InitFootValue()
        {
            tbSku.Text = string.Empty;
            // Value is set only if 1 lies inside the range, because NumericUpDown throws when
            // assigned a value outside Minimum..Maximum. With the designer range of -99999 to
            // 99999, the assignment applies.
            if ((nudQty.Minimum <= 1) && (nudQty.Maximum >= 1))
            {
                nudQty.Value = 1;
            }
        }

        /// <summary>
        /// 设置BUTTON的状态
        /// </summary>
        protected virtual void SetButtonsState()
        {
            // Delete, delete-all and multi-input need New or Edit, while save is also allowed in
            // Charge and Accept. Accept and Charge each enable only their own button, and
            // auto-fill is enabled in both.
            bool myediting = (_curopstate == BillOpState.New) || (_curopstate == BillOpState.Edit);
            bool myhasdata = (_dtdata != null) && (BindedTableName.Length > 0) && (_dtdata.Tables[BindedTableName] != null);

            btnSave.Enabled = IsEditableState;
            btnAccept.Enabled = (_curopstate == BillOpState.Accept);
            btnCharge.Enabled = (_curopstate == BillOpState.Charge);
            btnAutoFill.Enabled = (_curopstate == BillOpState.Charge) || (_curopstate == BillOpState.Accept);

            btnDelete.Enabled = myediting;
            btnDeleteAll.Enabled = myediting;
            btnMulInput.Enabled = myediting;

            btnMatrixView.Enabled = myhasdata;
            // Print preview also needs the state to be something other than New, so it stays off
            // while the bill is being created.
            btnPrintPreview.Enabled = myhasdata && (_curopstate != BillOpState.New);
            btnClose.Enabled = true;
        }

        /// <summary>
        /// 设置头表数据的状态
        /// </summary>
        protected virtual void SetHeadState()
        {
            ShowOpStateText();
        }

        /// <summary>
        /// 设置脚表数据的状态：查看状态不能录入条码和数量
        /// </summary>
        protected virtual void SetFootState()
        {
            bool mybl = IsEditableState;
            tbSku.Enabled = mybl;
            nudQty.Enabled = mybl;
            btnUpdateQty.Enabled = mybl;
        }

        /// <summary>
        /// 显示封脚统计数据
        /// </summary>
        protected virtual void ShowTotalText()
        {
        }

        /// <summary>
        /// 检查输入的条码是否在表格中已存在
        /// </summary>
        protected virtual bool CheckSkuExistInData(string tsku)
        {
            // This test uses the column named Sku in the table, while LocateSku and the delete
            // prompt read grid column ColNoSku; both must hold the same value for entry and
            // locating to agree. Without a Sku column, every barcode counts as not present.
            if ((_dtdata == null) || (BindedTableName.Length == 0) || (_dtdata.Tables[BindedTableName] == null)
                || !_dtdata.Tables[BindedTableName].Columns.Contains("Sku"))
            {
                return false;
            }
            foreach (DataRow dr in _dtdata.Tables[BindedTableName].Rows)
            {
                // Rows marked Deleted are skipped before their value is read, because reading a
                // deleted row throws, so a barcode whose row was deleted goes through AddNewSku
                // again. Both sides are trimmed and case is ignored, so " ab12 " matches "AB12".
                if ((dr.RowState != DataRowState.Deleted)
                    && (string.Compare(dr["Sku"].ToString().Trim(), tsku.Trim(), StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 根据条码更新表格数据（条码已在单据中）
        /// </summary>
        protected virtual void UpdateNewSku(string tsku, int iqty)
        {
        }

        /// <summary>
        /// 根据条码插入表格新数据
        /// </summary>
        /// <returns>是否插入了数据</returns>
        protected virtual bool AddNewSku(string tsku, int iqty)
        {
            // Returning false tells InputSku that nothing was added, so the barcode stays in the
            // box and the changed flag is not set.
            return false;
        }

        /// <summary>
        /// 修改数量按扭的实现过程
        /// </summary>
        protected virtual void MethodUpdateQtyClick()
        {
            // Commits any pending grid edit first, so overrides read the current cell values.
            EndGridEdit();
        }

        /// <summary>
        /// 保存到DB数据库之前的预先检查工作
        /// </summary>
        public virtual bool PreSaveCheck()
        {
            // Commits grid edits so the values saved are the ones on screen. A false result makes
            // MethodSaveButton stop without changing state.
            EndGridEdit();
            return IsEditableState;
        }

        /// <summary>
        /// 新增数据调用
        /// </summary>
        public virtual void NewSaveEvent()
        {
        }

        /// <summary>
        /// 编辑状态时的数据保存动作
        /// </summary>
        public virtual void EditSaveEvent()
        {
        }

        /// <summary>
        /// 记帐时的数据保存动作
        /// </summary>
        public virtual void ChargeSaveEvent()
        {
        }

        /// <summary>
        /// 审核时的数据保存动作
        /// </summary>
        public virtual void AcceptSaveEvent()
        {
        }

        /// <summary>
        /// 保存数据到数据库；基类没有要保存的数据
        /// </summary>
        public virtual bool SaveData2DB()
        {
            // Returning false stops MethodSaveButton before the switch to View, so the bill stays
            // editable and the changed flag stays set.
            return true;
        }

        /// <summary>
        /// 表格当前行变化：选中整行
        /// </summary>
        protected void MethodDtGridCellChange()
        {
            // There is nothing to select when no data is bound or the grid is empty. The row index
            // is checked as well, because CurrentRowIndex can be -1 or point past the last row
            // after deletions.
            if ((dtGrid.DataSource == null) || (dtGrid.VisibleRowCount == 0))
            {
                return;
            }
            int myrow = dtGrid.CurrentRowIndex;
            if ((myrow < 0) || (myrow >= dtGrid.VisibleRowCount))
            {
                return;
            }
            int mycount = dtGrid.VisibleRowCount;
            // Clears every other selected row first, so exactly one row is highlighted, in line
            // with the grid's SingleSelect setting.
            for (int i = 0; i < mycount; i++)
            {
                if ((i != myrow) && dtGrid.IsSelected(i))
                {
                    dtGrid.UnSelect(i);
                }
            }
            dtGrid.Select(myrow);
        }

        /// <summary>
        /// 把明细表绑定到表格
        /// </summary>
        private void BindDetailData()
        {
            if ((_dtdata == null) || (BindedTableName.Length == 0) || (_dtdata.Tables[BindedTableName] == null))
            {
                return;
            }
            // The grid is bound to the table's DefaultView, which is why the delete methods can
            // cast DataSource back to DataView.
            DataView myview = _dtdata.Tables[BindedTableName].DefaultView;
            // With AllowNew off, the grid shows no blank append row, so new lines can come only
            // from AddNewSku.
            myview.AllowNew = false;
            dtGrid.BindGrid(myview);
        }

        /// <summary>
        /// 结束表格中正在进行的编辑
        /// </summary>
        protected void EndGridEdit()
        {
            if ((dtGrid.DataSource == null) || (this.BindingContext == null))
            {
                return;
            }
            try
            {
                // EndCurrentEdit pushes a cell that is being edited into the bound row, so totals
                // and saves see the typed value. Errors from a rejected value are ignored, so the
                // calling action still continues.
                this.BindingContext[dtGrid.DataSource, dtGrid.DataMember].EndCurrentEdit();
            }
            catch
            {
                //ignore;
            }
        }

        /// <summary>
        /// 录入条码框中的条码，数量取 nudQty
        /// </summary>
        protected void InputSkuText()
        {
            // Empty or all-space input is ignored without a message.
            string mysku = tbSku.Text.Trim();
            if (mysku.Length == 0)
            {
                return;
            }
            // Converts typed quantity text before nudQty.Value is read; otherwise a number typed
            // without leaving the box would not be used.
            CommitQtyText();
            // On success the box is cleared for the next scan. On failure the text is selected so
            // the next keystroke replaces it, and focus returns to the box in both cases.
            if (InputSku(mysku, (int)nudQty.Value))
            {
                tbSku.Text = string.Empty;
            }
            else
            {
                tbSku.SelectAll();
            }
            tbSku.Focus();
        }

        /// <summary>
        /// 数量框中手工输入的文字还没有转为 Value 时（Mono 的 NumericUpDown 在失去焦点前不转换），先转换
        /// </summary>
        protected void CommitQtyText()
        {
            decimal myvalue;
            // Unparsable text such as "abc" leaves Value unchanged.
            if (!decimal.TryParse(nudQty.Text.Trim(), out myvalue))
            {
                return;
            }
            // The value is truncated and then clamped to the range: "3.7" becomes 3, "-2.9"
            // becomes -2, and "120000" becomes 99999.
            myvalue = Math.Max(nudQty.Minimum, Math.Min(nudQty.Maximum, decimal.Truncate(myvalue)));
            // Value is assigned only when it differs, which avoids an extra ValueChanged event.
            if (nudQty.Value != myvalue)
            {
                nudQty.Value = myvalue;
            }
        }

        /// <summary>
        /// 录入一个条码：单据中已有的更新数量，没有的新增一行（IsAllowNewAdded 时）
        /// </summary>
        /// <returns>是否录入成功</returns>
        protected bool InputSku(string tsku, int iqty)
        {
            // Fails without a message in View or None; multi-input then lists such barcodes in its
            // summary.
            if (!IsEditableState)
            {
                return false;
            }
            // Zero is rejected with a message; negative quantities pass through to the hooks
            // unchanged.
            if (iqty == 0)
            {
                MessageBox.Show("数量不能为0.");
                return false;
            }
            // Commits grid edits before the hooks change rows, so they work on committed values.
            EndGridEdit();

            bool mybl = false;
            // An existing barcode always counts as success after UpdateNewSku, which returns
            // nothing. A new barcode depends on IsAllowNewAdded and on the result of AddNewSku.
            if (CheckSkuExistInData(tsku))
            {
                UpdateNewSku(tsku, iqty);
                mybl = true;
            }
            else if (IsAllowNewAdded)
            {
                mybl = AddNewSku(tsku, iqty);
            }
            else
            {
                MessageBox.Show("条码" + tsku + "不在单据中，不能新增.");
            }

            // Only a successful entry marks the bill as changed, moves the grid to the barcode's
            // row and refreshes the totals.
            if (mybl)
            {
                _ischangeddata = true;
                LocateSku(tsku);
                ShowTotalText();
            }
            return mybl;
        }

        /// <summary>
        /// 表格定位到条码所在的行
        /// </summary>
        private void LocateSku(string tsku)
        {
            // Scans row indexes 0 to VisibleRowCount - 1, reading the cell at column ColNoSku; the
            // first match becomes current and selected. If none of those rows match, the current
            // row stays where it was.
            int mycount = dtGrid.VisibleRowCount;
            for (int i = 0; i < mycount; i++)
            {
                object myvalue = dtGrid[i, ColNoSku];
                if ((myvalue != null) && (string.Compare(myvalue.ToString().Trim(), tsku.Trim(), StringComparison.OrdinalIgnoreCase) == 0))
                {
                    dtGrid.CurrentRowIndex = i;
                    MethodDtGridCellChange();
                    return;
                }
            }
        }

        /// <summary>
        /// 设置按钮不可见，其余按钮依次靠左排列
        /// </summary>
        protected void SetButtonNoVisible(Button btn)
        {
            // A null button is ignored. Hiding the same button twice keeps a single list entry,
            // and the toolbar is laid out again at once.
            if (btn == null)
            {
                return;
            }
            btn.Visible = false;
            if (!_hiddenbuttons.Contains(btn))
            {
                _hiddenbuttons.Add(btn);
            }
            ArrangeHeadButtons();
        }

        /// <summary>
        /// 工具栏按钮从左到右排列，跳过隐藏的按钮
        /// </summary>
        private void ArrangeHeadButtons()
        {
            Button[] mybuttons = new Button[] { btnSave, btnAccept, btnCharge, btnAutoFill, btnDelete, btnDeleteAll,
                btnMulInput, btnMatrixView, btnPrintPreview, btnClose };
            // Packs the buttons from x = 6 with a 4-pixel gap. Example: with btnAccept hidden,
            // btnSave stays at 6 and btnCharge moves to 6 + 60 + 4 = 70, the place btnAccept had
            // in the designer. Only Left changes; tops and sizes keep their designer values.
            int myx = 6;
            foreach (Button mybtn in mybuttons)
            {
                if (_hiddenbuttons.Contains(mybtn))
                {
                    continue;
                }
                mybtn.Left = myx;
                myx += mybtn.Width + 4;
            }
        }

        /// <summary>
        /// 工具栏右边显示当前状态
        /// </summary>
        private void ShowOpStateText()
        {
            string mytext;
            // None, and any value not listed, shows 只读.
            switch (_curopstate)
            {
                case BillOpState.New:
                    mytext = "新增";
                    break;
                case BillOpState.Edit:
                    mytext = "编辑";
                    break;
                case BillOpState.View:
                    mytext = "查看";
                    break;
                case BillOpState.Charge:
                    mytext = "记帐";
                    break;
                case BillOpState.Accept:
                    mytext = "审核";
                    break;
                default:
                    mytext = "只读";
                    break;
            }
            lblOpState.Text = "[" + mytext + "]";
        }

        #endregion UI底层逻辑

        #region 事件控制

        /// <summary>
        /// 保存：检查、按状态准备数据、保存到数据库，成功后转为查看状态
        /// </summary>
        public virtual void MethodSaveButton()
        {
            // Returns before the cursor changes, so clicking save in a read-only state does
            // nothing.
            if (!IsEditableState)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The return happens inside the try, so the finally still restores the cursor.
                if (!PreSaveCheck())
                {
                    return;
                }

                // Each editable state has its own preparation hook; View and None never reach this
                // point because of the check above.
                switch (_curopstate)
                {
                    case BillOpState.New:
                        NewSaveEvent();
                        break;
                    case BillOpState.Edit:
                        EditSaveEvent();
                        break;
                    case BillOpState.Charge:
                        ChargeSaveEvent();
                        break;
                    case BillOpState.Accept:
                        AcceptSaveEvent();
                        break;
                }

                // On failure, the state, the buttons and the changed flag stay as they were, so
                // the user can retry.
                if (!SaveData2DB())
                {
                    return;
                }

                // SaveData2DB 可能已关闭窗口
                if (this.IsDisposed || this.Disposing || (this.Modal && (this.DialogResult != DialogResult.None)))
                {
                    return;
                }
                // After a successful save the bill becomes view-only, and the Set...State calls
                // disable the editing controls to match.
                _ischangeddata = false;
                _curopstate = BillOpState.View;
                SetButtonsState();
                SetHeadState();
                SetFootState();
                ShowTotalText();
            }
            finally
            {
                // The cursor reset is skipped once the form has been disposed during the save.
                if (!this.IsDisposed)
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// 删除表格当前行
        /// </summary>
        public virtual void MethodDeleteButton()
        {
            EndGridEdit();
            // Out-of-range indexes do nothing, including -1 when no row is current.
            int myrow = dtGrid.CurrentRowIndex;
            if ((myrow < 0) || (myrow >= dtGrid.VisibleRowCount))
            {
                return;
            }
            // The prompt shows the grid's barcode cell; Convert.ToString turns a null or DBNull
            // cell into empty text instead of throwing.
            object mysku = dtGrid[myrow, ColNoSku];
            if (MessageBox.Show("是否删除条码" + Convert.ToString(mysku) + "这一行?", "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Mono 的 CurrencyManager 删除当前行时不通知表格，删掉末行后表格的当前行停在已不存在的行上：先移到上一行
            if ((myrow > 0) && (myrow == dtGrid.VisibleRowCount - 1))
            {
                dtGrid.CurrentRowIndex = myrow - 1;
            }
            DataView myview = dtGrid.DataSource as DataView;
            if (myview != null)
            {
                // DataRowView.Delete removes a newly added row outright and marks an existing row
                // as Deleted. Either way the row leaves the view, and CheckSkuExistInData skips
                // it.
                myview[myrow].Delete();
            }
            else
            {
                ((CurrencyManager)this.BindingContext[dtGrid.DataSource, dtGrid.DataMember]).RemoveAt(myrow);
            }
            _ischangeddata = true;
            ShowTotalText();
            // Re-selects whichever row is current after the deletion.
            MethodDtGridCellChange();
        }

        /// <summary>
        /// 删除全部明细
        /// </summary>
        public virtual void MethodDeleteAllButton()
        {
            EndGridEdit();
            if (dtGrid.VisibleRowCount == 0)
            {
                return;
            }
            // The default button is No, so an accidental Enter keeps the rows.
            if (MessageBox.Show("是否删除全部明细?", "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            DataView myview = dtGrid.DataSource as DataView;
            if (myview != null)
            {
                // Deletes from the last index down, because each deletion removes a row from the
                // view; going upward would skip every other row as later rows shift down.
                for (int i = myview.Count - 1; i >= 0; i--)
                {
                    myview[i].Delete();
                }
            }
            else
            {
                CurrencyManager mycm = (CurrencyManager)this.BindingContext[dtGrid.DataSource, dtGrid.DataMember];
                for (int i = mycm.Count - 1; i >= 0; i--)
                {
                    mycm.RemoveAt(i);
                }
            }
            _ischangeddata = true;
            ShowTotalText();
        }

        /// <summary>
        /// 多款录入：一次录入多个条码，每行一个“条码 数量”，数量省略为 1
        /// </summary>
        public virtual void MethodMulInputButton()
        {
            // The dialog is disposed when the block ends, and Cancel returns at once without
            // touching the bill.
            using (BillMulInputForm myform = new BillMulInputForm())
            {
                if (myform.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                List<string> myfailed = new List<string>();
                // Each line goes through InputSku separately, so a barcode listed twice is applied
                // twice. Failed barcodes are collected for one summary, while the per-item
                // messages from InputSku still appear as well.
                foreach (KeyValuePair<string, int> myitem in myform.GetItems())
                {
                    if (!InputSku(myitem.Key, myitem.Value))
                    {
                        myfailed.Add(myitem.Key);
                    }
                }
                if (myfailed.Count > 0)
                {
                    MessageBox.Show("以下条码没有录入：\r\n" + string.Join("\r\n", myfailed.ToArray()));
                }
            }
            ShowTotalText();
            tbSku.Focus();
        }

        /// <summary>
        /// 触发打印预览事件
        /// </summary>
        public virtual void MethodPrintPreviewButton()
        {
        }

        /// <summary>
        /// 数量自动重填
        /// </summary>
        public virtual void MethodAutoFillButton()
        {
            EndGridEdit();
        }

        /// <summary>
        /// 记帐
        /// </summary>
        public virtual void MethodChargeButton()
        {
            EndGridEdit();
        }

        /// <summary>
        /// 审核
        /// </summary>
        public virtual void MethodAcceptButton()
        {
            EndGridEdit();
        }

        /// <summary>
        /// 矩阵查看
        /// </summary>
        public virtual void MethodMatrixViewButton()
        {
        }

        private void BillDtBaseForm_Load(object sender, EventArgs e)
        {
            // Load also fires when the form is hosted in the designer; skipping it there keeps the
            // subclass loading code from running.
            if (this.DesignMode)
            {
                return;
            }
            try
            {
                MethodFormLoad();
            }
            catch (Exception ex)
            {
                // A loading error is reported but the form still opens; the cursor is reset
                // because the override may have left a wait cursor.
                this.Cursor = Cursors.Default;
                MessageBox.Show("打开单据出错：" + ex.Message);
            }
            // Runs again after MethodFormLoad, so the layout and state label reflect any buttons
            // hidden or state changed by overrides, even when MethodFormLoad threw part-way
            // through.
            ArrangeHeadButtons();
            ShowOpStateText();
        }

        private void BillDtBaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 子类保存或记帐成功后以 DialogResult.OK 关闭窗口，不再询问
            if (!_ischangeddata || !IsEditableState || (this.DialogResult == DialogResult.OK))
            {
                return;
            }
            // The prompt appears only for unsaved changes in an editable state. Any answer but
            // Yes, where No is the default, cancels the close.
            if (MessageBox.Show("单据数据已修改，还没有保存。\r\n是否放弃修改并关闭窗口?", "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            MethodSaveButton();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            MethodAcceptButton();
        }

        private void btnCharge_Click(object sender, EventArgs e)
        {
            MethodChargeButton();
        }

        private void btnAutoFill_Click(object sender, EventArgs e)
        {
            MethodAutoFillButton();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            MethodDeleteButton();
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            MethodDeleteAllButton();
        }

        private void btnMulInput_Click(object sender, EventArgs e)
        {
            MethodMulInputButton();
        }

        private void btnMatrixView_Click(object sender, EventArgs e)
        {
            MethodMatrixViewButton();
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            MethodPrintPreviewButton();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnUpdateQty_Click(object sender, EventArgs e)
        {
            // Commits typed quantity text before the subclass hook reads nudQty.
            CommitQtyText();
            MethodUpdateQtyClick();
        }

        private void tbSku_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key press stops Enter from being passed on to the text box, so
                // only InputSkuText acts on it.
                e.Handled = true;
                e.SuppressKeyPress = true;
                InputSkuText();
            }
        }

        private void nudQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // 数量输入后回车回到条码框
                e.Handled = true;
                e.SuppressKeyPress = true;
                tbSku.Focus();
                tbSku.SelectAll();
            }
        }

        private void dtGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Keeps the whole current row highlighted whenever the current cell moves.
            MethodDtGridCellChange();
        }

        #endregion 事件控制

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelHead = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCharge = new System.Windows.Forms.Button();
            this.btnAutoFill = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnMulInput = new System.Windows.Forms.Button();
            this.btnMatrixView = new System.Windows.Forms.Button();
            this.btnPrintPreview = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblOpState = new System.Windows.Forms.Label();
            this.panelFoot = new System.Windows.Forms.Panel();
            this.lblSku = new System.Windows.Forms.Label();
            this.tbSku = new System.Windows.Forms.TextBox();
            this.lblQty = new System.Windows.Forms.Label();
            this.nudQty = new System.Windows.Forms.NumericUpDown();
            this.btnUpdateQty = new System.Windows.Forms.Button();
            this.panelBody = new System.Windows.Forms.Panel();
            this.panelBodyDt = new System.Windows.Forms.Panel();
            this.dtGrid = new NorriLioOld.WinControls.ExtraGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.panelBodyMain = new System.Windows.Forms.Panel();
            this.panelHead.SuspendLayout();
            this.panelFoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).BeginInit();
            this.panelBody.SuspendLayout();
            this.panelBodyDt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHead
            // 
            this.panelHead.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHead.Controls.Add(this.btnSave);
            this.panelHead.Controls.Add(this.btnAccept);
            this.panelHead.Controls.Add(this.btnCharge);
            this.panelHead.Controls.Add(this.btnAutoFill);
            this.panelHead.Controls.Add(this.btnDelete);
            this.panelHead.Controls.Add(this.btnDeleteAll);
            this.panelHead.Controls.Add(this.btnMulInput);
            this.panelHead.Controls.Add(this.btnMatrixView);
            this.panelHead.Controls.Add(this.btnPrintPreview);
            this.panelHead.Controls.Add(this.btnClose);
            this.panelHead.Controls.Add(this.lblOpState);
            this.panelHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHead.Location = new System.Drawing.Point(0, 0);
            this.panelHead.Name = "panelHead";
            this.panelHead.Size = new System.Drawing.Size(774, 40);
            this.panelHead.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(6, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 25);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(70, 7);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(60, 25);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "审核";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCharge
            // 
            this.btnCharge.Location = new System.Drawing.Point(134, 7);
            this.btnCharge.Name = "btnCharge";
            this.btnCharge.Size = new System.Drawing.Size(60, 25);
            this.btnCharge.TabIndex = 2;
            this.btnCharge.Text = "记帐";
            this.btnCharge.Click += new System.EventHandler(this.btnCharge_Click);
            // 
            // btnAutoFill
            // 
            this.btnAutoFill.Location = new System.Drawing.Point(198, 7);
            this.btnAutoFill.Name = "btnAutoFill";
            this.btnAutoFill.Size = new System.Drawing.Size(72, 25);
            this.btnAutoFill.TabIndex = 3;
            this.btnAutoFill.Text = "自动填充";
            this.btnAutoFill.Click += new System.EventHandler(this.btnAutoFill_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(274, 7);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(60, 25);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Location = new System.Drawing.Point(338, 7);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(72, 25);
            this.btnDeleteAll.TabIndex = 5;
            this.btnDeleteAll.Text = "全部删除";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnMulInput
            // 
            this.btnMulInput.Location = new System.Drawing.Point(414, 7);
            this.btnMulInput.Name = "btnMulInput";
            this.btnMulInput.Size = new System.Drawing.Size(72, 25);
            this.btnMulInput.TabIndex = 6;
            this.btnMulInput.Text = "多款录入";
            this.btnMulInput.Click += new System.EventHandler(this.btnMulInput_Click);
            // 
            // btnMatrixView
            // 
            this.btnMatrixView.Location = new System.Drawing.Point(490, 7);
            this.btnMatrixView.Name = "btnMatrixView";
            this.btnMatrixView.Size = new System.Drawing.Size(72, 25);
            this.btnMatrixView.TabIndex = 7;
            this.btnMatrixView.Text = "矩阵查看";
            this.btnMatrixView.Click += new System.EventHandler(this.btnMatrixView_Click);
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Location = new System.Drawing.Point(566, 7);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(72, 25);
            this.btnPrintPreview.TabIndex = 8;
            this.btnPrintPreview.Text = "打印预览";
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(642, 7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblOpState
            // 
            this.lblOpState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOpState.ForeColor = System.Drawing.Color.Blue;
            this.lblOpState.Location = new System.Drawing.Point(706, 9);
            this.lblOpState.Name = "lblOpState";
            this.lblOpState.Size = new System.Drawing.Size(62, 21);
            this.lblOpState.TabIndex = 10;
            this.lblOpState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelFoot
            // 
            this.panelFoot.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFoot.Controls.Add(this.lblSku);
            this.panelFoot.Controls.Add(this.tbSku);
            this.panelFoot.Controls.Add(this.lblQty);
            this.panelFoot.Controls.Add(this.nudQty);
            this.panelFoot.Controls.Add(this.btnUpdateQty);
            this.panelFoot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFoot.Location = new System.Drawing.Point(0, 484);
            this.panelFoot.Name = "panelFoot";
            this.panelFoot.Size = new System.Drawing.Size(774, 64);
            this.panelFoot.TabIndex = 2;
            // 
            // lblSku
            // 
            this.lblSku.Location = new System.Drawing.Point(10, 9);
            this.lblSku.Name = "lblSku";
            this.lblSku.Size = new System.Drawing.Size(44, 21);
            this.lblSku.TabIndex = 0;
            this.lblSku.Text = "条码：";
            this.lblSku.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSku
            // 
            this.tbSku.Location = new System.Drawing.Point(56, 9);
            this.tbSku.MaxLength = 50;
            this.tbSku.Name = "tbSku";
            this.tbSku.Size = new System.Drawing.Size(150, 21);
            this.tbSku.TabIndex = 1;
            this.tbSku.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSku_KeyDown);
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(216, 9);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(44, 21);
            this.lblQty.TabIndex = 2;
            this.lblQty.Text = "数量：";
            this.lblQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudQty
            // 
            this.nudQty.Location = new System.Drawing.Point(262, 9);
            this.nudQty.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nudQty.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.nudQty.Name = "nudQty";
            this.nudQty.Size = new System.Drawing.Size(70, 21);
            this.nudQty.TabIndex = 3;
            this.nudQty.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudQty_KeyDown);
            // 
            // btnUpdateQty
            // 
            this.btnUpdateQty.Location = new System.Drawing.Point(342, 8);
            this.btnUpdateQty.Name = "btnUpdateQty";
            this.btnUpdateQty.Size = new System.Drawing.Size(72, 23);
            this.btnUpdateQty.TabIndex = 4;
            this.btnUpdateQty.Text = "修改数量";
            this.btnUpdateQty.Click += new System.EventHandler(this.btnUpdateQty_Click);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panelBodyDt);
            this.panelBody.Controls.Add(this.panelBodyMain);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(0, 40);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(774, 444);
            this.panelBody.TabIndex = 1;
            // 
            // panelBodyDt
            // 
            this.panelBodyDt.Controls.Add(this.dtGrid);
            this.panelBodyDt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBodyDt.Location = new System.Drawing.Point(0, 119);
            this.panelBodyDt.Name = "panelBodyDt";
            this.panelBodyDt.Size = new System.Drawing.Size(774, 325);
            this.panelBodyDt.TabIndex = 1;
            // 
            // dtGrid
            // 
            this.dtGrid.AllowSorting = false;
            this.dtGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dtGrid.CaptionVisible = false;
            this.dtGrid.CurTableStyle = this.dataGridTableStyle1;
            this.dtGrid.DataMember = "";
            this.dtGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dtGrid.HoldBackColor = true;
            this.dtGrid.HoldForeColor = true;
            this.dtGrid.HoldRanDbClick = true;
            this.dtGrid.IsUseAlterColor = true;
            this.dtGrid.Location = new System.Drawing.Point(5, 4);
            this.dtGrid.MappingName = "";
            this.dtGrid.Name = "dtGrid";
            this.dtGrid.ReadOnly = true;
            this.dtGrid.ShowRowHeaderNo = true;
            this.dtGrid.SingleSelect = true;
            this.dtGrid.Size = new System.Drawing.Size(764, 317);
            this.dtGrid.TabIndex = 0;
            this.dtGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.dtGrid.CurrentCellChanged += new System.EventHandler(this.dtGrid_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle1.DataGrid = this.dtGrid;
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.RowHeaderWidth = 25;
            // 
            // panelBodyMain
            // 
            this.panelBodyMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBodyMain.Location = new System.Drawing.Point(0, 0);
            this.panelBodyMain.Name = "panelBodyMain";
            this.panelBodyMain.Size = new System.Drawing.Size(774, 119);
            this.panelBodyMain.TabIndex = 0;
            // 
            // BillDtBaseForm
            // 
            this.ClientSize = new System.Drawing.Size(774, 548);
            this.Controls.Add(this.panelBody);
            this.Controls.Add(this.panelFoot);
            this.Controls.Add(this.panelHead);
            this.Name = "BillDtBaseForm";
            this.Text = "单据明细";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BillDtBaseForm_FormClosing);
            this.Load += new System.EventHandler(this.BillDtBaseForm_Load);
            this.panelHead.ResumeLayout(false);
            this.panelFoot.ResumeLayout(false);
            this.panelFoot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).EndInit();
            this.panelBody.ResumeLayout(false);
            this.panelBodyDt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// 多款录入：每行一个条码，后面可跟数量（空格、逗号或制表符分隔），数量省略为 1
    /// </summary>
    internal class BillMulInputForm : Form
    {
        private Label lblHint;
        private TextBox tbLines;
        private Button btnOk;
        private Button btnCancel;

        public BillMulInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 录入的条码和数量，按录入的顺序；不能识别的数量按 1 计
        /// </summary>
        public List<KeyValuePair<string, int>> GetItems()
        {
            List<KeyValuePair<string, int>> myitems = new List<KeyValuePair<string, int>>();
            foreach (string myline in tbLines.Lines)
            {
                // Splits on space, ASCII comma, full-width comma and tab, dropping empty pieces.
                // Blank lines are skipped, and anything after the second piece is ignored.
                string[] myparts = myline.Split(new char[] { ' ', ',', '，', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (myparts.Length == 0)
                {
                    continue;
                }
                int myqty = 1;
                // A failed TryParse sets myqty to 0, so it is reset to 1. Examples: "100101 2"
                // gives (100101, 2), while "100101,x" and "100101" both give (100101, 1). A
                // written 0 parses and is kept, and InputSku then rejects it.
                if ((myparts.Length > 1) && !int.TryParse(myparts[1], out myqty))
                {
                    myqty = 1;
                }
                // Entries follow the order of the text lines, and a repeated barcode stays as a
                // separate entry.
                myitems.Add(new KeyValuePair<string, int>(myparts[0].Trim(), myqty));
            }
            return myitems;
        }

        /// <summary>
        /// AcceptsReturn on tbLines makes Enter start a new line instead of pressing the form's
        /// AcceptButton, so the list is confirmed by clicking 确定.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHint = new System.Windows.Forms.Label();
            this.tbLines = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(300, 21);
            this.lblHint.Text = "每行一个条码，后面可跟数量，如：100101 2";
            // 
            // tbLines
            // 
            this.tbLines.AcceptsReturn = true;
            this.tbLines.Location = new System.Drawing.Point(12, 33);
            this.tbLines.Multiline = true;
            this.tbLines.Name = "tbLines";
            this.tbLines.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLines.Size = new System.Drawing.Size(300, 200);
            this.tbLines.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(156, 242);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // BillMulInputForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 278);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.tbLines);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillMulInputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "多款录入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
