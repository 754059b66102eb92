// Stand-in for the head-office server's VIP service TDefVipManagerPWS.asmx (client: pos.WinWSProxy.ProxyTDefVipManager):
// VIP cards (TDefVip), their passwords, and recharges: the balance of the member card (tdefcard) or stored-value card
// (tbusdeposit) goes up, with a log row and a recharge record (TDefCardValue, shown by the view TDefCardValueView).
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TDefVipManagerPWS : HeadOfficeService
    {
        [WebMethod]
        public DataSet GetDataListBySQL(string sql)
        {
            return Query("TDefVip", sql);
        }

        /// <summary>
        /// The card (table TDefVip, no row if unknown), and the VIP types (TDefVipType) and sexes (VDefSex) to choose from.
        /// </summary>
        [WebMethod]
        public DataSet GetVipByCardNo(string cardNo)
        {
            DataSet ds = Query("TDefVip", "select * from TDefVip where CardNo = @p0", cardNo);
            Db.FillData("select * from TDefVipType order by VipType", CommandType.Text, ds.Tables.Add("TDefVipType"));
            Db.FillData("select * from VDefSex order by Sex", CommandType.Text, ds.Tables.Add("VDefSex"));
            return ds;
        }

        /// <summary>
        /// Saves the rows of table TDefVip (its own columns): new cards are inserted, false if the number exists; others
        /// update the card of their original number, false if there is none. The VIP type must exist.
        /// </summary>
        [WebMethod]
        public bool SaveVip(DataSet vipData, bool isNew)
        {
            return TryInTransaction("SaveVip", tx =>
            {
                DataTable table = TableOf(vipData, "TDefVip");
                if (table == null) return false;
                var own = tx.Columns("TDefVip");
                foreach (DataRow row in table.Select())
                {
                    string cardNo = System.Convert.ToString(row["CardNo"]).Trim();
                    if (cardNo.Length == 0) return false;
                    if (table.Columns.Contains("VipType")
                        && ToInt(tx.Scalar("select count(*) from TDefVipType where VipType = @p0", row["VipType"])) == 0)
                    {
                        return false;
                    }
                    if (isNew)
                    {
                        if (ToInt(tx.Scalar("select count(*) from TDefVip where CardNo = @p0", cardNo)) > 0) return false;
                        tx.Insert("TDefVip", row, own, new string[0]);
                    }
                    else if (tx.Update("TDefVip", row, own, new string[0], "CardNo") != 1)
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Sets the card's password; false when the card is unknown or the old password (empty for none) is wrong.
        /// </summary>
        [WebMethod]
        public bool ChangePassword(string cardNo, string oldPassword, string newPassword)
        {
            return TryInTransaction("ChangePassword", tx => tx.Execute("update TDefVip set Password = @p2 where CardNo = @p0"
                + " and coalesce(Password, '') = @p1", cardNo, oldPassword ?? "", newPassword ?? "") == 1);
        }

        /// <summary>
        /// Recharges a card that is not invalid (valid 2) by a positive amount: a stored-value card (tbusdeposit) gets
        /// the amount added to its deposit (log TBusDepositLog), any other the member card balance baseamt (tdefcard,
        /// created if missing; log TDefCardLog); the recharge record goes to TDefCardValue, approved at once.
        /// </summary>
        [WebMethod]
        public bool Recharge(string cardNo, decimal amount, string userId, string memo)
        {
            if (amount <= 0) return false;
            return TryInTransaction("Recharge", tx =>
            {
                DataTable card = tx.Table("select valid from TDefVip where CardNo = @p0", cardNo);
                if (card.Rows.Count == 0 || ToInt(card.Rows[0]["valid"]) == 2) return false;
                string now = Now();
                if (tx.Execute("update tbusdeposit set amount = amount + @p1 where customerno = @p0", cardNo, amount) == 1)
                {
                    tx.Execute("insert into TBusDepositLog (CardNo, LogDate, Active, Creater, CreateDate, Memo, Amt)"
                        + " values (@p0, @p1, '充值', @p2, @p1, @p3, @p4)", cardNo, now, userId, memo, amount);
                }
                else
                {
                    if (tx.Execute("update tdefcard set baseamt = baseamt + @p1 where cardno = @p0", cardNo, amount) == 0)
                    {
                        tx.Execute("insert into tdefcard (cardno, baseamt, CreateDate) values (@p0, @p1, @p2)", cardNo, amount, now);
                    }
                    tx.Execute("insert into TDefCardLog (CardNo, LogDate, Active, Creater, CreateDate, Memo, Amt)"
                        + " values (@p0, @p1, '充值', @p2, @p1, @p3, @p4)", cardNo, now, userId, memo, amount);
                }
                tx.Execute("insert into TDefCardValue (CardNo, Status, LogDate, AmtShou, AmtChong, ScoreSong, Creater, CreateDate,"
                    + " Checker, CheckDate, Memo) values (@p0, 1, @p1, @p2, @p2, 0, @p3, @p1, @p3, @p1, @p4)",
                    cardNo, now, amount, userId, memo);
                return true;
            });
        }
    }
}
