/*
 * A supplier picker whose text has the form "[id]name". Data comes in through SetData. Before the
 * drop-down opens, InitializeDropDownControl runs that data through UserDataPriProcessor with
 * ProvidePri, fills the drop-down, and selects the grid row whose first cell holds the id in the
 * current text. ReturnValue splits the chosen text back into ProvideId and ProvideName. The
 * SelectedValue setter looks an id up in SharedData.DataProvide and sets the text and both fields
 * together.
 */
using System;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 供应商选择器，文本为“[编号]名称”，如“[P01]江南面料”
    /// </summary>
    public class ProvideControl : PickerBase<string, ProvideSelectControl>
    {
        public IPickerControl pickerCon;
        public bool IfFullVisible = true;
        public UserProvideDataPri ProvidePri = UserProvideDataPri.None;
        /// <summary>
        /// While this is null, the processor's own initial providedata is passed to the drop-down.
        /// </summary>
        private MyProvideData _data = null;
        private string _provideid = "";
        private string _providename = "";

        public ProvideControl()
        {
            // Appearance is set through the IPickerControl reference to this same object.
            pickerCon = this;
            pickerCon.Appearance = PickerAppearance.Default;
        }

        public string ProvideId
        {
            get { return _provideid; }
        }

        public string ProvideName
        {
            get { return _providename; }
        }

        public void SetData(MyProvideData inputData)
        {
            _data = inputData;
        }

        protected override string GetDefaultValue()
        {
            return "";
        }

        protected override void InitializeDropDownControl(ProvideSelectControl control)
        {
            if (null == control) return;
            control.checkAll.Visible = this.IfFullVisible;
            // 数据按ProvidePri经权限处理后交给下拉（处理器返回的是副本）
            UserDataPriProcessor proc = new UserDataPriProcessor();
            if (null != _data) proc.providedata = _data;
            proc.ProvidePri = this.ProvidePri;
            control.SetData(proc.providedata);
            control.DoRefresh(false);
            // For "[P01]江南面料", pos is 4 and the id is Substring(1, 3) = "P01". A ']' at index 0 or
            // no ']' at all skips the row search.
            int pos = this.Text.IndexOf("]");
            if (pos > 0)
            {
                string id = this.Text.Substring(1, pos - 1);
                // Compares the id with column 0 of each grid row and selects the first row that
                // matches.
                for (int i = 0; i < control.myDataGridView1.Rows.Count; i++)
                {
                    if (id == control.myDataGridView1[0, i].Value.ToString())
                    {
                        control.myDataGridView1.CurrentCell = control.myDataGridView1.Rows[i].Cells[0];
                        break;
                    }
                }
                // The all-suppliers text ticks the check box instead of relying on a matching grid
                // row.
                if (this.Text.Trim() == "[$ALL]所有供应商") control.checkAll.Checked = true;
            }
        }

        protected override void ReturnValue()
        {
            int pos = this.Text.IndexOf("]");
            // Text must start with '[' and contain ']'. Anything else clears both fields.
            if (!this.Text.StartsWith("[") || pos < 0)
            {
                _provideid = "";
                _providename = "";
                return;
            }
            // Neither part is trimmed here. "[P01]江南面料" gives id "P01" and name "江南面料".
            _provideid = this.Text.Substring(1, pos - 1);
            _providename = this.Text.Substring(pos + 1);
        }

        /// <summary>
        /// 选择的供应商编号；按编号赋值时显示其名称，编号不存在时清空
        /// </summary>
        public string SelectedValue
        {
            get
            {
                // "[P01]江南面料" splits into "", "P01" and "江南面料", so index 1 is the id. Text with no
                // bracket stays one piece and yields an empty string.
                string[] strs = Value.Split(new char[] { '[', ']' });
                return strs.Length > 1 ? strs[1].Trim() : string.Empty;
            }
            set
            {
                // An empty id and design-time assignment change nothing, so assigning "" does not
                // clear the picker.
                if (DesignMode || string.IsNullOrEmpty(value)) return;
                MyProvideData.TDefProvideRow row = SharedData.DataProvide.TDefProvide.FindByProvideId(value);
                if (null != row)
                {
                    Value = "[" + value + "]" + row.ProvideName;
                    _provideid = value;
                    _providename = row.ProvideName;
                }
                else
                {
                    // An unknown id clears the text, but ProvideId and ProvideName keep their
                    // previous values.
                    Value = string.Empty;
                }
            }
        }
    }
}
