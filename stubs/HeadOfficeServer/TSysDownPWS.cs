// Stand-in for the head-office server's download service TSysDownPWS.asmx (client: pos.WinWSProxy.ProxyTSysDown, used
// by the transfer tool's DownAccess): the master tables a store copies, under the store tables' column names. Tables
// that carry a row version (RowVers, from the counter TSysRowVers that the database's triggers advance on every insert
// and update) give only the rows of a version range.
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TSysDownPWS : HeadOfficeService
    {
        /// <summary>
        /// Per table: the query (@p0 the store) and whether it carries a row version.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<string, bool>> Tables = new Dictionary<string, KeyValuePair<string, bool>>
        {
            { "TDefVipDis", Down("select VipType, Style, Discount from TDefVipDis where @p0 = @p0", false) },
            { "TDefVipType", Down("select VipType, VipTypeName, Grade from TDefVipType where @p0 = @p0", false) },
            { "TSysUser", Down("select UserId, UserName, Password, StoreId from TAdmUser where @p0 = @p0", false) },
            { "TDefEmp", Down("select EmpId, EmpName, Store from TDefEmp where Store = @p0", false) },
            { "TDefPayWay", Down("select PayWay as payway, PayWayName as describ from TDefPayWay where @p0 = @p0", false) },
            { "TDefPosDis", Down("select PosDisId, PosDisName, DisType, BeginDate, EndDate, DisContent, DisValue from TDefPosDis"
                + " where @p0 = @p0", false) },
            { "TDefStore", Down("select Store, StoreName, BuyerId from TDefStore where @p0 = @p0", false) },
            { "TDefSku", Down("select Sku, Style, Clr, Size, PName from TDefSku where @p0 = @p0", true) },
            { "TDefStyle", Down("select Style as style, StyleName as style_name, DPrice as price from TDefStyle where @p0 = @p0", true) },
            { "TAccStylePrice", Down("select Style as style, Store as store, FPrice as fprice, Fob as fob, Pot as pot,"
                + " ConVip as convip, Abolished as abolished from TAccStylePrice where Store = @p0", true) },
            { "TDefVip", Down("select CardNo, VipName, VipType, Store, valid, ValidDate from TDefVip where @p0 = @p0", true) },
            { "TDefVouchers", Down("select VouchNo, BatchID, VouchName, ParValue from TDefVouchers where @p0 = @p0", false) },
        };

        private static KeyValuePair<string, bool> Down(string sql, bool versioned)
        {
            return new KeyValuePair<string, bool>(sql, versioned);
        }

        /// <summary>
        /// The database's current row version.
        /// </summary>
        [WebMethod]
        public long GetRowVers()
        {
            return System.Convert.ToInt64(Db.ExecuteScalar("select Vers from TSysRowVers", CommandType.Text));
        }

        /// <summary>
        /// The store's rows of the table (as table 0, named as the table); a table with a row version gives those of
        /// versions after fromVers up to toVers, all when toVers is 0.
        /// </summary>
        [WebMethod]
        public DataSet GetDownData(string tableName, string storeId, long fromVers, long toVers)
        {
            KeyValuePair<string, bool> t = Tables[tableName];
            if (t.Value && toVers > 0)
            {
                return Query(tableName, t.Key + " and RowVers > @p1 and RowVers <= @p2", storeId, fromVers, toVers);
            }
            return Query(tableName, t.Key, storeId);
        }
    }
}
