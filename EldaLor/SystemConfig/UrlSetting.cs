namespace EldaLor.SystemConfig
{
    /// <summary>
    /// 应用服务器地址设置
    /// </summary>
    public class UrlSetting
    {
        /// <summary>
        /// 应用服务器地址，以“/”结尾
        /// </summary>
        public string UrlPath;
    }
}
