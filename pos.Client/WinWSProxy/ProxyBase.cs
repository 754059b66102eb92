/*
 * Base for the SOAP proxies, setting the URL and decompression from configuration.
 */
using System.Web.Services.Protocols;
using pos.ClientConfig;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 总部服务代理的基类：地址为设置中的服务地址加服务文件名
    /// </summary>
    public class ProxyBase : SoapHttpClientProtocol
    {
        public ProxyBase(string asmxName)
        {
            // The two parts are joined without a separator, so ServerURL must end with one.
            this.Url = XmlAppConfig.ServerURL + asmxName;
            this.EnableDecompression = WSConstants.IsZipEnabled;
        }
    }
}
