/*
 * Shows stores in a drop-down as "[code]name" items and lets the user pick one through a query
 * dialog rather than by typing. DoRefresh fills the items from the held store data, and can first
 * reload store and buyer data that honour the relation and privilege settings. A quick double
 * click, Space or Return opens StoreQueryForm and selects the item for the returned code. Delete
 * clears the selection. SelectedResult reads or sets the selection by store code.
 */
using System;
using System.Windows.Forms;

using System.Data;

using EldaLor.UtilityLibrary;

using EldaLor.ServerDataModels;


namespace EldaLor.BaseModule
{
    public class StoreComboBoxControl : MyComboBox
    {
        #region definition
        /// <summary>
        /// Store and buyer data handed to the query dialog; set by the second constructor, SetData
        /// or DoRefresh(true).
        /// </summary>
        private MyBuyerData _buyerdata;

        private MyStoreData _storedata;
        /// <summary>
        /// 这个属性表征数据源与店铺的关系
        /// 不赋值表征时不考虑布点关系
        /// 赋值后表征按数据源里的布点关系控制指定的店铺列表
        /// </summary>
        public UserStoreRelation StoreRelation = UserStoreRelation.None;
        /// <summary>
        /// 这个属性表征数据源与店铺的关系
        /// 不赋值表征时不考虑布点关系
        /// 赋值后表征按数据源里的布点关系控制指定的店铺列表
        /// </summary>
        public UserStoreDataPri StorePri = UserStoreDataPri.None;
        #endregion

        #region constructor
        public StoreComboBoxControl()
            : base()
        {
            if (base.DesignMode) return;
            this.DropDownStyle = ComboBoxStyle.DropDown;

            //快速双击
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StoreComboBoxControl_MouseDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StoreComboBoxControl_KeyPress);
        }

        public StoreComboBoxControl(MyStoreData data1, MyBuyerData data2) : this()
        {
            if (base.DesignMode) return;
            this._storedata = data1;
            this._buyerdata = data2;
        }
        #endregion


        #region property
        public MyBuyerData BuyerData
        {
            get { return _buyerdata; }
        }
        public MyStoreData StoreData
        {
            get { return _storedata; }
        }
        public void SetData(MyBuyerData data1, MyStoreData data2)
        {
            this._buyerdata = data1;
            this._storedata = data2;
        }
        #endregion

        /// <summary>
        /// With useDefaultData, StorePriProcessor rebuilds the store list under StoreRelation and
        /// StorePri, and buyer data becomes a copy of the shared buyer data. Otherwise the held
        /// store data is read directly, so it must already be set.
        /// </summary>
        public void DoRefresh(bool useDefaultData)
        {
            if (base.DesignMode) return;

            StorePriProcessor processor = new StorePriProcessor();
            if (useDefaultData)
            {
                processor.StoreRelation = this.StoreRelation;
                processor.StorePri = this.StorePri;
                processor.DoRefresh(true);
                _storedata = processor.StoreData;
                _buyerdata = SharedData.DataBuyer.Copy() as MyBuyerData;
            }

            base.Items.Clear();

            foreach (DataRow row in _storedata.TDefStore.Rows)
            {
                MyStoreData.TDefStoreRow trow = row as MyStoreData.TDefStoreRow;
                if (trow == null) continue;
                // The bracketed code prefix is what FindString and SelectedResult depend on, e.g.
                // code S01 named Main gives "[S01]Main".
                base.Items.Add("[" + trow.Store + "]" + trow.StoreName);

            }
        }

        #region event handle
        private void StoreComboBoxControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (base.DesignMode) return;
            // Swallowing every character keeps typed text out of the box, so Text normally holds
            // an item string.
            e.Handled = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (base.DesignMode) return true;
            // Delete clears the selection, Space and Return act like a double click, and both are
            // consumed; other keys go to the base class.
            if (keyData == Keys.Delete)
            {
                this.SelectedIndex = -1;
                return true;
            }
            if (keyData == Keys.Space || keyData == Keys.Return)
            {
                StoreComboBoxControl_DblClick(null, null);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        #region 快速双击/连续单击
        //快速双击
        private DateTime _lastDownTime = DateTime.Now;
        private void StoreComboBoxControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (base.DesignMode) return;
            // A press within 210 ms of the previous one counts as a double click unless it falls
            // in the rightmost 15 pixels. For example, on a 120-pixel box, presses 150 ms apart at
            // x=40 open the dialog, but at x=110 they do not. The timestamp moves on every press.
            if ((DateTime.Now - _lastDownTime).TotalMilliseconds <= 210
                && e.X < base.Width - 15)
            {
                this.StoreComboBoxControl_DblClick(sender, e);
            }
            _lastDownTime = DateTime.Now;
        }
        #endregion

        protected virtual void StoreComboBoxControl_DblClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (base.DesignMode) return;
            // The dialog is skipped when the box is bound to a DataSource.
            if (this.DataSource != null)
                return;
            StoreQueryForm fm = new StoreQueryForm(StoreData, BuyerData, false);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                string returnstore = fm.ReturnStores;
                fm.Close();

                // FindString matches the start of item text, so "S01" selects the first "[S01]..."
                // item; no match gives -1, which clears the selection.
                this.SelectedIndex = this.FindString("[" + returnstore + "]");
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// 返回店铺代码
        /// </summary>
        public string SelectedResult
        {
            get
            {
                if (base.DesignMode) return string.Empty;
                string str = this.Text;
                // "[S01]Main" splits into "", "S01" and "Main", so element 1 is the code; text
                // without brackets gives one element and null.
                string[] strarr = str.Split(new char[2] { '[', ']' });
                if (strarr.Length > 1)
                    return strarr[1].Trim();
                else
                    return null;
            }
            set
            {
                this.SelectedIndex = this.FindString("[" + value.Trim() + "]");
            }
        }
        #endregion
    }
}
