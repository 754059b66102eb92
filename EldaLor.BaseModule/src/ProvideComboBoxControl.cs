/*
 * Fills a combo box with suppliers limited to those the current user holds a data privilege for.
 * Rows come from SetData or a cached supplier set into _data. DoRefresh runs FilterData, which
 * deletes unpermitted rows from _data itself, then rebuilds the items as "[id]name" strings.
 * SelectedResult reads and sets the selection by id through that bracketed format.
 */
using System;
using System.Data;


using EldaLor.ServerDataModels;
using EldaLor.ItfLogicEntity;
using EldaLor.CommonFunction;
using EldaLor.CommonConfig;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class ProvideComboBoxControl : MyComboBox
    {
        private MyProvideData _data;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProvideComboBoxControl()
        {
        }

        /// <summary>
        /// 获得供应商数据
        /// </summary>
        public MyProvideData PrdData
        {
            get { return _data; }
        }

        /// <summary>
        /// 把输入的供应商数据集指定到成员变量内
        /// </summary>
        /// <param name="inputData"></param>
        public void SetData(MyProvideData inputData)
        {
            _data = inputData;
        }

        /// <summary>
        /// 供应商数据下拉列表刷新
        /// </summary>
        public void DoRefresh(bool useDefaultData)
        {
            // In the designer, no cache lookup or filtering runs.
            if (this.DesignMode) return;

            if (useDefaultData)
            {
                MyProvideData srcData = SharedCacheData.GetValue<MyProvideData>("MyProvideCache");
                if (null == srcData) return;
                // FilterData deletes rows from _data, so the cached set is copied rather than
                // assigned.
                _data = srcData.Copy() as MyProvideData;
            }

            if (null == _data) return;
            // 根据当前人有权限的业务对象来筛选数据
            FilterData();

            this.Items.Clear();
            foreach (DataRow dr in this._data.TDefProvide.Rows)
            {
                MyProvideData.TDefProvideRow rowSelf = dr as MyProvideData.TDefProvideRow;
                if (null == rowSelf) continue;
                // Id "P01" with name "Acme" becomes "[P01]Acme", the form SelectedResult parses.
                this.Items.Add("[" + rowSelf.ProvideId + "]" + rowSelf.ProvideName);
            }
        }

        /// <summary>
        /// 根据当前人有权限的业务对象来筛选数据
        /// </summary>
        private void FilterData()
        {
            OrganizationTree srcOrgTree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
            if (null != srcOrgTree)
            {
                MyUserPriData userPriData = srcOrgTree.UserPriData.Copy() as MyUserPriData;
                if (null != userPriData)
                {
                    // Runs backwards because Delete can remove a row outright, which would shift
                    // later indices.
                    for (int i = this._data.TDefProvide.Count - 1; i >= 0; i--)
                    {
                        // A deleted row's fields cannot be read, so reading ProvideId here would
                        // throw.
                        if (this._data.TDefProvide[i].RowState == DataRowState.Deleted) continue;
                        // A row survives only when a privilege row exists for this user, type
                        // "P003" and its supplier id.
                        MyUserPriData.TSysUserDataPriRow userRow = userPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId, "P003", this._data.TDefProvide[i].ProvideId);
                        if (null == userRow)
                        {
                            this._data.TDefProvide[i].Delete();
                        }
                    }
                }
            }
            // Commits the deletions so marked rows leave the table. When the tree or privilege
            // copy is missing, nothing is filtered and all rows stay.
            this._data.TDefProvide.AcceptChanges();
        }

        /// <summary>
        /// 获取或设置控件当前选中值
        /// </summary>
        public string SelectedResult
        {
            get
            {
                if (this.DesignMode) return String.Empty;
                string result = this.Text;
                // "[P01]Acme" splits into "", "P01" and "Acme", giving "P01". Text without a
                // bracket yields null.
                string[] results = result.Split('[', ']');
                if (results.Length > 1)
                    return results[1].Trim();
                else
                    return null;
            }
            set
            {
                // Matches the item prefix built in DoRefresh, so " P01 " searches for "[P01]".
                this.SelectedIndex = FindString("[" + value.Trim() + "]");
            }
        }
    }
}
