// Stand-in (see SqlBridgeFactory): carries out T-SQL's "Exec <procedure> 'a','b',..." on SQLite, which has no stored
// procedures. The procedure's body is kept as data in the database, table TSysProcedure (ProcName, Body): SQLite
// statements that read the call's arguments as @p1, @p2, ... (as text).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlBridge
{
    internal static class ProcedureRunner
    {
        private static readonly Regex Exec = new Regex(@"^\s*exec(ute)?\s+(\[?dbo\]?\.)?\[?(\w+)\]?\s*(.*?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>True when the text is an Exec call; then name and arguments are set.</summary>
        public static bool TryParse(string sql, out string name, out List<string> args)
        {
            name = null;
            args = new List<string>();
            Match m = sql == null ? Match.Empty : Exec.Match(sql);
            if (!m.Success) return false;
            name = m.Groups[3].Value;
            string rest = m.Groups[4].Value;
            int i = 0;
            while (i < rest.Length)
            {
                while (i < rest.Length && (rest[i] == ' ' || rest[i] == ',' || rest[i] == '\t')) i++;
                if (i >= rest.Length) break;
                StringBuilder sb = new StringBuilder();
                if (rest[i] == '\'' || (rest[i] == 'N' && i + 1 < rest.Length && rest[i + 1] == '\''))
                {
                    i += rest[i] == 'N' ? 2 : 1;
                    while (i < rest.Length)
                    {
                        if (rest[i] == '\'')
                        {
                            if (i + 1 < rest.Length && rest[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(rest[i++]);
                    }
                }
                else
                {
                    while (i < rest.Length && rest[i] != ',') sb.Append(rest[i++]);
                }
                args.Add(sb.ToString().Trim());
            }
            return true;
        }

        /// <summary>Runs the procedure's body with the arguments on the command's connection and transaction.</summary>
        public static int Run(DbCommand inner, string name, List<string> args)
        {
            object body;
            using (DbCommand look = inner.Connection.CreateCommand())
            {
                look.Transaction = inner.Transaction;
                look.CommandText = "select Body from TSysProcedure where ProcName = @name";
                DbParameter p = look.CreateParameter();
                p.ParameterName = "@name";
                p.Value = name;
                look.Parameters.Add(p);
                body = look.ExecuteScalar();
            }
            if (body == null || body == DBNull.Value)
                throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            using (DbCommand run = inner.Connection.CreateCommand())
            {
                run.Transaction = inner.Transaction;
                run.CommandText = Convert.ToString(body);
                for (int i = 0; i < args.Count; i++)
                {
                    DbParameter a = run.CreateParameter();
                    a.ParameterName = "@p" + (i + 1);
                    a.Value = args[i];
                    run.Parameters.Add(a);
                }
                return run.ExecuteNonQuery();
            }
        }
    }
}
