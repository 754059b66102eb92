/*
 * A DataSet with one untyped table, VDefOrgType, whose columns come from whatever fills it; the
 * property fetches it by name.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 视图：机构类型VDefOrgType(OrgType, OrgTypeName)
    /// </summary>
    public class MyViewData : DataSet
    {
        public MyViewData()
        {
            DataSetName = "MyViewData";
            Tables.Add("VDefOrgType");
        }

        public DataTable VDefOrgType { get { return Tables["VDefOrgType"]; } }
    }
}
