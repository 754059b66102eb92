/*
 * Declares style and SKU queries returning MyStyleData; two take a sql string, one takes none.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 款式与条码
    /// </summary>
    public interface ITDefStyle
    {
        MyStyleData GetDataBySql_TDefStyle(string sql);

        MyStyleData GetDataBySql_TDefSku(string sql);

        MyStyleData GetDataAll_TDefSku();
    }
}
