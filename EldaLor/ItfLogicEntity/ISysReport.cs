/*
 * Each method loads its whole suffix-named table, TSysReportList or TSysReportFormats, into
 * MySysReportData.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 报表
    /// </summary>
    public interface ISysReport
    {
        MySysReportData GetDataAll_TSysReportList();

        MySysReportData GetDataAll_TSysReportFormats();
    }
}
