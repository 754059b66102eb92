/*
 * Offers TDefBuyer whole or filtered by caller SQL, both into MyBuyerData.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 经销商
    /// </summary>
    public interface ITDefBuyer
    {
        MyBuyerData GetDataAll_TDefBuyer();

        MyBuyerData GetDataBySql_TDefBuyer(string sql);
    }
}
