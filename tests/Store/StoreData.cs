/*
 * Helpers shared by the store and transfer tests. Insert builds a parameterized insert from name
 * and value pairs, Receipt uses it to write one paid receipt across three tables, and Query reads
 * the store database. OpenMenu and Call drive the main window and its forms through reflection.
 * Insert, Receipt and Query all go through OleDbHelp.Db.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pos.ClientDataAccess;
using MainForm = EldaLor.UIFramework.MainForm;

namespace Program.Tests.Store
{
    /// <summary>
    /// Rows for the store database, and opening a navigation-menu entry of the main window.
    /// </summary>
    public static class StoreData
    {
        /// <summary>Inserts a row: pairs of column name and value.</summary>
        public static void Insert(string table, params object[] nameValues)
        {
            // Arguments come in name, value pairs, and an odd trailing item is dropped by the
            // integer division. For example, ("a", 1, "b", 2) gives names a,b, marks @p0,@p1 and
            // values 1,2.
            string[] names = new string[nameValues.Length / 2];
            string[] marks = new string[names.Length];
            object[] values = new object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = (string)nameValues[2 * i];
                marks[i] = "@p" + i;
                values[i] = nameValues[2 * i + 1];
            }
            // Table and column names go into the SQL text; only the values are passed as
            // parameters.
            OleDbHelp.Db.ExecuteNonQuery("insert into " + table + " (" + string.Join(",", names) + ") values (" + string.Join(",", marks) + ")",
                CommandType.Text, values);
        }

        /// <summary>A paid receipt of one cash line per sku (price 100) by the operator on the date.</summary>
        public static void Receipt(string refNo, DateTime date, string opr, params string[] skus)
        {
            // Totals follow the sku count: three skus give t_qty 3, t_amount and payamount 300,
            // and a single cash payment line of 300.
            Insert("td_saled", "ref_no", refNo, "post_date", date.ToString("yyyy-MM-dd"), "t_qty", skus.Length, "t_amount", 100 * skus.Length,
                "payamount", 100 * skus.Length, "opr", opr, "op_date", date.ToString("yyyy-MM-dd 10:00:00"), "remark", "");
            for (int i = 0; i < skus.Length; i++)
            {
                // style is the first five characters of the sku, so every sku passed in needs at
                // least five characters or Substring throws.
                Insert("td_saled_dt", "ref_no", refNo, "line", i + 1, "sku", skus[i], "style", skus[i].Substring(0, 5), "qty", 1,
                    "price", 100, "discount", 1, "fprice", 100, "amount", 100, "TicketDisc", 0);
            }
            Insert("td_saled_dt1", "ref_no", refNo, "line", 1, "payway", "01", "describ", "现金", "paynum", 100 * skus.Length, "PrePayId", "");
        }

        public static DataTable Query(string sql, params object[] parms)
        {
            DataTable table = new DataTable();
            OleDbHelp.Db.FillData(sql, CommandType.Text, table, parms);
            return table;
        }

        /// <summary>Double-clicks the navigation-menu entry of that name.</summary>
        public static Func<MainForm, bool> OpenMenu(string entry)
        {
            return m =>
            {
                TreeView tree = FormDriver.Get<TreeView>(m.navfrm, "treeMenu");
                // Searches the whole tree depth first. First throws if no node has that text.
                TreeNode node = All(tree.Nodes).First(n => n.Text == entry);
                // Calls the TreeView's protected OnNodeMouseDoubleClick with a left-button,
                // two-click event, which raises NodeMouseDoubleClick as a real double click would.
                Call(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                return true;
            };
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Pre-order: each node is returned before its children.
                yield return node;
                foreach (TreeNode child in All(node.Nodes)) yield return child;
            }
        }

        /// <summary>Calls a private or protected method of a form, as its button or event handler would run.</summary>
        public static object Call(object owner, string method, params object[] args)
        {
            // Walks from the runtime type up through its base types using DeclaredOnly, so a
            // private method declared in a base class is still found. The most derived declaration
            // wins; if one type has several overloads of that name, GetMethod throws
            // AmbiguousMatchException.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (mi != null) return mi.Invoke(owner, args);
            }
            // Reached only when no type in the chain declares the method; the exception message
            // carries the method name.
            throw new ArgumentException(method);
        }
    }
}
