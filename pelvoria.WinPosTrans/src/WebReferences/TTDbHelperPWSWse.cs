/*
 * Client proxy for the generic SQL service. Its URL is built from the configured server address
 * when the proxy is constructed.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using pos.ClientConfig;

namespace pelvoria.PelvoriaTransfer.TTDbHelperWS
{
    /// <summary>
    /// 通用SQL服务 TTDbHelperPWS.asmx 的代理：默认地址为设置中的服务地址
    /// </summary>
    [WebServiceBinding(Name = "TTDbHelperPWSSoap", Namespace = "http://tempuri.org/")]
    public class TTDbHelperPWSWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        public TTDbHelperPWSWse()
        {
            // ServerURL must already be loaded and end with "/". If it is still null, the URL
            // becomes just the file name.
            this.Url = XmlAppConfig.ServerURL + "TTDbHelperPWS.asmx";
        }

        /// <summary>
        /// 执行SQL，有行被改动时返回true
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/ExecuteNonQueryInt")]
        public bool ExecuteNonQueryInt(string sql)
        {
            // Element 0 of the Invoke result is the boolean the service returns.
            return (bool)this.Invoke("ExecuteNonQueryInt", new object[] { sql })[0];
        }
    }
}
