// Stand-in for Microsoft WSE 3.0, which no registry serves: a SOAP client protocol over the framework's
// SoapHttpClientProtocol that applies the policy given to SetPolicy to itself.
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        public void SetPolicy(Policy policy)
        {
            policy.ApplyTo(this);
        }
    }
}
