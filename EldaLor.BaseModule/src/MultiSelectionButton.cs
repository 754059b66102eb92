/*
 * A picker button with a string value whose drop-down is a MultiSelectionPickerUIControl. Public
 * fields set before the drop-down opens decide which checkbox buttons show, the column captions
 * and the source data; InitializeDropDownControl copies them into the control and turns its OK
 * click into PickerButtonOKEvent. The Selected properties read a value of the form "[id]name" and
 * return the raw value for anything else. SelectedValue's setter wraps plain values in brackets
 * when the checkbox button is hidden.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.CommonConfig;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class MultiSelectionButton : PickerBase<string, MultiSelectionPickerUIControl>
    {
        /// <summary>
        /// When null, the drop-down control is opened without calling DoRefresh.
        /// </summary>
        public DataTable InputData = null;
        public bool IsShowDropDown = true;
        public bool IsShowCheckBoxButton = true;
        public bool IsShowFullCheckBoxButton = true;

        public string CodeShowName = "代码";
        public string CodeNameShowName = "名称";
        public string CodeAllSelectedName = "所有";

        public MultiSelectionButton()
        {
            if (this.DesignMode)
                return;
            this.ValueChanged += new EventHandler(this.MyPickerButton_ValueChanged);
            this.IsDropSizable = true;
        }

        private void MyPickerButton_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Write-only shortcut that sets both checkbox flags to the same value.
        /// </summary>
        public bool IsShowBothCheckBoxButton
        {
            set
            {
                IsShowCheckBoxButton = IsShowFullCheckBoxButton = value;
            }
        }

        /// <summary>
        /// Keeps the current all-selected caption.
        /// </summary>
        public void InitShowName(string idCol, string nameCol)
        {
            InitShowName(idCol, nameCol, CodeAllSelectedName);
        }

        public void InitShowName(string idCol, string nameCol, string allCol)
        {
            CodeShowName = idCol;
            CodeNameShowName = nameCol;
            CodeAllSelectedName = allCol;
        }

        /// <summary>
        /// Builds an empty table with CodeChecked, Code, CodeName and an Order column whose new
        /// rows default to 0.
        /// </summary>
        public static DataTable GetInitialTable()
        {
            DataTable tbl = new DataTable("tbl");
            tbl.Columns.Add("CodeChecked", System.Type.GetType("System.Boolean"));
            tbl.Columns.Add("Code", System.Type.GetType("System.String"));
            tbl.Columns.Add("CodeName", System.Type.GetType("System.String"));
            DataColumn col = new DataColumn();
            col.ColumnName = "Order";
            col.DataType = System.Type.GetType("System.Int32");
            col.DefaultValue = 0;
            tbl.Columns.Add(col);
            return tbl;
        }

        protected override void ShowDropDown()
        {
            if (IsShowDropDown)
            {
                base.ShowDropDown();
            }
            else 
            {
                // With the drop-down disabled, a click reports OK at once without showing any
                // control.
                this.Raise_PickerButtonOKEvent();
            }
        }

        protected override string GetDefaultValue()
        {
            return "";
        }

        protected override void InitializeDropDownControl(MultiSelectionPickerUIControl control)
        {
            control.IsShowCheckBox = IsShowCheckBoxButton;
            control.IsShowFullCheckBox = IsShowFullCheckBoxButton;
            // Seeds the control's selection with the button's current value before handlers and
            // data are attached.
            control.SelectedResult.SetValue(base.Value);

            control.ButtonOKEvent += new EventHandler(control_ButtonOKEvent);
            control.InitShowName(CodeShowName,CodeNameShowName,CodeAllSelectedName);
            if (null != InputData)
            {
                control.DoRefresh(InputData);
            }
        }
        private void control_ButtonOKEvent(object sender, EventArgs e)
        {
            this.Raise_PickerButtonOKEvent();
        }
        public event EventHandler PickerButtonOKEvent;
        public void Raise_PickerButtonOKEvent()
        {
            if (null == PickerButtonOKEvent)
                return;
            // Calls from another thread go through Invoke, which blocks until the handlers finish
            // on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(PickerButtonOKEvent, new object[] { this, EventArgs.Empty });
            }
            else
            {
                PickerButtonOKEvent(this, EventArgs.Empty);
            }
        }

        public string SelectedId
        {
            get 
            {
                string ret = string.Empty;
                string meta = base.Value;
                string[] arr;
                // Splitting on brackets turns "[A01]Red" into "", "A01" and "Red"; any other piece
                // count, as for "A01", returns the whole value.
                arr = meta.Split(new char[] { '[', ']' });
                if (arr.Length == 3)
                    ret = arr[1].Trim();
                else
                    ret = base.Value;
                return ret;
            }
        }

        public string SelectedName
        {
            get
            {
                string ret = string.Empty;
                string meta = base.Value;
                string[] arr;
                // Same split as SelectedId; for "[A01]Red" the name part is "Red".
                arr = meta.Split(new char[] { '[', ']' });
                if (arr.Length == 3)
                    ret = arr[2].Trim();
                else
                    ret = base.Value;
                return ret;
            }
        }

        public string SelectedValue
        {
            get
            {
                string ret = string.Empty;
                string meta = base.Value;
                string[] arr;
                // Reads the same part as SelectedId.
                arr = meta.Split(new char[] { '[', ']' });
                if (arr.Length == 3)
                    ret = arr[1].Trim();
                else
                    ret = base.Value;
                return ret;
            }
            set 
            {
                if (this.DesignMode)
                    return;
                if (string.IsNullOrEmpty(value))
                {
                    base.Value = value;
                }
                else 
                {
                    string meta = value;
                    // Without the checkbox button the value is wrapped, so "A01" is stored as
                    // "[A01]"; that splits into "", "A01" and "", so it reads back as "A01".
                    if (this.IsShowCheckBoxButton)
                        base.Value = meta;
                    else
                        base.Value = this.ProcessValue(meta);
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how plain values are wrapped before storage.
        /// </summary>
        public virtual string ProcessValue(string value)
        {
            return "[" + value + "]";
        }

    }
}
