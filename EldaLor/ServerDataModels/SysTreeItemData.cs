/*
 * Plain holder for one menu-tree entry, filled field by field or copied from one TSysDir row.
 */
namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 菜单树节点数据：系统目录TSysDir的一行
    /// </summary>
    public class SysTreeItemData
    {
        public string DirId;
        public string DirName;
        public string ShowIco;
        /// <summary>
        /// 功能节点（非目录）
        /// </summary>
        public bool IsNode;

        public SysTreeItemData()
        {
        }

        /// <summary>
        /// rowIndex must be a valid row position; a null ShowIco becomes an empty string, and
        /// IsNode is true only for a non-null, nonzero integer.
        /// </summary>
        public SysTreeItemData(MySysDirData data, int rowIndex)
        {
            MySysDirData.TSysDirRow row = data.TSysDir[rowIndex];
            DirId = row.DirId;
            DirName = row.DirName;
            ShowIco = row.IsNull("ShowIco") ? "" : row.ShowIco;
            IsNode = !row.IsNull("IsNode") && (int)row["IsNode"] != 0;
        }
    }
}
