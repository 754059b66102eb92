// Stand-in for DevExpress (see DevExpress.csproj): the pivot grid. RefreshData groups the source rows by the row-area
// fields and sums the data-area fields per group, with a grand-total line, and shows the result in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea
    {
        /// <summary>
        /// Only row and data areas exist here; DevExpress also has column and filter areas.
        /// </summary>
        RowArea,
        DataArea
    }

    public class PivotGridField
    {
        public PivotGridField(string fieldName, PivotArea area)
        {
            FieldName = fieldName;
            Caption = fieldName;
            Area = area;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public PivotArea Area { get; set; }
    }

    public class PivotGridFieldCollection : IEnumerable<PivotGridField>
    {
        private readonly List<PivotGridField> list = new List<PivotGridField>();

        public int Count
        {
            get { return list.Count; }
        }

        public PivotGridField this[int index]
        {
            get { return list[index]; }
        }

        public PivotGridField Add(string fieldName, PivotArea area)
        {
            PivotGridField field = new PivotGridField(fieldName, area);
            list.Add(field);
            return field;
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator<PivotGridField> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class PivotGridControl : UserControl, ISupportInitialize
    {
        /// <summary>The caption of the grand-total line.</summary>
        public const string GrandTotalText = "总计";

        private readonly DataGridView grid = new DataGridView();

        public PivotGridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.BackgroundColor = System.Drawing.SystemColors.Window;
            Controls.Add(grid);
        }

        public object DataSource { get; set; }

        public string DataMember { get; set; } = string.Empty;

        public PivotGridFieldCollection Fields { get; } = new PivotGridFieldCollection();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>The summary last computed: one column per row-area field, then one per data-area field.</summary>
        public DataTable ResultTable { get; private set; }

        public void RefreshData()
        {
            DataTable source = DataSource as DataTable;
            DataSet ds = DataSource as DataSet;
            if (ds != null) source = ds.Tables[DataMember ?? ""];
            List<PivotGridField> rowFields = new List<PivotGridField>();
            List<PivotGridField> dataFields = new List<PivotGridField>();
            foreach (PivotGridField f in Fields)
            {
                if (source == null || !source.Columns.Contains(f.FieldName)) continue;
                (f.Area == PivotArea.DataArea ? dataFields : rowFields).Add(f);
            }
            DataTable result = new DataTable("Pivot");
            foreach (PivotGridField f in rowFields) result.Columns.Add(f.FieldName, typeof(string)).Caption = f.Caption;
            foreach (PivotGridField f in dataFields) result.Columns.Add(f.FieldName, typeof(decimal)).Caption = f.Caption;
            if (source != null)
            {
                // Groups are ordered by their joined key text, compared ordinally, so a numeric
                // row field sorts as text: "10" comes before "9". DevExpress orders field values
                // by value.
                SortedDictionary<string, DataRow> groups = new SortedDictionary<string, DataRow>(StringComparer.Ordinal);
                decimal[] totals = new decimal[dataFields.Count];
                foreach (DataRow row in source.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    string[] keys = new string[rowFields.Count];
                    for (int i = 0; i < keys.Length; i++) keys[i] = Convert.ToString(row[rowFields[i].FieldName]);
                    string key = string.Join("\u0001", keys);
                    DataRow g;
                    if (!groups.TryGetValue(key, out g))
                    {
                        g = result.NewRow();
                        for (int i = 0; i < keys.Length; i++) g[i] = keys[i];
                        for (int i = 0; i < dataFields.Count; i++) g[keys.Length + i] = 0m;
                        groups.Add(key, g);
                    }
                    for (int i = 0; i < dataFields.Count; i++)
                    {
                        object v = row[dataFields[i].FieldName];
                        // Data fields are always summed here, with null counted as 0. DevExpress
                        // sums by default but lets each field choose another summary type, such as
                        // a count or an average.
                        decimal d = v == null || v == DBNull.Value ? 0m : Convert.ToDecimal(v);
                        g[keys.Length + i] = (decimal)g[keys.Length + i] + d;
                        totals[i] += d;
                    }
                }
                foreach (DataRow g in groups.Values) result.Rows.Add(g);
                if (dataFields.Count > 0)
                {
                    DataRow t = result.NewRow();
                    if (rowFields.Count > 0) t[0] = GrandTotalText;
                    for (int i = 0; i < totals.Length; i++) t[rowFields.Count + i] = totals[i];
                    result.Rows.Add(t);
                }
            }
            ResultTable = result;
            grid.DataSource = result;
            foreach (DataGridViewColumn c in grid.Columns) c.HeaderText = result.Columns[c.DataPropertyName].Caption;
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(false);
        }
    }
}
