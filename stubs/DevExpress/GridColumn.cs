// Stand-in for DevExpress (see DevExpress.csproj): grid columns, each one a DataGridView column bound to a field.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        private readonly GridColumn column;

        internal OptionsColumn(GridColumn column)
        {
            this.column = column;
        }

        /// <summary>The cells of the column cannot be edited.</summary>
        public bool ReadOnly
        {
            get { return column.Inner.ReadOnly; }
            set { column.Inner.ReadOnly = value; }
        }
    }

    public class GridColumn
    {
        internal readonly DataGridViewColumn Inner;

        internal GridColumn(string fieldName)
        {
            Inner = new DataGridViewTextBoxColumn();
            Inner.DataPropertyName = fieldName;
            Inner.Name = fieldName;
            Inner.HeaderText = fieldName;
            Inner.SortMode = DataGridViewColumnSortMode.Automatic;
            OptionsColumn = new OptionsColumn(this);
        }

        public string FieldName
        {
            get { return Inner.DataPropertyName; }
            set { Inner.DataPropertyName = value; Inner.Name = value; }
        }

        public string Caption
        {
            get { return Inner.HeaderText; }
            set { Inner.HeaderText = value; }
        }

        public bool Visible
        {
            get { return Inner.Visible; }
            set { Inner.Visible = value; }
        }

        public OptionsColumn OptionsColumn { get; private set; }

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly GridView view;
        private readonly List<GridColumn> list = new List<GridColumn>();

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public GridColumn this[int index]
        {
            get { return list[index]; }
        }

        /// <summary>The column of that field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return list.Find(c => string.Equals(c.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// AddField gives a visible column here, because a new DataGridView column shows by
        /// default. In DevExpress, AddField adds the column hidden.
        /// </summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn col = new GridColumn(fieldName);
            list.Add(col);
            view.ColumnAdded(col);
            return col;
        }

        public void Clear()
        {
            list.Clear();
            view.ColumnsCleared();
        }

        internal GridColumn Find(DataGridViewColumn inner)
        {
            return list.Find(c => c.Inner == inner);
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
