/*
 * Saves a reversal receipt in one transaction. OleDbHelp.InsertInTransaction writes the master,
 * item, payment, voucher and clerk tables and runs the update that writes the new receipt's number
 * into the original's Ext3. A DbException is logged and reported as false. Any other exception
 * type reaches the caller.
 */
using System.Data;
using System.Data.Common;
using pos.ClientConfig;
using pos.ClientDataAccess;
using pos.ClientDataModel;

namespace pos.ClientLogic
{
    /// <summary>
    /// 整张零售小票的保存
    /// </summary>
    public class td_saledBillBL
    {
        /// <summary>
        /// 在一个事务中保存冲红生成的小票（主表、明细、付款、购物券、营业员），并在原单的Ext3中记下新单号；保存失败时返回false
        /// </summary>
        public bool SaveBillDataNew(td_saledData saled, td_saled_dtData saledDt, td_saled_dt1Data saledDt1,
            TBusVouchersUseData vouchers, TBusRetailDtUserData users, string origRefNo)
        {
            // The new receipt number is read from the first master row, so the master table must
            // hold at least one row.
            DataTable master = saled.Tables["td_saled"];
            try
            {
                // The Ext3 update is passed as @p0 = new ref_no and @p1 = origRefNo, in that
                // order, to match the SQL text.
                OleDbHelp.InsertInTransaction(new DataTable[] { master, saledDt.Tables["td_saled_dt"], saledDt1.Tables["td_saled_dt1"],
                    vouchers.Tables["TBusVouchersUse"], users.Tables["TBusRetailDtUser"] },
                    "update td_saled set Ext3 = @p0 where ref_no = @p1", master.Rows[0]["ref_no"], origRefNo);
            }
            catch (DbException ex)
            {
                // 事务已撤销，什么也没有写入
                ClientLogManager.WriteError(ex);
                return false;
            }
            return true;
        }
    }
}
