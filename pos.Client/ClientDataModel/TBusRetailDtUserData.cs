/*
 * A DataSet holding one table, TBusRetailDtUser, whose columns OleDbHelp.FillSchema sets up when
 * the object is built.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientDataModel
{
    /// <summary>
    /// 零售小票营业员：表TBusRetailDtUser，列与门店数据库的同名表相同
    /// </summary>
    public class TBusRetailDtUserData : DataSet
    {
        public TBusRetailDtUserData()
        {
            DataSetName = "TBusRetailDtUserData";
            OleDbHelp.FillSchema(Tables.Add("TBusRetailDtUser"));
        }
    }
}
