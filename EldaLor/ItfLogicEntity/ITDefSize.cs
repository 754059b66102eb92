/*
 * Declares three argument-less queries, each returning a MySizeData: sizes, size groups, size
 * view.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 尺码
    /// </summary>
    public interface ITDefSize
    {
        MySizeData GetDataAll_TDefSize();

        MySizeData GetDataAll_TDefSizeGroup();

        MySizeData GetDataAll_TDefSizeView();
    }
}
