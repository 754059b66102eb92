/*
 * Declares one argument-less method that returns a MyVipData.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// VIP卡
    /// </summary>
    public interface ITDefVip
    {
        MyVipData GetDataAll_TDefVip();
    }
}
