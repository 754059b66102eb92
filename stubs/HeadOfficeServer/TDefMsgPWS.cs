// Stand-in for the head-office server's message service TDefMsgPWS.asmx (client: pos.WinWSProxy.ProxyTDefMsg): the
// messages head office sends to users (TDefMsg).
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TDefMsgPWS : HeadOfficeService
    {
        /// <summary>
        /// The receiver's unread messages, newest first, in table TDefMsg.
        /// </summary>
        [WebMethod]
        public DataSet GetByReceiver(string receiver)
        {
            return Query("TDefMsg", "select * from TDefMsg where Receiver = @p0 and IsRead = 0 order by SendDate desc",
                receiver);
        }
    }
}
