/*
 * Name-based DataEntity dispatch; this method loads the whole TDefPayWay table.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 零售单据
    /// </summary>
    public interface IBillRetail
    {
        MyBillRetailData GetDataAll_TDefPayWay();
    }
}
