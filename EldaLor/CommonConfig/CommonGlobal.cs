/*
 * Process-wide static session state with no initializers here, so strings and lists stay null and
 * counts zero until other code assigns them; it is read anywhere after login.
 */
using System.Collections.Generic;

namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 全局会话信息：当前子系统、登录用户、门店、经销商、账套
    /// </summary>
    public static class CommonGlobal
    {
        /// <summary>
        /// 当前子系统编号（TSysSystemInfo.SubSys）
        /// </summary>
        public static int CurrentSubSystem;

        /// <summary>
        /// Set from the matched TAdmUser row by UserLogin.Login, and only on success.
        /// </summary>
        public static string UserId;
        public static string UserName;
        public static string StoreId;
        public static string StoreName;
        public static string BuyerId;
        public static string BuyerName;

        /// <summary>
        /// 当前账套名称
        /// </summary>
        public static string CurrentDbName;

        /// <summary>
        /// 客户名称
        /// </summary>
        public static string ClientName;

        /// <summary>
        /// License服务器提供的账套列表：名称、连接串、超时（秒），按序号对应
        /// </summary>
        public static List<string> DbNames;
        public static List<string> DbStrings;
        public static List<int> DbTimeouts;

        /// <summary>
        /// License许可的POS、DMS、SMP数量
        /// </summary>
        public static int LicensePOSCount;
        public static int LicenseDMSCount;
        public static int LicenseSMPCount;
    }
}
