/*
 * A base form that reapplies localized resources at runtime. ApplyLanguageResource loads the
 * resources for the concrete form type and applies the "$this" entries to the form itself. It then
 * walks every control depth-first, applying the entries keyed by each control's Name.
 */
using EldaLor.ModuleItfs;
using System.Windows.Forms;
using System.ComponentModel;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 多语言公用窗口基类
    /// </summary>
    public class LanguageFormBase : Form, ILanguage
    {
        private System.ComponentModel.IContainer components = null;

        public LanguageFormBase()
        {
            InitializeComponent();
        }

        #region ILanguage 成员

        public void ApplyLanguageResource()
        {
            // GetType() returns the derived form's type, so the resources come from the subclass
            // and not from this base class.
            ComponentResourceManager cr = new ComponentResourceManager(this.GetType());

            //强制转换窗口语言
            cr.ApplyResources(this, "$this");

            //遍历窗口其他控件转换非数据绑定属性
            foreach (Control control in this.Controls)
            {
                cr.ApplyResources(control, control.Name);
                ApplyChildResources(cr, control);
            }
        }

        /// <summary>
        /// Recursion reaches controls nested inside panels or group boxes, which the form's own
        /// Controls collection does not list.
        /// </summary>
        private void ApplyChildResources(ComponentResourceManager cr, Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                cr.ApplyResources(child, child.Name);
                ApplyChildResources(cr, child);
            }
        }

        #endregion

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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "LanguageFormBase";
        }
    }
}
