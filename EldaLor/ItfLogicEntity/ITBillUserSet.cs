/*
 * Both methods load whole tables, TBillUserSet and TSysBillIdGen, chosen by their name suffixes.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 单据用户设置
    /// </summary>
    public interface ITBillUserSet
    {
        MyBillSetData GetDataAll_TBillUserSet();

        MyBillSetData GetDataAll_TSysBillIdGen();
    }
}
