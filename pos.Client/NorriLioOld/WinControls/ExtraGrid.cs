/*
 * ExtraGrid extends the WinForms DataGrid around one current table style, which it creates on
 * first use. Columns are added to that style, and binding gives the style the view's table name.
 * Other styles with the same name are handed to ExtraGridTableStyles, which keeps them set aside
 * outside DataGrid's own collection but still counts and enumerates them. BindGrid hooks the
 * view's ListChanged event to rebuild Mono's row array, widen the row header and repaint. Painting
 * clears the row-colour cache; each ExtraTextColumn then asks the grid for its row's text brush,
 * and row numbers are drawn over the headers afterwards. ExtraTextColumn formats values by kind,
 * and ExtraBoolColumn turns numbers and text into bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using pos.PSWinControls;

namespace NorriLioOld.WinControls
{
    /// <summary>
    /// 扩展的 DataGrid 表格
    /// 1. 列加在当前表格样式 CurTableStyle 上，CurTableStyle 的 MappingName 跟随绑定的表名；
    /// 2. 交替行颜色、行头显示行号、单行选择；
    /// 3. 每行的文字颜色通过 TRowTextForeColorEvent 事件询问；
    /// 4. 双击行头触发 TRowHeaderDoubleClick，双击单元格（及其编辑框）触发 TBDoubleClickEvent。
    /// 用法：先设 MappingName，再 Add...Column 加列，最后 BindGrid 绑定数据。
    /// 隐藏列（AddHideTextColumn）宽度为 0，但仍占列号，索引器 this[行, 列] 的列号按加列的顺序计。
    /// </summary>
    public class ExtraGrid : DataGrid
    {
        /// <summary>
        /// Pixels kept free at the left of the row header for the current-row arrow.
        /// UpdateRowHeaderWidth adds them to the measured digit width.
        /// </summary>
        private const int ROWHEADER_ARROW_WIDTH = 14;

        /// <summary>
        /// Mono 的 DataGrid 内部的行数组和重建行的方法（.NET 中没有，为 null）。
        /// Mono 在空的列表加入第一行时不重建行数组，表格不显示该行，随后 Select 等会越界；
        /// 列表变化后发现行数组比列表短时，用它重建。
        /// </summary>
        private static readonly FieldInfo monoRowsField =
            typeof(DataGrid).GetField("rows", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Looked up once for the type with one bool parameter. SyncMonoRows does nothing when
        /// either lookup is null, which is the case on .NET.
        /// </summary>
        private static readonly MethodInfo monoRecreateRows =
            typeof(DataGrid).GetMethod("RecreateDataGridRows", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(bool) }, null);

        /// <summary>
        /// Null until CurTableStyle is first read, so code that uses the field directly checks for
        /// null.
        /// </summary>
        private DataGridTableStyle curTableStyle;
        private bool holdBackColor = true;
        private bool holdForeColor = true;
        private bool holdRanDbClick = true;
        private bool isUseAlterColor = true;
        private bool showRowHeaderNo = true;
        /// <summary>
        /// Read only by OnMouseDown, so changing it affects the next click, not rows that are
        /// already selected.
        /// </summary>
        private bool singleSelect = false;
        /// <summary>
        /// Used as the alternate row colour when IsUseAlterColor is true; ApplyColors copies it to
        /// the grid and to the current style.
        /// </summary>
        private Color alterBackColor = Color.AliceBlue;

        /// <summary>
        /// Wraps DataGrid's own collection; the new TableStyles property exposes it in place of the
        /// base one.
        /// </summary>
        private readonly ExtraGridTableStyles tableStyles;
        /// <summary>
        /// The view whose ListChanged is hooked. Only HookView changes it, so hooking and unhooking
        /// always stay paired.
        /// </summary>
        private DataView boundView;
        /// <summary>
        /// Row index to the colour TRowTextForeColorEvent returned, with Color.Empty meaning
        /// default. It is cleared at each paint, so a row is asked once per paint even though every
        /// text column paints it.
        /// </summary>
        private readonly Dictionary<int, Color> rowColorCache = new Dictionary<int, Color>();
        /// <summary>
        /// One brush per distinct colour, reused across paints and disposed only in Dispose.
        /// </summary>
        private readonly Dictionary<Color, SolidBrush> brushCache = new Dictionary<Color, SolidBrush>();
        /// <summary>
        /// True while the colour handler runs. A paint triggered inside the handler then gets
        /// default brushes instead of asking again.
        /// </summary>
        private bool askingRowColor = false;

        /// <summary>
        /// 双击行头
        /// </summary>
        public event EventHandler TRowHeaderDoubleClick;

        /// <summary>
        /// 双击单元格（单元格的编辑框）
        /// </summary>
        public event EventHandler TBDoubleClickEvent;

        /// <summary>
        /// 绘制每一行时询问该行的文字颜色
        /// </summary>
        public event CellColorEventHandler TRowTextForeColorEvent;

        public ExtraGrid()
        {
            // The wrapper must exist before anything, such as the designer, reads TableStyles.
            this.tableStyles = new ExtraGridTableStyles(this);
        }

        #region 属性

        /// <summary>
        /// 当前使用的表格样式，列都加在这个样式上。
        /// 设置时不加入 TableStyles（设计器随后用 TableStyles.AddRange 加入）；
        /// 加列或绑定时如果还不在 TableStyles 中则自动加入。
        /// </summary>
        [DefaultValue(null)]
        public DataGridTableStyle CurTableStyle
        {
            get
            {
                if (this.curTableStyle == null)
                {
                    // Creating the style here does not add it to DataGrid's collection.
                    // EnsureTableStyleAdded does that when a column is added or the grid is bound.
                    this.curTableStyle = this.NewTableStyle();
                }
                return this.curTableStyle;
            }
            set
            {
                // The setter neither adds the style nor applies colours. Those happen on the next
                // column add, bind or colour change.
                this.curTableStyle = value;
            }
        }

        /// <summary>
        /// 绑定的表名（即 CurTableStyle.MappingName）
        /// </summary>
        [DefaultValue("")]
        public string MappingName
        {
            get { return this.curTableStyle == null ? string.Empty : this.curTableStyle.MappingName; }
            set
            {
                // Null is stored as an empty name.
                string myname = (value == null) ? string.Empty : value;
                // Reading CurTableStyle here creates the style if needed, so curTableStyle is
                // non-null in the lines below.
                if (this.CurTableStyle.MappingName != myname)
                {
                    // Other styles with the new name are moved aside only when this style is
                    // already in DataGrid's collection, so renaming it cannot leave two styles
                    // there with one name. A style not yet added is cleared when
                    // EnsureTableStyleAdded adds it.
                    if (this.tableStyles.InInner(this.curTableStyle))
                    {
                        this.ReleaseMappingName(myname);
                    }
                    this.curTableStyle.MappingName = myname;
                }
            }
        }

        /// <summary>
        /// 保持背景色：表格的背景色、选中背景色和行头背景色同样用于当前表格样式
        /// </summary>
        [DefaultValue(true)]
        public bool HoldBackColor
        {
            get { return this.holdBackColor; }
            // Turning this off stops further copying but does not undo colours already copied to
            // the style.
            set { this.holdBackColor = value; this.ApplyColors(); }
        }

        /// <summary>
        /// 保持前景色：表格的文字颜色、选中文字颜色和行头文字颜色同样用于当前表格样式
        /// </summary>
        [DefaultValue(true)]
        public bool HoldForeColor
        {
            get { return this.holdForeColor; }
            set { this.holdForeColor = value; this.ApplyColors(); }
        }

        /// <summary>
        /// 处理双击：为 true 时双击行头、单元格分别触发 TRowHeaderDoubleClick、TBDoubleClickEvent
        /// </summary>
        [DefaultValue(true)]
        public bool HoldRanDbClick
        {
            get { return this.holdRanDbClick; }
            set { this.holdRanDbClick = value; }
        }

        /// <summary>
        /// 是否使用交替行颜色
        /// </summary>
        [DefaultValue(true)]
        public bool IsUseAlterColor
        {
            get { return this.isUseAlterColor; }
            // Turning alternation off sets the alternate colour to BackColor, so all rows look
            // alike.
            set { this.isUseAlterColor = value; this.ApplyColors(); this.Invalidate(); }
        }

        /// <summary>
        /// 行头是否显示行号（从 1 起）
        /// </summary>
        [DefaultValue(true)]
        public bool ShowRowHeaderNo
        {
            get { return this.showRowHeaderNo; }
            // Only widens the header when turned on. Turning it off leaves the width unchanged and
            // just stops drawing numbers.
            set { this.showRowHeaderNo = value; this.UpdateRowHeaderWidth(); this.Invalidate(); }
        }

        /// <summary>
        /// 只允许选中一行
        /// </summary>
        [DefaultValue(false)]
        public bool SingleSelect
        {
            get { return this.singleSelect; }
            set { this.singleSelect = value; }
        }

        /// <summary>
        /// 表格中数据的行数（绑定的视图中的行数，不只是屏幕上看得见的行）
        /// </summary>
        [Browsable(false)]
        public new int VisibleRowCount
        {
            // Hides the base property, so code holding the control as a DataGrid still gets the
            // base count of rows shown on screen. With 200 rows and 15 on screen this returns 200.
            get { return this.GetListRowCount(); }
        }

        /// <summary>
        /// 表格样式集合。与 DataGrid.TableStyles 相同，但和 .NET 一样允许多个同名（通常是空名）的样式：
        /// Mono 的集合不接受同名样式，同名的先放在一边，不参与显示。
        /// </summary>
        [Browsable(false)]
        public new ExtraGridTableStyles TableStyles
        {
            // Hides the base property, so styles added through this one go through the wrapper's
            // same-name handling. Code holding the control as a DataGrid reaches the base
            // collection directly.
            get { return this.tableStyles; }
        }

        #endregion 属性

        #region 加列

        /// <summary>
        /// 加文本列
        /// </summary>
        public void AddTextColumn(string column, string header, int width)
        {
            this.AddColumnStyle(new ExtraTextColumn(this, ExtraColumnKind.Text), column, header, width);
        }

        /// <summary>
        /// 加隐藏列：宽度为 0，不显示，但占一个列号
        /// </summary>
        public void AddHideTextColumn(string column)
        {
            ExtraTextColumn mycol = new ExtraTextColumn(this, ExtraColumnKind.Hide);
            // Read-only so the zero-width column cannot be edited.
            mycol.ReadOnly = true;
            // Width 0 hides the column, but it still takes the next column index, so later columns
            // shift by one in this[row, column].
            this.AddColumnStyle(mycol, column, string.Empty, 0);
        }

        /// <summary>
        /// 加短日期列（yyyy-MM-dd）
        /// </summary>
        public void AddShortDateColumns(string column, string header, int width)
        {
            this.AddColumnStyle(new ExtraTextColumn(this, ExtraColumnKind.ShortDate), column, header, width);
        }

        /// <summary>
        /// 加金额列（两位小数，右对齐）
        /// </summary>
        public void AddTextMoneyColumns(string column, string header, int width)
        {
            this.AddColumnStyle(new ExtraTextColumn(this, ExtraColumnKind.Money), column, header, width);
        }

        /// <summary>
        /// 加百分比列（0.85 显示为 85%，右对齐）
        /// </summary>
        public void AddTextPercentColumns(string column, string header, int width)
        {
            this.AddColumnStyle(new ExtraTextColumn(this, ExtraColumnKind.Percent), column, header, width);
        }

        /// <summary>
        /// 加复选框列；数据列可以是 bool 或数字（非 0 为勾选）
        /// </summary>
        public DataGridBoolColumn AddBoolColumn(string column, string header, int width)
        {
            ExtraBoolColumn mycol = new ExtraBoolColumn();
            // With AllowNull off, a null cell reads as false (see
            // ExtraBoolColumn.GetColumnValueAtRow).
            mycol.AllowNull = false;
            this.AddColumnStyle(mycol, column, header, width);
            // Returned so the caller can adjust it further, for example set ReadOnly, which
            // switches to centred drawing.
            return mycol;
        }

        private void AddColumnStyle(DataGridColumnStyle col, string column, string header, int width)
        {
            col.MappingName = column;
            col.HeaderText = header;
            col.Width = width;
            // An empty NullText makes null and DBNull cells blank, because FormatValue returns
            // NullText for them.
            col.NullText = string.Empty;
            // The style is made sure to be in DataGrid's collection before the column is added, so
            // the column is shown once data is bound.
            this.EnsureTableStyleAdded().GridColumnStyles.Add(col);
        }

        #endregion 加列

        #region 绑定

        /// <summary>
        /// 绑定数据视图；CurTableStyle 的 MappingName 设为视图的表名
        /// </summary>
        public void BindGrid(DataView view)
        {
            // A null view unbinds the grid and unhooks the old view, but keeps the style and its
            // columns for a later bind.
            if (view == null)
            {
                this.HookView(null);
                this.SetDataBinding(null, string.Empty);
                return;
            }

            DataGridTableStyle mystyle = this.EnsureTableStyleAdded();
            // A view without a table maps to the empty name.
            string mytablename = (view.Table == null) ? string.Empty : view.Table.TableName;
            // Other styles with this table name are set aside before the current style takes it,
            // so DataGrid can only pick the current style for this table.
            this.ReleaseMappingName(mytablename);
            if (mystyle.MappingName != mytablename)
            {
                mystyle.MappingName = mytablename;
            }
            // Hooking happens before SetDataBinding below, so this handler is registered before
            // the binding's own handler.
            this.HookView(view);
            // The width is updated for the new row count: binding 150 rows needs room for three
            // digits.
            this.UpdateRowHeaderWidth();
            // Called again because the style may have been created after the last colour change.
            this.ApplyColors();

            // 同一视图重新绑定时先解除，使列的变化和新的样式生效
            if (this.DataSource == view)
            {
                this.SetDataBinding(null, string.Empty);
            }
            this.SetDataBinding(view, string.Empty);
        }

        /// <summary>
        /// 绑定数据表（表的默认视图）
        /// </summary>
        public void BindGrid(DataTable table)
        {
            // Binds the table's default view, so sorting and filtering set on DefaultView carry
            // over. A null table unbinds.
            this.BindGrid(table == null ? null : table.DefaultView);
        }

        #endregion 绑定

        #region 内部

        private DataGridTableStyle NewTableStyle()
        {
            DataGridTableStyle mystyle = new DataGridTableStyle();
            mystyle.MappingName = string.Empty;
            mystyle.AlternatingBackColor = this.alterBackColor;
            mystyle.HeaderForeColor = SystemColors.ControlText;
            // Starting width 25; UpdateRowHeaderWidth widens it when more digits need room.
            mystyle.RowHeaderWidth = 25;
            return mystyle;
        }

        /// <summary>
        /// 保证 CurTableStyle 在 DataGrid 的表格样式集合中（同名的其他样式让开）
        /// </summary>
        private DataGridTableStyle EnsureTableStyleAdded()
        {
            DataGridTableStyle mystyle = this.CurTableStyle;
            // The test is by object, not by name, because Mono's Contains compares names.
            if (!this.tableStyles.InInner(mystyle))
            {
                // Removed from the set-aside list first, so Count and the enumerator do not list
                // it twice once it is added.
                this.tableStyles.Forget(mystyle);
                // Other styles with the same name are cleared before the add, because Mono's
                // collection rejects a duplicate name.
                this.ReleaseMappingName(mystyle.MappingName);
                // Added to the base collection directly; the wrapper's Add would set it aside if
                // the name were taken.
                base.TableStyles.Add(mystyle);
            }
            return mystyle;
        }

        /// <summary>
        /// DataGrid 的表格样式集合中与 name 同名的其他样式放到一边，保证该表名只对应 CurTableStyle
        /// </summary>
        private void ReleaseMappingName(string name)
        {
            // Matches are collected first and moved afterwards, because SetAside removes from the
            // collection being looped over.
            List<DataGridTableStyle> myothers = new List<DataGridTableStyle>();
            foreach (DataGridTableStyle mystyle in base.TableStyles)
            {
                // Names are compared ignoring case, and the current style itself is never set
                // aside.
                if ((mystyle != this.curTableStyle) && (string.Compare(mystyle.MappingName, name, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    myothers.Add(mystyle);
                }
            }
            foreach (DataGridTableStyle mystyle in myothers)
            {
                this.tableStyles.SetAside(mystyle);
            }
        }

        /// <summary>
        /// DataGrid 本身的表格样式集合
        /// </summary>
        internal GridTableStylesCollection BaseTableStyles
        {
            // Lets ExtraGridTableStyles reach the base collection, which the new TableStyles
            // property hides.
            get { return base.TableStyles; }
        }

        /// <summary>
        /// 监听绑定视图的变化。同一视图不重新挂接，使这个处理保持在 CurrencyManager 的处理之前
        /// （首次绑定前挂接）：Mono 中空列表加入第一行时 CurrencyManager 的处理会因行数组未重建而中断。
        /// </summary>
        private void HookView(DataView view)
        {
            // Unhooking and hooking the same view again would move this handler to the end of the
            // invocation list, behind the binding's handler.
            if (view == this.boundView)
            {
                return;
            }
            if (this.boundView != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the one added earlier.
                this.boundView.ListChanged -= new ListChangedEventHandler(this.BoundView_ListChanged);
            }
            this.boundView = view;
            if (this.boundView != null)
            {
                this.boundView.ListChanged += new ListChangedEventHandler(this.BoundView_ListChanged);
            }
        }

        private void BoundView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Runs first, so the row array is already rebuilt before handlers registered after
            // this one see the change.
            this.SyncMonoRows();
            // Widens the header when the count gains a digit, as when row 100 is added to 99.
            this.UpdateRowHeaderWidth();
            // Mono 的 DataGrid 在行的值改变后不一定重画该行（如选中的行），这里整个重画
            if (this.IsHandleCreated)
            {
                // Invalidate is skipped until the window handle exists.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Mono：行数组比列表短时重建（见 monoRowsField）
        /// </summary>
        private void SyncMonoRows()
        {
            // This does nothing on .NET, where the lookups are null, and nothing while no data is
            // bound.
            if ((monoRowsField == null) || (monoRecreateRows == null) || (this.DataSource == null))
            {
                return;
            }
            try
            {
                CurrencyManager mycm = this.ListManager;
                // A null array is treated as shorter than any list, so it is rebuilt too.
                Array myrows = monoRowsField.GetValue(this) as Array;
                if ((mycm != null) && ((myrows == null) || (myrows.Length < mycm.Count)))
                {
                    // The rebuild method is invoked with true, as it was looked up.
                    monoRecreateRows.Invoke(this, new object[] { true });
                }
            }
            catch
            {
                //ignore;
            }
        }

        /// <summary>
        /// Counts rows in the bound list. It prefers the binding's CurrencyManager, then falls back
        /// to a DataView or a table's default view, and returns 0 for anything else.
        /// </summary>
        private int GetListRowCount()
        {
            if (this.DataSource == null)
            {
                return 0;
            }
            try
            {
                CurrencyManager mycm = this.ListManager;
                if (mycm != null)
                {
                    return mycm.Count;
                }
            }
            catch
            {
                //ignore;
            }
            // Reached when ListManager throws or is null, for example before the binding is
            // complete.
            DataView myview = this.DataSource as DataView;
            if (myview != null)
            {
                return myview.Count;
            }
            DataTable mytable = this.DataSource as DataTable;
            return (mytable == null) ? 0 : mytable.DefaultView.Count;
        }

        /// <summary>
        /// 行头显示行号时，按行数的位数加宽行头
        /// </summary>
        private void UpdateRowHeaderWidth()
        {
            if (!this.showRowHeaderNo)
            {
                return;
            }
            // Uses the hooked view's count, so a grid bound some other way is sized as if it had 0
            // rows.
            int mycount = this.boundView == null ? 0 : this.boundView.Count;
            // One '8' per digit with at least two: 7 rows give "88", 1234 rows give "8888".
            string mysample = new string('8', Math.Max(2, mycount.ToString().Length));
            // Arrow space plus the text width plus 2 pixels. If "888" measures 21 pixels, the
            // width is 14 + 21 + 2 = 37.
            int mywidth = ROWHEADER_ARROW_WIDTH + TextRenderer.MeasureText(mysample, this.HeaderFont).Width + 2;
            // The width only grows, so deleting rows never narrows the header.
            if (this.RowHeaderWidth < mywidth)
            {
                this.RowHeaderWidth = mywidth;
            }
            // The style is widened too, so whichever width is used when painting has room for the
            // numbers.
            if ((this.curTableStyle != null) && (this.curTableStyle.RowHeaderWidth < mywidth))
            {
                this.curTableStyle.RowHeaderWidth = mywidth;
            }
        }

        /// <summary>
        /// 把表格的颜色用到当前表格样式上（.NET 用表格样式的颜色绘制，Mono 用表格本身的颜色）
        /// </summary>
        private void ApplyColors()
        {
            Color myalter = this.isUseAlterColor ? this.alterBackColor : this.BackColor;
            // The grid's own alternate colour is set even before any style exists.
            this.AlternatingBackColor = myalter;
            // Without a style only the grid is updated; BindGrid calls this again once a style
            // exists.
            if (this.curTableStyle == null)
            {
                return;
            }
            this.curTableStyle.AlternatingBackColor = myalter;
            if (this.holdBackColor)
            {
                this.curTableStyle.BackColor = this.BackColor;
                this.curTableStyle.SelectionBackColor = this.SelectionBackColor;
                this.curTableStyle.HeaderBackColor = this.HeaderBackColor;
            }
            if (this.holdForeColor)
            {
                this.curTableStyle.ForeColor = this.ForeColor;
                this.curTableStyle.SelectionForeColor = this.SelectionForeColor;
                this.curTableStyle.HeaderForeColor = this.HeaderForeColor;
            }
        }

        /// <summary>
        /// 行的文字画笔：选中的行用选中颜色，其余行向 TRowTextForeColorEvent 询问（每次绘制每行只问一次）
        /// </summary>
        internal Brush GetRowForeBrush(int row, Brush defaultBrush)
        {
            // Returns the default brush when there is no handler, for a negative row, or when
            // called while the handler is already running.
            if ((this.TRowTextForeColorEvent == null) || (row < 0) || this.askingRowColor)
            {
                return defaultBrush;
            }
            // Selected rows keep the default brush, so the selection text colour is not
            // overridden.
            if (this.IsSelected(row))
            {
                return defaultBrush;
            }

            Color mycolor;
            if (!this.rowColorCache.TryGetValue(row, out mycolor))
            {
                mycolor = Color.Empty;
                // The arguments carry the row index. Whatever RowColor holds after the handler
                // returns is used, and an empty colour means default.
                GridCellColorEventArgs myargs = new GridCellColorEventArgs(row);
                this.askingRowColor = true;
                try
                {
                    // A handler that throws is treated as returning no colour, so painting goes
                    // on.
                    this.TRowTextForeColorEvent(this, myargs);
                    mycolor = myargs.RowColor;
                }
                catch
                {
                    // 询问出错时用默认颜色，不影响表格绘制
                    mycolor = Color.Empty;
                }
                finally
                {
                    this.askingRowColor = false;
                }
                // Empty results are cached too, so the handler is not asked again for this row
                // during the same paint.
                this.rowColorCache[row] = mycolor;
            }

            if (mycolor.IsEmpty)
            {
                return defaultBrush;
            }
            SolidBrush mybrush;
            // The cache grows by one brush per distinct colour ever returned; Dispose releases all
            // of them.
            if (!this.brushCache.TryGetValue(mycolor, out mybrush))
            {
                mybrush = new SolidBrush(mycolor);
                this.brushCache[mycolor] = mybrush;
            }
            return mybrush;
        }

        /// <summary>
        /// 单元格的编辑框被双击
        /// </summary>
        internal void RaiseCellDoubleClick()
        {
            // Shares the HoldRanDbClick switch with the row-header double click, so one switch
            // turns both events off.
            if (this.holdRanDbClick && (this.TBDoubleClickEvent != null))
            {
                this.TBDoubleClickEvent(this, EventArgs.Empty);
            }
        }

        #endregion 内部

        #region 重载

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Row indexes are list positions, so after a sort, filter or edit the same index may
            // be another row. The cache is therefore emptied before every paint.
            this.rowColorCache.Clear();
            base.OnPaint(pe);
            if (this.showRowHeaderNo)
            {
                // Drawn after the base paint so the numbers sit on top of the header background.
                this.PaintRowHeaderNo(pe.Graphics);
            }
        }

        /// <summary>
        /// 在每个看得见的行头上画行号（靠右，左边留给当前行的箭头）
        /// </summary>
        private void PaintRowHeaderNo(Graphics g)
        {
            // Nothing is drawn when row headers are hidden on the grid or on the current style.
            if (!this.RowHeadersVisible || ((this.curTableStyle != null) && !this.curTableStyle.RowHeadersVisible))
            {
                return;
            }
            int mycount = this.GetListRowCount();
            // Row positions come from GetCellBounds(row, 0), which needs at least one column, so
            // no rows, no style or no columns means nothing to draw.
            if ((mycount == 0) || (this.curTableStyle == null) || (this.curTableStyle.GridColumnStyles.Count == 0))
            {
                return;
            }

            // 从上往下找第一个行头，得到第一个看得见的行和行头的位置
            int myx = Math.Max(1, this.RowHeaderWidth / 2);
            // The probe runs down the middle of the header column. The first pixel whose hit test
            // is a row header gives the first visible row, which after scrolling is not 0, and its
            // top y.
            int myfirst = -1;
            int mytop = 0;
            for (int y = 0; y < this.ClientSize.Height; y++)
            {
                HitTestInfo myhit = this.HitTest(myx, y);
                if (myhit.Type == HitTestType.RowHeader)
                {
                    myfirst = myhit.Row;
                    mytop = y;
                    break;
                }
            }
            // Stops if no header was found or the hit row lies past the end of the list, such as a
            // row after the last data row.
            if ((myfirst < 0) || (myfirst >= mycount))
            {
                return;
            }
            int myleft = 0;
            // Steps right from x = 0 until the hit test is inside the header, which skips the
            // border. It never goes beyond the probe column.
            while ((myleft < myx) && (this.HitTest(myleft, mytop).Type != HitTestType.RowHeader))
            {
                myleft++;
            }

            // The graphics state is saved so the clip set below is removed afterwards in finally,
            // even if drawing throws.
            GraphicsState mystate = g.Save();
            try
            {
                // Clipped to the header column from the first row down, so numbers never paint
                // over the column header or cells.
                g.SetClip(new Rectangle(myleft, mytop, this.RowHeaderWidth, this.ClientSize.Height - mytop));
                using (StringFormat myformat = new StringFormat())
                using (SolidBrush mybrush = new SolidBrush(this.HeaderForeColor))
                {
                    // Right-aligned and vertically centred on one line, which leaves the left side
                    // of the header to the arrow.
                    myformat.Alignment = StringAlignment.Far;
                    myformat.LineAlignment = StringAlignment.Center;
                    myformat.FormatFlags = StringFormatFlags.NoWrap;
                    for (int myrow = myfirst; myrow < mycount; myrow++)
                    {
                        // Each row's y and height come from its first cell. The loop stops at the
                        // first row that starts below the client area.
                        Rectangle mycell = this.GetCellBounds(myrow, 0);
                        if (mycell.Y >= this.ClientSize.Height)
                        {
                            break;
                        }
                        // The width minus 2 keeps the digits off the header's right edge.
                        RectangleF myrect = new RectangleF(myleft, mycell.Y, this.RowHeaderWidth - 2, mycell.Height);
                        // Numbers start at 1, so list row 0 shows as 1.
                        g.DrawString((myrow + 1).ToString(), this.HeaderFont, mybrush, myrect, myformat);
                    }
                }
            }
            finally
            {
                g.Restore(mystate);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The hit test is taken before the base handler runs, so it uses the position that was
            // clicked.
            HitTestInfo myhit = this.HitTest(e.X, e.Y);
            base.OnMouseDown(e);

            // Only left clicks on a bound grid are handled further.
            if ((e.Button != MouseButtons.Left) || (this.DataSource == null))
            {
                return;
            }

            // This runs after the base handler has taken the click. Every selected row other than
            // the current one is then unselected, checking every row of the list each time.
            if (this.singleSelect && ((myhit.Type == HitTestType.RowHeader) || (myhit.Type == HitTestType.Cell)))
            {
                int mycurrent = this.CurrentRowIndex;
                int mycount = this.GetListRowCount();
                for (int i = 0; i < mycount; i++)
                {
                    if ((i != mycurrent) && this.IsSelected(i))
                    {
                        this.UnSelect(i);
                    }
                }
            }

            // Clicks is 2 or more for a double click.
            if ((e.Clicks >= 2) && this.holdRanDbClick)
            {
                // Double clicks elsewhere, such as on column headers, raise nothing.
                if (myhit.Type == HitTestType.RowHeader)
                {
                    if (this.TRowHeaderDoubleClick != null)
                    {
                        this.TRowHeaderDoubleClick(this, EventArgs.Empty);
                    }
                }
                else if (myhit.Type == HitTestType.Cell)
                {
                    this.RaiseCellDoubleClick();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking removes the view's reference to this grid, so no list change reaches a
                // disposed control.
                this.HookView(null);
                // These brushes are the ones cached by GetRowForeBrush, owned only by this grid.
                foreach (SolidBrush mybrush in this.brushCache.Values)
                {
                    mybrush.Dispose();
                }
                this.brushCache.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion 重载
    }

    /// <summary>
    /// ExtraGrid 的表格样式集合：转给 DataGrid.TableStyles。
    /// .NET 允许多个 MappingName 相同（通常为空）的样式，Mono 的集合遇到同名会抛出异常；
    /// 这里把与已有样式同名的放在一边（不参与显示），CurTableStyle 设了表名后再加入。
    /// </summary>
    public class ExtraGridTableStyles : IEnumerable
    {
        /// <summary>
        /// The grid whose base collection this wraps.
        /// </summary>
        private readonly ExtraGrid owner;
        /// <summary>
        /// Styles kept out of DataGrid's collection because their name was taken. They are still
        /// counted, indexed and enumerated after the base styles.
        /// </summary>
        private readonly List<DataGridTableStyle> aside = new List<DataGridTableStyle>();

        internal ExtraGridTableStyles(ExtraGrid owner)
        {
            this.owner = owner;
        }

        private GridTableStylesCollection Inner
        {
            get { return this.owner.BaseTableStyles; }
        }

        public int Count
        {
            // Counts both places: 2 base styles and 1 set aside give 3.
            get { return this.Inner.Count + this.aside.Count; }
        }

        public DataGridTableStyle this[int index]
        {
            // Base styles come first and set-aside ones after them. With 2 base styles, index 2 is
            // the first set-aside style.
            get { return (index < this.Inner.Count) ? this.Inner[index] : this.aside[index - this.Inner.Count]; }
        }

        public DataGridTableStyle this[string tableName]
        {
            // Looks only in the base collection, because set-aside styles never serve a table
            // name.
            get { return this.Inner[tableName]; }
        }

        public int Add(DataGridTableStyle table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            // Adding a style that is already present in either place changes nothing and returns
            // its current index.
            if (!this.Contains(table))
            {
                // A null name counts as empty. Any base style with the same name sends the new one
                // aside instead of letting Mono throw.
                if (this.Inner.Contains(table.MappingName == null ? string.Empty : table.MappingName))
                {
                    this.SetAside(table);
                }
                else
                {
                    this.Inner.Add(table);
                }
            }
            // Returns the combined index, so a set-aside style gets an index at or above the base
            // count.
            return this.IndexOf(table);
        }

        public void AddRange(DataGridTableStyle[] tables)
        {
            if (tables == null)
            {
                throw new ArgumentNullException("tables");
            }
            foreach (DataGridTableStyle mytable in tables)
            {
                this.Add(mytable);
            }
        }

        public void Clear()
        {
            this.aside.Clear();
            this.Inner.Clear();
        }

        /// <summary>
        /// True when the object is in either place.
        /// </summary>
        public bool Contains(DataGridTableStyle table)
        {
            return this.InInner(table) || this.aside.Contains(table);
        }

        /// <summary>
        /// By name and only among base styles, as DataGrid itself would see it.
        /// </summary>
        public bool Contains(string name)
        {
            return this.Inner.Contains(name);
        }

        /// <summary>
        /// Removed from both places, so removing a style that is in neither does nothing.
        /// </summary>
        public void Remove(DataGridTableStyle table)
        {
            this.aside.Remove(table);
            if (this.InInner(table))
            {
                this.Inner.Remove(table);
            }
        }

        /// <summary>
        /// Uses the combined index of the string-free indexer.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.Remove(this[index]);
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a copy, so callers can add or remove styles while looping.
            List<DataGridTableStyle> myall = new List<DataGridTableStyle>();
            foreach (DataGridTableStyle mytable in this.Inner)
            {
                myall.Add(mytable);
            }
            myall.AddRange(this.aside);
            return myall.GetEnumerator();
        }

        /// <summary>
        /// Linear search over the combined order; returns -1 when absent.
        /// </summary>
        private int IndexOf(DataGridTableStyle table)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == table)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 样式放到一边：不在 DataGrid 的集合中，但仍属于这个表格
        /// </summary>
        internal void SetAside(DataGridTableStyle table)
        {
            // Takes the style out of DataGrid's collection when it is there.
            if (this.InInner(table))
            {
                this.Inner.Remove(table);
            }
            // Added only once, so setting aside twice keeps a single entry.
            if (!this.aside.Contains(table))
            {
                this.aside.Add(table);
            }
            // A set-aside style keeps this grid as its owner, but one already attached elsewhere
            // is left as it is.
            if (table.DataGrid == null)
            {
                table.DataGrid = this.owner;
            }
        }

        /// <summary>
        /// 该样式对象本身是否在 DataGrid 的集合中（Mono 的 Contains 按表名比较，不能用来判断对象）
        /// </summary>
        internal bool InInner(DataGridTableStyle table)
        {
            // Compared by object identity, so two styles with the same name are still told apart.
            foreach (DataGridTableStyle mytable in this.Inner)
            {
                if (object.ReferenceEquals(mytable, table))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 不再放在一边（即将加入 DataGrid 的集合）
        /// </summary>
        internal void Forget(DataGridTableStyle table)
        {
            // Called just before the style goes into the base collection, so it is not also listed
            // as set aside.
            this.aside.Remove(table);
        }
    }

    /// <summary>
    /// 列的显示格式
    /// </summary>
    internal enum ExtraColumnKind
    {
        /// <summary>
        /// Plain text; uses the column's Format when one is set and the value can be formatted.
        /// </summary>
        Text,
        /// <summary>
        /// Plain text in a zero-width, read-only column.
        /// </summary>
        Hide,
        /// <summary>
        /// Dates as yyyy-MM-dd; text that parses as a date is reformatted.
        /// </summary>
        ShortDate,
        /// <summary>
        /// Two decimals with group separators, right-aligned.
        /// </summary>
        Money,
        /// <summary>
        /// Right-aligned; FormatValue multiplies by 100 and adds the percent sign.
        /// </summary>
        Percent
    }

    /// <summary>
    /// ExtraGrid 的文本列：按格式显示，行文字颜色向表格询问，编辑框双击通知表格
    /// </summary>
    internal class ExtraTextColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// The grid used for row colours and double-click notice. The base paint path is used when
        /// it is null.
        /// </summary>
        private readonly ExtraGrid owner;
        /// <summary>
        /// Fixed at construction and used by FormatValue to choose the display.
        /// </summary>
        private readonly ExtraColumnKind kind;

        public ExtraTextColumn(ExtraGrid owner, ExtraColumnKind kind)
        {
            this.owner = owner;
            this.kind = kind;
            // Format is set only for dates and money and stays on the column for the base class;
            // the painted text always comes from FormatValue.
            switch (kind)
            {
                case ExtraColumnKind.ShortDate:
                    this.Format = "yyyy-MM-dd";
                    break;
                case ExtraColumnKind.Money:
                    this.Format = "0.00";
                    this.Alignment = HorizontalAlignment.Right;
                    break;
                case ExtraColumnKind.Percent:
                    this.Alignment = HorizontalAlignment.Right;
                    break;
            }
            // Clicks in the edit box do not reach the grid's OnMouseDown, so the double click is
            // caught here as well.
            this.TextBox.MouseDown += new MouseEventHandler(this.TextBox_MouseDown);
        }

        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button double click in the edit box raises the grid's cell event.
            if ((e.Button == MouseButtons.Left) && (e.Clicks >= 2) && (this.owner != null))
            {
                this.owner.RaiseCellDoubleClick();
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Zero-width columns, such as hidden ones, are not painted at all.
            if (bounds.Width <= 0)
            {
                return;
            }
            // The brush comes from the grid, so a colour chosen for the row applies to every text
            // column of that row.
            Brush myfore = (this.owner == null) ? foreBrush : this.owner.GetRowForeBrush(rowNum, foreBrush);
            // Painting bypasses the base text lookup, so the display follows ExtraColumnKind
            // rather than Format alone.
            string mytext = this.FormatValue(this.GetColumnValueAtRow(source, rowNum));
            this.PaintText(g, bounds, mytext, backBrush, myfore, alignToRight);
        }

        /// <summary>
        /// 单元格显示的文字
        /// </summary>
        internal string FormatValue(object value)
        {
            // Null and DBNull show NullText, which AddColumnStyle sets to empty.
            if ((value == null) || (value == DBNull.Value))
            {
                return this.NullText;
            }
            decimal mynumber;
            switch (this.kind)
            {
                case ExtraColumnKind.ShortDate:
                    // DateTime values are formatted directly. Other values are parsed with the
                    // current culture, and anything unparseable is shown as it is.
                    if (value is DateTime)
                    {
                        return ((DateTime)value).ToString("yyyy-MM-dd");
                    }
                    DateTime mydate;
                    if (DateTime.TryParse(value.ToString(), out mydate))
                    {
                        return mydate.ToString("yyyy-MM-dd");
                    }
                    return value.ToString();
                case ExtraColumnKind.Money:
                    if (TryGetNumber(value, out mynumber))
                    {
                        // Group separators follow the current culture, so 1234.5 shows as
                        // "1,234.50" where a comma groups digits.
                        return mynumber.ToString("#,##0.00");
                    }
                    return value.ToString();
                case ExtraColumnKind.Percent:
                    if (TryGetNumber(value, out mynumber))
                    {
                        // The % sign multiplies by 100 and drops trailing zeros: 0.85 shows as
                        // "85%", 0.125 as "12.5%" and 1 as "100%".
                        return mynumber.ToString("0.##%");
                    }
                    return value.ToString();
                default:
                    // Text and hidden columns use Format and FormatInfo only for formattable
                    // values; anything else shows its ToString.
                    if (!string.IsNullOrEmpty(this.Format) && (value is IFormattable))
                    {
                        return ((IFormattable)value).ToString(this.Format, this.FormatInfo);
                    }
                    return value.ToString();
            }
        }

        /// <summary>
        /// Numbers for money and percent. Strings are parsed with the current culture, and other
        /// convertible values except DateTime and bool are converted.
        /// </summary>
        private static bool TryGetNumber(object value, out decimal number)
        {
            number = 0;
            // A string such as "abc" fails here, so the caller shows the raw text.
            if (value is string)
            {
                return decimal.TryParse((string)value, out number);
            }
            // DateTime cannot convert to decimal, and bool would show as 1 or 0, so both are
            // excluded and shown as they are.
            if ((value is IConvertible) && !(value is DateTime) && !(value is bool))
            {
                try
                {
                    number = Convert.ToDecimal(value);
                    return true;
                }
                catch
                {
                    // A failed conversion, such as an out-of-range value, means the raw text is
                    // shown.
                    return false;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// ExtraGrid 的复选框列。数据列可以是 bool，也可以是数字（非 0 为勾选）或文字（"1"、"true"）；
    /// 单元格的值（表格索引器读到的）为 bool。Mono 的 DataGridBoolColumn 只认 bool 数据，这里统一转换。
    /// 只读时复选框画在单元格正中。
    /// </summary>
    internal class ExtraBoolColumn : DataGridBoolColumn
    {
        /// <summary>
        /// Reads the raw value straight from the list item through the column's property and turns
        /// it into bool. It falls back to the base method when there is no property, no source, or
        /// the row is out of range.
        /// </summary>
        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            object myraw;
            PropertyDescriptor mydesc = this.PropertyDescriptor;
            if ((mydesc != null) && (source != null) && (rowNum >= 0) && (rowNum < source.Count))
            {
                myraw = mydesc.GetValue(source.List[rowNum]);
            }
            else
            {
                return base.GetColumnValueAtRow(source, rowNum);
            }
            // Nulls become DBNull when AllowNull is on and false otherwise. Columns from
            // AddBoolColumn have it off, so they read false.
            if ((myraw == null) || (myraw == DBNull.Value))
            {
                return this.AllowNull ? (object)DBNull.Value : false;
            }
            return ToBool(myraw);
        }

        /// <summary>
        /// Turns stored values into bool. A bool is returned as is. A number is true when not 0, so
        /// 2 is true and 0.0 is false. Anything that fails to convert is false.
        /// </summary>
        private static bool ToBool(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            // Strings and DateTime are excluded so that text goes through parsing and a date never
            // reaches Convert.ToDecimal.
            if ((value is IConvertible) && !(value is string) && !(value is DateTime))
            {
                try
                {
                    return Convert.ToDecimal(value) != 0;
                }
                catch
                {
                    return false;
                }
            }
            // Other values are compared as trimmed text, so " 1 " counts as true.
            string mytext = value.ToString().Trim();
            decimal mynumber;
            // Numeric text follows the number rule: "0" is false and "5" is true.
            if (decimal.TryParse(mytext, out mynumber))
            {
                return mynumber != 0;
            }
            // Otherwise only "true" in any case, or the Chinese word for yes, counts as true. Any
            // other text is false.
            return (string.Compare(mytext, "true", StringComparison.OrdinalIgnoreCase) == 0) || (mytext == "是");
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            DataGrid mygrid = (this.DataGridTableStyle == null) ? null : this.DataGridTableStyle.DataGrid;
            // Read-only if the column, its style or the grid is read-only.
            bool myreadonly = this.ReadOnly || ((this.DataGridTableStyle != null) && this.DataGridTableStyle.ReadOnly)
                || ((mygrid != null) && mygrid.ReadOnly);
            // Editable cells, and cells with no width, keep the base drawing.
            if (!myreadonly || (bounds.Width <= 0))
            {
                base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
                return;
            }

            object myvalue = this.GetColumnValueAtRow(source, rowNum);
            // Flat box; unchecked by default, Inactive for null (only when AllowNull is on),
            // Checked for true.
            ButtonState mystate = ButtonState.Flat;
            if ((myvalue == null) || (myvalue == DBNull.Value))
            {
                mystate |= ButtonState.Inactive;
            }
            else if ((bool)myvalue)
            {
                mystate |= ButtonState.Checked;
            }
            // The background is filled first, because the box covers only part of the cell.
            g.FillRectangle(backBrush, bounds);
            // The box is at most 13 pixels and 2 less than the cell's smaller side. A 20 by 16
            // cell gives 13, and a 20 by 10 cell gives 8.
            int mysize = Math.Min(13, Math.Min(bounds.Width, bounds.Height) - 2);
            // Cells too small for a box bigger than 4 pixels show only the background.
            if (mysize > 4)
            {
                // Centred both ways: in a 40 by 20 cell at x = 0 an 13-pixel box starts at x = 13,
                // y = 3.
                Rectangle mybox = new Rectangle(bounds.X + (bounds.Width - mysize) / 2, bounds.Y + (bounds.Height - mysize) / 2, mysize, mysize);
                ControlPaint.DrawCheckBox(g, mybox, mystate);
            }
        }
    }
}
