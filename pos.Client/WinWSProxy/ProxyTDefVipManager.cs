/*
 * Proxy for VIP card operations on the headquarters service: list and single-card queries, saving,
 * password change and recharge. Each is sent through ProxyBase's SOAP Invoke with its arguments in
 * the remote parameter order. The bool results report the server's answer and must be checked by
 * callers. Transport or server faults still surface as exceptions from Invoke.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// VIP服务 TDefVipManagerPWS.asmx
    /// </summary>
    [WebServiceBinding(Name = "TDefVipManagerPWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTDefVipManager : ProxyBase
    {
        /// <summary>
        /// Binds to TDefVipManagerPWS.asmx under the configured server address.
        /// </summary>
        public ProxyTDefVipManager()
            : base("TDefVipManagerPWS.asmx")
        {
        }

        /// <summary>
        /// 按SQL取VIP列表，表TDefVip
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetDataListBySQL")]
        public DataSet GetDataListBySQL(string sql)
        {
            // The SQL string is forwarded to the server verbatim.
            return (DataSet)this.Invoke("GetDataListBySQL", new object[] { sql })[0];
        }

        /// <summary>
        /// 一张VIP卡，表TDefVip；另有表TDefVipType（类型）和VDefSex（性别）供选择
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetVipByCardNo")]
        public DataSet GetVipByCardNo(string cardNo)
        {
            return (DataSet)this.Invoke("GetVipByCardNo", new object[] { cardNo })[0];
        }

        /// <summary>
        /// 保存VIP卡（表TDefVip的一行）：isNew为新卡，卡号已存在时返回false
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "SaveVip")]
        public bool SaveVip(DataSet vipData, bool isNew)
        {
            // With isNew true, a false result means the card number already exists.
            return (bool)this.Invoke("SaveVip", new object[] { vipData, isNew })[0];
        }

        /// <summary>
        /// 修改卡密码：原密码不对时返回false
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "ChangePassword")]
        public bool ChangePassword(string cardNo, string oldPassword, string newPassword)
        {
            // A false result means the old password did not match, so the password is unchanged.
            return (bool)this.Invoke("ChangePassword", new object[] { cardNo, oldPassword, newPassword })[0];
        }

        /// <summary>
        /// 卡充值：增加卡余额并记录充值记录（TDefCardValueView中显示）
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "Recharge")]
        public bool Recharge(string cardNo, decimal amount, string userId, string memo)
        {
            // Being decimal, the amount keeps its exact cents in the SOAP message.
            return (bool)this.Invoke("Recharge", new object[] { cardNo, amount, userId, memo })[0];
        }
    }
}
