/*
 * Declares eight store-related queries, each returning a MyStoreData. The two GetDataBySql_
 * methods take a sql string, and the other six take no arguments.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 门店及其区域、类别、性质、省份、城市
    /// </summary>
    public interface ITDefStore
    {
        MyStoreData GetDataAll_TDefStore();

        MyStoreData GetDataBySql_TDefStore(string sql);

        MyStoreData GetDataBySql_TAccStore(string sql);

        MyStoreData GetDataAll_TDefArea();

        MyStoreData GetDataAll_TDefStoreType();

        MyStoreData GetDataAll_TDefStoreFlag();

        MyStoreData GetDataAll_TDefProvince();

        MyStoreData GetDataAll_TDefCity();
    }
}
