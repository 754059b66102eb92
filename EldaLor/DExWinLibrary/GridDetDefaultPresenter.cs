/*
 * Detail-grid counterpart of GridDefaultPresenter, reusing its static caption and column-width
 * logic on GridEx; BillDetForm is only stored.
 */
using EldaLor.UtilityLibrary;

namespace EldaLor.DExWinLibrary
{
    /// <summary>
    /// 单据明细表格呈现器：列标题取数据列的标题(Caption)，列宽按内容
    /// </summary>
    public class GridDetDefaultPresenter
    {
        public MyDExGridControl GridEx { get; set; }

        public DockFormModalBase BillDetForm { get; set; }

        public virtual void ShowGridStyle()
        {
            GridDefaultPresenter.ShowGridStyle(GridEx);
        }
    }
}
