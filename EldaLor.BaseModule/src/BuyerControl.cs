/*
 * A drop-down picker for choosing a buyer, whose text holds the choice as "[id]name". When the
 * drop-down is set up, InitializeDropDownControl loads the BuyerSelectControl, either from data
 * given by SetData or by letting it refresh itself. It then selects the grid row whose first cell
 * matches the id in the current text. ReturnValue splits the text back into BuyerId and BuyerName.
 * Setting SelectedValue looks the id up in SharedData.DataBuyer and rebuilds the text from it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class BuyerControl : PickerBase<string, BuyerSelectControl>
    {
        /// <summary>
        /// Refers to this same control through IPickerControl; the constructor sets it and applies
        /// the flat appearance through it.
        /// </summary>
        public IPickerControl pickerCon;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 是否全部显示
        /// </summary>
        public bool IfFullVisible = true;
        /// <summary>
        /// 是否显示最大的经销商的标记
        /// </summary>
        public bool IfNotMaxBuyerId = false;

        /// <summary>
        /// Buyer data given through SetData; while it is null, the drop-down control loads data on
        /// its own.
        /// </summary>
        private MyBuyerData _data = null;
        private string _buyerid = "";
        private string _buyername = "";

        public BuyerControl()
        {
            InitializeComponent();
            pickerCon = this;
            this.pickerCon.Appearance = PickerAppearance.Flat;

        }
        /// <summary>
        /// 得到当前经销商的Id值
        /// </summary>
        public string BuyerId
        {
            get 
            {
                return this._buyerid;
            }
        }
        /// <summary>
        /// 得到当前经销商的Name值
        /// </summary>
        public string BuyerName
        {
            get
            {
                return this._buyername;
            }
        }

        public void SetData(MyBuyerData inputData)
        {
            _data = inputData;
        }

        protected override string GetDefaultValue()
        {
            return "";
        }
        /// <summary>
        /// 选择控件中的部门属性
        /// </summary>
        protected override void InitializeDropDownControl(BuyerSelectControl control)
        {
            // A null control leaves nothing to set up.
            if (null == control) return;
            // checkAll is shown or hidden by IfFullVisible before any data is loaded.
            control.checkAll.Visible = IfFullVisible;
            // Without supplied data the control is refreshed with DoRefresh(true); with data it
            // first receives it by SetData and is then refreshed with DoRefresh(false).
            if (_data == null)
            {
                control.DoRefresh(true);
            }
            else
            {
                control.SetData(_data);
                control.DoRefresh(false);
            }

            if (!(String.IsNullOrEmpty(this.Text)))
            {
                string buyerId = "";
                // When Text starts with "[id]", the id is everything between the first character
                // and the first ']', so "[B01]Shop" gives "B01".
                if (this.Text.IndexOf("]") > 0) buyerId = this.Text.Substring(1, this.Text.IndexOf("]") - 1);
                // Selects the first row whose first cell equals the id; if none matches, the
                // current cell is left alone. When the text has no ']' after its first character,
                // the id stays empty and only a row with an empty first cell can match.
                for (int i = 0; i < control.myDataGridView1.Rows.Count; i++)
                {
                    if (buyerId == control.myDataGridView1[0, i].Value.ToString())
                    {
                        control.myDataGridView1.CurrentCell = control.myDataGridView1.Rows[i].Cells[0];
                        break;
                    }
                }
                // Trimmed text equal to the all-buyers entry also ticks checkAll; its id "$ALL"
                // has already been matched against the grid above.
                if (this.Text.Trim() == "[$ALL]所有经销商")
                {
                    control.checkAll.Checked = true;
                }
            }
        }
        /// <summary>
        /// 根据返回的经销商Id和随经销商Name一同返回。
        /// </summary>
        protected override void ReturnValue()
        {
            // Example: "[B01]Shop" gives id "B01" and name "Shop". Text with no ']', or with ']'
            // first, passes Substring a negative length, which throws, so the catch empties both
            // fields.
            try
            {
                // Text not in the "[id]name" form clears the id and name.
                _buyerid = this.Text.Substring(1, this.Text.IndexOf("]") - 1);
                // The name is everything after the first ']', later brackets included.
                _buyername = this.Text.Substring(this.Text.IndexOf("]") + 1);
            }
            catch
            {
                _buyerid = "";
                _buyername = "";
            }
        }
        /// <summary>
        /// 选择的值
        /// </summary>
        public string SelectedValue
        {
            get
            {
                string value = string.Empty;
                // Reads Value, not Text. Splitting "[B01]Shop" on both brackets gives "", "B01"
                // and "Shop", so element 1 is the id; a value with no bracket splits into one
                // element and yields an empty string.
                string[] ss = this.Value.Split(new char[2] { '[', ']' });
                if (ss.Length > 1) value = ss[1].Trim();
                return value;
            }
            set
            {
                // In the designer the setter does nothing, so no cache lookup runs there.
                if (DesignMode) return;
                // A null or empty id leaves Value, BuyerId and BuyerName unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                string ss = value;
                // The id is looked up in the shared buyer table, not in data given by SetData.
                MyBuyerData.TDefBuyerRow data = SharedData.DataBuyer.TDefBuyer.FindByBuyerId(ss);
                if (null != data)
                {
                    // Rebuilds the "[id]name" form that ReturnValue and the getter parse, and sets
                    // BuyerId and BuyerName directly.
                    this.Value = "[" + ss + "]" + data.BuyerName;
                    _buyerid = ss;
                    _buyername = data.BuyerName;
                }
                else
                {
                    // An unknown id clears Value but leaves BuyerId and BuyerName at their earlier
                    // values.
                    this.Value = string.Empty;
                }


            }
        }
    }
}
