/*
 * Provides a SKU entry bar with four modes, chosen through the mode combo box or the InputMode
 * property: style matrix, barcode scan, style/colour/size and style filter. In the style modes,
 * typing filters a separate style grid (ViewStyle) by prefix. A first Return copies the
 * highlighted style into the text box and sets ib_canAdd; a second Return then acts on it by
 * opening the matrix dialog, raising StyleReturnedEvent or moving to the colour box. Scan and
 * colour/size input turn the entry into one SKU code, fire the cancelable SkuReturningEvent, fill
 * ReturnSku and fire SkuReturnedEvent, or fire SkuNotExistEvent on failure. ReturnSku and DataSku
 * are only created in Load.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.CommonFunction;
using EldaLor.ServerDataModels;
using System.Runtime.CompilerServices;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// Sku加入matrix用输入框
    /// </summary>
    public partial class SkuInputControl : UserControl
    {
        /// <summary>
        /// Backing field for InputMode. Because it starts at StyleMatrix, the constructor's
        /// assignment of StyleMatrix returns early in the setter.
        /// </summary>
        SkuInputMode _inpuMode = SkuInputMode.StyleMatrix;
        /// <summary>
        /// Shows or hides panel2, which holds the colour and size boxes; only StyleClrSize shows
        /// them.
        /// </summary>
        void AdjuctPanelLocation(bool p2visible)
        {
            panel2.Visible = p2visible;
        }
        /// <summary>
        /// 输入模式 款号式样 条码
        /// </summary>
        public SkuInputMode InputMode
        {
            set
            {
                // The early return also stops recursion. Changing myComboBox1.SelectedIndex below
                // raises SelectedIndexChanged, which assigns InputMode again with the same value
                // and ends here.
                if (_inpuMode == value)
                    return;
                _inpuMode = value;
                // In design mode only the field changes, and the controls keep their designer
                // state.
                if (this.DesignMode)
                    return;
                // Combo index 2 stands for StyleClrSize, 1 for SkuScan and 0 for StyleMatrix, the
                // same mapping myComboBox1_SelectedIndexChanged uses.
                if (_inpuMode == SkuInputMode.StyleClrSize)
                {
                    AdjuctPanelLocation(true);
                    textQty.Enabled = true;
                    checkQtyCfrm.Enabled = true;
                    if (myComboBox1.SelectedIndex != 2)
                    {
                        myComboBox1.SelectedIndex = 2;
                    }
                }
                else
                {
                    AdjuctPanelLocation(false);
                    switch (_inpuMode)
                    {
                        case SkuInputMode.SkuScan:
                            lblSku.Text = "扫描条码:";
                            textQty.Enabled = true;
                            checkQtyCfrm.Enabled = true;
                            myComboBox1.Enabled = true;
                            // Scan mode does not use the style list, so the list is hidden if one
                            // has been assigned.
                            if (ViewStyle != null)
                                ViewStyle.Visible = false;
                            if (myComboBox1.SelectedIndex != 1)
                            {
                                myComboBox1.SelectedIndex = 1;
                            }
                            // UseOnlySku is read only here, when the mode switches into SkuScan,
                            // so it must be set before that switch to take effect. It fixes the
                            // quantity at 1 and takes away quantity confirmation.
                            if (UseOnlySku)
                            {
                                lblSku.Text = "扫描唯一码:";
                                textQty.Value = 1;
                                textQty.Enabled = false;
                                checkQtyCfrm.Checked = false;
                                checkQtyCfrm.Enabled = false;
                                myComboBox1.Enabled = true;
                            }
                            break;
                        // The quantity box and confirmation are switched off, so Return in the
                        // quantity box does nothing in this mode.
                        case SkuInputMode.StyleMatrix:
                            lblSku.Text = "输入款号:";
                            textQty.Enabled = false;
                            checkQtyCfrm.Enabled = false;
                            myComboBox1.Enabled = true;
                            if (myComboBox1.SelectedIndex != 0)
                            {
                                myComboBox1.SelectedIndex = 0;
                            }
                            break;
                        // StyleFilter hides the quantity controls and the mode combo, and the
                        // combo handler ignores changes while in this mode.
                        case SkuInputMode.StyleFilter:
                            lblSku.Text = "输入款号:";
                            lblQty.Visible = false;
                            textQty.Visible = false;
                            checkQtyCfrm.Visible = false;
                            myComboBox1.Visible = false;
                            break;
                    }
                }

            }
            get { return _inpuMode; }
        }

        /// <summary>
        /// 获取或设置输入的文本
        /// </summary>
        public string InputText
        {
            // The getter trims, so leading or trailing spaces never reach the lookups; the setter
            // writes the raw value.
            get { return textSku.Text.Trim(); }
            set { textSku.Text = value; }
        }


        string _inputSku=string.Empty;
        /// <summary>
        /// 输入的真正的款号或条码
        /// </summary>
        public string InputSku
        {
            get { return _inputSku; }
            set { _inputSku = value; }
        }


        /// <summary>
        /// 隐藏属性
        /// 设置/获取使用单条码作为唯一商品码
        /// </summary>
        public bool UseOnlySku = false;




        /// <summary>
        /// Each public event wraps a private delegate field with synchronized add and remove
        /// accessors, so subscribing from several threads does not lose handlers. The Raise methods
        /// below read the private fields.
        /// </summary>
        private event EventHandler<MessageEventArgs> s_SkuNotExistEvent;
        /// <summary>
        /// Sku不存在事件
        /// </summary>
        public event EventHandler<MessageEventArgs> SkuNotExistEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { s_SkuNotExistEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { s_SkuNotExistEvent -= value; }
        }

        /// <summary>
        /// Handlers may set Cancel to stop the SKU from being written to ReturnSku and to stop the
        /// returned event from firing.
        /// </summary>
        private event EventHandler<PreSkuTableEventArgs> s_SkuReturningEvent;
        /// <summary>
        /// 在写入DataSku前触发此事件
        /// </summary>
        public event EventHandler<PreSkuTableEventArgs> SkuReturningEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { s_SkuReturningEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { s_SkuReturningEvent -= value; }
        }

        private event EventHandler<SkuTableEventArgs> s_SkuReturnedEvent;
        /// <summary>
        /// 返回有效的Sku表后触发的事件
        /// </summary>
        public event EventHandler<SkuTableEventArgs> SkuReturnedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { s_SkuReturnedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { s_SkuReturnedEvent -= value; }
        }

        private event EventHandler<StyleGettedEventArgs> s_StyleReturnedEvent;
        /// <summary>
        /// 返回款号事件
        /// </summary>
        public event EventHandler<StyleGettedEventArgs> StyleReturnedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { s_StyleReturnedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { s_StyleReturnedEvent -= value; }
        }

        /// <summary>
        /// All four Raise helpers follow one pattern. They do nothing when there are no
        /// subscribers; otherwise they run the handlers on the control's thread, marshalling with
        /// Invoke when called from another thread. Invoke waits for the handlers, so the caller can
        /// read e.Cancel afterwards.
        /// </summary>
        void RaiseSkuNotExistEvent(MessageEventArgs e)
        {
            if (s_SkuNotExistEvent == null)
                return;
            if (InvokeRequired)
                Invoke(s_SkuNotExistEvent, this, e);
            else
                s_SkuNotExistEvent(this, e);
        }

        void RaiseSkuReturningEvent(PreSkuTableEventArgs e)
        {
            if (s_SkuReturningEvent == null)
                return;
            if (InvokeRequired)
                Invoke(s_SkuReturningEvent, this, e);
            else
                s_SkuReturningEvent(this, e);
        }

        void RaiseSkuReturnedEvent(SkuTableEventArgs e)
        {
            if (s_SkuReturnedEvent == null)
                return;
            if (InvokeRequired)
                Invoke(s_SkuReturnedEvent, this, e);
            else
                s_SkuReturnedEvent(this, e);
        }

        void RaiseStyleReturnedEvent(StyleGettedEventArgs e)
        {
            if (s_StyleReturnedEvent == null)
                return;
            if (InvokeRequired)
                Invoke(s_StyleReturnedEvent, this, e);
            else
                s_StyleReturnedEvent(this, e);
        }
        #region 工作区(Working data)
        /// <summary>
        /// 返回Sku和数量
        /// </summary>
        public ReturnSkuInputTable ReturnSku = null;
        /// <summary>
        /// 款号用联控
        /// </summary>
        public MatrixSkuInputTable DataSku = null;
        /// <summary>
        /// 试出矩阵款号
        /// </summary>
        public MyDataGridView_SkuInput ViewSku = new MyDataGridView_SkuInput();

        #endregion

        #region DataGridView
        MyDataGridView _viewStyle;
        MyStyleData _data;
        public MyDataGridView ViewStyle
        {
            set
            {
                _viewStyle = value;
                if (null == _viewStyle)
                    return;
                // Removing the handler before adding it keeps a single subscription when the same
                // grid is assigned more than once.
                _viewStyle.KeyDown -= new KeyEventHandler(_viewStyle_KeyDown);
                _viewStyle.KeyDown += new KeyEventHandler(_viewStyle_KeyDown);
                _viewStyle.CellDoubleClick -= new DataGridViewCellEventHandler(_viewStyle_CellDoubleClick);
                _viewStyle.CellDoubleClick += new DataGridViewCellEventHandler(_viewStyle_CellDoubleClick);
                // The list starts hidden and is brought in front of its sibling controls so it can
                // pop up over them.
                _viewStyle.Visible = false;
                _viewStyle.BringToFront();
                // Converts textSku's top-left corner into the coordinates of the grid's parent.
                // The list goes above the text box when there is room for its height plus a
                // 5-pixel gap, otherwise just below it. With p.Y = 300 and height 200 the list
                // sits at Y 95; with p.Y = 150 the test gives -55, so the list is placed at Y 150
                // plus the textSku height.
                Point p = _viewStyle.Parent.PointToClient(textSku.PointToScreen(new Point(0, 0)));
                _viewStyle.Location = p.Y - _viewHeight - 5 > 0
                    ? new Point(p.X, p.Y - _viewHeight - 5)
                    : new Point(p.X, p.Y + textSku.Height);
                _viewStyle.Size = new Size(_viewWidth, _viewHeight);
                // The grid's binding source must hold a MyStyleData set. Its TDefStyle and TDefSku
                // tables supply the column and table names used in filtering and navigation.
                _data = (MyStyleData)_viewStyle.MyDataSource.DataSource;
            }
            get { return _viewStyle; }
        }

        /// <summary>
        /// Double-clicking a row picks that row's style, the same as pressing Return inside the
        /// grid.
        /// </summary>
        void _viewStyle_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers report an index of -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewCell cell = _viewStyle[e.ColumnIndex, e.RowIndex];
            if (cell == null)
                return;
            _viewStyle.CurrentCell = cell;
            if (_viewStyle.CurrentRow == null)
                return;
            try
            {
                // The list may be bound to either the style table or the SKU table. When the row
                // is not a TDefStyleRow the cast throws, and the catch reads it as a TDefSkuRow
                // instead; both row types expose Style.
                MyStyleData.TDefStyleRow r = (MyStyleData.TDefStyleRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                InputText = r.Style;
            }
            catch
            {
                MyStyleData.TDefSkuRow r = (MyStyleData.TDefSkuRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                InputText = r.Style;
            }
             ViewStyle.Visible = false;
             if (InputMode == SkuInputMode.StyleFilter)
             {
                 // Only filter mode reports the picked style at once. The other modes wait for
                 // Return in textSku.
                 RaiseStyleReturnedEvent(new StyleGettedEventArgs(InputText,InputText));
             }
        }

        /// <summary>
        /// Return in the grid follows the same path as a double-click.
        /// </summary>
        void _viewStyle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (_viewStyle.CurrentRow == null)
                    return;
                try
                {
                    MyStyleData.TDefStyleRow r = (MyStyleData.TDefStyleRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                    InputText = r.Style;
                }
                catch
                {
                    MyStyleData.TDefSkuRow r = (MyStyleData.TDefSkuRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                    InputText = r.Style;
                }
                ViewStyle.Visible = false;
                if (InputMode == SkuInputMode.StyleFilter)
                {
                    RaiseStyleReturnedEvent(new StyleGettedEventArgs(InputText,InputText));
                }
            }
        }

        /// <summary>
        /// Width and height of the popup list in pixels; _viewPage is how many rows PageUp and
        /// PageDown move.
        /// </summary>
        int _viewWidth = 400;
        int _viewHeight = 200;
        int _viewPage = 10;

        #endregion

        /// <summary>
        /// 生成Matrix
        /// </summary>
        public static void GenMatrix(string aStyle,MatrixSkuInputTable aData, MyDataGridView_SkuInput aView)
        {
            // Old rows, bindings and columns are cleared so the grid can be rebuilt for a new
            // style whose sizes may differ.
            aData.Rows.Clear();
            aView.DataBindings.Clear();
            aView.Columns.Clear();
            // Style, name and colour code are hidden columns kept for the data; only the colour
            // name and the size columns are shown.
            aView.AddTextBoxHideColumn("Style", "款号", 100);
            aView.AddTextBoxHideColumn("StyleName", "品名", 100);
            aView.AddTextBoxHideColumn("Clr", "颜色", 100);
            aView.AddTextBoxColumn("ClrName", "颜色", 80);
            // The table's size columns are replaced with those for aStyle. Then one 60-pixel grid
            // column is added for each, in the table's order, under its caption.
            aData.RemoveSizeCols();
            aData.AddSizeCols(aStyle);
            for (int i = 0; i < aData.SizeColumns.Count; i++)
            {
                MatrixColumn m = aData.SizeColumns[i];
                aView.AddTextBoxColumn(m.ColumnName, m.Caption, 60, false);
            }
            // The colour rows are added last, after the columns exist and the table is bound to
            // the grid.
            aView.MyDataSource.DataSource = aData;
            aData.AddClrRows(aStyle);
        }

        public SkuInputControl()
        {
            InitializeComponent();
            // Design mode skips the runtime setup. Otherwise the combo starts at index 0 and the
            // colour/size panel starts hidden, which matches StyleMatrix.
            if (this.DesignMode)
                return;
            textSku.CharacterCasing = CharacterCasing.Upper;
            myComboBox1.SelectedIndex = 0;
            panel2.Visible = false;
            InputMode = SkuInputMode.StyleMatrix;

        }

        /// <summary>
        /// Does the same setup as the default constructor, then attaches dgv as the style list
        /// through the ViewStyle setter.
        /// </summary>
        public SkuInputControl(MyDataGridView dgv)
            : this()
        {
            if (this.DesignMode)
                return;      
            ViewStyle = dgv;
        }

        private void SkuInputControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            // ReturnSku and DataSku stay null until the control loads, and both the scan and
            // colour/size paths use them.
            ReturnSku = new ReturnSkuInputTable();
            DataSku = new MatrixSkuInputTable();
            // Calling the combo handler makes InputMode match whatever index the combo holds at
            // load time.
            myComboBox1_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable expression literal.
        /// For example, O'NEIL becomes O''NEIL and stays a single literal.
        /// </summary>
        static string EscapeFilterValue(string value)
        {
            return value.Replace("'", "''");
        }

        #region 输入款号, Sku等
        /// <summary>
        /// ib_canAdd is true once textSku holds a style confirmed from the list, either a single
        /// match or Return on a row; the next Return then acts on it. Any text edit resets it.
        /// </summary>
        bool ib_canAdd = false;
        bool ib_canFilter = true;
        private void textSku_TextChanged(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            // Only typing reacts. Programmatic text changes while focus is elsewhere, such as a
            // pick from the grid, do not refilter the list.
            if (!textSku.Focused)
                return;
            if (InputMode == SkuInputMode.StyleMatrix||InputMode==SkuInputMode.StyleFilter 
                || InputMode==SkuInputMode.StyleClrSize)
            {
                // 款号式样
                if (!ib_canFilter)
                    ib_canFilter = true;
                string input = InputText;
                // Prefix match on the style column: the input AB gives "<style column> like
                // 'AB%'".
                _viewStyle.MyDataSource.Filter
                    = _data.TDefStyle.StyleColumn.ColumnName + " like '" + EscapeFilterValue(input.Trim()) + "%'";
                ib_canAdd = false;
                if (input.Length == 0)
                {
                    ViewStyle.Visible = false;
                }

                else
                {
                    int cursorPostion = input.Length;
                    // A single match autocompletes only while the list is showing. Typing AB1 when
                    // only AB1234 matches hides the list, selects row 0 and puts AB1234 in the
                    // box. If the list was already hidden, nothing changes and ib_canAdd stays
                    // false.
                    if (_viewStyle.RowCount == 1)
                    {
                        if (ViewStyle.Visible)
                        {
                            ViewStyle.Visible = false;

                            _viewStyle.CurrentCell = _viewStyle.Rows[0].Cells[0];
                            DataRow dr = ((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                            // Assigning InputText while focused re-enters this handler, which sets
                            // ib_canAdd to false. The assignment two lines down runs afterwards
                            // and leaves it true. The list is already hidden at that point, so the
                            // re-entry does not repeat the autocomplete.
                            InputText = dr[_data.TDefStyle.StyleColumn.ColumnName].ToString();
                            textSku.Select(cursorPostion, 99);   //定位游标到输入文本的末尾
                            ib_canAdd = true;  //确定行
                        }
                    }
                    else
                    {
                        // With no matches, the last typed character is selected so the next
                        // keystroke replaces it. The input is non-empty here, so the start
                        // position is at least 0.
                        if (_viewStyle.RowCount == 0)
                        {
                            textSku.Select(cursorPostion - 1, 1);
                        }
                        ViewStyle.Visible = true;
                    }
                }
            }
        }




        public void textSku_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.DesignMode)
                return;
            // The list is repositioned on every key so it stays next to the text box even if the
            // layout has moved.
            Point p = _viewStyle.Parent.PointToClient(textSku.PointToScreen(new Point(0, 0)));
            _viewStyle.Location = p.Y - _viewHeight - 5 > 0
                ? new Point(p.X, p.Y - _viewHeight - 5)
                : new Point(p.X, p.Y + textSku.Height);
            if (InputMode == SkuInputMode.StyleMatrix || InputMode == SkuInputMode.StyleFilter
                || InputMode == SkuInputMode.StyleClrSize)
            {
                // In filter mode, with the list bound to the SKU table and a style confirmed, the
                // keys still navigate the list, and Return reports the current text as the picked
                // style.
                if (ib_canAdd && InputMode == SkuInputMode.StyleFilter
                    && ViewStyle.MyDataSource.DataMember == _data.TDefSku.TableName)
                {
                    if (e.KeyData == Keys.Up)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        // Up moves one row and stops at row 0.
                        int rowIndex = ViewStyle.CurrentRow.Index - 1;
                        rowIndex = rowIndex < 0 ? 0 : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Down)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        // Down stops at the last row: from row 9 of 10 the target 10 is not below
                        // 10, so it is clamped back to 9.
                        int rowIndex = ViewStyle.CurrentRow.Index + 1;
                        rowIndex = rowIndex >= ViewStyle.RowCount
                            ? ViewStyle.RowCount - 1
                            : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Prior)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        // PageUp moves _viewPage rows: from row 3 the target would be -7, which is
                        // clamped to 0.
                        int rowIndex = ViewStyle.CurrentRow.Index - _viewPage;
                        rowIndex = rowIndex < 0 ? 0 : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Next)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        int rowIndex = ViewStyle.CurrentRow.Index + _viewPage;
                        rowIndex = rowIndex >= ViewStyle.RowCount
                            ? ViewStyle.RowCount - 1
                            : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Home)
                    {
                        if (ViewStyle.RowCount < 1)
                            return;
                        ViewStyle.CurrentCell = ViewStyle.Rows[0].Cells[0];
                    }
                    else if (e.KeyData == Keys.End)
                    {
                        if (ViewStyle.RowCount < 1)
                            return;
                        ViewStyle.CurrentCell = ViewStyle.Rows[ViewStyle.RowCount - 1].Cells[0];
                    }
                    else if (e.KeyData == Keys.Escape)
                    {
                        InputText = "";
                        ViewStyle.Visible = false;
                    }
                    else if (e.KeyData == Keys.Return)
                    {
                        RaiseStyleReturnedEvent(new StyleGettedEventArgs(InputText, InputText));
                        ViewStyle.Visible = false;
                    }
                }
                else if (ib_canAdd)
                {
                    if (e.KeyData == Keys.Return)
                    {
                        string input = InputText.Trim();
                        if (input == "")
                            return;
                        // Filter mode moves focus to ViewSku, hands the style to subscribers, then
                        // clears the box and the confirmation.
                        if (InputMode == SkuInputMode.StyleFilter)
                        {
                            ViewSku.Focus();
                            RaiseStyleReturnedEvent(new StyleGettedEventArgs(input, input));
                            textSku.Text = "";
                            ib_canAdd = false;
                            return;
                        }
                        // The matrix is generated into DataSku and ViewSku for both StyleMatrix
                        // and StyleClrSize before the code branches on the mode.
                        GenMatrix(input, DataSku, ViewSku);
                        if (InputMode == SkuInputMode.StyleMatrix)
                        {
                            // The dialog is modal, with the parent form as owner. On OK, its
                            // DataSku replaces the control's table and ReturnSku is regenerated
                            // from it before the returned event fires.
                            SkuInputForm f = new SkuInputForm(input);
                            if (f.ShowDialog(this.ParentForm) == DialogResult.OK)
                            {
                                DataSku = f.DataSku;
                                f.Close();
                                ReturnSku.GenReturnTable(DataSku);
                                RaiseSkuReturnedEvent(new SkuTableEventArgs(input,ReturnSku));
                            }
                            // Whatever the dialog result, the box is cleared and ib_canAdd is
                            // reset, so the next entry starts from the list again.
                            ib_canAdd = false;
                            ib_canFilter = false;
                            InputText = "";
                        }
                        else if (InputMode == SkuInputMode.StyleClrSize)
                        {
                            // In colour/size mode, Return moves on to the colour box and selects
                            // its existing text so typing overwrites it.
                            if (panel2.Visible)
                            {
                                textClr.Focus();
                                if (textClr.Text.Trim().Length > 0)
                                {
                                    textClr.SelectAll();
                                }
                            }
                        }
                    }
                    ViewStyle.Visible = false;


                }
                else
                {

                    // Without a confirmed style, the keys drive the list while focus stays in the
                    // text box. The test compares the whole KeyData, so modified keys such as
                    // Shift+Down do not match.
                    if (e.KeyData == Keys.Up)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        int rowIndex = ViewStyle.CurrentRow.Index - 1;
                        rowIndex = rowIndex < 0 ? 0 : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Down)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        int rowIndex = ViewStyle.CurrentRow.Index + 1;
                        rowIndex = rowIndex >= ViewStyle.RowCount
                            ? ViewStyle.RowCount - 1
                            : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Prior)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        int rowIndex = ViewStyle.CurrentRow.Index - _viewPage;
                        rowIndex = rowIndex < 0 ? 0 : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Next)
                    {
                        if (null == ViewStyle.CurrentRow)
                            return;
                        int rowIndex = ViewStyle.CurrentRow.Index + _viewPage;
                        rowIndex = rowIndex >= ViewStyle.RowCount
                            ? ViewStyle.RowCount - 1
                            : rowIndex;
                        ViewStyle.CurrentCell = ViewStyle.Rows[rowIndex].Cells[0];
                    }
                    else if (e.KeyData == Keys.Home)
                    {
                        if (ViewStyle.RowCount < 1)
                            return;
                        ViewStyle.CurrentCell = ViewStyle.Rows[0].Cells[0];
                    }
                    else if (e.KeyData == Keys.End)
                    {
                        if (ViewStyle.RowCount < 1)
                            return;
                        ViewStyle.CurrentCell = ViewStyle.Rows[ViewStyle.RowCount - 1].Cells[0];
                    }
                    else if (e.KeyData == Keys.Escape)
                    {
                        InputText = "";
                        ViewStyle.Visible = false;
                    }
                    else if (e.KeyData == Keys.Return)
                    {
                        // Return with empty text and the list hidden shows the whole list
                        // unfiltered. Otherwise it copies the current row's style into the box,
                        // selects the completed tail and marks the style as confirmed, so the next
                        // Return acts on it.
                        string input = InputText;
                        int cursorPostion = input.Length;
                        if (input.Trim() == "" && !ViewStyle.Visible)
                        {
                            _viewStyle.MyDataSource.RemoveFilter();
                            _viewStyle.Visible = true;
                        }
                        else
                        {
                            // Return is ignored when the list has no current row.
                            if (null == _viewStyle.CurrentRow)
                                return;
                            try
                            {
                                MyStyleData.TDefStyleRow r = (MyStyleData.TDefStyleRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                                InputText = r.Style;
                            }
                            catch
                            {
                                MyStyleData.TDefSkuRow r = (MyStyleData.TDefSkuRow)((DataRowView)_viewStyle.CurrentRow.DataBoundItem).Row;
                                InputText = r.Style;
                            }
                            textSku.Select(cursorPostion, 99);
                            ib_canAdd = true;
                        }
                    }
                }
            }
            else if (InputMode == SkuInputMode.SkuScan)
            {
                if (e.KeyData == Keys.Return)
                {
                    // With quantity confirmation on, Return moves to the quantity box and selects
                    // its digits so typing replaces them; a value of 12 selects 2 characters.
                    // Otherwise the scan is added at once with the current quantity.
                    if (checkQtyCfrm.Checked)
                    {
                        textQty.Focus();
                        textQty.Select(0, textQty.Value.ToString().Length);
                    }
                    else
                    {
                        AddSku_ScanMode();
                    }
                }
            }
        }


        private void AddSku_ScanMode()
        {
            // The cache lookup first uses the full trimmed code in upper case.
            string sku = InputText.Trim().ToUpper();
            // The decimal quantity is cast to int, which drops any fraction.
            int qty = (int)textQty.Value;
            MyStyleData.TDefSkuRow row = SharedData.DataCacheTDefSku.TDefSku.FindBySku(sku);
            if (row == null)
            {
                // If the full code is not a cached SKU and OlyBillHelper.OlyLength is positive,
                // the last OlyLength characters are stripped and the rest is tried. With OlyLength
                // 4, ABC1230001 is tried as ABC123. If that also fails, the full code is restored.
                if (OlyBillHelper.OlyLength > 0)
                {
                    if (InputText.Length > OlyBillHelper.OlyLength)
                    {
                        sku = InputText.Substring(0, InputText.Length - OlyBillHelper.OlyLength);
                        row = SharedData.DataCacheTDefSku.TDefSku.FindBySku(sku);
                        if (row == null)
                        {
                            sku = InputText.Trim().ToUpper();
                        }
                    }
                }
            }
            // Whether the code is accepted is decided by ReturnSku.CheckSkuExist, not by the cache
            // row found above.
            if (ReturnSku.CheckSkuExist(sku))
            {
                PreSkuTableEventArgs e = new PreSkuTableEventArgs(InputText, sku);
                // Cancel starts false. A SkuReturningEvent handler can set it, and because the
                // raise waits for the handlers, the check below sees the change. A cancelled entry
                // keeps its text.
                e.Cancel = false;
                RaiseSkuReturningEvent(e);
                if (e.Cancel)
                    return;
                // ReturnSku is cleared first, so the returned table holds only this scan: the raw
                // input, the resolved code and the quantity.
                ReturnSku.Clear();
                ReturnSku.AddSku_Quick(InputText, sku, qty);
                textSku.Focus();
                RaiseSkuReturnedEvent(new SkuTableEventArgs(sku, ReturnSku));
                InputText = "";
            }
            else
            {
                // Reports the code as resolved above, which may be the shortened form.
                RaiseSkuNotExistEvent(new MessageEventArgs(sku));
            }
        }

        /// <summary>
        /// Return in the quantity box commits the pending entry in scan and colour/size modes. It
        /// does nothing when the box is disabled or the SKU text is empty.
        /// </summary>
        private void textQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!textQty.Enabled)
                return;
            if (e.KeyChar == (char)Keys.Return)
            {
                if (InputText.Trim().Length == 0)
                    return;
                if (InputMode == SkuInputMode.SkuScan)
                {
                    AddSku_ScanMode();
                }
                else if (InputMode == SkuInputMode.StyleClrSize)
                {
                    AddSku_StyleClrSize();
                }
            }
        }

        #endregion



        private void myComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In StyleFilter the combo is hidden and ignored, so the mode cannot be changed from
            // it.
            if (InputMode == SkuInputMode.StyleFilter)
                return;
            if (myComboBox1.SelectedIndex == 0)
            {
                InputMode = SkuInputMode.StyleMatrix;
            }
            else if (myComboBox1.SelectedIndex == 1)
            {
                InputMode = SkuInputMode.SkuScan;
            }
            else if (myComboBox1.SelectedIndex == 2)
            {
                InputMode = SkuInputMode.StyleClrSize;
            }
            // After a mode change, if more than one character is typed and the list holds several
            // rows, the list is shown only in StyleMatrix and hidden otherwise.
            if (InputText.Length > 1 && ViewStyle.RowCount > 1)
            {
                ViewStyle.Visible = InputMode == SkuInputMode.StyleMatrix;
            }
        }

        private void textClr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return in the colour box moves to the size box and selects its previous text so it
            // is overwritten. This only happens while the colour/size panel is visible.
            if (panel2.Visible)
            {
                if (e.KeyChar == (char)Keys.Return)
                {
                    textSixe.Focus();
                    if (textSixe.Text.Trim().Length > 0)
                    {
                        textSixe.SelectAll();
                    }
                }
            }
        }
        private void textSixe_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (panel2.Visible)
            {
                if (e.KeyChar == (char)Keys.Return)
                {
                    // Return in the size box either moves on to confirm the quantity or adds the
                    // entry at once, the same choice as in scan mode.
                    if (checkQtyCfrm.Checked)
                    {
                        textQty.Focus();
                        textQty.Select(0, textQty.Value.ToString().Length);
                    }
                    else
                    {
                        AddSku_StyleClrSize();
                    }
                }
            }
        }

        /// <summary>
        /// 添加条码, 款号, 颜色, 尺寸状态
        /// </summary>
        private void AddSku_StyleClrSize()
        {
            // The entry is matched by exact Style, Clr and Size in the shared SKU cache, with each
            // value quote-escaped.
            MyStyleData.TDefSkuDataTable t = SharedData.DataCacheTDefSku.TDefSku;
            DataRow[] rows = t.Select("Style='" + EscapeFilterValue(textSku.Text.Trim()) 
                + "' and Clr='" + EscapeFilterValue(textClr.Text.Trim()) 
                + "' and Size='" + EscapeFilterValue(textSixe.Text.Trim()) + "' ");
            if (rows == null || rows.Length == 0)
            {
                // As in scan mode, when nothing matches and OlyLength is positive, the style text
                // without its last OlyLength characters is tried with the same colour and size.
                if (OlyBillHelper.OlyLength > 0)
                {
                    if (InputText.Length > OlyBillHelper.OlyLength)
                    {
                        string styleNoLast = InputText.Substring(0, InputText.Length - OlyBillHelper.OlyLength);
                        rows = SharedData.DataCacheTDefSku.TDefSku.Select("Style='" + EscapeFilterValue(styleNoLast) 
                            + "' and Clr='" + EscapeFilterValue(textClr.Text.Trim()) 
                            + "' and Size='" + EscapeFilterValue(textSixe.Text.Trim()) + "' ");
                    }
                }
                if (rows == null || rows.Length == 0)
                {
                    // The warning shows the style as typed, not the shortened form.
                    MsgBoxHelper.ShowWarning("款号:" + textSku.Text.Trim() + " 颜色:" +
                        textClr.Text.Trim() + " 尺寸:" + textSixe.Text.Trim() + " 不存在.");
                    return;
                }
            }
            // More than one match is reported as a data problem, and nothing is added.
            if (rows.Length > 1)
            {
                MsgBoxHelper.ShowWarning("款号:" + textSku.Text.Trim() + " 颜色:" +
                       textClr.Text.Trim() + " 尺寸:" + textSixe.Text.Trim() + " 对应多个条码。\n" +
                       "款号编码数据可能出错.");
            }
            else
            {
                // With a single match, its Sku value and the quantity as an integer string are
                // passed to DataSku.GenSkuRow. Only when that returns true does the cancelable
                // returning event fire.
                string sku = rows[0]["Sku"].ToString();
                string qty = Convert.ToString((int)textQty.Value);
                    if (DataSku.GenSkuRow(sku, qty))
                    {
                        PreSkuTableEventArgs e = new PreSkuTableEventArgs(InputText, sku);
                        // Here the returning event fires after GenSkuRow has run. Cancelling skips
                        // only the ReturnSku rebuild, the returned event and the clearing of the
                        // text.
                        RaiseSkuReturningEvent(e);
                        if (e.Cancel)
                            return;
                        // Unlike scan mode, ReturnSku is regenerated from the whole of DataSku
                        // rather than cleared and given one row.
                        ReturnSku.GenReturnTable(DataSku);
                        textSku.Focus();
                        RaiseSkuReturnedEvent(new SkuTableEventArgs(sku, ReturnSku));
                        InputText = "";
                    }
                    else
                    {
                        // A false result from GenSkuRow is reported as a missing SKU.
                        RaiseSkuNotExistEvent(new MessageEventArgs(sku));
                    }
            }
        }



    }
}
