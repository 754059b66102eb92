using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 由逗号隔开的字符串组成
    /// 每个组成元素的解读
    /// 0：用户编号，对应kz-user表的uid
    /// 1：权限说明,
    /// 第0位: 查看单据     V
    /// 第1位: 查看库存     S
    /// 第2位: 查看销售     G
    /// 第3位: 编辑单据     B
    /// 第4位: 联动仓库           
    /// 第5位: 链接授权
    /// 第6位: 续传权限
    /// 第7保留
    /// 2：范围
    ///    0--自身
    ///    1--向上直接
    ///    2--向下直接
    ///    3--向上所有
    ///    4--向下所有
    /// 范围的计算包括编辑状态的关联
    /// 3：属于本门店的单据
    /// 0--不联动
    /// 1--联动
    /// 联动的几种情况：
    /// 1...驻场收货：添加--新建送货单据
    /// 2...异店调拨：调出方---调入方想对照确认是否合理，调出方作废的问题
    /// 3...仓库出货：仓库直接发货
    /// 4...仓库调拨：
    /// 4：保留
    /// </summary>
    [Flags]
    public enum UserStoreDataPri
    {
        /// <summary>
        /// Members match bit positions 0 to 4 of the description, e.g. ViewBill | EditBill is 9.
        /// Bits 5 to 7 have no member.
        /// </summary>
        None = 0,
        ViewBill = 1,
        ViewStock = 2,
        ViewSale = 4,
        EditBill = 8,
        RelatedStore=16
    }
}
