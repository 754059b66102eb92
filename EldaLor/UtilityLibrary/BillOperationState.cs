/*
 * Enumerates the operation states of a bill window; DockFormModalBase.ShowModal stores the chosen
 * one in CurrentState.
 */
namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 单据窗口的操作状态
    /// </summary>
    public enum BillOperationState
    {
        AddNew,
        Edit,
        Return,
        Submit,
        Confirm,
        Cancel,
        Charge,
        Remand
    }
}
