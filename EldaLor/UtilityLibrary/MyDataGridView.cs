/*
 * A DataGridView that binds through its own BindingSource, MyDataSource, and rebinds itself
 * whenever that source's data or data member changes. The nested GridBindingSource clears the
 * current cell and pulls the currency position back into range before column changes reach the
 * grid. Helper methods add columns bound by property name. OnRowPostPaint draws row numbers
 * starting at 1 in the row header when that is enabled. Enter or Escape pressed outside cell
 * editing click the owner form's accept or cancel button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 表格：经自己的BindingSource(MyDataSource)绑定数据，行头显示行号，提供加列的方法；
    /// 回车、Esc交给所属窗口的确认、取消按钮
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        /// <summary>
        /// 表格的数据源，DataSource、DataMember、Filter、Sort都在它上面设置
        /// </summary>
        public BindingSource MyDataSource;

        /// <summary>
        /// 所属窗口：回车、Esc执行它的AcceptButton、CancelButton
        /// </summary>
        public Form OwnerForm;

        /// <summary>
        /// 导入时总是显示
        /// </summary>
        public bool IsImportAllwaysShow;

        private bool showHeaderLine;

        /// <summary>
        /// 默认绑定到MyDataSource，列由调用方加入，行由程序加入(不显示新行)
        /// </summary>
        public MyDataGridView()
        {
            // The source keeps a reference to this grid so it can reset the current cell when the
            // bound list's columns change.
            MyDataSource = new GridBindingSource(this);
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            DataSource = MyDataSource;
            MyDataSource.DataSourceChanged += MyDataSource_Changed;
            MyDataSource.DataMemberChanged += MyDataSource_Changed;
        }

        /// <summary>
        /// Mono的DataGridView在绑定源换了数据后，已有的列仍按旧数据取字段(显示为空)：重新绑定一次
        /// </summary>
        private void MyDataSource_Changed(object sender, System.EventArgs e)
        {
            // If the grid was bound elsewhere through MyIsBindSourceUsed or DataSource, the change
            // is ignored and that binding is left alone.
            if (DataSource != MyDataSource) return;
            // Setting null first makes the second assignment a real change rather than assigning
            // the same object again.
            DataSource = null;
            DataSource = MyDataSource;
        }

        /// <summary>
        /// Mono的DataGridView在数据源换了列之后仍离开、绘制原来的当前单元格(可能已不存在)：
        /// 表格得知列变化之前先放弃正在输入的值和当前单元格；
        /// Mono的CurrencyManager换了列表后仍停在原来的行上(新列表可能没有这一行)，表格又移到该行：先退回到新列表的最后一行
        /// </summary>
        private class GridBindingSource : BindingSource
        {
            private readonly MyDataGridView grid;

            public GridBindingSource(MyDataGridView grid)
            {
                this.grid = grid;
            }

            protected override void OnListChanged(System.ComponentModel.ListChangedEventArgs e)
            {
                // This runs only on a schema change (PropertyDescriptorChanged) while a cell is
                // current; the pending edit is dropped and the current cell is cleared.
                if (null != grid && e.ListChangedType == System.ComponentModel.ListChangedType.PropertyDescriptorChanged && null != grid.CurrentCell)
                {
                    grid.CancelEdit();
                    grid.CurrentCell = null;
                }
                // Example: the position was 7 and the new list has 5 rows, so listposition becomes
                // 4; with an empty new list it becomes -1.
                if (null != grid && e.ListChangedType == System.ComponentModel.ListChangedType.PropertyDescriptorChanged && Position >= Count)
                {
                    // 不经Position属性：它先结束原来那一行(已不存在)的编辑
                    typeof(CurrencyManager).GetField("listposition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .SetValue(CurrencyManager, Count - 1);
                }
                base.OnListChanged(e);
            }
        }

        public bool ibVirtual
        {
            get { return VirtualMode; }
            set { VirtualMode = value; }
        }

        /// <summary>
        /// 表格是否绑定到MyDataSource
        /// </summary>
        public bool MyIsBindSourceUsed
        {
            get { return DataSource == MyDataSource; }
            // Setting false unbinds the grid entirely; setting true restores MyDataSource with
            // whatever DataSource and DataMember it holds.
            set { DataSource = value ? MyDataSource : null; }
        }

        /// <summary>
        /// 行头是否显示行号
        /// </summary>
        public bool MyIsShowHeaderLine
        {
            get { return showHeaderLine; }
            set { showHeaderLine = value; Invalidate(); }
        }

        public void AddTextBoxColumn(string dataPropertyName, string headerText, int width)
        {
            AddTextBoxColumn(dataPropertyName, headerText, width, true);
        }

        public void AddTextBoxColumn(string dataPropertyName, string headerText, int width, bool readOnly)
        {
            AddColumn(new DataGridViewTextBoxColumn(), dataPropertyName, headerText, width, readOnly);
        }

        public void AddTextBoxHideColumn(string dataPropertyName, string headerText, int width)
        {
            // Hidden columns are always read-only; the bound value can still be reached through
            // the column named after the property.
            AddColumn(new DataGridViewTextBoxColumn(), dataPropertyName, headerText, width, true).Visible = false;
        }

        public void AddCheckBoxColumn(string dataPropertyName, string headerText, int width, bool readOnly)
        {
            AddColumn(new DataGridViewCheckBoxColumn(), dataPropertyName, headerText, width, readOnly);
        }

        private DataGridViewColumn AddColumn(DataGridViewColumn col, string dataPropertyName, string headerText, int width, bool readOnly)
        {
            col.DataPropertyName = dataPropertyName;
            // The column Name equals the property name, so Columns[dataPropertyName] finds the
            // column.
            col.Name = dataPropertyName;
            col.HeaderText = headerText;
            col.Width = width;
            col.ReadOnly = readOnly;
            Columns.Add(col);
            return col;
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (!showHeaderLine || !RowHeadersVisible) return;
            Rectangle r = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);
            // RowIndex is zero-based, so the first row shows 1; the number is right-aligned in a
            // rectangle as wide as the row headers.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), RowHeadersDefaultCellStyle.Font ?? Font, r,
                RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // While a cell is being edited, Enter and Escape are left to the base grid.
            if (null != OwnerForm && !IsCurrentCellInEditMode)
            {
                if (keyData == Keys.Enter && null != OwnerForm.AcceptButton)
                {
                    OwnerForm.AcceptButton.PerformClick();
                    // Returning true marks the key as handled, so the base grid does not also move
                    // to the next row.
                    return true;
                }
                if (keyData == Keys.Escape && null != OwnerForm.CancelButton)
                {
                    OwnerForm.CancelButton.PerformClick();
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
