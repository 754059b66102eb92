/*
 * Tells the VIP card window whether it is creating, editing or viewing.
 */
namespace pos.ClientEntity
{
    /// <summary>
    /// VIP卡资料窗口的状态：新建、修改、查看
    /// </summary>
    public enum VipBillState
    {
        New,
        Edit,
        View
    }
}
