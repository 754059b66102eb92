/*
 * Sets zh-CN as both culture and UI culture, as process-wide defaults for threads and explicitly
 * for the calling thread. Values formatted before Init runs use the earlier culture.
 */
using System.Globalization;
using System.Threading;

namespace EldaLor.ModuleServiceFramework
{
    public static class ModuleInitializer
    {
        /// <summary>
        /// 设置整个应用的区域为简体中文（日期、金额格式），所有线程沿用
        /// </summary>
        public static void Init()
        {
            CultureInfo culture = new CultureInfo("zh-CN");
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
