/*
 * Turns a query item's Value into a SQL-ready operand (ColValue) and comparison operator
 * (Operation), with the conversion chosen by ItemType. A caller sets ItemType and Value, and for
 * some types CustomEditor or dics, then calls MakeItemValue and reads ColName, Operation and
 * ColValue. Plain strings are quoted with embedded quotes doubled, and picker text of the form
 * "[id]name" is reduced to the quoted id. For stores, suppliers and factories, the all-items
 * choice expands into an "in" list built from the editor's loaded rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EldaLor.UtilityLibrary;
using System.Windows.Forms;
using EldaLor.CommonFunction;

namespace EldaLor.BaseModule
{
    public class CustomQueryProperty : CustomProperty
    {
        /// <summary>
        /// Selects the conversion branch in MakeItemValue; the String default wraps the value in
        /// single quotes.
        /// </summary>
        public BillQueryItemType ItemType = BillQueryItemType.String;
        public string ColName = string.Empty;
        /// <summary>
        /// Starts as "=" and is overwritten by the BillStatus, Store, Provide, Factory and VipType
        /// branches, so read it only after MakeItemValue.
        /// </summary>
        public string Operation = "=";
        public string ColValue = string.Empty;
        /// <summary>
        /// Maps numeric keys to display text; the VipType branch searches the values to replace
        /// display text with its key.
        /// </summary>
        public Dictionary<int, string> dics = new Dictionary<int, string>();
        public CustomQueryProperty()
        {
        }
        /// <summary>
        /// 实体类自身实现的处理方案，调用此方法从每个实体类中的Value转换为需要的内容
        /// </summary>
        public virtual void MakeItemValue()
        {
            // With a null Value, ColValue and Operation keep whatever they held before.
            if (null == this.Value)
                return;

            ColValue = this.Value.ToString();
            switch (ItemType)
            {
                case BillQueryItemType.String:
                    // Example: O'Neil becomes 'O''Neil'; doubling the inner quote keeps the
                    // literal closed.
                    ColValue = "'" + ColValue.Replace("'", "''") + "'";
                    break;

                case BillQueryItemType.Date:
                    // A Value that is not a DateTime keeps its plain ToString text, unquoted.
                    if (this.Value is DateTime)
                    {
                        ColValue = "'" + MyFormater.GetShortDate(Convert.ToDateTime(this.Value)) + "'";
                    }
                    break;
                case BillQueryItemType.BillStatus:
                    // Three separate checks against arrayStatus entries indexed by
                    // BillStatusValueSelection: Both clears Operation and uses int.MinValue, Yes
                    // gives ">= 1", No gives "< 0".
                    if (ColValue == BillQueryDefaultForm.arrayStatus[(int)BillStatusValueSelection.Both])
                    {
                        Operation = string.Empty;
                        ColValue = int.MinValue.ToString();
                    }
                    if (ColValue == BillQueryDefaultForm.arrayStatus[(int)BillStatusValueSelection.Yes])
                    {
                        Operation = ">=";
                        ColValue = "1";
                    }
                    if (ColValue == BillQueryDefaultForm.arrayStatus[(int)BillStatusValueSelection.No])
                    {
                        Operation = "<";
                        ColValue = "0";
                    }
                    break;
                case BillQueryItemType.Store:
                    // The all-stores text switches to an "in" list built from the
                    // StorePropertyEditor's store rows.
                    if (ColValue == "[$ALL]所有店仓")
                    {
                        Operation = "in";
                        StringBuilder sb = new StringBuilder();
                        StorePropertyEditor edit = CustomEditor as StorePropertyEditor;
                        if (edit != null && edit.StoreData != null)
                        {
                            // Example: stores S1 and S2 yield 'S1','S2', so ColValue becomes "
                            // ('S1','S2') ".
                            for (int i = 0; i < edit.StoreData.TDefStore.Count; i++)
                            {
                                sb.Append("'");
                                sb.Append(edit.StoreData.TDefStore[i].Store);
                                sb.Append("'");
                                if (i < edit.StoreData.TDefStore.Count - 1)
                                {
                                    sb.Append(",");
                                }
                            }
                        }
                        // With no editor, no data or no rows, the list becomes ('') so the "in"
                        // clause still has an operand.
                        if (sb.Length == 0) sb.Append("''");
                        ColValue = " (" + sb.ToString() + ") ";
                    }
                    else
                    {
                        Operation = "=";
                        // Example: "[S01]Main" splits into "", "S01", "Main", giving 'S01'; text
                        // without brackets gives one piece and stays unquoted.
                        string[] strs = ColValue.Split(new char[] { '[', ']' });
                        if (strs.Length > 1) ColValue = "'" + strs[1].Replace("'", "''") + "'";
                    }
                    break;

                case BillQueryItemType.Buyer:
                    break;

                case BillQueryItemType.Provide:
                    // Same scheme as the Store branch, using ProvideId from the
                    // ProvidePropertyEditor's rows.
                    if (ColValue == "[$ALL]所有供应商")
                    {
                        Operation = "in";
                        StringBuilder sb = new StringBuilder();
                        ProvidePropertyEditor edit = CustomEditor as ProvidePropertyEditor;
                        if (edit != null && edit.ProvideData != null)
                        {
                            for (int i = 0; i < edit.ProvideData.TDefProvide.Count; i++)
                            {
                                sb.Append("'");
                                sb.Append(edit.ProvideData.TDefProvide[i].ProvideId);
                                sb.Append("'");
                                if (i < edit.ProvideData.TDefProvide.Count - 1)
                                {
                                    sb.Append(",");
                                }
                            }
                        }
                        if (sb.Length == 0) sb.Append("''");
                        ColValue = " (" + sb.ToString() + ") ";
                    }
                    else
                    {
                        Operation = "=";
                        string[] strs = ColValue.Split(new char[] { '[', ']' });
                        if (strs.Length > 1) ColValue = "'" + strs[1].Replace("'", "''") + "'";
                    }
                    break;

                case BillQueryItemType.Factory:
                    // Same scheme again, using FactoryId from the FactoryPropertyEditor's rows.
                    if (ColValue == "[$ALL]所有工厂")
                    {
                        Operation = "in";
                        StringBuilder sb = new StringBuilder();
                        FactoryPropertyEditor edit = CustomEditor as FactoryPropertyEditor;
                        if (edit != null && edit.FactoryData != null)
                        {
                            for (int i = 0; i < edit.FactoryData.TDefFactory.Count; i++)
                            {
                                sb.Append("'");
                                sb.Append(edit.FactoryData.TDefFactory[i].FactoryId);
                                sb.Append("'");
                                if (i < edit.FactoryData.TDefFactory.Count - 1)
                                {
                                    sb.Append(",");
                                }
                            }
                        }
                        if (sb.Length == 0) sb.Append("''");
                        ColValue = " (" + sb.ToString() + ") ";
                    }
                    else
                    {
                        Operation = "=";
                        string[] strs = ColValue.Split(new char[] { '[', ']' });
                        if (strs.Length > 1) ColValue = "'" + strs[1].Replace("'", "''") + "'";
                    }
                    break;
                case BillQueryItemType.VipType:
                    if (ColValue == "[$ALL]所有VIP类型")
                    {
                        // All VIP types become "<> ''", matching any code other than the empty
                        // string.
                        Operation = "<>";
                        ColValue = "''";
                    }
                    else
                    {
                        Operation = "=";
                        // The first entry whose text equals ColValue supplies its key; with no
                        // match the display text stays, unquoted.
                        foreach (KeyValuePair<int, string> item in dics)
                        {
                            if (item.Value == ColValue)
                            {
                                ColValue = item.Key.ToString();
                                break;
                            }
                        }
                    }
                    break;
                // MatStore and MatProvide keep the raw text and leave Operation as it was.
                case BillQueryItemType.MatStore:
                    break;
                case BillQueryItemType.MatProvide:
                    break;

            }
        }
    }
}
