/*
 * Builds a condition expression in a bound TextBox from clicks: double-clicking an item in one of
 * five tabbed lists inserts its bracketed field text at the caret, the four operator pickers
 * insert "=", "<>", ">" or "<" with a value, and four plain buttons insert "(", ")", "and" and
 * "or". Load fills the lists, then builds the code-to-text map from them, then wires every picker
 * to one shared OK handler. Each list double-click also reconfigures all pickers in the bottom
 * panel for the chosen field, so the next picker press formats its value as a number or a quoted
 * string. GetPairCodeFromText and GetPairTextFromCode translate between the displayed bracketed
 * text and item codes through that map, which is empty, so both return their input unchanged,
 * until InitAllListValue has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Data;
using EldaLor.CommonConfig;

using EldaLor.ServerDataModels;
using EldaLor.ItfLogicEntity;

namespace EldaLor.BaseModule
{
    public partial class PolicyInputAutoControl: System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Starts as a TextBox that belongs to no form, so inserts land there until a caller
        /// assigns BindedTextBox; a null assignment turns every insert and picker handler into a
        /// no-op.
        /// </summary>
        private TextBox _textbox = new TextBox();
        /// <summary>
        /// Starts as None while the designer has added all five tabs, so every tab stays visible
        /// until BindedTextType is set to a different value; setting None first returns early and
        /// changes nothing.
        /// </summary>
        private AutoTypeTab _bindtype = AutoTypeTab.None;

        /// <summary>
        /// Maps each list item's DbValue to its Text; filled by InitItemCodeTextPairs and read by
        /// both pair conversion methods.
        /// </summary>
        Dictionary<string, string> dicCodeText = new Dictionary<string, string>();

        /// <summary>
        /// Bit flags choosing which tabs BindedTextType shows; values combine with "|", e.g. VIP |
        /// Total is 0x09.
        /// </summary>
        [FlagsAttribute]
        public enum AutoTypeTab
        {
            None = 0,

            VIP = 0x01,

            Single = 0x02,

            Multi = 0x04,

            Total = 0x08,

            Zengsong = 0x10
        }

        public enum ParseDirection
        {
            ToCode = 1,
            ToText = 2
        }

        public PolicyInputAutoControl()
        {
            InitializeComponent();

            if (this.DesignMode == true)
            {
                return;
            }
        }

        /// <summary>
        /// The TextBox that receives every insert made by the list handlers, the operator pickers
        /// and the bracket and and/or buttons.
        /// </summary>
        public TextBox BindedTextBox
        {
            get
            {
                return _textbox;
            }
            set
            {
                _textbox = value;
            }
        }

        /// <summary>
        /// Setting a new value clears all tab pages and re-adds the selected ones in the fixed
        /// order VIP, single item, combination, whole order, gift, whatever order the flags were
        /// combined in; e.g. 0x09 leaves the VIP and whole-order tabs. Flags outside the five
        /// defined bits add nothing.
        /// </summary>
        public AutoTypeTab BindedTextType
        {
            get
            {
                return _bindtype;
            }
            set
            {
                // Returning on an unchanged value skips the clear-and-rebuild, so assigning the
                // current value keeps the tab pages as they are.
                if (_bindtype == value)
                {
                    return;
                }

                _bindtype = value;

                // The tab pages are only removed from the control, not disposed, so the fields
                // still hold them and can add them back on a later set.
                myTabControl1.TabPages.Clear();

                if ((_bindtype & AutoTypeTab.VIP) > 0)
                {
                    myTabControl1.TabPages.Add(this.tabPageVip);
                }

                if ((_bindtype & AutoTypeTab.Single) > 0)
                {
                    myTabControl1.TabPages.Add(this.tabPageSingle);
                }

                if ((_bindtype & AutoTypeTab.Multi) > 0)
                {
                    myTabControl1.TabPages.Add(this.tabPageMulti);
                }

                if ((_bindtype & AutoTypeTab.Total) > 0)
                {
                    myTabControl1.TabPages.Add(this.tabPageTotal);
                }

                if ((_bindtype & AutoTypeTab.Zengsong) > 0)
                {
                    myTabControl1.TabPages.Add(this.tabPageZeng);
                }
                
            }
        }

        /// <summary>
        /// Runs only at run time; the design-mode guard keeps the designer from filling lists from
        /// the shared cache.
        /// </summary>
        private void UserControl1_Load(object sender, EventArgs e) {
            if (this.DesignMode == true) {
                return;
            }

            // Lists are filled before anything else so the code-to-text map built at the end of
            // InitAllListValue sees every item.
            InitAllListValue();

            // Each picker keeps a fixed operator and starts with an empty value; DataType None
            // holds until a list double-click calls SetPickerButtons.
            this.myPickerEqual.Value = new MyPickerResult("=", "");
            this.myPickerNotEqual.Value = new MyPickerResult("<>", "");
            this.myPickerBig.Value = new MyPickerResult(">", "");
            this.myPickerSmall.Value = new MyPickerResult("<", "");

            this.myPickerEqual.DataType = PolicyPickerDataType.None;
            this.myPickerNotEqual.DataType = PolicyPickerDataType.None;
            this.myPickerBig.DataType = PolicyPickerDataType.None;
            this.myPickerSmall.DataType = PolicyPickerDataType.None;

            // All four pickers share one handler, which tells them apart through sender and reads
            // the operator from that picker's own Value.
            this.myPickerEqual.PickerButtonOKEvent += new EventHandler(myPickerButton1_PickerButtonOKEvent);
            this.myPickerNotEqual.PickerButtonOKEvent += new EventHandler(myPickerButton1_PickerButtonOKEvent);
            this.myPickerBig.PickerButtonOKEvent += new EventHandler(myPickerButton1_PickerButtonOKEvent);
            this.myPickerSmall.PickerButtonOKEvent += new EventHandler(myPickerButton1_PickerButtonOKEvent);
        }

        /// <summary>
        /// Public so callers can refill the lists after the shared cache changes; the map is
        /// rebuilt last because InitItemCodeTextPairs reads the list items just added. Event wiring
        /// stays in Load and is not repeated here.
        /// </summary>
        public void InitAllListValue() {
            InitListVIP();
            InitListSingle();
            InitListMulti();
            InitListTotal();
            InitListZengsong();

            InitItemCodeTextPairs();
        }

        /// <summary>
        /// Inserts the picker's operator and value at the caret. A number keeps the value bare,
        /// e.g. " &gt; 5 ", and any other type wraps it in single quotes, e.g. " = 'A01' ".
        /// </summary>
        private void myPickerButton1_PickerButtonOKEvent(object sender, EventArgs e){
            if (null == BindedTextBox) {
                return;
            }

            if (sender is MyPickerButton) {
                MyPickerButton btn = (MyPickerButton)sender;
                MyPickerResult mpr = btn.Value;
                if (null == mpr) {
                    return;
                }

                // Pickers whose drop-down is turned off, such as after choosing card number,
                // birthday or a quantity or amount field, insert only the operator; e.g. a number
                // picker then inserts " > " plus a trailing space, and the user types the value.
                if (btn.IsShowDropDown == false) {
                    mpr.Value = "";
                }

                if (btn.ReturnDataType == MyPickerButton.PickerDataType.Number) {
                    InsertBindText(" " + mpr.Operator + " " + mpr.Value + " ");
                }
                else {
                    InsertBindText(" " + mpr.Operator + " \'" + mpr.Value + "\' ");
                }
            }
        }

        /// <summary>
        /// Fills the VIP tab; each item's key is a PolicyPickerDataType name that
        /// myListVip_DoubleClick compares against to configure the pickers.
        /// </summary>
        private void InitListVIP() {
            this.myListVip.Items.Clear();
            this.myListVip.Items.Add(new PolicyListItem("顾客类 [卡号]", "[卡号]", PolicyPickerDataType.VipCardNo.ToString()));
            this.myListVip.Items.Add(new PolicyListItem("       [卡类型]", "[卡类型]", PolicyPickerDataType.VipType.ToString()));
            this.myListVip.Items.Add(new PolicyListItem("       [性别]", "[性别]", PolicyPickerDataType.VipGender.ToString()));
            this.myListVip.Items.Add(new PolicyListItem("       [生日]", "[生日]", PolicyPickerDataType.VipBirthday.ToString()));
        }

        private void InitListSingle() {
            this.myListSingle.Items.Clear();

            // This item is marked as a number field, but listDanpin_DoubleClick has no branch for
            // its key, so choosing it leaves the pickers as they were.
            PolicyListItem pli = new PolicyListItem("商品类 [所有商品]", "[所有商品]", PolicyPickerDataType.AllStyle.ToString(), " 88=88 ");
            pli.IsNumber = true;
            this.myListSingle.Items.Add(pli);

            this.myListSingle.Items.Add(new PolicyListItem("       [款号]", "[款号]", PolicyPickerDataType.Style.ToString(), "TDefStyle." + PolicyPickerDataType.Style.ToString()));
            this.myListSingle.Items.Add(new PolicyListItem("       [条码]", "[条码]", PolicyPickerDataType.Sku.ToString(), "TDefSku." + PolicyPickerDataType.Sku.ToString()));

            // One item per attribute definition in the shared cache, keyed "Attrib" plus the
            // definition id, e.g. id 3 gives "Attrib3"; when the cache entry is missing, only the
            // fixed items are listed.
            MyAttribData ad = SharedCacheData.GetValue<MyAttribData>("MyAttribCache");
            if (null != ad) {
                for (int i = 0; i < ad.TDefAttribDef.Count; i++) {
                    PolicyListItem plix = new PolicyListItem("       [" + ad.TDefAttribDef[i].AttribDefName + "]", "[" + ad.TDefAttribDef[i].AttribDefName + "]", PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString()
                        , "TDefStyle." + PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString());
                    this.myListSingle.Items.Add(plix);
                }
            }
        }

        /// <summary>
        /// Quantity and amount come first and are marked as numbers, so choosing them puts the
        /// pickers into number mode; the style, barcode and attribute items repeat those of the
        /// single-item tab.
        /// </summary>
        private void InitListMulti() {
            this.myListMulti.Items.Clear();

            PolicyListItem pli = new PolicyListItem("交易类 [购买数量]", "[购买数量]", PolicyPickerDataType.MultiSkuQty.ToString());
            pli.IsNumber = true;
            this.myListMulti.Items.Add(pli);

            pli = new PolicyListItem("       [购买金额]", "[购买金额]", PolicyPickerDataType.MultiSkuAmount.ToString());
            pli.IsNumber = true;
            this.myListMulti.Items.Add(pli);

            this.myListMulti.Items.Add(new PolicyListItem("商品类 [款号]", "[款号]", PolicyPickerDataType.Style.ToString(), "TDefStyle." + PolicyPickerDataType.Style.ToString()));
            this.myListMulti.Items.Add(new PolicyListItem("       [条码]", "[条码]", PolicyPickerDataType.Sku.ToString(), "TDefSku." + PolicyPickerDataType.Sku.ToString()));

            MyAttribData ad = SharedCacheData.GetValue<MyAttribData>("MyAttribCache");
            if (null != ad)
            {
                for (int i = 0; i < ad.TDefAttribDef.Count; i++) 
                {
                    PolicyListItem plix = new PolicyListItem("       [" + ad.TDefAttribDef[i].AttribDefName + "]", "[" + ad.TDefAttribDef[i].AttribDefName + "]", PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString()
                        , "TDefStyle." + PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString());
                    this.myListMulti.Items.Add(plix);
                }
            }
        }

        /// <summary>
        /// Whole-order quantity and amount are numeric fields; the third item's display label and
        /// inserted text differ, and its key is what the handler checks.
        /// </summary>
        private void InitListTotal() {
            this.myListTotal.Items.Clear();

            PolicyListItem pli = new PolicyListItem("整单类 [购买总数量]", "[购买总数量]", PolicyPickerDataType.TotalSkuQty.ToString());
            pli.IsNumber = true;
            this.myListTotal.Items.Add(pli);

            pli = new PolicyListItem("       [购买总金额]", "[购买总金额]", PolicyPickerDataType.TotalSkuAmount.ToString());
            pli.IsNumber = true;
            this.myListTotal.Items.Add(pli);

            this.myListTotal.Items.Add(new PolicyListItem("       [打折商品除外]", "[特价商品除外]", PolicyPickerDataType.TotalNoDiscount.ToString()));
        }

        /// <summary>
        /// Gift tab offers the same style, barcode and attribute items as the single-item tab, and
        /// no quantity or amount fields.
        /// </summary>
        private void InitListZengsong() {
            this.myListZeng.Items.Clear();
            this.myListZeng.Items.Add(new PolicyListItem("商品类 [款号]", "[款号]", PolicyPickerDataType.Style.ToString(), "TDefStyle." + PolicyPickerDataType.Style.ToString()));
            this.myListZeng.Items.Add(new PolicyListItem("       [条码]", "[条码]", PolicyPickerDataType.Sku.ToString(), "TDefSku." + PolicyPickerDataType.Sku.ToString()));

            MyAttribData ad = SharedCacheData.GetValue<MyAttribData>("MyAttribCache");
            if (null != ad) {
                for (int i = 0; i < ad.TDefAttribDef.Count; i++) {
                    PolicyListItem plix = new PolicyListItem("       [" + ad.TDefAttribDef[i].AttribDefName + "]", "[" + ad.TDefAttribDef[i].AttribDefName + "]", PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString()
                        , "TDefStyle." + PolicyPickerDataType.Attrib.ToString() + ad.TDefAttribDef[i].AttribDefId.ToString());
                    this.myListZeng.Items.Add(plix);
                }
            }
        }

        /// <summary>
        /// Shorthand for string-mode pickers with no attribute key.
        /// </summary>
        private void SetPickerButtons(PolicyPickerDataType ppdt){
            SetPickerButtons(ppdt, "", false);
        }

        /// <summary>
        /// Reconfigures every MyPickerButton in the bottom panel, which the designer fills with
        /// four. Each call first resets drop-down on and string mode, then the branch for ppdt may
        /// switch off the drop-down and set InputData; a type with no branch here, such as
        /// TotalNoDiscount, keeps the InputData left by the previous call.
        /// </summary>
        private void SetPickerButtons(PolicyPickerDataType ppdt, string da, bool isNumber) {
            for (int i = 0; i < myPanel1.Controls.Count; i++) {
                if( myPanel1.Controls[i] is MyPickerButton) {
                    MyPickerButton btn = (MyPickerButton)myPanel1.Controls[i];
                    btn.DataType = ppdt;
                    btn.IsShowDropDown = true;
                    btn.ReturnDataType = MyPickerButton.PickerDataType.String;
                    if (isNumber) {
                        btn.ReturnDataType = MyPickerButton.PickerDataType.Number;
                    }

                    // Style and barcode pickers draw their drop-down data from two different
                    // shared cache entries, both read as MyStyleData.
                    if( ppdt == PolicyPickerDataType.Style){
                        btn.InputData = SharedCacheData.GetValue<MyStyleData>("MyStyleSkuCache");
                    }
                                     
                    if( ppdt == PolicyPickerDataType.Sku){
                        btn.InputData = SharedCacheData.GetValue<MyStyleData>("MyTDefSkuCache");
                    }

                    // For attributes the item key, e.g. "Attrib3", goes into DataAttrib alongside
                    // the whole attribute cache.
                    if (ppdt == PolicyPickerDataType.Attrib) {
                        btn.DataAttrib = da;
                        btn.InputData = SharedCacheData.GetValue<MyAttribData>("MyAttribCache");
                    }

                    // Card number and birthday switch off the drop-down, so the OK handler inserts
                    // only the operator; card type and gender keep it on with no InputData.
                    if (ppdt == PolicyPickerDataType.VipCardNo) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.VipType) {
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.VipBirthday) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.VipGender) {
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.MultiSkuQty) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.MultiSkuAmount) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.TotalSkuQty) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }

                    if (ppdt == PolicyPickerDataType.TotalSkuAmount) {
                        btn.IsShowDropDown = false;
                        btn.InputData = null;
                    }                  
                }
            }
        }

        private void myButton8_Click(object sender, EventArgs e) {
            InsertBindText(" ( ");
        }

        private void myButton7_Click(object sender, EventArgs e) {
            InsertBindText(" ) ");
        }

        private void myButton6_Click(object sender, EventArgs e) {
            InsertBindText(" and ");
        }

        private void myButton5_Click(object sender, EventArgs e) {
            InsertBindText(" or ");
        }

        /// <summary>
        /// Inserts at the caret of the bound box. The existing text is trimmed first and the caret
        /// is checked against the trimmed length: with "[款号]" (4 chars) and the caret at 4,
        /// inserting " and " gives "[款号] and " with the caret at 9.
        /// </summary>
        private void InsertBindText(string text) {
            if (null == BindedTextBox) {
                return;
            }

            int pos = BindedTextBox.SelectionStart;
            string oldText = BindedTextBox.Text.Trim();
            // A caret past the end of the trimmed text, e.g. inside trailing spaces, takes this
            // branch, which appends to the untrimmed text and trims nothing.
            if (pos < 0 || pos > oldText.Length) {
                BindedTextBox.AppendText(text);
            }
            else {
                oldText = oldText.Insert(pos, text);
                BindedTextBox.Text = oldText;
                // Moving the caret past the inserted text lets the next click continue from there;
                // the clamp keeps it within the new text length.
                BindedTextBox.SelectionStart = pos + text.Length;
                if (BindedTextBox.SelectionStart > BindedTextBox.Text.Length) {
                    BindedTextBox.SelectionStart = BindedTextBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// Handles the single-item tab. Style and barcode need exact key matches, while attributes
        /// match by substring because their keys carry a definition id, e.g. "Attrib3".
        /// </summary>
        private void listDanpin_DoubleClick(object sender, EventArgs e) {
            if (null == this.myListSingle.SelectedItem) {
                return;
            }

            PolicyListItem pli = this.myListSingle.SelectedItem as PolicyListItem;
            if (null == pli) {
                return;
            }

            if (null == BindedTextBox) {
                return;
            }

            // The field text goes in before the pickers are reconfigured, so the next operator
            // lands after it.
            InsertBindText(pli.Text);

            if (pli.KeyValue == PolicyPickerDataType.Style.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Style);
            }

            if (pli.KeyValue == PolicyPickerDataType.Sku.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Sku);
            }

            if (pli.KeyValue.Contains(PolicyPickerDataType.Attrib.ToString())) {
                SetPickerButtons(PolicyPickerDataType.Attrib, pli.KeyValue, pli.IsNumber);
            }
        }

        /// <summary>
        /// Handles the VIP tab; each of the four keys puts the pickers in string mode with that
        /// field's drop-down setting.
        /// </summary>
        private void myListVip_DoubleClick(object sender, EventArgs e) {
            if (null == this.myListVip.SelectedItem) {
                return;
            }

            PolicyListItem pli = this.myListVip.SelectedItem as PolicyListItem;
            if (null == pli) {
                return;
            }

            if (null == BindedTextBox) {
                return;
            }

            InsertBindText(pli.Text);

            if (pli.KeyValue == PolicyPickerDataType.VipCardNo.ToString()) {
                SetPickerButtons(PolicyPickerDataType.VipCardNo);
            }

            if (pli.KeyValue == PolicyPickerDataType.VipType.ToString()) {
                SetPickerButtons(PolicyPickerDataType.VipType);
            }

            if (pli.KeyValue == PolicyPickerDataType.VipGender.ToString()) {
                SetPickerButtons(PolicyPickerDataType.VipGender);
            }

            if (pli.KeyValue == PolicyPickerDataType.VipBirthday.ToString()) {
                SetPickerButtons(PolicyPickerDataType.VipBirthday);
            }
        }

        /// <summary>
        /// Quantity and amount put the pickers in number mode, so their values are inserted without
        /// quotes.
        /// </summary>
        private void myListMulti_DoubleClick(object sender, EventArgs e) {
            if (null == this.myListMulti.SelectedItem) {
                return;
            }

            PolicyListItem pli = this.myListMulti.SelectedItem as PolicyListItem;
            if (null == pli) {
                return;
            }

            if (null == BindedTextBox) {
                return;
            }

            InsertBindText(pli.Text);

            if (pli.KeyValue == PolicyPickerDataType.MultiSkuQty.ToString()) {
                SetPickerButtons(PolicyPickerDataType.MultiSkuQty, "", true);
            }

            if (pli.KeyValue == PolicyPickerDataType.MultiSkuAmount.ToString()) {
                SetPickerButtons(PolicyPickerDataType.MultiSkuAmount, "", true);
            }

            if (pli.KeyValue == PolicyPickerDataType.Style.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Style);
            }

            if (pli.KeyValue == PolicyPickerDataType.Sku.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Sku);
            }

            if (pli.KeyValue.Contains(PolicyPickerDataType.Attrib.ToString())) {
                SetPickerButtons(PolicyPickerDataType.Attrib, pli.KeyValue, pli.IsNumber);
            }
        }

        /// <summary>
        /// All three whole-order items switch the pickers to number mode, including the no-discount
        /// item, which has no branch of its own in SetPickerButtons.
        /// </summary>
        private void myListTotal_DoubleClick(object sender, EventArgs e) {
            if (null == this.myListTotal.SelectedItem) {
                return;
            }

            PolicyListItem pli = this.myListTotal.SelectedItem as PolicyListItem;
            if (null == pli) {
                return;
            }

            if (null == BindedTextBox) {
                return;
            }

            InsertBindText(pli.Text);

            if (pli.KeyValue == PolicyPickerDataType.TotalSkuQty.ToString()) {
                SetPickerButtons(PolicyPickerDataType.TotalSkuQty, "", true);
            }

            if (pli.KeyValue == PolicyPickerDataType.TotalSkuAmount.ToString()) {
                SetPickerButtons(PolicyPickerDataType.TotalSkuAmount, "", true);
            }

            if (pli.KeyValue == PolicyPickerDataType.TotalNoDiscount.ToString()) {
                SetPickerButtons(PolicyPickerDataType.TotalNoDiscount, "", true);
            }
        }

        /// <summary>
        /// Gift tab handling matches the single-item tab for style, barcode and attribute items.
        /// </summary>
        private void myListZeng_DoubleClick(object sender, EventArgs e) {
            if (null == this.myListZeng.SelectedItem) {
                return;
            }

            PolicyListItem pli = this.myListZeng.SelectedItem as PolicyListItem;
            if (null == pli) {
                return;
            }

            if (null == BindedTextBox) {
                return;
            }

            InsertBindText(pli.Text);

            if (pli.KeyValue == PolicyPickerDataType.Style.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Style);
            }

            if (pli.KeyValue == PolicyPickerDataType.Sku.ToString()) {
                SetPickerButtons(PolicyPickerDataType.Sku);
            }

            if (pli.KeyValue.Contains(PolicyPickerDataType.Attrib.ToString())) {
                SetPickerButtons(PolicyPickerDataType.Attrib, pli.KeyValue, pli.IsNumber);
            }
        }

        /// <summary>
        /// Lists are read in tab order, so when several lists hold items with the same DbValue,
        /// such as the repeated style and barcode items, the first list's Text is kept.
        /// </summary>
        private void InitItemCodeTextPairs() {
            dicCodeText.Clear();

            GetListBoxItems(this.myListVip, dicCodeText);
            GetListBoxItems(this.myListSingle, dicCodeText);
            GetListBoxItems(this.myListMulti, dicCodeText);
            GetListBoxItems(this.myListTotal, dicCodeText);
            GetListBoxItems(this.myListZeng, dicCodeText);
        }

        /// <summary>
        /// Skips entries that are not PolicyListItem and any DbValue already in the map, so a
        /// duplicate never throws from Dictionary.Add.
        /// </summary>
        private void GetListBoxItems(UtilityLibrary.MyListBox lb, Dictionary<string, string> dic) {
            for (int icount = 0; icount < lb.Items.Count; icount++) {
                if (!(lb.Items[icount] is PolicyListItem)) {
                    continue;
                }
                PolicyListItem pli = (PolicyListItem)lb.Items[icount];

                if (dic.ContainsKey(pli.DbValue)) {
                    continue;
                }

                dic.Add(pli.DbValue, pli.Text);
            }
        }

        /// <summary>
        /// Replaces each displayed text with its code, one map entry after another in enumeration
        /// order, so the result depends on that order when one text occurs inside another. Returns
        /// the input unchanged when the map is empty.
        /// </summary>
        public string GetPairCodeFromText(string text) {
            string pairCode = text;
            Dictionary<string, string>.Enumerator pairs = dicCodeText.GetEnumerator();
            while (pairs.MoveNext()) {
                pairCode = pairCode.Replace(pairs.Current.Value, pairs.Current.Key);
            }

            return pairCode;
        }

        /// <summary>
        /// Replaces codes with their displayed text. With codes "A1" and "A12", the input "A12" is
        /// matched whole by "A12" before "A1" runs, instead of becoming the text of "A1" followed
        /// by "2".
        /// </summary>
        public string GetPairTextFromCode(string text) {
            string pairCode = text;

            List<string> codes = new List<string>(dicCodeText.Keys);
            // Longer codes go first so a code that prefixes another cannot break it.
            codes.Sort((a, b) => b.Length.CompareTo(a.Length));
            foreach (string code in codes) {
                pairCode = pairCode.Replace(code, dicCodeText[code]);
            }

            return pairCode;
        }
    }
}
