/*
 * Checks credentials against TAdmUser on whatever database DirectDbHelper currently points at.
 * CheckUser only reads; Login calls it and writes CommonGlobal only when the returned message is
 * empty.
 */
using System.Data;
using EldaLor.DatabaseLibrary;
using EldaLor.ServerDataModels;

namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 登录：按总部用户表TAdmUser核对用户和密码
    /// </summary>
    public static class UserLogin
    {
        /// <summary>
        /// 核对用户和密码，返回空串表示正确，否则返回原因
        /// </summary>
        public static string CheckUser(string userId, string password, out MyUserData.TAdmUserRow user)
        {
            MyUserData data = new MyUserData();
            // The id is trimmed and null becomes an empty string; @p0 binds to the first extra
            // argument by DbAccess's positional naming.
            DirectDbHelper.FillData("select * from TAdmUser where UserId = @p0", CommandType.Text, data.TAdmUser, (userId ?? "").Trim());
            user = data.TAdmUser.Count == 0 ? null : data.TAdmUser[0];
            if (null == user)
            {
                return "用户不存在！";
            }
            // A NULL password column counts as empty, so that user passes with an empty password;
            // the comparison is exact and case-sensitive.
            if ((user.IsNull("Password") ? "" : user.Password) != password)
            {
                return "密码错误！";
            }
            return string.Empty;
        }

        /// <summary>
        /// 登录成功后设置CommonGlobal的用户、经销商、门店和账套；返回空串表示成功，否则返回原因
        /// </summary>
        public static string Login(string userId, string password)
        {
            MyUserData.TAdmUserRow row;
            string msg = CheckUser(userId, password, out row);
            if (msg.Length > 0)
            {
                return msg;
            }
            CommonGlobal.UserId = row.UserId;
            CommonGlobal.UserName = row.UserName;
            CommonGlobal.BuyerId = row.BuyerId;
            CommonGlobal.BuyerName = row.BuyerName;
            CommonGlobal.StoreId = row.StoreId;
            CommonGlobal.StoreName = row.StoreName;
            // The database name comes from the local configuration file, not from the License
            // list.
            CommonGlobal.CurrentDbName = MyConfigSetting.GetDbConfig().DbName;
            return string.Empty;
        }
    }
}
