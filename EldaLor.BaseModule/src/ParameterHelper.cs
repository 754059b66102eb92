/*
 * Reads one value from TAdmParm by category and parameter id. It builds the SQL text with single
 * quotes doubled and returns an empty string when no row matches.
 */
using System;
using EldaLor.DatabaseLibrary;
using System.Data;

namespace EldaLor.BaseModule
{
    public class ParameterHelper
    {
        public static string GetParameter(string catid, string parmid)
        {
            string query = "select ParmValue from TAdmParm where CateId = '" + EscapeSqlText(catid) + "' and ParmId = '" + EscapeSqlText(parmid) + "'";
            object obj = DirectDbHelper.ExecuteScalar(query,CommandType.Text);
            // A DBNull value also becomes an empty string through ToString.
            if (null == obj)
                return string.Empty;
            return obj.ToString();
        }

        private static string EscapeSqlText(string value)
        {
            if (null == value)
                return string.Empty;
            // Doubling quotes turns O'Neil into O''Neil inside the quoted literal; null becomes an
            // empty string.
            return value.Replace("'", "''");
        }
    }
}
