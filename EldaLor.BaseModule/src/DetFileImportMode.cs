using System;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 对象导入所支持的文件类别
    /// </summary>
    [Flags]
    public enum DetFileImportMode
    {
        /// <summary>
        /// 不支持任何类型的导入功能
        /// </summary>
        None = 0,
        /// <summary>
        /// 支持普通文本文件的方式导入,扩展名 .txt
        /// </summary>
        Text = 1,
        /// <summary>
        /// 支持Microsoft Excel本文件的方式导入,扩展名 .xls
        /// </summary>
        Excel = 2,
    }
}
