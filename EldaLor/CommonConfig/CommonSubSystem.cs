namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 子系统（CommonGlobal.CurrentSubSystem 的取值，TSysSystemInfo.SubSys）
    /// </summary>
    public static class CommonSubSystem
    {
        /// <summary>
        /// 总部管理系统
        /// </summary>
        public const int MS = 1;
    }
}
