/*
 * A DataSet holding one table, td_saled, whose columns OleDbHelp.FillSchema sets up when it is
 * built.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientDataModel
{
    /// <summary>
    /// 零售小票主表：表td_saled，列与门店数据库的同名表相同
    /// </summary>
    public class td_saledData : DataSet
    {
        public td_saledData()
        {
            DataSetName = "td_saledData";
            OleDbHelp.FillSchema(Tables.Add("td_saled"));
        }
    }
}
