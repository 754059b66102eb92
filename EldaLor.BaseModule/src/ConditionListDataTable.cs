/*
 * Builds two-column string tables (Value, ValueName) that serve as pick lists for filter building:
 * comparison operators, logical connectors, sort directions and grid columns. The three fixed
 * lists are created on first read of their static property, filled by the matching Init method,
 * and then the same instance is returned to every caller. Each Init method clears rows first, so
 * calling it again resets the list instead of duplicating it. Grid column tables are instead built
 * fresh per call from the visible columns of MainGridView1.
 */
using System.Data;

using EldaLor.DExWinLibrary;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 过滤条件列表数据集
    /// </summary>
    public class ConditionListDataTable : DataTable
    {
        /// <summary>
        /// Column holding the machine value: operator text, field name or sort keyword.
        /// </summary>
        public const string m_Value = "Value";
        public const string m_ValueName = "ValueName";
        /// <summary>
        /// Sentinel stored in the Value column of the optional first grid-column row, standing for
        /// all columns rather than a field name.
        /// </summary>
        public const string ALLVALUE = "#ALL#";

        /// <summary>
        /// Padded with spaces like the other operator values, and public so callers can recognise
        /// the text-match operator by comparing against it.
        /// </summary>
        public const string LikeString = " like ";

        /// <summary>
        /// Cached shared instances, null until the matching static property is first read.
        /// </summary>
        private static ConditionListDataTable _conditiontable = null;
        private static ConditionListDataTable _logictable = null;
        private static ConditionListDataTable _ordertable = null;

        public ConditionListDataTable()
        {
            this.TableName = "FilterListDataTable";
            // Columns are cleared first so the table always has exactly these two string columns.
            this.Columns.Clear();
            this.Columns.Add(m_Value, typeof(string));
            this.Columns.Add(m_ValueName, typeof(string));
        }

        public static ConditionListDataTable filterConditionTable
        {
            // Because one instance is shared, row changes made by any caller are seen by every
            // later reader.
            get {
                if(null == _conditiontable)
                {
                    _conditiontable = new ConditionListDataTable();
                    _conditiontable.InitConditionValues();
                }
                return _conditiontable;
            }
        }

        public static ConditionListDataTable filterLogicTable
        {
            get
            {
                if (null == _logictable)
                {
                    _logictable = new ConditionListDataTable();
                    _logictable.InitLogicValues();
                }
                return _logictable;
            }
        }

        public static ConditionListDataTable OrderTable
        {
            get
            {
                if (null == _ordertable )
                {
                    _ordertable = new ConditionListDataTable();
                    _ordertable.InitOrderTable();
                }
                return _ordertable;
            }
        }

        /// <summary>
        /// 获取Grid所有列(带所有列)
        /// </summary>
        public static ConditionListDataTable GetGridColumnTable(MyDExGridControl inputGrid)
        {
            // Same as passing false: no all-columns row.
            return ConditionListDataTable.GetGridColumnTable(inputGrid, false);
        }

        /// <summary>
        /// 获取Grid列信息，指定是否带上“所有列”
        /// </summary>
        public static ConditionListDataTable GetGridColumnTable(MyDExGridControl inputGrid,bool incAll)
        {
            // A null grid yields an empty table with both columns but no rows, rather than
            // throwing.
            if (null == inputGrid) return new ConditionListDataTable();
            
            ConditionListDataTable resultTable = new ConditionListDataTable();
            if (incAll)
            {
                DataRow getAllRow = resultTable.NewRow();
                getAllRow[m_Value] = ALLVALUE;
                getAllRow[m_ValueName] = "所有列";
                resultTable.Rows.Add(getAllRow);

            }
            
            // Follows the view's column order and skips hidden columns; e.g. visible A, hidden B,
            // visible C with incAll true gives rows #ALL#, A, C.
            foreach (DevExpress.XtraGrid.Columns.GridColumn gridColumn in inputGrid.MainGridView1.Columns)
            {
                if (!gridColumn.Visible) continue;
                
                DataRow dataRow = resultTable.NewRow();
                // The field name becomes the value and the caption the display text.
                dataRow[m_Value] = gridColumn.FieldName;
                dataRow[m_ValueName] = gridColumn.Caption;
                resultTable.Rows.Add(dataRow);
            }

            return resultTable;
        }

        /// <summary>
        /// 条件关系表的内容
        /// </summary>
        public void InitConditionValues()
        {
            // Clearing first means a repeat call leaves exactly the seven operators.
            Rows.Clear();
            //等于
            DataRow newRow = this.NewRow();
            newRow[m_Value] = " = ";
            newRow[m_ValueName] = "等于";
            this.Rows.Add(newRow);

            //大于
            newRow = this.NewRow();
            newRow[m_Value] = " > ";
            newRow[m_ValueName] = "大于";
            this.Rows.Add(newRow);

            //小于
            newRow = this.NewRow();
            newRow[m_Value] = " < ";
            newRow[m_ValueName] = "小于";
            this.Rows.Add(newRow);

            //不等于
            newRow = this.NewRow();
            newRow[m_Value] = " <> ";
            newRow[m_ValueName] = "不等于";
            this.Rows.Add(newRow);

            //大于等于
            newRow = this.NewRow();
            newRow[m_Value] = " >= ";
            newRow[m_ValueName] = "大于等于";
            this.Rows.Add(newRow);

            //小于等于
            newRow = this.NewRow();
            newRow[m_Value] = " <= ";
            newRow[m_ValueName] = "小于等于";
            this.Rows.Add(newRow);

            //类似
            newRow = this.NewRow();
            newRow[m_Value] = LikeString;
            newRow[m_ValueName] = "包含文本";
            this.Rows.Add(newRow);
            

        }

        public void InitLogicValues()
        {
            // Clearing first keeps exactly two rows after repeated calls.
            Rows.Clear();
            //并且
            DataRow newRow = this.NewRow();
            newRow[m_Value] = " and ";
            newRow[m_ValueName] = "并且";
            this.Rows.Add(newRow);

            //或者
            newRow = this.NewRow();
            newRow[m_Value] = " or ";
            newRow[m_ValueName] = "或者";
            this.Rows.Add(newRow);
        }

        public void InitOrderTable()
        {
            Rows.Clear();

            DataRow newRow = this.NewRow();
            // Sort keywords carry no surrounding spaces, unlike the operator and logic values.
            newRow[m_Value] = "ASC";
            newRow[m_ValueName] = "升序";
            this.Rows.Add(newRow);

            newRow = this.NewRow();
            newRow[m_Value] = "DESC";
            newRow[m_ValueName] = "降序";
            this.Rows.Add(newRow);
        }
    }

}
