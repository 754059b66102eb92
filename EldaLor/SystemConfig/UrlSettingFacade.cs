/*
 * Builds a UrlSetting from the UrlPath entry in appSettings, using an empty string when the entry
 * is missing.
 */
using System.Configuration;

namespace EldaLor.SystemConfig
{
    public static class UrlSettingFacade
    {
        /// <summary>
        /// 程序配置文件appSettings中的UrlPath
        /// </summary>
        public static UrlSetting GetCustomConfig()
        {
            UrlSetting setting = new UrlSetting();
            setting.UrlPath = ConfigurationManager.AppSettings["UrlPath"] ?? string.Empty;
            return setting;
        }
    }
}
