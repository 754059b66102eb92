/*
 * Loads every row of the local style table tc_style into a DataSet table of that name.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 款式资料的本地副本 tc_style
    /// </summary>
    public class tc_styleBL
    {
        public DataSet GetDataAll()
        {
            return OleDbHelp.GetDataSet("tc_style", "select * from tc_style");
        }
    }
}
