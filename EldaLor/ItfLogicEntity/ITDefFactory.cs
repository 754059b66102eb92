/*
 * Declares two argument-less methods, each returning a MyFactoryData for factory tables.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 工厂
    /// </summary>
    public interface ITDefFactory
    {
        MyFactoryData GetDataAll_TDefFactory();

        MyFactoryData GetDataAll_TAccFactory();
    }
}
