using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 生产厂家数据使用权限
    /// 范围
    /// 查看
    /// 添加
    /// 修改
    /// 删除
    /// 状态变更
    /// 复制
    /// </summary>
    [Flags]
    public enum UserFactoryDataPri
    {
        /// <summary>
        /// Flags with a single bit, ViewFactory; None, 0, is the default.
        /// </summary>
        None = 0,
        ViewFactory = 1,
    }
}
