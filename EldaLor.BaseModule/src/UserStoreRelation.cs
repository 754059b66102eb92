using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 范围
    /// 不存在的   关系
    /// 默认的     包括自身操作员
    /// 基本的     包括上下级机构关系--不联动
    /// 全部的     包括上下级机构关系--不联动
    /// 常用的     联动 --找基本的
    /// 非常用的   联动 --找全部的
    /// 
    /// 对于包含所有机构类型的关系操作，需要指定两个参数才能知道在范围内包含都有那些机构，而且在实际的查询操作中对象的添加或修改操作返回
    /// 的对象是多个而不是一个单个的最明确的单位是店铺，所以在实现时应该考虑存储过程的配合.
    /// </summary>
    [Flags]
    public enum UserStoreRelation
    {
        /// <summary>
        /// 不存在此范围
        /// </summary>
        None = 0,
        /// <summary>
        /// 包括自身
        /// </summary>
        Self = 1,
        /// <summary>
        /// 向上直接关系
        /// </summary>
        UpDirect = 2,
        /// <summary>
        /// 向下直接关系
        /// </summary>
        DownDirect = 4,
        /// <summary>
        /// 向上所有关系
        /// </summary>
        UpAll = 8,
        /// <summary>
        /// 向下所有关系
        /// </summary>
        DownAll = 16,
        /// <summary>
        /// Bits 32, 64 and 128 follow the range bits, and one value may combine both groups, e.g.
        /// Self | DownDirect | IncClosed is 133.
        /// </summary>
        CanOrig = 32,
        CanDest = 64,
        IncClosed = 128,
        /// <summary>
        /// OrganizationTree.GetStores 取店范围用的名称：下级公司、所有下级、上级公司、所有上级的门店
        /// </summary>
        ChildStore = DownDirect,
        ChildOrg = DownAll,
        UpStore = UpDirect,
        UpOrg = UpAll
    }
}
