/*
 * A property-grid drop-down editor for store values. Each edit creates a
 * StorePropertyChooseControl loaded with the data from SetData, preselects the current value,
 * shows it through the editor service, and returns the user's pick.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 属性表格中店仓的下拉编辑器：在StorePropertyChooseControl中选择，值为"[编号]名称"或"[$ALL]所有店仓"
    /// </summary>
    public class StorePropertyEditor : UITypeEditor
    {
        private MyStoreData _data;

        /// <summary>
        /// 是否显示全部信息
        /// </summary>
        public bool IsShowFull { get; set; }

        public MyStoreData StoreData
        {
            get { return _data; }
        }

        public void SetData(MyStoreData data)
        {
            _data = data;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService svc = null == provider ? null
                : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // When the host offers no editor service, the value passes through unchanged.
            if (null == svc) return value;
            using (StorePropertyChooseControl ctl = new StorePropertyChooseControl())
            {
                ctl.SvrObj = svc;
                ctl.IsShowFull = IsShowFull;
                ctl.SetData(_data);
                ctl.DoRefresh(false);
                ctl.SelectedResult = Convert.ToString(value);
                // This call returns only after the drop-down closes, which is why SelectedResult
                // is read next.
                svc.DropDownControl(ctl);
                string result = ctl.SelectedResult;
                // An empty selection leaves the property at its old value.
                return string.IsNullOrEmpty(result) ? value : result;
            }
        }
    }
}
