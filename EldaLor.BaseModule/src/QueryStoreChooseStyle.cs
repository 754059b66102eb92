/*
 * Store chooser styles; None is zero, the default when nothing is set.
 */
namespace EldaLor.BaseModule
{
    public enum QueryStoreChooseStyle
    {
        None = 0,
        DropDownList = 1, //初始化调用一次查询，一次初始化完成。
        DropDownPanel = 2 //不初始化查询，每次下拉都进行查询
    }
}
