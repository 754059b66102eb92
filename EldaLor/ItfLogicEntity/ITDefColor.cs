/*
 * Three whole-table reads, TDefClr, TDefClrGroup and TDefClrView, each into its named table of a
 * MyColorData.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 颜色
    /// </summary>
    public interface ITDefColor
    {
        MyColorData GetDataAll_TDefClr();

        MyColorData GetDataAll_TDefClrGroup();

        MyColorData GetDataAll_TDefClrView();
    }
}
