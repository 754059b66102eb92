/*
 * Copies DataColumn captions onto the grid's columns, then sizes columns to content; the static
 * method is shared with GridDetDefaultPresenter.
 */
using System.Data;
using DevExpress.XtraGrid.Columns;
using EldaLor.UtilityLibrary;

namespace EldaLor.DExWinLibrary
{
    /// <summary>
    /// 单据列表表格呈现器：列标题取数据列的标题(Caption)，列宽按内容
    /// </summary>
    public class GridDefaultPresenter
    {
        public MyDExGridControl GridEx { get; set; }

        public BillFormBase BillForm { get; set; }

        public virtual void ShowGridStyle()
        {
            ShowGridStyle(GridEx);
        }

        internal static void ShowGridStyle(MyDExGridControl grid)
        {
            if (null == grid) return;
            DataTable table = grid.DataSource as DataTable;
            DataSet ds = grid.DataSource as DataSet;
            // A DataSet source needs a DataMember naming the table; a missing or unknown name
            // leaves table null and the method does nothing.
            if (null != ds && null != grid.DataMember) table = ds.Tables[grid.DataMember.Trim()];
            if (null == table) return;
            foreach (GridColumn col in grid.MainGridView1.Columns)
            {
                DataColumn dc = table.Columns[col.FieldName];
                if (null != dc && dc.Caption != dc.ColumnName) col.Caption = dc.Caption;
            }
            // Runs after the captions are set so widths fit the new header text.
            grid.MainGridView1.BestFitColumns();
        }
    }
}
