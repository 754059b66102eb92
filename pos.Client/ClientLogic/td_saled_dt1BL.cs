/*
 * Reads the payment lines of one receipt from td_saled_dt1 in line order. GetAllByRefno returns
 * exactly what GetPayWay returns.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票付款明细 td_saled_dt1
    /// </summary>
    public class td_saled_dt1BL
    {
        public DataSet GetPayWay(string refNo)
        {
            return OleDbHelp.GetDataSet("td_saled_dt1", "select * from td_saled_dt1 where ref_no = @p0 order by line", refNo);
        }

        public DataSet GetAllByRefno(string refNo)
        {
            return GetPayWay(refNo);
        }
    }
}
