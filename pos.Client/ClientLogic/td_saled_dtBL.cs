/*
 * Reads the item lines of one receipt from td_saled_dt, ordered by line, into a table of that
 * name.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票明细 td_saled_dt
    /// </summary>
    public class td_saled_dtBL
    {
        public DataSet GetRetailData(string refNo)
        {
            return OleDbHelp.GetDataSet("td_saled_dt", "select * from td_saled_dt where ref_no = @p0 order by line", refNo);
        }
    }
}
