/*
 * Lists factories in a combo box as "[FactoryId]FactoryName" and reads the id back from the text.
 * DoRefresh takes the SetData dataset or a copy of the shared factory cache, lets FilterData drop
 * factories the current user has no P004 right for, then rebuilds Items. SelectedResult parses the
 * bracketed id back out of Text.
 */
using System;
using EldaLor.ServerDataModels ;
using EldaLor.CommonFunction ;
using EldaLor.DataInvokeTool;
using EldaLor.CommonItfs;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class FactoryComboBoxControl : MyComboBox 
    {
        private MyFactoryData _data = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FactoryComboBoxControl()
            : base()
        {
        }

        /// <summary>
        /// 数据集, 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
        public MyFactoryData FactoryData
        {
            get { return _data; }
        }

        /// <summary>
        /// 设置数据集
        /// </summary>
        public void SetData(MyFactoryData inputData)
        {
            _data = inputData;
        }

        public void DoRefresh(bool useDefaultData)
        {
            if (this.DesignMode) return;
            //装载数据
            if (useDefaultData)
            {
                // A copy keeps FilterData's deletions out of the shared cache; with no cache entry
                // the method returns and the old items stay.
                MyFactoryData myCache = SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache");
                if (null == myCache) return;
                _data = myCache.Copy() as MyFactoryData;
            }
            if (null == _data) return;
            this.FilterData();
            //填充数据
            this.Items.Clear();
            foreach (System.Data.DataRow dr in _data.TDefFactory.Rows)
            {
                MyFactoryData.TDefFactoryRow ppr = dr as MyFactoryData.TDefFactoryRow;
                if (null == ppr) continue;
                this.Items.Add("[" + ppr.FactoryId + "]" + ppr.FactoryName);
            }
        }

        private void FilterData()
        {
            // 只留下用户有工厂权限(P004)的工厂
            OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
            if (null == tree) return;
            // Going backwards keeps the remaining indexes valid when Delete removes a row at once;
            // AcceptChanges then removes rows marked deleted, so the fill loop sees only permitted
            // factories.
            for (int i = _data.TDefFactory.Count - 1; i >= 0; i--)
            {
                if (null == tree.UserPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(EldaLor.CommonConfig.CommonGlobal.UserId, "P004", _data.TDefFactory[i].FactoryId)) _data.TDefFactory[i].Delete();
            }
            _data.TDefFactory.AcceptChanges();
        }

        /// <summary>
        /// 设置结果
        /// </summary>
        public string SelectedResult
        {
            get
            {
                if (this.DesignMode) return string.Empty;
                string str = this.Text;
                // Example: "[F01]Main" splits into "", "F01", "Main", returning "F01"; text
                // without brackets gives one part and null.
                string[] ss = str.Split(new char[] { '[', ']' });
                if (ss.Length > 1)
                    return ss[1].Trim();
                else
                    return null;
            }
            set
            {
                // FindString matches by prefix, so "[F01]" picks the F01 entry; no match returns
                // -1 and clears the selection.
                this.SelectedIndex = this.FindString("[" + value.Trim() + "]");
            }
        }
    }
}
