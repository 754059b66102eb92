// Stand-in for the head-office server's SQL service TTDbHelperPWS.asmx (clients: pos.WinWSProxy.ProxyTTDbHelper and the
// transfer tool's TTDbHelperPWSWse): runs the SQL the client sends, as given (the SqlBridge provider translates the T-SQL).
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TTDbHelperPWS : HeadOfficeService
    {
        /// <summary>
        /// The query's result as table 0 ("Table").
        /// </summary>
        [WebMethod]
        public DataSet ExecuteDataSet(string sql)
        {
            return Query("Table", sql);
        }

        /// <summary>
        /// Runs one or several statements in one transaction; the rows they changed.
        /// </summary>
        [WebMethod]
        public int ExecuteNonQuery(string sql)
        {
            return InTransaction(tx => tx.Execute(sql));
        }

        /// <summary>
        /// Runs the statements in one transaction; whether they changed any row.
        /// </summary>
        [WebMethod]
        public bool ExecuteNonQueryInt(string sql)
        {
            return ExecuteNonQuery(sql) > 0;
        }
    }
}
