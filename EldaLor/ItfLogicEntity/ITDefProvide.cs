/*
 * Declares two argument-less methods, each returning a MyProvideData for supplier tables.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 供应商
    /// </summary>
    public interface ITDefProvide
    {
        MyProvideData GetDataAll_TDefProvide();

        MyProvideData GetDataAll_TAccProvide();
    }
}
