/*
 * Client proxy for the transfer service. Unlike the other proxies, it derives from the plain
 * SoapHttpClientProtocol rather than the WSE client class.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pelvoria.WinPosTrans.TSysTransWS
{
    /// <summary>
    /// 传输服务 TSysTransPWS.asmx 的代理（地址由调用方设置）
    /// </summary>
    [WebServiceBinding(Name = "TSysTransPWSSoap", Namespace = "http://tempuri.org/")]
    public class TSysTransPWS : SoapHttpClientProtocol
    {
        /// <summary>
        /// 记下门店的最后上传时间
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/UpdateLastUpDate")]
        public void UpdateLastUpDate(string storeId)
        {
            // The method returns nothing, so the array Invoke returns is not read.
            this.Invoke("UpdateLastUpDate", new object[] { storeId });
        }
    }
}
