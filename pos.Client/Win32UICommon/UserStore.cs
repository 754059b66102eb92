/*
 * Gets the stores the current operator may use by sending GlobalVars.UserId to the sale service,
 * so UserId must be set before calling.
 */
using System.Data;
using pos.WinWSProxy;

namespace pos.Win32UICommon
{
    /// <summary>
    /// 当前操作员可操作的门店，取自总部（用户的门店权限）
    /// </summary>
    public class UserStore
    {
        /// <summary>
        /// 表FGetStoreByUser：Store、StoreName。各参数为总部门店函数各条件的连接方式，总部按用户的门店权限取店
        /// </summary>
        public DataSet GetDataByCon(params ConSel[] conditions)
        {
            return new ProxyTBusSale().GetStoreByUser(GlobalVars.UserId);
        }
    }
}
