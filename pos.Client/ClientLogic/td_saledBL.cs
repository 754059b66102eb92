/*
 * Queries the receipt master table td_saled by date range, operator, number or upload state,
 * creates new local receipt numbers, and sets upload state. The date-range queries go through
 * Query. It passes the two dates as @p0 and @p1, appends a filter whose own parameters start at
 * @p2, and orders the result by ref_no.
 */
using System;
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票主表 td_saled（post_date为“yyyy-MM-dd”）。冲红生成的小票在Ext2中记原单号
    /// </summary>
    public class td_saledBL
    {
        /// <summary>
        /// Paid receipts are the ones with hangup = 0. post_date is text, and yyyy-MM-dd text sorts
        /// in date order, so the two string comparisons select whole days with both ends included.
        /// </summary>
        private const string SELECTPAID = "select * from td_saled where hangup = 0 and post_date >= @p0 and post_date <= @p1 ";

        /// <summary>
        /// 不含已冲红的原单和冲红生成的小票
        /// </summary>
        private const string NOTREVERSED = " and (Ext2 is null or Ext2 = '') and ref_no not in (select Ext2 from td_saled where Ext2 is not null) ";

        private static DataSet Query(string where, DateTime from, DateTime to, params object[] more)
        {
            object[] parms = new object[2 + more.Length];
            // Both dates are cut to the day, so any time of day in from or to is ignored.
            parms[0] = from.ToString("yyyy-MM-dd");
            parms[1] = to.ToString("yyyy-MM-dd");
            more.CopyTo(parms, 2);
            return OleDbHelp.GetDataSet("td_saled", SELECTPAID + where + " order by ref_no", parms);
        }

        /// <summary>
        /// 日期范围内已付款的小票
        /// </summary>
        public DataSet GetDataRefNo(DateTime from, DateTime to)
        {
            return Query("", from, to);
        }

        /// <summary>
        /// 日期范围内已付款的小票，不含冲红的
        /// </summary>
        public DataSet GetDataRefNoNew(DateTime from, DateTime to)
        {
            return Query(NOTREVERSED, from, to);
        }

        /// <summary>
        /// 某操作员的小票
        /// </summary>
        public DataSet GetDataRefNo(DateTime from, DateTime to, string opr)
        {
            return Query(" and opr = @p2", from, to, opr);
        }

        /// <summary>
        /// 某操作员的、单号含opNo的小票
        /// </summary>
        public DataSet GetDataRefNo(DateTime from, DateTime to, string opr, string opNo)
        {
            // opNo is wrapped in % on both sides, so it matches anywhere in the receipt number:
            // "12" finds both …0120 and …1200.
            return Query(" and opr = @p2 and ref_no like @p3", from, to, opr, "%" + opNo + "%");
        }

        /// <summary>
        /// 单号含opNo的小票
        /// </summary>
        public DataSet GetDataQueryRefNo(DateTime from, DateTime to, string opNo)
        {
            return Query(" and ref_no like @p2", from, to, "%" + opNo + "%");
        }

        /// <summary>
        /// 单号含opNo的小票，不含冲红的
        /// </summary>
        public DataSet GetDataQueryRefNoNew(DateTime from, DateTime to, string opNo)
        {
            return Query(" and ref_no like @p2" + NOTREVERSED, from, to, "%" + opNo + "%");
        }

        /// <summary>
        /// 一张小票
        /// </summary>
        public DataSet GetDataByRefNo(string refNo)
        {
            return OleDbHelp.GetDataSet("td_saled", "select * from td_saled where ref_no = @p0", refNo);
        }

        /// <summary>
        /// 当天挂单（未付款）的小票
        /// </summary>
        public DataSet GetHangUpData(DateTime day)
        {
            // Unlike the range queries, this one matches a single day exactly and has no ordering.
            return OleDbHelp.GetDataSet("td_saled", "select * from td_saled where hangup = 1 and post_date = @p0",
                day.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// 新的本地小票号：前缀加流水号，流水号的位数与起始号startNo相同，从startNo起接着该前缀已有的最大流水号
        /// </summary>
        public string GetNewLocalRefNo(string prefix, string startNo)
        {
            // startNo sets both the lowest number handed out and the digit width. "0001" gives
            // start 1 and width 4.
            long next = long.Parse(startNo);
            DataTable table = OleDbHelp.GetDataSet("td_saled", "select ref_no from td_saled where ref_no like @p0",
                prefix + "%").Tables["td_saled"];
            foreach (DataRow row in table.Rows)
            {
                long no;
                // The like filter makes every returned number start with the prefix. Cutting the
                // prefix off leaves the serial text to compare.
                string text = row["ref_no"].ToString().Substring(prefix.Length);
                // Only serials exactly as wide as startNo and fully numeric count, so numbers of
                // another width are ignored. Example with prefix P and startNo 0001: stored P0003,
                // P0010 and P12 give next = 11.
                if (text.Length == startNo.Length && long.TryParse(text, out no) && no >= next)
                {
                    next = no + 1;
                }
            }
            // PadLeft only adds zeros, so 11 becomes "P0011". A number that outgrows the width is
            // returned with all its digits.
            return prefix + next.ToString().PadLeft(startNo.Length, '0');
        }

        /// <summary>
        /// 已付款、上传状态为state（0 未上传，1 已上传）的小票
        /// </summary>
        public DataSet GetDataByTransState(int state)
        {
            // Unpaid (hung-up) receipts never appear, whatever their transstate.
            return OleDbHelp.GetDataSet("td_saled", "select * from td_saled where hangup = 0 and transstate = @p0 order by ref_no", state);
        }

        /// <summary>
        /// 设置小票的上传状态
        /// </summary>
        public int UpdateTransState(int state, string refNo)
        {
            // Returns the number of rows updated, so 0 means no receipt has that number.
            return OleDbHelp.Db.ExecuteNonQuery("update td_saled set transstate = @p0 where ref_no = @p1", CommandType.Text, state, refNo);
        }
    }
}
