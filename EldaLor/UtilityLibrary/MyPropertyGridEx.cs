/*
 * Shows a list of CustomProperty items in a PropertyGrid with no real class behind them.
 * CustomPropertyCollection holds the items. ShowCustomProperties and Refresh wrap the collection
 * in a new CustomPropertyObject, whose GetProperties returns one CustomPropertyDescriptor per
 * visible item. Each descriptor reads and writes the item's Value directly, supplies a
 * ChoicesConverter when the item has Choices, and returns the item's CustomEditor when one is set.
 * The grid also turns off child scaling and re-enables its form's owned forms after it becomes
 * visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 属性表格：显示Item中的自定义属性项(CustomProperty)，按分类、说明，下拉选项与自定义编辑器编辑其值
    /// </summary>
    public class MyPropertyGridEx : PropertyGrid
    {
        private readonly CustomPropertyCollection item = new CustomPropertyCollection();
        private bool showCustom;
        private Label docTitle;
        private Label docDescription;
        private ToolStrip toolStrip;

        public MyPropertyGridEx()
        {
            // The inner ToolStrip is found by a depth-first search of the child controls; if none
            // exists, a detached ToolStrip is used so the property never returns null.
            toolStrip = FindChild<ToolStrip>(this) ?? new ToolStrip();
            docTitle = new Label();
            docDescription = new Label();
        }

        public CustomPropertyCollection Item
        {
            get { return item; }
        }

        /// <summary>
        /// 显示Item中的属性项
        /// </summary>
        public bool ShowCustomProperties
        {
            get { return showCustom; }
            set
            {
                showCustom = value;
                // A new wrapper is built each time, so the grid reads the current items again;
                // setting false clears the selection.
                SelectedObject = value ? new CustomPropertyObject(item) : null;
            }
        }

        public Label DocCommentTitle
        {
            get { return docTitle; }
        }

        public Label DocCommentDescription
        {
            get { return docDescription; }
        }

        public Image DocCommentImage { get; set; }

        public new ToolStrip ToolStrip
        {
            get { return toolStrip; }
        }

        /// <summary>
        /// 重新显示Item中的属性项
        /// </summary>
        public override void Refresh()
        {
            // Wrapping the collection again before the base refresh makes the grid read Item anew,
            // including items added or removed since the last display.
            if (showCustom) SelectedObject = new CustomPropertyObject(item);
            base.Refresh();
        }

        /// <summary>
        /// 表格自己的子控件随表格的大小排列：Mono按字体缩放窗口时再缩放它们，值列会超出表格，下拉按钮就看不到了
        /// </summary>
        protected override bool ScaleChildren
        {
            get { return false; }
        }

        /// <summary>
        /// Mono模态显示对话框时禁用其他所有窗口，也禁用了对话框拥有的、表格上次用过的下拉窗口：对话框显示后重新启用它们
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // BeginInvoke runs EnableDropDowns later on the UI thread, after the visibility change
            // has finished; it needs a created handle, so the call is skipped without one.
            if (Visible && IsHandleCreated) BeginInvoke((MethodInvoker)EnableDropDowns);
        }

        private void EnableDropDowns()
        {
            Form form = FindForm();
            if (null == form) return;
            foreach (Form owned in form.OwnedForms)
            {
                // Switching Enabled off and then on leaves every form owned by the hosting form
                // enabled, whether or not it was disabled before.
                owned.Enabled = false;
                owned.Enabled = true;
            }
        }

        private static T FindChild<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                // A child is checked before its descendants and before the next sibling, so the
                // first match in depth-first order wins.
                if (c is T) return (T)c;
                T found = FindChild<T>(c);
                if (null != found) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// 属性项集合：按键取项，没有时为null
    /// </summary>
    public class CustomPropertyCollection : IEnumerable<CustomProperty>
    {
        private readonly List<CustomProperty> list = new List<CustomProperty>();

        public int Count
        {
            get { return list.Count; }
        }

        public CustomProperty this[int index]
        {
            get { return list[index]; }
        }

        public CustomProperty this[string key]
        {
            // Returns the first item with the key, or null; Add does not keep keys unique.
            get { return list.Find(p => p.Key == key); }
        }

        public int Add(CustomProperty p)
        {
            list.Add(p);
            // Returns the new item's index, which is its position in the list.
            return list.Count - 1;
        }

        public int Add(string key, string name, object value, bool readOnly, string category, string description, bool visible)
        {
            return Add(new CustomProperty(key, name, value, readOnly, category, description, visible));
        }

        public void RemoveKey(string key)
        {
            // Removes every item with the key; an unknown key removes nothing.
            list.RemoveAll(p => p.Key == key);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator<CustomProperty> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>
    /// 把属性项集合作为一个对象的属性交给PropertyGrid
    /// </summary>
    internal class CustomPropertyObject : ICustomTypeDescriptor
    {
        private readonly CustomPropertyCollection items;

        public CustomPropertyObject(CustomPropertyCollection items)
        {
            this.items = items;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (CustomProperty p in items)
                if (p.Visible) props.Add(new CustomPropertyDescriptor(p));
            return new PropertyDescriptorCollection(props.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
        public string GetClassName() { return GetType().Name; }
        public string GetComponentName() { return null; }
        public TypeConverter GetConverter() { return new TypeConverter(); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
    }

    internal class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly CustomProperty prop;

        public CustomPropertyDescriptor(CustomProperty prop)
            : base(string.IsNullOrEmpty(prop.Key) ? prop.Name : prop.Key, new Attribute[] {
                new CategoryAttribute(prop.Category ?? ""), new DescriptionAttribute(prop.Description ?? ""),
                new DisplayNameAttribute(prop.Name ?? "") })
        {
            this.prop = prop;
        }

        public override Type ComponentType { get { return typeof(CustomPropertyObject); } }
        public override bool IsReadOnly { get { return prop.IsReadOnly; } }
        /// <summary>
        /// The type comes from the current value, so a value of 5 gets Int32 editing; a null value
        /// is treated as a string.
        /// </summary>
        public override Type PropertyType { get { return null == prop.Value ? typeof(string) : prop.Value.GetType(); } }
        public override string DisplayName { get { return prop.Name; } }
        public override string Category { get { return prop.Category; } }
        public override string Description { get { return prop.Description; } }
        public override bool CanResetValue(object component) { return true; }
        public override object GetValue(object component) { return prop.Value; }
        /// <summary>
        /// Reset restores the value given to the CustomProperty constructor, or null for items made
        /// with the parameterless one.
        /// </summary>
        public override void ResetValue(object component) { prop.Value = prop.DefaultValue; }
        /// <summary>
        /// OnValueChanged notifies handlers registered on this descriptor after the item has been
        /// updated.
        /// </summary>
        public override void SetValue(object component, object value) { prop.Value = value; OnValueChanged(component, EventArgs.Empty); }
        /// <summary>
        /// The grid marks values that differ from the default as modified, typically shown in bold.
        /// </summary>
        public override bool ShouldSerializeValue(object component) { return !Equals(prop.Value, prop.DefaultValue); }

        public override TypeConverter Converter
        {
            get
            {
                // A new converter is made on each call; items with Choices get a closed drop-down
                // list instead of the value type's own converter.
                if (null != prop.Choices) return new ChoicesConverter(prop.Choices);
                return base.Converter;
            }
        }

        public override object GetEditor(Type editorBaseType)
        {
            // The custom editor is offered only for UITypeEditor requests; other editor kinds use
            // the base lookup.
            if (null != prop.CustomEditor && editorBaseType == typeof(UITypeEditor)) return prop.CustomEditor;
            return base.GetEditor(editorBaseType);
        }
    }

    internal class ChoicesConverter : StringConverter
    {
        private readonly CustomChoices choices;

        public ChoicesConverter(CustomChoices choices)
        {
            this.choices = choices;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Exclusive standard values make the drop-down a closed list, so the user cannot type a
        /// value outside Items.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(choices.Items);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Any input becomes its string form, and null becomes an empty string because
            // Convert.ToString returns string.Empty for a null object.
            return Convert.ToString(value);
        }
    }
}
