/*
 * Clears or refills the local price table. DeleteAll empties it in its own statement.
 * InsertDataByDataSet writes rows through TableWriter, logging any exception and returning false.
 */
using System.Data;
using pos.ClientDataAccess;

namespace pos.ClientLogic
{
    /// <summary>
    /// 门店款式价格 tc_styleprice
    /// </summary>
    public class tc_stylepriceBL
    {
        public int DeleteAll()
        {
            return OleDbHelp.ExecuteNonQuery(CommandType.Text, "delete from tc_styleprice");
        }

        /// <summary>
        /// 在一个事务中插入数据集中表tc_styleprice的所有行；有错时返回false
        /// </summary>
        public bool InsertDataByDataSet(DataSet data)
        {
            try
            {
                // No keys and no delete are passed, so rows are only inserted. Rows already stored
                // stay unless DeleteAll ran before.
                TableWriter.Write("tc_styleprice", data.Tables["tc_styleprice"], null, null);
                return true;
            }
            catch (System.Exception ex)
            {
                pos.ClientConfig.ClientLogManager.WriteError(ex);
                return false;
            }
        }
    }
}
