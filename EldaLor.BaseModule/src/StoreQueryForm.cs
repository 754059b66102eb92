/*
 * A store query dialog wraps a StoreQueryControl. It passes buyer data, store data and the
 * multi-select flag through to that control, and on OK puts the control's selection into
 * ReturnStores. PopupComboBoxControlBase is a combo box that discards typed characters. In it
 * Delete or Backspace clears the selection, and Space, Enter or a quick second click outside the
 * arrow raises PopupEvent. PolicyListItem keeps separate list, display, key and database strings.
 * MultiSelectionPickerResult turns a key/value dictionary into a comma-separated string and back,
 * as plain keys or as "[key]value" pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.CommonConfig;
using EldaLor.CommonFunction;
using EldaLor.ServerDataModels;
using EldaLor.CommonItfs;
using EldaLor.ItfLogicEntity;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 店仓高级查询窗体
    /// </summary>
    public class StoreQueryForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MyButton buttonOK;
        private MyButton buttonCancel;
        /// <summary>
        /// Holds the real data and selection; the BuyerData, StoreData and MultiSelect properties
        /// of this form only pass through to it.
        /// </summary>
        private StoreQueryControl storeQueryControl1;

        /// <summary>
        /// 返回选中的店仓
        /// </summary>
        public string ReturnStores;

        /// <summary>
        /// 构造方法
        /// </summary>
        public StoreQueryForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="data1">店铺数据</param>
        /// <param name="data2">买手数据</param>
        /// <param name="select">店仓查询是否多选</param>
        public StoreQueryForm(MyStoreData data1, MyBuyerData data2, bool select)
            : this()
        {
            // These must come after this(), because storeQueryControl1 is created only in
            // InitializeComponent.
            StoreData = data1;
            BuyerData = data2;
            // Replaces the designer default of multi-select.
            MultiSelect = select;
        }
        /// <summary>
        /// 构造方法:缺省为多选
        /// </summary>
        /// <param name="data1">店铺数据</param>
        /// <param name="data2">买手数据</param>
        public StoreQueryForm(MyStoreData data1, MyBuyerData data2) :
            this(data1, data2, true) { } //缺省是多选，是指机构的多选

        /// <summary>
        /// 买手数据
        /// </summary>
        private MyBuyerData BuyerData
        {
            get
            {
                return this.storeQueryControl1.BuyerData;
            }
            set
            {
                this.storeQueryControl1.BuyerData = value;
            }
        }

        /// <summary>
        /// 店铺数据
        /// </summary>
        private MyStoreData StoreData
        {
            get
            {
                return this.storeQueryControl1.StoreData;
            }
            set
            {
                this.storeQueryControl1.StoreData = value;
            }
        }
      
        /// <summary>
        /// 店仓查询是单选还是多选
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return this.storeQueryControl1.MultiSelect;
            }
            set
            {
                storeQueryControl1.MultiSelect = value;
            }
        }
 
        private void StoreQueryForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 确定查询按扭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An empty selection sets DialogResult to None, so the dialog stays open until
            // something is chosen.
            this.ReturnStores = storeQueryControl1.MakeSelectedStores();
            if (this.ReturnStores.Equals("")) { this.DialogResult = DialogResult.None; return; }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Explicit Close after Cancel; Esc also reaches here, since this button is the form's
            // CancelButton.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void SetData(bool useDefaultData)
        {
            // False does nothing; true gives the control copies of the user's buyers and stores
            // rather than the cached instances.
            if (useDefaultData)
            {
                //取用户所属部门的买手
                OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
                // With no organization tree cached, the control keeps whatever data it had.
                if (null == tree) return;          
                this.BuyerData = tree.UserBuyerData.Copy() as MyBuyerData;
                this.StoreData = tree.UserStoreData.Copy() as MyStoreData;                
            }
        }

        public void SetData(MyBuyerData data1, MyStoreData data2)
        {
            // Hands the given sets over directly, without copying.
            this.BuyerData = data1;
            this.StoreData = data2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// buttonOK has DialogResult None, so only buttonOK_Click decides whether the dialog
        /// closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new MyButton();
            this.buttonCancel = new MyButton();
            this.storeQueryControl1 = new StoreQueryControl();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.DialogResult = DialogResult.None;
            this.buttonOK.Location = new System.Drawing.Point(465, 442);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 29);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(589, 442);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 29);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // storeQueryControl1
            // 
            this.storeQueryControl1.Location = new System.Drawing.Point(4, 2);
            this.storeQueryControl1.MinimumSize = new System.Drawing.Size(600, 400);
            this.storeQueryControl1.MultiSelect = true;
            this.storeQueryControl1.Name = "storeQueryControl1";
            this.storeQueryControl1.SelectedStores = "";
            this.storeQueryControl1.Size = new System.Drawing.Size(689, 434);
            this.storeQueryControl1.TabIndex = 3;
            // 
            // StoreQueryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(696, 483);
            this.Controls.Add(this.storeQueryControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "StoreQueryForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "店仓查询";
            this.Load += new EventHandler(this.StoreQueryForm_Load);
            this.ResumeLayout(false);
        }
    }

    public class PopupComboBoxControlBase : MyComboBox
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts at construction time, so a first click within 210 ms of creation also counts as a
        /// double-click.
        /// </summary>
        private DateTime _lastDownTime = DateTime.Now;

        /// <summary>
        /// Raised with null sender and null args, so handlers must not rely on either.
        /// </summary>
        public event EventHandler<EventArgs> PopupEvent; //弹出事件中的操作

        /// <summary>
        /// 基础构造方法
        /// 1，DropDownList不能维护条码，所以将样式改为可修改的ComboBox
        /// 2，屏敝键盘的输入项
        /// </summary>
        public PopupComboBoxControlBase()
        {
            this.InitializeComponent();
            if (DesignMode) return;
            // Editable style, but the KeyPress handler below throws away every typed character.
            this.DropDownStyle = ComboBoxStyle.DropDown;
            this.MouseDown += new MouseEventHandler(PopupComboBoxControl_MouseDown);
            this.KeyPress += new KeyPressEventHandler(PopupComboBoxControl_KeyPress);
        }

        /// <summary>
        /// Marks every key press handled, so no text can be typed.
        /// </summary>
        private void PopupComboBoxControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { e.Handled = true; }

        /// <summary>
        /// 基类处理按键事件
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete and Backspace clear the selection; returning true stops further key handling.
            if (keyData == Keys.Delete || keyData == Keys.Back)
            {
                this.SelectedIndex = -1;
                return true;
            }
            // Space and Enter open the popup instead of their default action.
            if (keyData == Keys.Space || keyData == Keys.Return)
            {
                if (PopupEvent != null) PopupEvent(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        //弹出事件
        private void PopupComboBoxControl_MouseDown(object sender, MouseEventArgs e)
        {
            //为双击
            if (!((DateTime.Now - _lastDownTime).TotalMilliseconds > 210))
            {
                //下拉按钮以外的区域打中
                if (this.PopupEvent != null && e.X < this.Width - 15)
                {
                    // Fires only when this press comes within 210 ms of the last one and lands
                    // left of the last 15 pixels. Example: width 120, x 110 is ignored as the
                    // arrow area.
                    this.PopupEvent(null, null);
                }
            }
            // Updated on every press, so three quick presses fire the popup twice.
            _lastDownTime = DateTime.Now;
        }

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
            components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// 从查询货品信息返回的货品状态信息
    /// </summary>
    public class PolicyListItem
    {
        /// <summary>
        /// 在弹出创建的列表中你看到了什么文字
        /// </summary>
        public string ListText = "";

        /// <summary>
        /// 当选择了在ComboBox中看到的文字
        /// </summary>
        public string Text = "";

        /// <summary>
        /// 返回的KeyValue(用于前台生成SQL语句)
        /// </summary>
        public string KeyValue = "";

        /// <summary>
        /// 返回给DB的文字内容
        /// </summary>
        public string DbValue = "";
        /// <summary>
        /// 是否是数字（默认是false）
        /// </summary>
        public bool IsNumber = false;

        /// <summary>
        /// 构造方法
        /// </summary>
        public PolicyListItem() { }

        /// <summary>
        /// 带参数的构造方法
        /// </summary>
        /// <param name="inListText"></param>
        /// <param name="inText"></param>
        /// <param name="inValue"></param>
        public PolicyListItem(string inListText, string inText, string inValue, string indbValue)
        {
            ListText = inListText;
            Text = inText;
            KeyValue = inValue;
            DbValue = indbValue;
        }

        /// <summary>
        /// Uses the key value as the database value too.
        /// </summary>
        public PolicyListItem(string inListText, string inText, string inValue)
            : this(inListText, inText, inValue, inValue)
        {
        }

        /// <summary>
        /// Uses the same text for the list and for the display.
        /// </summary>
        public PolicyListItem(string inText, string inValue)
            : this(inText, inText, inValue, inValue)
        {
        }

        /// <summary>
        /// 取出在弹出窗体上显示的文字
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // List controls show ListText, not Text.
            return ListText;
        }
    }
    /// <summary>
    /// 多项选择后返回的值 
    /// 值的格式为“[2010]2010款女式羽绒服,[2020]2020款女式夹克衫”
    /// </summary>
    public class MultiSelectionPickerResult
    {
        /// <summary>
        /// True gives plain keys "a,b"; false gives "[key]value" pieces.
        /// </summary>
        private bool IsShowCheckBox = true;

        public MultiSelectionPickerResult()
        { 
        
        }

        public MultiSelectionPickerResult(bool IsShow)
        {
            IsShowCheckBox = IsShow;
        }

        /// <summary>
        /// 值列表：Dictionary(key=值key，Value=显示的值)
        /// </summary>
        public Dictionary<string, string> ValueList = new Dictionary<string, string>();

        /// <summary>
        /// 返回选择的值，用“,”分割
        /// </summary>
        /// <returns></returns>
        public string GetValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in ValueList)
            {
                // Keys that are empty or only spaces are left out.
                if (item.Key.Trim().Length == 0)
                { }
                else if (IsShowCheckBox)
                {
                    // Example: keys a and b give "a,b".
                    sb.Append(item.Key);
                    sb.Append(",");
                }
                else
                {
                    // Example: key A1 with value Red gives "[A1]Red".
                    sb.Append("[" + item.Key + "]" + item.Value);
                    sb.Append(",");
                }
            }
            // Nothing collected returns empty; otherwise the trailing comma is cut off.
            if (sb.ToString().Length == 0) return string.Empty;
            return sb.ToString().Substring(0, sb.ToString().Length - 1);
        }

        /// <summary>
        /// 将值设置进Dictionary
        /// </summary>
        /// <param name="input"></param>
        public void SetValue(string input)
        {
            // Null or empty input returns early and leaves the current ValueList unchanged.
            if (string.IsNullOrEmpty(input))
                return;

            string[] strs = input.Split(',');
            if (null == strs) return;

            // Otherwise the old entries are dropped and the list is rebuilt.
            ValueList.Clear();
            for (int i = 0; i < strs.Length; i++)
            {
                // Each whole piece becomes a key; a repeated piece makes Add throw.
                if (IsShowCheckBox)
                    ValueList.Add(strs[i], "");
                else
                {
                    // "[A1]Red" splits into "", "A1", "Red"; a piece without exactly that shape,
                    // such as one with no brackets or with extra brackets, is skipped.
                    string[] inputs = strs[i].Split('[', ']');
                    if (inputs.Length == 3)
                    {
                        ValueList.Add(inputs[1].ToString(),inputs[2].ToString());
                    }
                }
            }
        }

        public override string ToString()
        {
            // Gives the same string as GetValue.
            return GetValue();
        }
    }
}
