using DevExpress.XtraPivotGrid;

namespace EldaLor.DExWinLibrary
{
    /// <summary>
    /// 标准矩阵（透视）表格
    /// </summary>
    public class MyPivotGridControl : PivotGridControl
    {
    }
}
