/*
 * A DataSet holding one table, tc_styleprice, whose columns OleDbHelp.FillSchema sets up when it
 * is built.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientDataModel
{
    /// <summary>
    /// 门店款式价格：表tc_styleprice，列与门店数据库的同名表相同
    /// </summary>
    public class tc_stylepriceData : DataSet
    {
        public tc_stylepriceData()
        {
            DataSetName = "tc_stylepriceData";
            OleDbHelp.FillSchema(Tables.Add("tc_styleprice"));
        }
    }
}
