/*
 * Keeps a registry of bill-header fields keyed by name, each entry holding its type, whether it is
 * required, a display text and a value. AddParm builds a fresh entry whose value starts out null,
 * so callers assign ParmValue afterward.
 */
using System;
using System.Collections.Generic;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 单据表头的绑定项：按列名登记
    /// </summary>
    public class BillHeaderParmList
    {
        public Dictionary<string, BillHeaderParmObject> PramList = new Dictionary<string, BillHeaderParmObject>();

        /// <summary>
        /// 登记一项；同名的项被新的替换
        /// </summary>
        public void AddParm(string name, Type type, bool required, string text)
        {
            BillHeaderParmObject p = new BillHeaderParmObject();
            p.ParmType = type;
            p.IsRequired = required;
            p.Text = text;
            // The indexer is used instead of Add, so registering an existing name replaces the
            // entry rather than throwing.
            PramList[name] = p;
        }
    }

    /// <summary>
    /// 单据表头的一项：值、是否必填、显示名
    /// </summary>
    public class BillHeaderParmObject
    {
        public Type ParmType;
        public bool IsRequired;
        public object ParmValue { get; set; }
        public string Text = string.Empty;
    }
}
