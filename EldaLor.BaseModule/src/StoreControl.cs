/*
 * Store picker built on PickerBase that pops up a StorePropertyChooseControl and keeps the chosen
 * store as text of the form "[id]name". InitializeDropDownControl loads stores through
 * StorePriProcessor using the configured relation and privilege settings, then preselects the row
 * matching the current text. ReturnValue splits the text into StoreId and StoreName. Setting
 * SelectedValue looks the ID up in the shared store cache to build the display text.
 */
using System;
using EldaLor.UtilityLibrary;
using System.ComponentModel;
using EldaLor.ServerDataModels;
using System.Windows.Forms;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 库仓控件
    /// </summary>
    public class StoreControl : PickerBase<string, StorePropertyChooseControl>
    {        
        /// <summary>
        /// 创建选择器
        /// </summary>
        public StoreControl()
        {
            InitializeComponent();
            pickerCon = this;
            pickerCon.Appearance = PickerAppearance.TEXT;//附加选择按钮
        }
        public IPickerControl pickerCon;//选择按钮

        private string _storeid = "";
        private string _storename = "";

        /// <summary>
        /// 选择后的仓库ID
        /// </summary>
        public string StoreId
        {
            get
            {
                return _storeid;
            }
        }
        /// <summary>
        /// 选择后的仓库名称
        /// </summary>
        public string StoreName
        {
            get
            {
                return _storename;
            }
        }

        /// <summary>
        /// PickerCotrol的继承方法，以重载掉获取默认值
        /// </summary>
        /// <returns></returns>
        protected override string GetDefaultValue()
        {
            return "";
        }

        /// <summary>
        /// Passed to StorePriProcessor each time the drop-down opens, so a change takes effect on
        /// the next open.
        /// </summary>
        public UserStoreRelation storeRelation = UserStoreRelation.None;//选择器的店仓选择方式
        public UserStoreDataPri storePri = UserStoreDataPri.None;//选择器的店仓数据权限

        /// <summary>
        /// 初始化弹出选项卡
        /// </summary>
        /// <param name="control"></param>
        protected override void InitializeDropDownControl(StorePropertyChooseControl control)
        {
            if (null == control) return;

            control.checkAll.Visible = IfFullVisible;
            //初始化弹出控件
            StorePriProcessor processor = new StorePriProcessor();
            processor.StoreRelation = this.storeRelation;
            processor.StorePri = this.storePri;
            // The processor builds the store data; DoRefresh(false) makes the control use that
            // data instead of its own default source.
            processor.DoRefresh(true);
            control.SetData(processor.StoreData);
            control.DoRefresh(false);

            if (!string.IsNullOrEmpty(this.Text))
            {
                string temp = "";
                // Takes the ID between the leading bracket and the first ]: "[S01]Main" gives S01.
                // Text with no ] after the first character leaves temp empty.
                if (this.Text.IndexOf("]") > 0) temp = this.Text.Substring(1, this.Text.IndexOf("]") - 1);
                for (int i = 0; i < control.myDataGridView1.Rows.Count; i++)
                {
                    if (temp == control.myDataGridView1[0, i].Value.ToString())
                    {

                        control.myDataGridView1.CurrentCell = control.myDataGridView1.Rows[i].Cells[0];
                        break;
                    }
                }

                // Restores the all option only when the trimmed text equals the all-stores marker
                // exactly.
                if (this.Text.Trim() == "[$ALL]所有店仓")
                {
                    control.checkAll.Checked = true;
                }
            }
        }
        /// <summary>
        /// 返回选择的数据
        /// </summary>
        protected override void ReturnValue()
        {
            try
            {
                // Text without the bracket shape throws here and clears StoreId and StoreName.
                _storeid = this.Text.Substring(1, this.Text.IndexOf("]") - 1); ;
                // The name is everything after the first ], so "[S01]Main" gives S01 and Main.
                _storename = this.Text.Substring(this.Text.IndexOf("]") + 1);
            }
            catch
            {
                _storeid = "";
                _storename = "";
            }
        }

        /// <summary>
        /// 选择的结果值，用的时候做脏数据处理
        /// </summary>
        public string SelectedValue
        {
            get
            {
                string x = string.Empty;
                // Splitting "[S01]Main" on both brackets gives "", "S01", "Main", so index 1 is
                // the ID; text with no brackets yields one element and an empty result.
                string[] val = this.Value.Split('[', ']');
                if (val.Length > 1) x = val[1].Trim();
                return x;
            }
            set
            {
                if (base.DesignMode) return;//如果是设计模式，则不需要再赋值了

                // Empty input, or an ID not found in the cache, leaves Value, StoreId and
                // StoreName unchanged.
                if (string.IsNullOrEmpty(value)) return;

                string x = value;
                MyStoreData.TDefStoreRow drow = SharedCacheData.GetValue<MyStoreData>("MyStoreAllCache").TDefStore.FindByStore(x);
                if (drow != null)
                {
                    base.Value = "[" + x + "]" + drow.StoreName;

                    _storeid = x;
                    _storename = drow.StoreName;
                }
            } 
        }

        /// <summary>
        /// 获取选择的店仓对应的买手编码，如果stroeid为空，则都返回空值
        /// </summary>
        public string SelectedBuyerId
        {
            get
            {
                // Looks the ID up in SharedData.DataStore, a different source from the cache used
                // by the SelectedValue setter.
                MyStoreData.TDefStoreRow drow = SharedData.DataStore.TDefStore.FindByStore(this.SelectedValue);
                if (drow == null) return "";
                else return drow.BuyerId;
            }
        }

        /// <summary>
        /// Read on each open to show or hide the all-stores checkbox.
        /// </summary>
        public bool IfFullVisible = true;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
