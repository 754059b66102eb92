/*
 * Static session values read across the client, such as UserStore reading UserId; each keeps its
 * type default until login assigns it.
 */
namespace pos.Win32UICommon
{
    /// <summary>
    /// 前台全局信息：登录时设置
    /// </summary>
    public static class GlobalVars
    {
        public static ClientType CurrentClient;
        public static string UserId;
        public static string StoreId;
        public static string StoreName;
        public static string BuyerId;
        /// <summary>
        /// 小票打印机名称
        /// </summary>
        public static string RetailPrintName;
    }
}
