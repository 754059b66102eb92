namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 子系统编号（TSysSystemInfo.SubSys）
    /// </summary>
    public static class ENumSubSystemCode
    {
        /// <summary>
        /// POS前台系统
        /// </summary>
        public const int EK_ZAZN_POS = 8;
    }
}
