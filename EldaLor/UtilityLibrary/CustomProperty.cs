/*
 * Holds the data for one row of MyPropertyGridEx. CustomPropertyDescriptor reads the name,
 * category, description, read-only flag and value from it and writes the value back. Items with
 * Visible false are left out of the grid. Choices turns the value into a closed drop-down list,
 * CustomEditor replaces the value editor, and CustomChoices wraps the strings in that list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 属性表格(MyPropertyGridEx)中的一项：键、显示名、值、分类、说明，可选的下拉选项或自定义编辑器
    /// </summary>
    public class CustomProperty
    {
        public string Key = string.Empty;
        public string Name = string.Empty;
        public object Value;
        public object DefaultValue;
        public bool IsReadOnly;
        public string Category = string.Empty;
        public string Description = string.Empty;
        public bool Visible = true;
        /// <summary>
        /// 下拉选项：只能选其中之一
        /// </summary>
        public CustomChoices Choices;
        /// <summary>
        /// 自定义的值编辑器
        /// </summary>
        public UITypeEditor CustomEditor;
        public object Tag;

        public CustomProperty()
        {
        }

        public CustomProperty(string key, string name, object value, bool readOnly, string category, string description, bool visible)
        {
            Key = key;
            Name = name;
            Value = value;
            // The starting value doubles as the default: ResetValue copies it back, and
            // ShouldSerializeValue reports a change only when Value no longer equals it.
            DefaultValue = value;
            IsReadOnly = readOnly;
            Category = category;
            Description = description;
            Visible = visible;
        }
    }

    /// <summary>
    /// 属性项的下拉选项
    /// </summary>
    public class CustomChoices
    {
        private readonly string[] items;

        public CustomChoices(string[] items)
        {
            // A null array becomes an empty one, so Items is never null and the drop-down simply
            // offers no choices.
            this.items = items ?? new string[0];
        }

        public string[] Items
        {
            get { return items; }
        }
    }
}
