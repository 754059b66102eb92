/*
 * Base classes for strongly typed DataTables and DataRows. A derived table passes its name, key
 * columns and column list to the protected constructor, which builds the columns and primary key.
 * The GetRowType and NewRowFromBuilder overrides make every row the table creates a TRow, so the
 * indexer and key lookup can cast without checks. TypedDataRow gives derived rows a Get helper
 * that converts column values and refuses DBNull.
 */
using System;
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 强类型表的基类：行为TRow，可按序号取行，可按主键查找；
    /// 构造时只建调用方用到的列，其余列在填充数据时按数据库结果自动加上
    /// </summary>
    public class TypedDataTable<TRow> : DataTable where TRow : DataRow
    {
        public TypedDataTable()
        {
        }

        /// <param name="tableName">表名</param>
        /// <param name="keyColumns">主键列，逗号隔开</param>
        /// <param name="columns">列：列名后可跟列类型，未跟类型的为字符串列</param>
        protected TypedDataTable(string tableName, string keyColumns, params object[] columns)
            : base(tableName)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                Type type = typeof(string);
                if (i + 1 < columns.Length && columns[i + 1] is Type)
                {
                    type = (Type)columns[i + 1];
                }
                if (columns[i] is string)
                {
                    Columns.Add((string)columns[i], type);
                }
            }
            // Key names are split on commas without trimming, so a space after a comma becomes
            // part of the column name.
            string[] keys = keyColumns.Split(',');
            DataColumn[] pk = new DataColumn[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                pk[i] = Columns[keys[i]];
            }
            PrimaryKey = pk;
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        /// <summary>
        /// Values go in primary-key order; returns null when no row matches.
        /// </summary>
        protected TRow FindByKey(params object[] keys)
        {
            return (TRow)Rows.Find(keys);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // Requires TRow to have a public constructor taking a DataRowBuilder.
            return (TRow)Activator.CreateInstance(typeof(TRow), builder);
        }

        protected override DataTable CreateInstance()
        {
            // Used when the table is cloned or copied, so copies keep the derived type; the
            // derived class needs a public parameterless constructor.
            return (DataTable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// 强类型行的基类：按列名取值，空值时抛出StrongTypingException
    /// </summary>
    public class TypedDataRow : DataRow
    {
        public TypedDataRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        protected T Get<T>(string column)
        {
            object value = this[column];
            if (value is DBNull)
            {
                throw new StrongTypingException("表“" + Table.TableName + "”中列“" + column + "”的值为 DBNull。");
            }
            // Convert.ChangeType converts between convertible types, e.g. a stored Int32 to long
            // for Get<long>.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
