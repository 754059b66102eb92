/*
 * Client proxy for the system-parameter service. Its one method sends an id and returns the string
 * the service gives back for it.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pelvoria.WinPosTrans.TSysParmWS
{
    /// <summary>
    /// 系统参数服务 OnLineSOS/TSysParmPWS.asmx 的代理（地址由调用方设置）
    /// </summary>
    [WebServiceBinding(Name = "TSysParmPWSSoap", Namespace = "http://tempuri.org/")]
    public class TSysParmPWSWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        /// <summary>
        /// Returns element 0 of the Invoke result, cast to string.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetDataStringById")]
        public string GetDataStringById(string id)
        {
            return (string)this.Invoke("GetDataStringById", new object[] { id })[0];
        }
    }
}
