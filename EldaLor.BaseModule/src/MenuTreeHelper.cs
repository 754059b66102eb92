/*
 * Builds WinForms menu trees from TSysDir rows, running a fresh SharedInvoke query on each build.
 * The static constructor fills a shared ImageList from icon files keyed by ShowIco, and node icons
 * are looked up in it by that key. GenerateSystemTree and GenerateSystemFullTree pick root rows
 * and hand them to MakeSysTreeNode, which attaches children recursively by matching ParentDir to
 * the parent's DirId. GenerateSystemTree then prunes empty branches through DeleteNotNodeNoChild.
 * The favourites tree is a flat list under one root, and GetTreeRoots returns the top-level rows
 * as a filtered view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using EldaLor.DataInvokeTool;
using EldaLor.CommonFunction;
using EldaLor.CommonConfig;
using System.IO;
using System.Data;
using System.Drawing;
namespace EldaLor.BaseModule
{
    /// <summary>
    /// 树型菜单操作辅助类
    /// </summary>
    public class MenuTreeHelper
    {
        /// <summary>
        /// Shared by every TreeView that GenerateSystemTree fills; images are keyed by ShowIco, so
        /// nodes find their index by name, not position.
        /// </summary>
        private static ImageList imgLst;

        /// <summary>
        /// 是否根据权限加载菜单.如果为true则表示根据当前用户的权限加载菜单树.
        /// </summary>
        private static bool IsUsingTreeAuthor = true;

        //菜单树处理
        /// <summary>
        /// 构造函数
        /// </summary>
        static MenuTreeHelper()
        {
            imgLst = new ImageList();

            IsUsingTreeAuthor = true;

            //初始化图片列表
            InitImageList();
        }



        /// <summary>
        /// 初始化图标图片列表
        /// </summary>
        private static void InitImageList()
        {
            // Only rows with a non-empty ShowIco are read, because only they can name an icon
            // file.
            MySysDirData tsysDirData = SharedInvoke.GetInvokeType<ITSysDir>(DataInvokeMode.DataEntity).GetDataBySql_TSysDir("select * from TSysDir where showico <> ''Order by ShowOrder");

            if (tsysDirData == null)
            {
                return;
            }

            if (tsysDirData.TSysDir == null)
            {
                return;
            }

            string path = System.IO.Path.Combine(Application.StartupPath, "TreeIconImages");
            string strFullName = "";
            // A failed query or a missing icon folder leaves imgLst empty, so GetTreeNodeImage
            // returns -1 and nodes keep their default image.
            if (!Directory.Exists(path))
            {
                return;
            }

            imgLst.Images.Clear();

            foreach (MySysDirData.TSysDirRow row in tsysDirData.TSysDir.Rows)
            {

                // Extensions are tried in TreeNodeImageHelper order: for ShowIco "home",
                // TreeIconImages\home.png is checked first, then home.ico, and the first file that
                // exists is used.
                for (int i = 0; i < TreeNodeImageHelper.iconImageList.Count; i++)
                {
                    strFullName = System.IO.Path.Combine(path, row.ShowIco + "." + TreeNodeImageHelper.iconImageList[i]);
                    if (File.Exists(strFullName))
                    {
                        // A file that fails to load is skipped silently, but the break below still
                        // ends the search, so an unreadable png means the ico of the same name is
                        // not tried.
                        try
                        {
                            imgLst.Images.Add(row.ShowIco, Image.FromFile(strFullName));
                        }
                        catch { }
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// 获取菜单图片
        /// </summary>
        /// <param name="icnName">图片名称</param>
        /// <returns>图片索引</returns>
        private static int GetTreeNodeImage(string icnName)
        {
            return imgLst.Images.IndexOfKey(icnName);
        }

        //-----------------system tree----------------


        /// <summary>
        /// 产生系统树型菜单到treeView
        /// </summary>
        /// <param name="tv">表示产生树的TreeView</param>
        /// <param name="rootId">树的根节点号</param>
        /// <returns>成功产生树返回真</returns>
        public static bool GenerateSystemTree(TreeView tv, string rootId)
        {
            if (null == tv) return false;

            tv.ImageList = imgLst;
            string selClause = "select * from TSysDir  order by ShowOrder,DirId";

            // The first half of the union returns the rows granted to any role of the current
            // user. The second half adds every IsNode = 0 row of the subsystem regardless of
            // rights, and the pruning pass after MakeSysTreeNode drops those that end up with
            // nothing under them. Quotes in the user id are doubled, so ab'c is sent as ab''c.
            if (IsUsingTreeAuthor)
            {
                selClause = "select distinct a.*   "
                    + "from tsysdir a    "
                    + "inner join tsysrolepers b on a.dirid = b.resid   "
                    + "inner join tsysroleuser c on b.roleid = c.roleid   where a.SubSys = '"
                    + CommonGlobal.CurrentSubSystem.ToString() + "' and c.UserId = '"
                    + (CommonGlobal.UserId ?? "").Replace("'", "''") + "'  "
                    + "union  select * from tsysdir where subsys = '" + CommonGlobal.CurrentSubSystem.ToString() + "' and isnode = 0  order by ShowOrder,a.DirId ";
            }

            MySysDirData data = SharedInvoke.GetInvokeType<ITSysDir>(DataInvokeMode.DataEntity).GetDataBySql_TSysDir(selClause);

            if (data == null)
            {
                return false;
            }

            if (null == data.TSysDir)
            {
                return false;
            }

            // If no row has DirId equal to rootId, the root keeps no Tag, MakeSysTreeNode stops at
            // its tag check, and the view shows one empty node.
            TreeNode rootNode = new TreeNode();
            for (int i = 0; i < data.TSysDir.Rows.Count; i++)
            {
                if (data.TSysDir[i].DirId == rootId)
                {
                    SysTreeItemData rootData = new SysTreeItemData(data, i);
                    rootNode.Text = rootData.DirName;
                    rootNode.Tag = rootData;
                    //加载图片
                    int iImg = 0;
                    if (rootData.ShowIco.Trim().Length > 0)
                    {
                        iImg = GetTreeNodeImage(rootData.ShowIco.Trim());
                        if (iImg > -1) rootNode.ImageIndex = iImg;
                    }
                    break;
                }
            }
            MakeSysTreeNode(data, rootNode);

            //删除所有的子节点没有节点的子节点，销毁节点，节约容纳，Oracle不支持该绑定，所以人工控制
            for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
            {
                DeleteNotNodeNoChild(rootNode.Nodes[i]);
            }

            // The view is cleared only after the query succeeds and the tree is built, so an
            // earlier false return leaves the old tree in place.
            tv.Nodes.Clear();
            tv.Nodes.Add(rootNode);
            rootNode.Expand();
            return true;
        }

        /// <summary>
        /// 删除所有的子节点没有节点的子节点，销毁节点，节约容纳，Oracle不支持该绑定，所以人工控制
        /// </summary>
        private static void DeleteNotNodeNoChild(TreeNode tn)
        {
            // Prunes bottom-up: children are handled first, then an entry whose IsNode is false is
            // removed if nothing is left under it. For example, a non-node A holding only a
            // childless non-node B loses B first, becomes empty, and is removed as well. Untagged
            // nodes and IsNode entries are kept, and their subtrees are not visited.
            SysTreeItemData tag = tn.Tag as SysTreeItemData;
            if (null == tag) return;

            if (tag.IsNode) return;

            if (tn.Nodes.Count == 0)
            {
                tn.Remove();
            }
            else
            {
                for (int i = tn.Nodes.Count - 1; i >= 0; i--)
                {
                    DeleteNotNodeNoChild(tn.Nodes[i]);
                }
                if (tn.Nodes.Count == 0)
                {
                    tn.Remove();
                }
            }
        }

        /// <summary>
        /// 产生子系统节点的菜单树，加载所有的树节点到treeView
        /// </summary>
        /// <param name="tv">需要加载树的treeView控件</param>
        /// <param name="subsys">所选的子系统ID</param>
        /// <returns>成功返回真,否则返回假</returns>
        public static bool GenerateSystemFullTree(TreeView tv, int subsys)
        {
            if (null == tv) return false;
            MySysDirData data = SharedInvoke.GetInvokeType<ITSysDir>(DataInvokeMode.DataEntity).GetDataBySql_TSysDir(
                "select * from TSysDir where SubSys = '"
                 + subsys.ToString() + "'  order by ShowOrder,DirId ");
            //如果没有取到数据，则不填充树
            if (null == data || null == data.TSysDir) return false;

            //声明树DataView
            DataView dataView = data.TSysDir.DefaultView;
            //筛选一级子节点
            dataView.RowFilter = data.TSysDir.DirLevelColumn.ColumnName + "=0";
            //排序
            dataView.Sort = data.TSysDir.ShowOrderColumn.ColumnName;
            tv.Nodes.Clear();

            //创建树节点
            foreach (DataRowView item in dataView)
            {
                string rootId = item[data.TSysDir.DirIdColumn.ColumnName].ToString();
                TreeNode rootNode = new TreeNode();
                // SysTreeItemData takes a row index into the table, not into the sorted view, so
                // the view row's DirId is looked up again in the full table.
                for (int i = 0; i < data.TSysDir.Rows.Count; i++)
                {
                    if (data.TSysDir[i].DirId == rootId)
                    {
                        SysTreeItemData rootData = new SysTreeItemData(data, i);
                        rootNode.Text = rootData.DirName;
                        rootNode.Tag = rootData;
                        break;
                    }
                }
                MakeSysTreeNode(data, rootNode);
                tv.Nodes.Add(rootNode);
            }

            return true;
        }

        /// <summary>
        /// 产生子系统节点的菜单树，加载所有的树节点
        /// </summary>
        /// <param name="data">树数据</param>
        /// <param name="parentNode">父节点</param>
        /// <returns>成功返回子节点的引用.失败返回空</returns>
        private static TreeNode MakeSysTreeNode(MySysDirData data, TreeNode parentNode)
        {
            // Returns parentNode itself after its children are attached, or null when data, its
            // table or the parent's tag is missing.
            if (null == parentNode) return null;
            if (data == null) return null;
            if (null == data.TSysDir) return null;
            SysTreeItemData pd = (SysTreeItemData)parentNode.Tag;
            if (null == pd) return null;
            // Each call scans all rows, so a tree of n rows costs n full scans. Children are added
            // in table order, which follows the query's ORDER BY.
            for (int i = 0; i < data.TSysDir.Rows.Count; i++)
            {
                if (data.TSysDir[i].ParentDir == pd.DirId)
                {
                    TreeNode node = new TreeNode();
                    SysTreeItemData _data = new SysTreeItemData(data, i);
                    node.Text = _data.DirName;
                    node.Tag = _data;

                    //加载图片
                    int iImg = 0;
                    if (_data.ShowIco.Trim().Length > 0)
                    {

                        iImg = GetTreeNodeImage(_data.ShowIco.Trim());
                        if (iImg > -1) node.ImageIndex = iImg;
                    }

                    //递归
                    MakeSysTreeNode(data, node);
                    parentNode.Nodes.Add(node);
                }
            }
            return parentNode;
        }


        //-------------------Favourite Tree

        /// <summary>
        /// 获取当前用户收藏的菜单数据
        /// </summary>
        public static MySysDirData GetUserFavoriteData()
        {
            ITSysDir obj = SharedInvoke.GetInvokeType<ITSysDir>(DataInvokeMode.DataEntity);
            MySysDirData data = obj.GetDataBySql_TSysDir("select * from TSysDir where DirId in (select TreeId from TSysFavorite  "
                + "where UserId = '"
                 + CommonGlobal.UserId.Trim().Replace("'", "''") + "') and SubSys='" + CommonGlobal.CurrentSubSystem.ToString() + "' ");

            // Returns a new empty MySysDirData instead of null; GenerateFavouriteTree reads
            // data.TSysDir.Rows on the result directly.
            if (data == null || null == data.TSysDir)
            {
                data = new MySysDirData();
            }
            return data;
        }

        /// <summary>
        /// 产生用户收藏树
        /// </summary>
        /// <param name="tv">需要装载demo的TreeView</param>
        public static bool GenerateFavouriteTree(TreeView tv)
        {
            if (null == tv) return false;

            MySysDirData data = GetUserFavoriteData();

            TreeNode rootNode = new TreeNode();
            if (null == tv.Tag)
            {
                rootNode.Text = "我的收藏夹";
            }
            else
            {
                rootNode.Text = tv.Tag.ToString();
            }
            // Existing nodes are not cleared, so each call adds another root. Favourites get no
            // icons and appear in the order the query returns them.
            tv.Nodes.Add(rootNode);
            for (int i = 0; i < data.TSysDir.Rows.Count; i++)
            {
                TreeNode node = new TreeNode();
                SysTreeItemData _data = new SysTreeItemData(data, i);
                node.Text = _data.DirName;
                node.Tag = _data;
                rootNode.Nodes.Add(node);
            }

            tv.ExpandAll();
            return true;
        }

        /// <summary>
        /// 获取树的第一层数据
        /// </summary>
        public static DataView GetTreeRoots()
        {
            // Returns null when the query yields nothing. Otherwise it returns the level-0 rows
            // sorted by ShowOrder, and the full table is still reachable through the view's Table.
            MySysDirData data = SharedInvoke.GetInvokeType<ITSysDir>(DataInvokeMode.DataEntity).GetDataBySql_TSysDir(
                "select * from TSysDir where SubSys = '"
               + CommonGlobal.CurrentSubSystem.ToString() + "' order by ShowOrder,DirId");
            DataView dataView = null;

            if (data != null && null != data.TSysDir)
            {
                //声明树DataView
                dataView = data.TSysDir.DefaultView;
                //筛选一级子节点
                dataView.RowFilter = data.TSysDir.DirLevelColumn.ColumnName + "=0";
                //排序
                dataView.Sort = data.TSysDir.ShowOrderColumn.ColumnName;
            }
            return dataView;
        }
    }
    /// <summary>
    /// Lists the file extensions InitImageList tries for each icon, in priority order.
    /// </summary>
    class TreeNodeImageHelper
    {
        public static List<string> iconImageList;
        static TreeNodeImageHelper()
        {
            iconImageList = new List<string>();
            iconImageList.Clear();
            iconImageList.Add("png");
            iconImageList.Add("ico");
        }
    }
}
