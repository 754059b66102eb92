/*
 * Binds named bill-header fields to this control's child controls and moves values between a
 * DataRow, the parameter list and those controls. BindControl tags each control with its
 * lower-cased field name and registers a parameter. FindControl later finds a control by that tag
 * anywhere in the nested control tree. SetControlData copies row columns into parameters and
 * pushes them onto controls. MakeResults pulls control values back into parameters, and
 * GetControlData writes parameters into the row, so MakeResults must run first for on-screen edits
 * to reach the row. SetControlExclude switches controls between editable and locked, choosing them
 * by tag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.CommonFunction;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
namespace EldaLor.BaseModule
{
    public partial class BillHeadControlBase : UserControl
    {
        /// <summary>
        /// GetValue reads a control into its parameter and SetValue writes the parameter onto the
        /// control; every ProcessValue_ method treats any value other than SetValue as a read.
        /// </summary>
        public enum ControlDirectrion { GetValue = 1, SetValue = 2 }
        /// <summary>
        /// One parameter list lives as long as this control and is exposed through Parms. Its keys
        /// are the lower-cased names BindControl registers.
        /// </summary>
        private BillHeaderParmList _parms = new BillHeaderParmList();
        private DataRow _row = null;
        public BillHeadControlBase()
        {
            InitializeComponent();
            if (this.DesignMode) return;
        }
        private void BillHeadControlBase_Load(object sender, EventArgs e)
        {
            if (this.DesignMode == true)
            {
            }
        }
        public BillHeaderParmList Parms
        {
            get
            {
                return _parms;
            }
        }
        /// <summary>
        /// Walks the parameters in the order PramList enumerates them and stops at the first
        /// required one whose value is null or blank after trimming, so a value of spaces counts as
        /// missing. That parameter is returned in po, which stays null when every required value is
        /// filled. Values are only as current as the last MakeResults or SetControlData call.
        /// </summary>
        public virtual bool CheckInputValid(bool inputShowMsg, out BillHeaderParmObject po)
        {
            po = null;
            foreach (BillHeaderParmObject p in Parms.PramList.Values)
            {
                if (p.IsRequired)
                {
                    if (p.ParmValue == null || p.ParmValue.ToString().Trim() == "")
                    {
                        po = p;
                        if (inputShowMsg)
                        {
                            MsgBoxHelper.ShowWarning("信息填写不完整.\n" + p.Text + "没有填写.");
                        }
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Same check without reporting which parameter failed and without trimming, so here a
        /// value of "  " counts as filled while the overload above rejects it.
        /// </summary>
        public virtual bool CheckInputValid(bool inputShowMsg)
        {
            foreach (BillHeaderParmObject p in Parms.PramList.Values)
            {
                if (p.IsRequired)
                {
                    if (p.ParmValue == null || p.ParmValue.ToString() == "")
                    {
                        if (inputShowMsg)
                        {
                            MsgBoxHelper.ShowWarning("信息填写不完整.\n" + p.Text + "没有填写.");
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        public virtual void MakeResults()
        {
            // Taking focus from whatever child is being edited lets its Leave and validation
            // events run before the values are read.
            this.Select();
            this.Focus();
            // Parameters with no tagged control are skipped and keep their current value.
            foreach (string s in Parms.PramList.Keys)
            {
                Control ctl = FindControl(this, s);
                if (null == ctl) continue;
                ProcessControls(ctl, ControlDirectrion.GetValue);
            }
        }
        /// <summary>
        /// One branch runs per control, chosen by the first type test that matches, and a control
        /// of any other type is left untouched.
        /// </summary>
        public virtual void ProcessControls(Control ctl, ControlDirectrion direction)
        {
            if (ctl is TextBox)
            {
                ProcessValue_TextBox(ctl, direction);
            }
            else if (ctl is ComboBox)
            {
                ProcessValue_ComboBox(ctl, direction);
            }
            else if (ctl is DateTimePicker)
            {
                ProcessValue_DateTimePicker(ctl, direction);
            }
            else if (ctl is NumericUpDown)
            {
                ProcessValue_NumericUpDown(ctl, direction);
            }
            else if (ctl is CheckBox)
            {
                ProcessValue_CheckBox(ctl, direction);
            }
            else if (ctl is RadioButton)
            {
                ProcessValue_RadioButton(ctl, direction);
            }
            else if (ctl is StoreControl)
            {
                ProcessValue_StoreControl(ctl, direction);
            }
            else if (ctl is FactoryControl)
            {
                ProcessValue_FactoryControl(ctl, direction);
            }
            else if (ctl is ProvideControl)
            {
                ProcessValue_ProvideControl(ctl, direction);
            }
            else if (ctl is BuyerControl)
            {
                ProcessValue_BuyerControl(ctl, direction);
            }
        }
        public void BindControl(Control inputCtl, string inputName, Type inputType, bool inputRequired, string inputText, bool inputAutoAdd)
        {
            if (null == inputCtl) return;
            // The trimmed, lower-cased name becomes both the control's tag and the parameter key,
            // so " BillNo " is stored as "billno".
            string sName = inputName.Trim().ToLower();
            // A field named billdate must be a DateTimePicker, or the cast throws. Its MinDate
            // comes from a year-month system value with "-01" appended, so "2020-03" becomes
            // 2020-03-01. An empty or unreadable value leaves the picker's own MinDate.
            if (sName.ToLower() == "billdate")
            {
                DateTime tmpDate;
                if (DateTime.TryParse(SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache").TSysParm.FindByParmId("1506").ParmValue + "-01", out tmpDate))
                    ((DateTimePicker)inputCtl).MinDate = tmpDate;
            }
            inputCtl.Tag = sName;
            // With inputAutoAdd false the control is tagged but gets no parameter, so the
            // ProcessValue_ methods find nothing for it and leave it alone.
            if (inputAutoAdd)
            {
                Parms.AddParm(sName, inputType, inputRequired, inputText);
            }
        }

        public void BindControl(Control inputCtl, string inputName, Type inputType, bool inputRequired, string inputText)
        {
            BindControl(inputCtl, inputName, inputType, inputRequired, inputText, true);
        }
        /// <summary>
        /// Depth-first search that compares each child's tag trimmed and case-insensitively and
        /// searches into a non-matching child before moving to its next sibling. The first match
        /// wins, so with two controls tagged "amount" the one reached earlier is returned. Null
        /// means no control matched.
        /// </summary>
        private Control FindControl(Control parentCtl, string inputName)
        {
            string sName = inputName.Trim().ToLower();

            Control foundCtl = null;
            Control subCtl = null;
            for (int i = 0; i < parentCtl.Controls.Count; i++)
            {
                subCtl = parentCtl.Controls[i];
                if (subCtl.Tag != null)
                    if (subCtl.Tag.ToString().Trim().ToLower().Equals(sName))
                    {
                        foundCtl = subCtl;
                        break;
                    }
                if (subCtl.Controls.Count > 0)
                {
                    foundCtl = FindControl(subCtl, sName);
                    if (null != foundCtl)
                    {
                        break;
                    }
                }

            }
            return foundCtl;
        }


        /// <summary>
        /// The four picker-style handlers share this shape: on SetValue a null stored value leaves
        /// the selection unchanged, and a read copies SelectedValue as it is.
        /// </summary>
        private void ProcessValue_StoreControl(Control ctl, ControlDirectrion direction)
        {
            StoreControl c = ctl as StoreControl;
            if (null == c) return;
            BillHeaderParmObject o = null;
            // The lookup uses the tag exactly as stored, so a tag differing from the key in case
            // or spacing finds no parameter and the method returns.
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                if (o.ParmValue != null)
                    c.SelectedValue = o.ParmValue.ToString();
            }
            else
            {
                o.ParmValue = c.SelectedValue;
            }
        }

        private void ProcessValue_FactoryControl(Control ctl, ControlDirectrion direction)
        {
            FactoryControl c = ctl as FactoryControl;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                if (o.ParmValue != null)
                    c.SelectedValue = o.ParmValue.ToString();
            }
            else
            {
                o.ParmValue = c.SelectedValue;
            }
        }

        private void ProcessValue_ProvideControl(Control ctl, ControlDirectrion direction)
        {
            ProvideControl c = ctl as ProvideControl;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                if (o.ParmValue != null)
                    c.SelectedValue = o.ParmValue.ToString();
            }
            else
            {
                o.ParmValue = c.SelectedValue;
            }
        }

        private void ProcessValue_BuyerControl(Control ctl, ControlDirectrion direction)
        {
            BuyerControl c = ctl as BuyerControl;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                if (o.ParmValue != null)
                    c.SelectedValue = o.ParmValue.ToString();
            }
            else
            {
                o.ParmValue = c.SelectedValue;
            }
        }

        /// <summary>
        /// SetValue writes the stored value's text; a read trims, so "  A12 " is stored as "A12".
        /// </summary>
        protected virtual void ProcessValue_TextBox(Control ctl, ControlDirectrion direction)
        {
            TextBox c = ctl as TextBox;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                ctl.Text = o.ParmValue.ToString();
            }
            else
            {
                o.ParmValue = ctl.Text.Trim();
            }
        }
        protected virtual void ProcessValue_ComboBox(Control ctl, ControlDirectrion direction)
        {
            ComboBox c = ctl as ComboBox;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            // With no selected value, as in an unbound combo box, the stored value is shown as
            // text, and a non-string value gives null text; otherwise it selects the matching
            // item. A read likewise takes SelectedValue if present, else the typed text.
            if (direction == ControlDirectrion.SetValue)
            {
                if (null == c.SelectedValue)
                {
                    c.Text = o.ParmValue as string;
                }
                else
                {
                    c.SelectedValue = o.ParmValue;
                }
            }
            else
            {
                if (null == c.SelectedValue)
                {
                    o.ParmValue = c.Text;
                }
                else
                {
                    o.ParmValue = c.SelectedValue;
                }
            }
        }
        protected virtual void ProcessValue_DateTimePicker(Control ctl, ControlDirectrion direction)
        {
            DateTimePicker c = ctl as DateTimePicker;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                // Null, DBNull and text that does not parse as a date all leave the picker's
                // current value.
                if (o.ParmValue == null || DBNull.Value == o.ParmValue)
                    return;
                DateTime tmpDate;
                if (DateTime.TryParse(o.ParmValue.ToString(), out tmpDate))
                {
                    // A value below MinDate, such as the month start BindControl sets for
                    // billdate, makes the assignment throw. The catch lowers MinDate to 1900-01-01
                    // and retries, so with MinDate 2020-03-01 a stored 2019-12-15 fails once and
                    // then succeeds.
                    try
                    {
                        c.Value = tmpDate;
                    }
                    catch
                    {
                        c.MinDate = Convert.ToDateTime("1900-01-01");
                        c.Value = tmpDate;
                    }
                }
            }
            else
            {
                // The stored value is whatever MyFormater.GetShortDate returns, not the DateTime
                // itself.
                o.ParmValue = MyFormater.GetShortDate(c.Value);
            }
        }
        protected virtual void ProcessValue_NumericUpDown(Control ctl, ControlDirectrion direction)
        {
            NumericUpDown c = ctl as NumericUpDown;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                // DBNull becomes 0, and other values go through Convert.ToDecimal, which also
                // gives 0 for null. A value outside Minimum..Maximum makes the assignment throw.
                c.Value = DBNull.Value == o.ParmValue ? 0m : Convert.ToDecimal(o.ParmValue);
            }
            else
            {
                o.ParmValue = c.Value;
            }
        }
        protected virtual void ProcessValue_CheckBox(Control ctl, ControlDirectrion direction)
        {
            CheckBox c = ctl as CheckBox;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                // Checked only for a non-DBNull value that Convert.ToBoolean reads as true, such
                // as true or byte 1; null gives false.
                c.Checked = DBNull.Value != o.ParmValue && Convert.ToBoolean(o.ParmValue);
            }
            else
            {
                // Written back as byte 1 or 0, whereas the radio-button handler writes a bool.
                o.ParmValue = c.Checked ? (byte)1 : (byte)0;
            }
        }
        protected virtual void ProcessValue_RadioButton(Control ctl, ControlDirectrion direction)
        {
            RadioButton c = ctl as RadioButton;
            if (null == c) return;
            BillHeaderParmObject o = null;
            Parms.PramList.TryGetValue(ctl.Tag.ToString(), out o);
            if (null == o) return;
            if (direction == ControlDirectrion.SetValue)
            {
                c.Checked = DBNull.Value != o.ParmValue && Convert.ToBoolean(o.ParmValue);
            }
            else
            {
                o.ParmValue = c.Checked;
            }
        }

        /// <summary>
        /// When SetControlData or GetControlData is given null, it uses this row, so a row passed
        /// once is reused by later calls.
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }
        /// <summary>
        /// Every parameter is overwritten from the row column of the same name, even when no
        /// control carries its tag, so the row needs a column for each key. A row must have been
        /// supplied now or earlier. Only after that is the value pushed onto the matching control.
        /// </summary>
        public virtual void SetControlData(DataRow inputRow)
        {
            if (null != inputRow)
            {
                CurrentRow = inputRow;
            }
            foreach (string s in Parms.PramList.Keys)
            {
                BillHeaderParmObject o = null;
                Parms.PramList.TryGetValue(s, out o);
                if (null == o) continue;
                o.ParmValue = CurrentRow[s];

                Control ctl = FindControl(this, s);
                if (null == ctl) continue;
                ProcessControls(ctl, ControlDirectrion.SetValue);
            }
        }
        /// <summary>
        /// Copies parameter values into the row without reading the controls, so edits reach the
        /// row only after MakeResults. Parameters whose control was never found are written too.
        /// </summary>
        public virtual void GetControlData(DataRow outputRow)
        {
            if (null != outputRow)
            {
                CurrentRow = outputRow;
            }
            foreach (string s in Parms.PramList.Keys)
            {
                BillHeaderParmObject o = null;
                Parms.PramList.TryGetValue(s, out o);
                if (null == o) continue;
                CurrentRow[s] = o.ParmValue;
            }
        }

        /// <summary>
        /// 将指定ID字符串所列的控件设置为只读或只操作状态
        /// </summary>
        /// <param name="exStr"></param>
        /// <param name="exFlag"></param>
        public void SetControlExclude(string exStr, bool exFlag)
        {
            SetControlExclude(this, exStr, exFlag);
        }

        /// <summary>
        /// exStr is a comma-separated tag list, or "$ALL" in any case for every control; exFlag
        /// true makes the chosen controls editable and false locks them. Wrapping the list in
        /// commas makes whole tags match: "a,b" becomes ",a,b,", a control tagged "b" is tested as
        /// ",b,", and a tag "ab" does not match. Matching ignores case.
        /// </summary>
        public static void SetControlExclude(Control ctls, string exStr, bool exFlag)
        {

            if (exStr == null || exStr.Trim() == "") return;
            if (exStr.ToUpper() != "$ALL")
            {
                if (exStr.Substring(0, 1) != ",") exStr = "," + exStr;
                if (exStr.Substring(exStr.Length - 1, 1) != ",") exStr += ",";
            }
            for (int i = 0; i < ctls.Controls.Count; i++)
            {
                Control ctl = ctls.Controls[i];
                // A control with no tag gives ",,", which matches only a list with an empty item
                // such as "a,,b".
                string s = "," + ctl.Tag + ",";
                if (exStr.ToUpper() == "$ALL" || exStr.ToUpper().Contains(s.ToUpper()))
                {
                    // Text boxes get ReadOnly instead of Enabled, so locked text can still be
                    // selected; the other listed types are disabled.
                    if (ctl is TextBox)
                    {
                        ((TextBox)ctl).ReadOnly = !exFlag;
                    }
                    else if (ctl is ComboBox)
                    {
                        ((ComboBox)ctl).Enabled = exFlag;
                    }
                    else if (ctl is DateTimePicker)
                    {
                        ((DateTimePicker)ctl).Enabled = exFlag;
                    }
                    else if (ctl is NumericUpDown)
                    {
                        ((NumericUpDown)ctl).Enabled = exFlag;
                    }
                    else if (ctl is CheckBox)
                    {
                        ((CheckBox)ctl).Enabled = exFlag;
                    }
                    else if (ctl is RadioButton)
                    {
                        ((RadioButton)ctl).Enabled = exFlag;
                    }
                    else if (ctl is IPickerControl)
                    {
                        ctl.Enabled = exFlag;
                    }
                }
                // Children of every control are searched, whether or not it matched. The list
                // passed down already starts and ends with a comma, so it is not wrapped again.
                if (ctl.Controls.Count > 0)
                {
                    SetControlExclude(ctl, exStr, exFlag);
                }
            }
        }

        private void BillHeadControlBase_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
