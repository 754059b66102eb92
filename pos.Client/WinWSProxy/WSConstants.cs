namespace pos.WinWSProxy
{
    /// <summary>
    /// 总部服务代理的公共设置
    /// </summary>
    public static class WSConstants
    {
        /// <summary>
        /// 服务的命名空间
        /// </summary>
        public const string ServiceNamespace = "http://tempuri.org/";

        /// <summary>
        /// 压缩传输：各代理接受服务端压缩后的应答
        /// </summary>
        public static bool IsZipEnabled;

        /// <summary>
        /// 启用压缩传输，整个应用设置一次
        /// </summary>
        public static void SetFilter()
        {
            IsZipEnabled = true;
        }
    }
}
