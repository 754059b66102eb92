// Stand-in for the head-office server's transfer service TSysTransPWS.asmx (clients: the transfer tool's web reference,
// and the POS's online probe, which only requests the page).
using System;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TSysTransPWS : HeadOfficeService
    {
        /// <summary>
        /// Stamps the store's last upload (TSysStoreUpDate.LastUpDate) with the current time.
        /// </summary>
        [WebMethod]
        public void UpdateLastUpDate(string storeId)
        {
            if (string.IsNullOrEmpty(storeId)) throw new ArgumentException("storeId");
            InTransaction(tx =>
            {
                if (tx.Execute("update TSysStoreUpDate set LastUpDate = @p1 where Store = @p0", storeId, Now()) == 0)
                {
                    tx.Execute("insert into TSysStoreUpDate (Store, LastUpDate) values (@p0, @p1)", storeId, Now());
                }
                return true;
            });
        }
    }
}
