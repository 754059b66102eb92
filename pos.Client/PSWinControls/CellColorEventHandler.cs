/*
 * Carries a per-row question and answer between a grid and its handlers. The row index goes in
 * through a constructor, and the handler's chosen colour comes back through RowColor. RowColor
 * starts as Color.Empty unless the two-argument constructor supplies a colour.
 */
using System;
using System.Drawing;

namespace pos.PSWinControls
{
    /// <summary>
    /// 表格逐行询问文字颜色的事件（ExtraGrid.TRowTextForeColorEvent）
    /// </summary>
    public delegate void CellColorEventHandler(object sender, GridCellColorEventArgs e);

    /// <summary>
    /// 行文字颜色事件参数：RowNo 为要绘制的行号（从 0 起，与表格索引器的行号相同），
    /// 处理者把该行的文字颜色写入 RowColor；不写（Color.Empty）则用表格的默认颜色。
    /// </summary>
    public class GridCellColorEventArgs : EventArgs
    {
        private int rowNo;
        private Color rowColor = Color.Empty;

        public GridCellColorEventArgs(int rowNo)
        {
            this.rowNo = rowNo;
        }

        /// <summary>
        /// Presets the answer, so a handler that writes nothing leaves this colour in place rather
        /// than Color.Empty.
        /// </summary>
        public GridCellColorEventArgs(int rowNo, Color rowColor)
        {
            this.rowNo = rowNo;
            this.rowColor = rowColor;
        }

        /// <summary>
        /// 行号
        /// </summary>
        public int RowNo
        {
            get { return this.rowNo; }
            set { this.rowNo = value; }
        }

        /// <summary>
        /// 该行的文字颜色
        /// </summary>
        public Color RowColor
        {
            get { return this.rowColor; }
            set { this.rowColor = value; }
        }
    }
}
