/*
 * A DataSet holding one table, TBusVouchersUse, whose columns OleDbHelp.FillSchema sets up in the
 * constructor.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientDataModel
{
    /// <summary>
    /// 零售小票购物券发送与使用：表TBusVouchersUse，列与门店数据库的同名表相同
    /// </summary>
    public class TBusVouchersUseData : DataSet
    {
        public TBusVouchersUseData()
        {
            DataSetName = "TBusVouchersUseData";
            OleDbHelp.FillSchema(Tables.Add("TBusVouchersUse"));
        }
    }
}
