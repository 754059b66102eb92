/*
 * Drives a button whose drop-down lists codes and whose confirmations are reported through
 * PickerButtonOKEvent. When the drop-down is initialized, a two-column code table is built from
 * DataType and InputData, and the control's OK is forwarded to the same event. With IsShowDropDown
 * false, pressing the button raises the event directly and shows nothing.
 */
using System;
using System.Data;
using EldaLor.DataInvokeTool;
using EldaLor.CommonFunction;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 条件选择按钮：按钮显示运算符，下拉列出DataType对应的代码（款号、条码、属性、卡类型、性别），
    /// 选定后值为“运算符+代码”，并触发PickerButtonOKEvent；IsShowDropDown为false时按下即触发
    /// </summary>
    public class MyPickerButton : PickerBase<MyPickerResult, MyPickerUIControl>
    {
        public enum PickerDataType
        {
            String,
            Number
        }

        public PolicyPickerDataType DataType = PolicyPickerDataType.None;
        public PickerDataType ReturnDataType = PickerDataType.String;
        /// <summary>
        /// 下拉的数据：MyStyleData（款号、条码）、MyAttribData（属性）
        /// </summary>
        public object InputData = null;
        /// <summary>
        /// 属性字段名，如Attrib1
        /// </summary>
        public string DataAttrib = "";
        public bool IsShowDropDown = true;

        public event EventHandler PickerButtonOKEvent;

        protected override MyPickerResult GetDefaultValue()
        {
            return new MyPickerResult();
        }

        protected override void ShowDropDown()
        {
            if (IsShowDropDown) base.ShowDropDown();
            else Raise_PickerButtonOKEvent();
        }

        protected override void InitializeDropDownControl(MyPickerUIControl control)
        {
            control.DoRefresh(GetCodeTable());
            // Forwards the control's OK so both paths notify subscribers through the same event.
            control.ButtonOKEvent += delegate { Raise_PickerButtonOKEvent(); };
        }

        private void Raise_PickerButtonOKEvent()
        {
            if (null != PickerButtonOKEvent) PickerButtonOKEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// 按DataType生成Code、CodeName两列的代码表
        /// </summary>
        public DataTable GetCodeTable()
        {
            DataTable tbl = new DataTable("Codes");
            tbl.Columns.Add(MyPickerUIControl.CODE, typeof(string));
            tbl.Columns.Add(MyPickerUIControl.CODENAME, typeof(string));
            // Both casts are tried, so a DataType that does not match the InputData type leaves
            // the table empty.
            MyStyleData style = InputData as MyStyleData;
            MyAttribData attrib = InputData as MyAttribData;
            if (DataType == PolicyPickerDataType.Style && null != style)
            {
                foreach (DataRow r in style.TDefStyle.Rows) tbl.Rows.Add(r["Style"], r["StyleName"]);
            }
            else if (DataType == PolicyPickerDataType.Sku && null != style)
            {
                foreach (DataRow r in style.TDefSku.Rows) tbl.Rows.Add(r["Sku"], r["PName"]);
            }
            else if (DataType == PolicyPickerDataType.Attrib && null != attrib)
            {
                // Strips the word Attrib to get the definition id, so Attrib3 gives 3. int.Parse
                // throws when what remains is not a number, such as with an empty DataAttrib.
                string defId = DataAttrib.Replace(PolicyPickerDataType.Attrib.ToString(), "");
                foreach (DataRow r in attrib.TDefAttrib.Select(attrib.TDefAttrib.AttribDefIdColumn.ColumnName + " = " + int.Parse(defId)))
                    tbl.Rows.Add(r["AttribCode"], r["AttribName"]);
            }
            else if (DataType == PolicyPickerDataType.VipType)
            {
                // Queries the local database on every call, ordered by type code.
                DataSet ds = SharedInvoke.GetInvokeType<ISQLHelper>(DataInvokeMode.Local).ExecuteDataSet("select VipType, VipTypeName from TDefVipType order by VipType", "TDefVipType");
                foreach (DataRow r in ds.Tables["TDefVipType"].Rows) tbl.Rows.Add(r["VipType"], r["VipTypeName"]);
            }
            else if (DataType == PolicyPickerDataType.VipGender)
            {
                // Gender codes are fixed here rather than loaded.
                tbl.Rows.Add("0", "女");
                tbl.Rows.Add("1", "男");
            }
            // Any other DataType, including None, returns the empty two-column table.
            return tbl;
        }
    }
}
