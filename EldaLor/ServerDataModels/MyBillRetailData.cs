/*
 * A DataSet with one untyped table, TDefPayWay, created by name with no columns, so its schema
 * comes from whatever fills it.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 零售单据相关：付款方式
    /// </summary>
    public class MyBillRetailData : DataSet
    {
        public MyBillRetailData()
        {
            DataSetName = "MyBillRetailData";
            Tables.Add("TDefPayWay");
        }

        public DataTable TDefPayWay { get { return Tables["TDefPayWay"]; } }
    }
}
