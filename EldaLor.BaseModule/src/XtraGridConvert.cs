/*
 * Turns code values in a DevExpress grid column into display names during CustomColumnDisplayText.
 * The public overloads check, ignoring case, that the event's column field name matches the target
 * column, given as a name or a DataColumn. They then pass on to the private overload, which looks
 * the value up in a code table and rewrites DisplayText by the chosen mode. The two overloads
 * without a mode use Name.
 */
using System;
using DevExpress.XtraGrid.Views.Base;
using System.Data;


namespace EldaLor.BaseModule
{
    /// <summary>
    /// 转换函数
    /// </summary>
    public class XtraGridConvert
    {
        /// <summary>
        /// GridCustomDisplayMode
        /// </summary>
        public enum GridCustomDisplayMode
        {
            /// <summary>
            /// ID
            /// </summary>
            ID=1,
            /// <summary>
            /// 名称
            /// </summary>
            Name=2,
            /// <summary>
            /// IDName
            /// </summary>
            IDName=3
        }

        /// <summary>
        /// 设置显示模式
        /// </summary>
        /// <param name="destCol">目标列</param>
        /// <param name="codeTbl">数据表</param>
        /// <param name="codeCol">数据列</param>
        /// <param name="nameCol">数据列</param>
        public static void SetExGridColumnView(CustomColumnDisplayTextEventArgs e, string destCol , DataTable codeTbl,string codeCol,string nameCol)
        {
            if (e.Column.FieldName.ToLower() == destCol.ToLower())
            {
                SetExGridColumnView(e, codeTbl, codeCol, nameCol, GridCustomDisplayMode.Name);
            }
        }
        public static void SetExGridColumnView(CustomColumnDisplayTextEventArgs e, DataColumn destCol, DataTable codeTbl, string codeCol, string nameCol)
        {
            if (e.Column.FieldName.ToLower() == destCol.ColumnName.ToLower())
            {
                SetExGridColumnView(e, codeTbl, codeCol, nameCol, GridCustomDisplayMode.Name);
            }
        }

        /// <summary>
        /// 设置显示模式
        /// </summary>
        /// <param name="destCol">目标列</param>
        /// <param name="codeTbl">数据表</param>
        /// <param name="codeCol">数据列</param>
        /// <param name="nameCol">数据列</param>
        /// <param name="dpmode">显示模式</param>
        public static void SetExGridColumnView(CustomColumnDisplayTextEventArgs e, string destCol, DataTable codeTbl, string codeCol, string nameCol, GridCustomDisplayMode dpmode)
        {
            if (e.Column.FieldName.ToLower() == destCol.ToLower())
            {
                SetExGridColumnView(e, codeTbl, codeCol, nameCol, dpmode);
            }
        }

        /// <summary>
        /// 设置显示模式
        /// 批量设置
        /// </summary>
        private static void SetExGridColumnView(CustomColumnDisplayTextEventArgs e, DataTable codeTbl, string codeCol, string nameCol, GridCustomDisplayMode dpmode)
        {
           DataRow[] rows;
            // With either column missing, a warning box appears and the text is left alone; this
            // check runs on each call, before the value is examined.
            if(!codeTbl.Columns.Contains(codeCol) || !codeTbl.Columns.Contains(nameCol))
            {
                UtilityLibrary.MsgBoxHelper.ShowWarning("GridColumn显示转换调用失败,数据源不存在编码列["+ codeCol+ "]或名称列["+ nameCol + "]。");
                return;
            }
            // Null and DBNull cells keep their default text.
            if (null == e.Value) return;
            if (e.Value == System.DBNull.Value) return;
            // The value is trimmed and its single quotes doubled before it becomes the Select
            // literal; with no match the code is shown unchanged, and with several matches the
            // first row wins.
            rows = codeTbl.Select(codeCol + "='" + e.Value.ToString().Trim().Replace("'", "''") + "'");
            if (rows.Length == 0) return;
            switch (dpmode)
            {
                // ID, and any value outside the enum, leave the text as the code. Example: value
                // "A01 " with name Steel shows Steel under Name and [A01]Steel under IDName.
                case GridCustomDisplayMode.ID:
                    break;
                case GridCustomDisplayMode.Name:
                    e.DisplayText = rows[0][nameCol].ToString();
                    break;
                case GridCustomDisplayMode.IDName:
                    e.DisplayText = "[" + e.Value.ToString().Trim()+"]" + rows[0][nameCol].ToString();
                    break;
            }
        }
    }
}
