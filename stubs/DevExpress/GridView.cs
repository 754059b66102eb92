// Stand-in for DevExpress (see DevExpress.csproj): the grid's main view over a WinForms DataGridView. Row handles are
// the grid's row indexes; the view binds the table's DataView, focuses and selects rows, and raises FocusedRowChanged,
// RowStyle, CustomColumnDisplayText, CellValueChanged and DoubleClick from the DataGridView's own events.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        private readonly DataGridView grid;
        private GridMultiSelectMode mode = GridMultiSelectMode.RowSelect;

        internal GridOptionsSelection(DataGridView grid)
        {
            this.grid = grid;
        }

        public bool MultiSelect
        {
            get { return grid.MultiSelect; }
            set { grid.MultiSelect = value; }
        }

        public GridMultiSelectMode MultiSelectMode
        {
            get { return mode; }
            set
            {
                mode = value;
                grid.SelectionMode = value == GridMultiSelectMode.RowSelect
                    ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
            }
        }
    }

    public class GridView
    {
        internal readonly DataGridView Grid;
        private DataView view;
        private bool autoColumns;
        private int lastFocused = GridControl.InvalidRowHandle;
        private bool editing;

        internal GridView(DataGridView grid)
        {
            Grid = grid;
            Columns = new GridColumnCollection(this);
            OptionsSelection = new GridOptionsSelection(grid);
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.EnableHeadersVisualStyles = false;
            grid.CurrentCellChanged += (s, e) => CheckFocus();
            grid.DataBindingComplete += (s, e) => CheckFocus();
            grid.CellFormatting += Grid_CellFormatting;
            grid.CellPainting += Grid_CellPainting;
            grid.CellBeginEdit += (s, e) => editing = true;
            grid.CellEndEdit += (s, e) => editing = false;
            grid.CellValueChanged += Grid_CellValueChanged;
            // DoubleClick is raised only for a double click on a data row. DevExpress raises it
            // for double clicks anywhere on the view, headers and empty area included.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && DoubleClick != null) DoubleClick(this, EventArgs.Empty); };
            grid.DataError += (s, e) => { e.ThrowException = false; };
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowStyleEventHandler RowStyle;
        public event CellValueChangedEventHandler CellValueChanged;
        public event EventHandler DoubleClick;

        public GridColumnCollection Columns { get; private set; }

        public GridOptionsSelection OptionsSelection { get; private set; }

        /// <summary>The DataView the rows come from (null before binding).</summary>
        public object DataSource
        {
            get { return view; }
        }

        public int RowCount
        {
            get { return Grid.Rows.Count; }
        }

        public int FocusedRowHandle
        {
            get { return Grid.CurrentCell == null ? GridControl.InvalidRowHandle : Grid.CurrentCell.RowIndex; }
            set
            {
                if (value < 0 || value >= Grid.Rows.Count) return;
                DataGridViewCell cell = FirstVisibleCell(value);
                if (cell == null) return;
                // Setting the current cell clears a multiple selection: it is put back, as focusing keeps it.
                List<int> keep = Grid.MultiSelect ? new List<int>(GetSelectedRows()) : new List<int>();
                Grid.CurrentCell = cell;
                foreach (int i in keep) SelectRow(i);
                CheckFocus();
            }
        }

        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        /// <summary>The selected row handles, ascending; without multi-select the focused row.</summary>
        public int[] GetSelectedRows()
        {
            SortedSet<int> rows = new SortedSet<int>();
            if (!Grid.MultiSelect)
            {
                if (FocusedRowHandle >= 0) rows.Add(FocusedRowHandle);
            }
            else
            {
                foreach (DataGridViewCell cell in Grid.SelectedCells) rows.Add(cell.RowIndex);
                foreach (DataGridViewRow row in Grid.SelectedRows) rows.Add(row.Index);
            }
            return new List<int>(rows).ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= Grid.Rows.Count) return;
            if (Grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                Grid.Rows[rowHandle].Selected = true;
            else
                foreach (DataGridViewCell cell in Grid.Rows[rowHandle].Cells) if (cell.Visible) cell.Selected = true;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= Grid.Rows.Count) return null;
            DataRowView drv = Grid.Rows[rowHandle].DataBoundItem as DataRowView;
            return drv == null ? null : drv.Row;
        }

        /// <summary>The index in the bound table's rows of the row under that handle (-1 if none).</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            DataRow row = GetDataRow(rowHandle);
            return row == null ? -1 : row.Table.Rows.IndexOf(row);
        }

        public void MoveNext()
        {
            if (FocusedRowHandle + 1 < RowCount) FocusedRowHandle = FocusedRowHandle + 1;
        }

        public void MoveFirst()
        {
            FocusedRowHandle = 0;
        }

        public void BestFitColumns()
        {
            Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>Binds the table (null unbinds); a view without own columns shows every table column.</summary>
        internal void Bind(DataTable table)
        {
            // Mono's grid keeps the current cell and its scrolling to the right over a change of columns: the first
            // column is made current (scrolling back), then none.
            if (Grid.CurrentCell != null) Grid.CurrentCell = FirstVisibleCell(Grid.CurrentCell.RowIndex);
            Grid.CurrentCell = null;
            if (Columns.Count == 0 || autoColumns)
            {
                Columns.Clear();
                autoColumns = true;
            }
            view = table == null ? null : table.DefaultView;
            Grid.DataSource = view;
            SyncColumns();
        }

        /// <summary>Adds the columns the table gained since binding, where the view shows every table column.</summary>
        internal void SyncColumns()
        {
            if (view == null || !autoColumns) return;
            foreach (DataColumn col in view.Table.Columns)
            {
                if (Columns[col.ColumnName] == null)
                {
                    Columns.AddField(col.ColumnName);
                    autoColumns = true;
                }
            }
        }

        internal void ColumnAdded(GridColumn col)
        {
            autoColumns = false;
            Grid.Columns.Add(col.Inner);
        }

        internal void ColumnsCleared()
        {
            Grid.Columns.Clear();
        }

        private DataGridViewCell FirstVisibleCell(int rowIndex)
        {
            foreach (DataGridViewCell cell in Grid.Rows[rowIndex].Cells)
                if (cell.Visible) return cell;
            return null;
        }

        private void CheckFocus()
        {
            int now = FocusedRowHandle;
            if (now == lastFocused) return;
            int prev = lastFocused;
            lastFocused = now;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, now));
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn col = Columns.Find(Grid.Columns[e.ColumnIndex]);
            if (col == null) return;
            if (RowStyle != null)
            {
                // RowStyle is raised for every cell as it is formatted, so a handler runs once per
                // cell rather than once per row as in DevExpress.
                RowStyleEventArgs rs = new RowStyleEventArgs(e.RowIndex);
                RowStyle(this, rs);
                if (rs.Appearance.ForeColor != Color.Empty) e.CellStyle.ForeColor = rs.Appearance.ForeColor;
                if (rs.Appearance.BackColor != Color.Empty) e.CellStyle.BackColor = rs.Appearance.BackColor;
            }
            if (col.AppearanceCell.ForeColor != Color.Empty) e.CellStyle.ForeColor = col.AppearanceCell.ForeColor;
            if (col.AppearanceCell.BackColor != Color.Empty) e.CellStyle.BackColor = col.AppearanceCell.BackColor;
            if (CustomColumnDisplayText != null)
            {
                string text = e.Value == null || e.Value == DBNull.Value ? "" : Convert.ToString(e.Value);
                CustomColumnDisplayTextEventArgs ce = new CustomColumnDisplayTextEventArgs(col, e.Value, text);
                CustomColumnDisplayText(this, ce);
                if (ce.DisplayText != text)
                {
                    e.Value = ce.DisplayText;
                    e.FormattingApplied = true;
                }
            }
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex < 0) return;
            GridColumn col = Columns.Find(Grid.Columns[e.ColumnIndex]);
            if (col != null && col.AppearanceHeader.ForeColor != Color.Empty) e.CellStyle.ForeColor = col.AppearanceHeader.ForeColor;
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Raised for edits made in the grid, once the edit has ended: handlers may move the focus and change the row.
            if (!editing || e.RowIndex < 0 || e.ColumnIndex < 0 || CellValueChanged == null) return;
            GridColumn col = Columns.Find(Grid.Columns[e.ColumnIndex]);
            if (col == null) return;
            int row = e.RowIndex;
            object value = Grid.Rows[row].Cells[e.ColumnIndex].Value;
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(row, col, value);
            MethodInvoker raise = delegate
            {
                CellValueChanged(this, args);
                // Values the handlers set, and computed columns, show at once.
                Grid.Invalidate();
            };
            // Once the grid has a handle, CellValueChanged handlers run later through BeginInvoke,
            // after this method returns. DevExpress raises the event synchronously when the edited
            // value is posted.
            if (Grid.IsHandleCreated) Grid.BeginInvoke(raise); else raise();
        }
    }
}
