using System;
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票主表 td_saled
    /// </summary>
    public class td_saledBL
    {
        /// <summary>
        /// 日期范围内已付款的小票
        /// </summary>
        public DataSet GetDataRefNo(DateTime from, DateTime to)
        {
            return OleDbHelp.GetDataSet("td_saled", "select * from td_saled where hangup = 0 and post_date >= @p0 and post_date <= @p1 order by ref_no",
                from.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// 当天挂单（未付款）的小票
        /// </summary>
        public DataSet GetHangUpData(DateTime day)
        {
            return OleDbHelp.GetDataSet("td_saled", "select * from td_saled where hangup = 1 and post_date = @p0",
                day.ToString("yyyy-MM-dd"));
        }
    }
}
