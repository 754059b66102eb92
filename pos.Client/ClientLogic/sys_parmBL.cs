/*
 * Reads one local system parameter from sys_parm by id and returns its value as text.
 */
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 门店本地系统参数 sys_parm
    /// </summary>
    public class sys_parmBL
    {
        /// <summary>
        /// 参数值；没有该参数时为空串
        /// </summary>
        public string GetSysParmByID(string id)
        {
            object value = OleDbHelp.Db.ExecuteScalar("select value from sys_parm where id = @p0", System.Data.CommandType.Text, id);
            // ExecuteScalar gives null when no row matches, so a missing parameter comes back as
            // an empty string rather than null.
            return null == value ? string.Empty : value.ToString();
        }
    }
}
