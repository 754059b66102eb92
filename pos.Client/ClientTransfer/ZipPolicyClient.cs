/*
 * A policy that turns on automatic decompression of compressed HTTP responses for each SOAP client
 * proxy it is applied to.
 */
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Design;

namespace pos.ClientTransfer
{
    /// <summary>
    /// 压缩传输策略：代理接受服务端压缩后的应答
    /// </summary>
    public class ZipPolicyClient : Policy
    {
        public override void ApplyTo(SoapHttpClientProtocol proxy)
        {
            proxy.EnableDecompression = true;
        }
    }
}
