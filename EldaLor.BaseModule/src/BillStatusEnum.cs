namespace EldaLor.BaseModule
{
    /// <summary>
    /// 表示单据状态的标志组合
    /// </summary>
    public enum BillStatusEnum
    {
        /// <summary>
        /// 编辑中
        /// </summary>
        None=int.MinValue,
        /// <summary>
        /// 已作废
        /// </summary>
        Abolished = 1,
        /// <summary>
        /// 原始,已提交保存
        /// </summary>
        Orignal = 2,
        /// <summary>
        /// 已复核
        /// </summary>
        Checked = 4,
        /// <summary>
        /// 出货已拣配
        /// </summary>
        OutPicked = 8,
        /// <summary>
        /// 出货已完毕
        /// </summary>
        OutCharged = 16,
        /// <summary>
        /// 收货已完毕
        /// </summary>
        InAccepted = 32,
        /// <summary>
        /// 单据已完成
        /// </summary>
        BillEnded = 64

    }
}
