/*
 * Reads the sales clerks of one receipt from TBusRetailDtUser by MasterId, either as stored or
 * with each clerk's name filled in.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票的营业员 TBusRetailDtUser
    /// </summary>
    public class TBusRetailDtUserBL
    {
        /// <summary>
        /// 营业员及其姓名（Ex1，取自员工资料）
        /// </summary>
        public DataSet GetDataNameByMasterID(string masterId)
        {
            // The left join keeps clerks that have no match in tc_emp. For them coalesce falls
            // back to the stored Ex1, so every clerk row comes back.
            return OleDbHelp.GetDataSet("TBusRetailDtUser", "select a.MasterId, a.UserID, coalesce(b.EmpName, a.Ex1) as Ex1 "
                + "from TBusRetailDtUser a left join tc_emp b on a.UserID = b.EmpId where a.MasterId = @p0", masterId);
        }

        public DataSet GetDataByMasterID(string masterId)
        {
            return OleDbHelp.GetDataSet("TBusRetailDtUser", "select * from TBusRetailDtUser where MasterId = @p0", masterId);
        }
    }
}
