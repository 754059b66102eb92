/*
 * Holds the application-server address, initialized from the UrlPath app setting.
 */
namespace EldaLor.SystemConfig
{
    /// <summary>
    /// 经应用服务器访问数据时的服务器地址：默认取自地址设置，启动画面读取设置后重新赋值
    /// </summary>
    public static class GlobalVariables
    {
        public static string ServerPath = UrlSettingFacade.GetCustomConfig().UrlPath;
    }
}
