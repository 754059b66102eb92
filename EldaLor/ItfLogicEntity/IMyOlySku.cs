/*
 * SaveData_OnlySku writes each table's changed rows by row state; each GetDataBySql_ method runs
 * caller SQL into the table its suffix names.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 单据唯一码
    /// </summary>
    public interface IMyOlySku
    {
        bool SaveData_OnlySku(MyOlySkuData data);

        MyOlySkuData GetDataBySql_TBusPurchaseOly(string sql);

        MyOlySkuData GetDataBySql_TBusPurRetOly(string sql);

        MyOlySkuData GetDataBySql_TBusSaleOly(string sql);

        MyOlySkuData GetDataBySql_TBusSalRetOly(string sql);

        MyOlySkuData GetDataBySql_TBusRetailOly(string sql);

        MyOlySkuData GetDataBySql_TBusTranOly(string sql);
    }
}
