// Stand-in for DevExpress (see DevExpress.csproj): the grid control, a panel holding a DataGridView that its main view
// drives. DataSource is a DataTable or a DataSet whose table DataMember names.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControlNavigator
    {
        public string Name { get; set; }
    }

    public class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly DataGridView grid = new DataGridView();
        private object dataSource;
        private string dataMember = string.Empty;

        public GridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.BackgroundColor = System.Drawing.SystemColors.Window;
            grid.RowHeadersWidth = 30;
            Controls.Add(grid);
            MainView = new GridView(grid);
        }

        public event EventHandler DataSourceChanged;
        public event EventHandler DataMemberChanged;

        public GridView MainView { get; private set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebind();
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set
            {
                dataMember = value ?? string.Empty;
                Rebind();
                OnDataMemberChanged(EventArgs.Empty);
                MainView.SyncColumns();
            }
        }

        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            if (DataSourceChanged != null) DataSourceChanged(this, e);
        }

        protected virtual void OnDataMemberChanged(EventArgs e)
        {
            if (DataMemberChanged != null) DataMemberChanged(this, e);
        }

        /// <summary>Binds the table that DataSource and DataMember name.</summary>
        public void RefreshDataSource()
        {
            Rebind();
        }

        /// <summary>
        /// Only a DataTable, or the DataSet table that DataMember names (or else the set's first
        /// table), is bound. Any other source, such as a list or a BindingSource, unbinds the grid
        /// here, while DevExpress binds those too.
        /// </summary>
        private void Rebind()
        {
            DataTable table = dataSource as DataTable;
            DataSet ds = dataSource as DataSet;
            if (ds != null)
            {
                string name = dataMember.Trim();
                table = name.Length > 0 ? ds.Tables[name] : (ds.Tables.Count > 0 ? ds.Tables[0] : null);
            }
            MainView.Bind(table);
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
