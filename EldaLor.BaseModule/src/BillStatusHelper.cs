/*
 * Supplies one shared, lazily built DataTable that pairs bill status ids with their display names
 * under the two reserved column names.
 */
using System.Data;

namespace EldaLor.BaseModule
{
    public class BillStatusHelper
    {
        /// <summary>
        /// baseid保留名称,作单据状态
        /// </summary>
        public const string BillStatusIdCol = "BillStatusId";

        /// <summary>
        /// Btnname保留名称,作单据状态
        /// </summary>
        public const string BillStatusNameCol = "BillStatusName"; 

        private static DataTable _billStatusTable = null;

        public static DataTable BillStatusTable
        {
            get
            { 
                // The table is built on the first read. The same instance is returned afterwards,
                // so any edit by one caller is seen by all.
                if (_billStatusTable == null)
                { 
                    _billStatusTable = new DataTable();
                    _billStatusTable.Columns.Add(BillStatusIdCol, typeof(int));
                    _billStatusTable.Columns.Add(BillStatusNameCol, typeof(string)); 
                    // Each id is a distinct power of two from 1 to 64, so several ids can be OR-ed
                    // into one int without overlap.
                    _billStatusTable.Rows.Add(1, "作废");
                    _billStatusTable.Rows.Add(2, "正常");
                    _billStatusTable.Rows.Add(4, "审核");
                    _billStatusTable.Rows.Add(8, "拣货");
                    _billStatusTable.Rows.Add(16, "记帐");
                    _billStatusTable.Rows.Add(32, "验收");
                    _billStatusTable.Rows.Add(64, "结案");
                }
                return _billStatusTable;
            }
        }
    }
}
