// Stand-in for the head-office server's sales service TBusSalePWS.asmx (client: pos.WinWSProxy.ProxyTBusSale): the
// sales-return bills (TBusSalRet, TBusSalRetDt), their numbers, approval check and posting to the store stock, the
// SKU lookup at the buyer's price and the stores of a user.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TBusSalePWS : HeadOfficeService
    {
        private const string BillType = "TBusSalRet";

        /// <summary>
        /// Header columns the server keeps: approval, posting, acceptance, abolition and the change stamp.
        /// </summary>
        private static readonly string[] StatusColumns =
        {
            "Checked", "Checker", "CheckDate", "Charged", "Charger", "ChargeDate", "Accepted", "Accepter", "AcceptDate",
            "Abolished", "ModifyDate"
        };

        /// <summary>
        /// What the approval covers: these header columns, and each line's Sku and PreQty. Changing them stamps
        /// ModifyDate; QtyOut, QtyIn, prices and the remark may change after approval.
        /// </summary>
        private static readonly string[] ApprovedColumns = { "BillDate", "Orig", "Dest", "ReturnType" };

        [WebMethod]
        public DataSet GetRetDataBySql(string sql)
        {
            return Query("TBusSalRet", sql);
        }

        [WebMethod]
        public DataSet GetRetDtDataBySql(string sql)
        {
            return Query("TBusSalRetDt", sql);
        }

        /// <summary>
        /// Return types: flag 0 the types in use, any other flag all, stopped ones too.
        /// </summary>
        [WebMethod]
        public DataSet GetVDefSalRetType(int flag)
        {
            return Query("VDefSaleRetType", "select RetType, RetTypeName from VDefSaleRetType"
                + (flag == 0 ? " where Stopped = 0" : "") + " order by RetType");
        }

        /// <summary>
        /// A new bill number: prefix (TSysBillIdGen) + store + yyyyMMdd + the store's sequence of the day
        /// (TSysBillIdStore), three digits.
        /// </summary>
        [WebMethod]
        public string GetSalRetNewMasterId(string storeId)
        {
            return NewBillId(BillType, storeId, "000");
        }

        /// <summary>
        /// Saves the header and lines by row state in one transaction (the tables' own columns only; the status columns
        /// stay the server's). A charged or abolished bill, or a line without its bill, fails the whole save.
        /// </summary>
        [WebMethod]
        public bool SaveSalRetData(DataSet mainData, DataSet dtData)
        {
            return TryInTransaction("SaveSalRetData", tx =>
            {
                List<string> headCols = tx.Columns("TBusSalRet"), lineCols = tx.Columns("TBusSalRetDt");
                HashSet<string> changed = new HashSet<string>();
                DataTable head = TableOf(mainData, "TBusSalRet"), lines = TableOf(dtData, "TBusSalRetDt");
                foreach (DataRow row in head == null ? new DataRow[0] : head.Select("", "", DataViewRowState.ModifiedCurrent
                    | DataViewRowState.Added | DataViewRowState.Deleted))
                {
                    string id = Convert.ToString(Original(row, "MasterId"));
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            tx.Insert("TBusSalRet", row, headCols, StatusColumns);
                            changed.Add(id);
                            break;
                        case DataRowState.Modified:
                            EnsureOpen(tx, id);
                            if (tx.Update("TBusSalRet", row, headCols, StatusColumns, "MasterId") != 1) throw new DataException(id);
                            if (Array.Exists(ApprovedColumns, c => Changed(row, c))) changed.Add(id);
                            break;
                        case DataRowState.Deleted:
                            EnsureOpen(tx, id);
                            tx.Execute("delete from TBusSalRetDt where MasterId = @p0", id);
                            tx.Execute("delete from TBusSalRet where MasterId = @p0", id);
                            break;
                    }
                }
                foreach (DataRow row in lines == null ? new DataRow[0] : lines.Select("", "", DataViewRowState.ModifiedCurrent
                    | DataViewRowState.Added | DataViewRowState.Deleted))
                {
                    string id = Convert.ToString(Original(row, "MasterId"));
                    EnsureOpen(tx, id);
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            tx.Insert("TBusSalRetDt", row, lineCols, new string[0]);
                            changed.Add(id);
                            break;
                        case DataRowState.Modified:
                            if (tx.Update("TBusSalRetDt", row, lineCols, new string[0], "MasterId", "Sku") != 1)
                                throw new DataException(id + " " + Original(row, "Sku"));
                            if (Changed(row, "Sku") || Changed(row, "PreQty")) changed.Add(id);
                            break;
                        case DataRowState.Deleted:
                            tx.Execute("delete from TBusSalRetDt where MasterId = @p0 and Sku = @p1", id, Original(row, "Sku"));
                            changed.Add(id);
                            break;
                    }
                }
                foreach (string id in changed)
                {
                    tx.Execute("update TBusSalRet set ModifyDate = @p1 where MasterId = @p0", id, Now());
                }
                return true;
            });
        }

        /// <summary>
        /// The bill exists and is neither charged nor abolished, or the save fails.
        /// </summary>
        private static void EnsureOpen(Tx tx, string id)
        {
            DataTable t = tx.Table("select Charged, Abolished from TBusSalRet where MasterId = @p0", id);
            if (t.Rows.Count == 0) throw new DataException("单据" + id + "不存在");
            if (ToInt(t.Rows[0]["Charged"]) > 0 || ToInt(t.Rows[0]["Abolished"]) > 0)
                throw new DataException("单据" + id + "已记帐或已作废");
        }

        /// <summary>
        /// Why an approved bill cannot be charged: abolished, already charged, or its approved content changed after
        /// the approval (ModifyDate later than CheckDate); empty when it can.
        /// </summary>
        private static string Refusal(DataRow bill)
        {
            string id = Convert.ToString(bill["MasterId"]);
            if (ToInt(bill["Abolished"]) > 0) return "单据" + id + "已作废，不能记帐。";
            if (ToInt(bill["Charged"]) > 0) return "单据" + id + "已记帐，不能再记帐。";
            if (string.CompareOrdinal(Convert.ToString(bill["ModifyDate"]), Convert.ToString(bill["CheckDate"])) > 0)
                return "单据" + id + "审核后已被修改，请重新审核后再记帐。";
            return "";
        }

        /// <summary>
        /// False unless the bill exists and is approved (Checked > 0); then true, with info saying why it still cannot
        /// be charged (see Refusal), or empty.
        /// </summary>
        [WebMethod]
        public bool CheckIfCanRet(string billId, ref string info)
        {
            info = "";
            DataTable t = Query("TBusSalRet", "select * from TBusSalRet where MasterId = @p0", billId).Tables[0];
            if (t.Rows.Count == 0 || ToInt(t.Rows[0]["Checked"]) <= 0) return false;
            info = Refusal(t.Rows[0]);
            return true;
        }

        /// <summary>
        /// Posts an approved bill once: Charged, Charger, ChargeDate; each line's QtyOut leaves the origin's stock and
        /// its QtyIn enters the destination's (TAccStock).
        /// </summary>
        [WebMethod]
        public bool ChargeSalRet(string billId, string userId)
        {
            return TryInTransaction("ChargeSalRet", tx =>
            {
                DataTable t = tx.Table("select * from TBusSalRet where MasterId = @p0", billId);
                if (t.Rows.Count == 0 || ToInt(t.Rows[0]["Checked"]) <= 0 || Refusal(t.Rows[0]).Length > 0) return false;
                if (tx.Execute("update TBusSalRet set Charged = 1, Charger = @p1, ChargeDate = @p2 where MasterId = @p0"
                    + " and Charged = 0", billId, userId, Now()) != 1) return false;
                string orig = Convert.ToString(t.Rows[0]["Orig"]), dest = Convert.ToString(t.Rows[0]["Dest"]);
                foreach (DataRow line in tx.Table("select Sku, QtyOut, QtyIn from TBusSalRetDt where MasterId = @p0", billId).Rows)
                {
                    Move(tx, orig, line["Sku"], -ToInt(line["QtyOut"]));
                    Move(tx, dest, line["Sku"], ToInt(line["QtyIn"]));
                }
                return true;
            });
        }

        private static void Move(Tx tx, string store, object sku, int qty)
        {
            if (qty == 0) return;
            if (tx.Execute("update TAccStock set Qty = Qty + @p2 where Store = @p0 and Sku = @p1", store, sku, qty) == 0)
            {
                tx.Execute("insert into TAccStock (Store, Sku, Qty) values (@p0, @p1, @p2)", store, sku, qty);
            }
        }

        /// <summary>
        /// One SKU (barcode, case ignored): Price and DPrice the style's price, MyRetPrice the buyer's return price
        /// (TDefBuyerStylePrice) or else the style's price.
        /// </summary>
        [WebMethod]
        public DataSet GetSkuByBuyer(string sku, string buyerId)
        {
            return Query("TDefSku", "select a.Sku, a.Style, b.StyleName, a.Clr, a.Size, b.DPrice as Price, b.DPrice,"
                + " coalesce(p.RetPrice, b.DPrice) as MyRetPrice from TDefSku a inner join TDefStyle b on a.Style = b.Style"
                + " left join TDefBuyerStylePrice p on p.Style = a.Style and p.BuyerId = @p1 where upper(a.Sku) = upper(@p0)",
                (sku ?? "").Trim(), buyerId);
        }

        /// <summary>
        /// The stores on which the user's store right (P001 in TSysUserDataPri) is above 0.
        /// </summary>
        [WebMethod]
        public DataSet GetStoreByUser(string userId)
        {
            return Query("FGetStoreByUser", "select a.Store, a.StoreName from TDefStore a inner join TSysUserDataPri p"
                + " on p.DataId = a.Store and p.PriType = 'P001' where p.UserId = @p0 and p.PriValue > 0 order by a.Store",
                userId);
        }
    }
}
