/*
 * Loads every VDefOrgType row into MyViewData by DataEntity name dispatch.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 公用视图
    /// </summary>
    public interface ICommonView
    {
        MyViewData GetDataAll_VDefOrgType();
    }
}
