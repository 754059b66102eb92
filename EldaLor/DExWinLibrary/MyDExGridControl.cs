/*
 * Grid control whose constructor hooks the DataGridView it expects as its first child control:
 * added columns become read-only, row headers can show 1-based row numbers, and decimal or double
 * cells can show two decimals. Grid casts Controls[0] on every access, so that child must already
 * exist when the constructor runs.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace EldaLor.DExWinLibrary
{
    /// <summary>
    /// 标准表格：主视图MainGridView1，新列默认只读（可编辑列由窗口设定），行头显示行号
    /// </summary>
    public class MyDExGridControl : GridControl
    {
        /// <summary>
        /// 表尾数字方式
        /// </summary>
        public enum FooterDigitType
        {
            None,
            Basis
        }

        private bool showRowLine;

        public MyDExGridControl()
        {
            // Editable columns have to be unlocked after they are added, since this handler runs
            // for every new column.
            Grid.ColumnAdded += (s, e) => e.Column.ReadOnly = true;
            Grid.RowPostPaint += Grid_RowPostPaint;
            Grid.CellFormatting += Grid_CellFormatting;
        }

        public GridView MainGridView1
        {
            get { return MainView; }
        }

        /// <summary>
        /// 行头显示行号
        /// </summary>
        public bool BL_IsShowRowLine
        {
            get { return showRowLine; }
            // Invalidate forces a repaint so the numbers appear or vanish at once.
            set { showRowLine = value; Grid.Invalidate(); }
        }

        /// <summary>
        /// 数值列的小数位：Basis两位小数，None原样显示
        /// </summary>
        public FooterDigitType MyFooterDigit { get; set; }

        private DataGridView Grid
        {
            get { return (DataGridView)Controls[0]; }
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Cells another handler already formatted are skipped and other value types pass
            // through; a decimal 3.456 shows as 3.46.
            if (MyFooterDigit == FooterDigitType.Basis && !e.FormattingApplied && (e.Value is decimal || e.Value is double))
            {
                e.Value = System.Convert.ToDecimal(e.Value).ToString("0.00");
                e.FormattingApplied = true;
            }
        }

        private void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!showRowLine || !Grid.RowHeadersVisible) return;
            // The rectangle is 2 pixels narrower than the header so right-aligned numbers stay off
            // its border; RowIndex 0 is drawn as 1.
            Rectangle r = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, Grid.RowHeadersWidth - 2, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), Grid.Font, r, Grid.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
