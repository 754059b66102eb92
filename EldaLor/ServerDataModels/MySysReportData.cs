/*
 * A DataSet with two untyped tables, TSysReportList and TSysReportFormats, created without columns
 * so that filling supplies them; each property fetches its table by name.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 报表清单与报表格式
    /// </summary>
    public class MySysReportData : DataSet
    {
        public MySysReportData()
        {
            DataSetName = "MySysReportData";
            Tables.Add("TSysReportList");
            Tables.Add("TSysReportFormats");
        }

        public DataTable TSysReportList { get { return Tables["TSysReportList"]; } }

        public DataTable TSysReportFormats { get { return Tables["TSysReportFormats"]; } }
    }
}
