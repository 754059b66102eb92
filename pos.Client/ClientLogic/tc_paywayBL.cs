/*
 * Loads every row of the local payment-method table tc_payway into a DataSet table of that name.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 付款方式的本地副本 tc_payway
    /// </summary>
    public class tc_paywayBL
    {
        public DataSet GetDataAll()
        {
            return OleDbHelp.GetDataSet("tc_payway", "select * from tc_payway");
        }
    }
}
