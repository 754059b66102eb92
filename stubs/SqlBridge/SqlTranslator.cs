// Stand-in (see SqlBridgeFactory): rewrites the T-SQL and Jet SQL that the programs send into SQLite's dialect.
using System.Text.RegularExpressions;

namespace SqlBridge
{
    public static class SqlTranslator
    {
        private static readonly Regex Top = new Regex(@"\bselect\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex GetDate = new Regex(@"\bgetdate\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Dbo = new Regex(@"\bdbo\.", RegexOptions.IgnoreCase);
        private static readonly Regex JetDate = new Regex(@"#(\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{2}(:\d{2})?)?)#");
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);

        /// <summary>
        /// select top n ... becomes select ... limit n (for a statement of one select); getdate() the local time;
        /// dbo.table the table; Jet's #yyyy-mm-dd# a date literal; isnull( ifnull(.
        /// </summary>
        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            Match top = Top.Match(sql);
            if (top.Success)
            {
                sql = sql.Remove(top.Index, top.Length).Insert(top.Index, "select ").TrimEnd(' ', '\r', '\n', '\t', ';')
                    + " limit " + top.Groups[1].Value;
            }
            sql = GetDate.Replace(sql, "datetime('now','localtime')");
            sql = Dbo.Replace(sql, "");
            sql = JetDate.Replace(sql, "'$1'");
            return IsNull.Replace(sql, "ifnull(");
        }
    }
}
