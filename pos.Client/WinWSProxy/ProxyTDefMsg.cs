/*
 * Proxy for the message service: it returns the messages addressed to one receiver as a DataSet,
 * sent through ProxyBase's SOAP Invoke.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 消息服务 TDefMsgPWS.asmx
    /// </summary>
    [WebServiceBinding(Name = "TDefMsgPWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTDefMsg : ProxyBase
    {
        /// <summary>
        /// Binds to TDefMsgPWS.asmx under the configured server address.
        /// </summary>
        public ProxyTDefMsg()
            : base("TDefMsgPWS.asmx")
        {
        }

        /// <summary>
        /// 发给该用户的消息，表TDefMsg
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetByReceiver")]
        public DataSet GetByReceiver(string receiver)
        {
            // Element zero of Invoke's result array is the return value.
            return (DataSet)this.Invoke("GetByReceiver", new object[] { receiver })[0];
        }
    }
}
