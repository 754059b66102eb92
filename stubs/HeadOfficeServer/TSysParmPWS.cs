// Stand-in for the head-office server's parameter service OnLineSOS/TSysParmPWS.asmx (client:
// pos.WinWSProxy.ProxyTSysParm): the system parameters of TSysParm.
using System;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TSysParmPWS : HeadOfficeService
    {
        /// <summary>
        /// The parameter's value; "" when there is none.
        /// </summary>
        [WebMethod]
        public string GetDataStringById(string id)
        {
            return Convert.ToString(Db.ExecuteScalar("select ParmValue from TSysParm where ParmId = @p0",
                System.Data.CommandType.Text, id));
        }
    }
}
