/*
 * A DataSet holding one table, td_saled_dt1, whose columns OleDbHelp.FillSchema sets up when it is
 * built.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientDataModel
{
    /// <summary>
    /// 零售小票付款明细：表td_saled_dt1，列与门店数据库的同名表相同
    /// </summary>
    public class td_saled_dt1Data : DataSet
    {
        public td_saled_dt1Data()
        {
            DataSetName = "td_saled_dt1Data";
            OleDbHelp.FillSchema(Tables.Add("td_saled_dt1"));
        }
    }
}
