namespace pos.Win32UICommon
{
    /// <summary>
    /// 单据明细窗口的操作状态
    /// </summary>
    public enum BillOpState
    {
        /// <summary>
        /// 无：单据无法读取，只能查看
        /// </summary>
        None,
        /// <summary>
        /// 新增
        /// </summary>
        New,
        /// <summary>
        /// 编辑
        /// </summary>
        Edit,
        /// <summary>
        /// 查看
        /// </summary>
        View,
        /// <summary>
        /// 记帐（出库）
        /// </summary>
        Charge,
        /// <summary>
        /// 审核
        /// </summary>
        Accept
    }
}
