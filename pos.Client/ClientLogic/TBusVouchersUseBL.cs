/*
 * Fills the TBusVouchersUse table of a new TBusVouchersUseData with one receipt's voucher rows,
 * matched by MasterId, using that DataSet's own schema.
 */
using System.Data;
using pos.ClientDataAccess;
using pos.ClientDataModel;

namespace pos.ClientLogic
{
    /// <summary>
    /// 零售小票发送与使用的购物券 TBusVouchersUse
    /// </summary>
    public class TBusVouchersUseBL
    {
        public TBusVouchersUseData GetDataByMasterID(string masterId)
        {
            TBusVouchersUseData data = new TBusVouchersUseData();
            OleDbHelp.Db.FillData("select * from TBusVouchersUse where MasterId = @p0", CommandType.Text, data.Tables["TBusVouchersUse"], masterId);
            return data;
        }
    }
}
