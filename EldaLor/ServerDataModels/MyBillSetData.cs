/*
 * A DataSet with two untyped tables, TBillUserSet and TSysBillIdGen. Each is created by name with
 * no columns and exposed through a property that looks it up by name.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 单据用户设置与单号生成表
    /// </summary>
    public class MyBillSetData : DataSet
    {
        public MyBillSetData()
        {
            DataSetName = "MyBillSetData";
            Tables.Add("TBillUserSet");
            Tables.Add("TSysBillIdGen");
        }

        public DataTable TBillUserSet { get { return Tables["TBillUserSet"]; } }

        public DataTable TSysBillIdGen { get { return Tables["TSysBillIdGen"]; } }
    }
}
