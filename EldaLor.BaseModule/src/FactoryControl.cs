/*
 * A drop-down picker whose text holds a factory as "[id]name". When the drop-down opens,
 * InitializeDropDownControl fills the FactorySelectControl with factory data passed through
 * UserDataPriProcessor with FactoryPri and selects the row matching the current text. ReturnValue
 * parses the chosen text back into FactoryId and FactoryName. The SelectedValue setter goes the
 * other way, looking an id up in SharedData.DataFactory to build the text. Call SetData before the
 * drop-down opens for supplied data to take effect.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class FactoryControl : PickerBase<string, FactorySelectControl>
    {
        /// <summary>
        /// Optional data from SetData; while null, the processor's own FactoryData is used.
        /// </summary>
        private MyFactoryData _data = null;
        public IPickerControl pickerCon;
        /// <summary>
        /// Shows or hides the check-all box on each drop-down initialization.
        /// </summary>
        public bool IfFullVisible = true;
        private string _factoryid = "";
        private string _factoryname = "";
        /// <summary>
        /// Passed to the processor every time the drop-down is initialized.
        /// </summary>
        public UserFactoryDataPri FactoryPri = UserFactoryDataPri.None;
        private IContainer components = null;

        public FactoryControl()
        {
            InitializeComponent();
            // The picker is reached through the IPickerControl interface to set Appearance.
            pickerCon = this;
            pickerCon.Appearance = PickerAppearance.Default;
        }

        public string FactoryId
        {
            get { return _factoryid; }
        }
        public string FactoryName
        {
            get { return _factoryname; }
        }
        public void SetData(MyFactoryData inputData)
        {
            _data = inputData;
        }
        protected override string GetDefaultValue()
        {
            return "";
        }

        protected override void InitializeDropDownControl(FactorySelectControl control)
        {
            if (null == control) return;
            control.checkAll.Visible = this.IfFullVisible;
            UserDataPriProcessor proc = new UserDataPriProcessor();
            if (null != _data) proc.FactoryData = _data;
            proc.FactoryPri = this.FactoryPri;
            // The grid is filled from whatever proc.FactoryData returns after data and privilege
            // level are assigned.
            control.SetData(proc.FactoryData);
            control.DoRefresh(false);
            if (!string.IsNullOrEmpty(this.Text))
            {
                string factoryId = "";
                // When Text contains a ']' past the first character, "[F01]Main" gives "F01".
                // This selects the matching grid row.
                int closeIndex = this.Text.IndexOf("]");
                if (closeIndex > 0) factoryId = this.Text.Substring(1, closeIndex - 1);
                for (int i = 0; i < control.myDataGridView1.Rows.Count; i++)
                {
                    // Compares against the first grid column; the first matching row wins.
                    if (factoryId == control.myDataGridView1[0, i].Value.ToString())
                    {
                        control.myDataGridView1.CurrentCell = control.myDataGridView1.Rows[i].Cells[0];
                        break;
                    }
                }
                // The all-factories text also ticks the check-all box.
                if (this.Text.Trim() == ("[$ALL]所有工厂")) control.checkAll.Checked = true;
            }
        }

        protected override void ReturnValue()
        {
            try
            {
                // Text that is not in "[id]name" form throws here and clears the id and name.
                _factoryid = this.Text.Substring(1, this.Text.IndexOf("]") - 1);
                // Example: "[F01]Main" gives id "F01" and name "Main".
                _factoryname = this.Text.Substring(this.Text.IndexOf("]") + 1);
            }
            catch
            {
                _factoryid = "";
                _factoryname = "";
            }
        }

        public string SelectedValue
        {
            get
            {
                string rstr = string.Empty;
                // Reads Value, not the cached id; "[F01] Main" returns "F01", and text without
                // brackets returns an empty string.
                string[] strs = Value.Split(new char[] { '[', ']' });
                if (strs.Length > 1) rstr = strs[1].Trim();
                return rstr;
            }
            set
            {
                // Ignored in the designer and for null or empty input, so the current Value stays.
                if (DesignMode) return;
                if (string.IsNullOrEmpty(value)) return;
                string id = value;
                MyFactoryData.TDefFactoryRow row = SharedData.DataFactory.TDefFactory.FindByFactoryId(id);
                if (null != row)
                {
                    Value = "[" + id + "]" + row.FactoryName;
                    this._factoryid = id;
                    this._factoryname = row.FactoryName;
                }
                else
                {
                    // An unknown id clears Value but leaves the cached id and name unchanged.
                    Value = string.Empty;
                }
            }
        }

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
            components = new Container();
        }
    }
}
