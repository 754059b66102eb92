// Stand-in for Microsoft WSE 3.0 (see WebServicesClientProtocol): a client policy, applied to a proxy by SetPolicy.
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services3.Design
{
    public class Policy
    {
        public virtual void ApplyTo(SoapHttpClientProtocol proxy)
        {
        }
    }
}
