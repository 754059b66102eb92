/*
 * SOAP proxy for the parameter service under OnLineSOS. GetDataStringById sends the id through
 * Invoke and casts the first reply element to string.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 系统参数服务 OnLineSOS/TSysParmPWS.asmx
    /// </summary>
    [WebServiceBinding(Name = "TSysParmPWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTSysParm : ProxyBase
    {
        public ProxyTSysParm()
            : base("OnLineSOS/TSysParmPWS.asmx")
        {
        }

        /// <summary>
        /// 按编号取系统参数值
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetDataStringById")]
        public string GetDataStringById(string id)
        {
            // A null reply element casts to a null string rather than throwing.
            return (string)this.Invoke("GetDataStringById", new object[] { id })[0];
        }
    }
}
