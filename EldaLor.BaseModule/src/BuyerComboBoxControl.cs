/*
 * Combo box listing buyers as "[id]name". Data comes from SetData, or from DoRefresh(true), which
 * takes the user's buyer data from the cached organization tree. DoRefresh then deletes buyers
 * that own no store in SharedData.DataStore and refills Items. SelectedResult parses the id out of
 * the text, or selects an item by id.
 */
using System;
using System.Windows.Forms;
using System.Data;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class BuyerComboBoxControl : MyComboBox
    {
        private MyBuyerData _data = null;

        public BuyerComboBoxControl()
        {
        }

        public MyBuyerData BuyerData
        {
            get
            {
                return _data;
            }
        }

        public void SetData(MyBuyerData inputData)
        {
            _data = inputData;
        }

        public void DoRefresh(bool useDefaultData)
        {
            if (this.DesignMode == true)
                return;

            if (useDefaultData)
            {
                // Works on the Copy() result rather than the cached object, because FilterData
                // deletes rows from it. A missing cache entry leaves the items unchanged.
                OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
                if (null == tree) return;
                _data = tree.UserBuyerData.Copy() as MyBuyerData;
            }

            // With no data, the existing items are kept as they are.
            if (null == _data) return;

            this.FilterData();

            Items.Clear();
            foreach (DataRow dr in _data.TDefBuyer.Rows)
            {
                MyBuyerData.TDefBuyerRow row = dr as MyBuyerData.TDefBuyerRow;
                if (null == row)
                    continue;
                this.Items.Add("[" + row.BuyerId + "]" + row.BuyerName);
            }
        }

        private void FilterData()
        {
            // 只留下组织机构树中用户有权限的门店所属的经销商
            MyStoreData stores = SharedData.DataStore;
            // Without store data no buyer is removed.
            if (null == stores) return;
            // Runs backwards so that indexes stay valid if Delete removes a row from the
            // collection.
            for (int i = _data.TDefBuyer.Count - 1; i >= 0; i--)
            {
                // Single quotes are doubled for the Select expression, so O'Neil becomes
                // 'O''Neil'.
                if (stores.TDefStore.Select("BuyerId = '" + _data.TDefBuyer[i].BuyerId.Replace("'", "''") + "'").Length == 0) _data.TDefBuyer[i].Delete();
            }
            // Commits the deletions so the rows leave the table, and the later loop in DoRefresh
            // reads no deleted rows.
            _data.TDefBuyer.AcceptChanges();
        }

        public string SelectedResult
        {
            get
            {
                if (this.DesignMode == true)
                    return string.Empty;
                string text = this.Text;
                // For "[123]Shop" the split gives "", "123", "Shop" and returns "123". Text with
                // no bracket gives one part and returns null.
                string[] temp = text.Split('[',']');
                if (temp.Length > 1)
                    return temp[1].Trim();   //返回 [XX]
                return null;
            }
            set
            {
                // 在[123456] XXX码分公司 中 找到[123456]
                this.SelectedIndex = this.FindString("["+value.Trim()+"]");
            }
        } 
    }
}
