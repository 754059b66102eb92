// Stand-in for the head-office server's retail service TBusRetailPWS.asmx (client: the transfer tool's web reference
// TBusRetailPWSWse): new retail numbers, the stores' uploaded sales and their posting into the store stock.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Services;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class TBusRetailPWS : HeadOfficeService
    {
        private const string BillType = "TBusRetail";

        /// <summary>
        /// A new retail number of the store: the prefix of TSysBillIdGen, the store, the date and the day's next number.
        /// </summary>
        [WebMethod]
        public string GetRetialNewId(string storeId)
        {
            return NewBillId(BillType, storeId, "0000");
        }

        /// <summary>
        /// The retail bills the query selects, as table TBusRetail; withDetail adds their lines as table TBusRetailDt.
        /// </summary>
        [WebMethod]
        public DataSet GetRetailDataBySql(string sql, bool withDetail)
        {
            DataSet ds = Query("TBusRetail", sql);
            if (withDetail)
            {
                DataTable lines = ds.Tables.Add("TBusRetailDt");
                foreach (DataRow row in ds.Tables["TBusRetail"].Rows)
                {
                    Db.FillData("select * from TBusRetailDt where MasterId = @p0", CommandType.Text, lines, row["MasterId"]);
                }
            }
            return ds;
        }

        /// <summary>
        /// Posts an uploaded bill that is not yet posted; false when there is none such.
        /// </summary>
        [WebMethod]
        public bool InvokeAfterTransfer(string masterId)
        {
            return TryInTransaction("InvokeAfterTransfer", tx => Post(tx, masterId));
        }

        /// <summary>
        /// Saves an uploaded bill (header, lines, payments, vouchers, salespeople; each set holds its table) and posts it,
        /// in one transaction; false when its number is taken or a row does not fit.
        /// </summary>
        [WebMethod]
        public bool SaveDataAllNew2(DataSet master, DataSet details, DataSet payments, DataSet vouchers, DataSet users)
        {
            return TryInTransaction("SaveDataAllNew2", tx =>
            {
                DataTable head = TableOf(master, "TBusRetail");
                if (head == null || head.Rows.Count != 1) return false;
                string masterId = Convert.ToString(head.Rows[0]["MasterId"]);
                if (ToInt(tx.Scalar("select count(*) from TBusRetail where MasterId = @p0", masterId)) != 0) return false;
                string[] skip = { "Charged", "Abolished" };
                Save(tx, head, "TBusRetail", masterId, skip);
                Save(tx, TableOf(details, "TBusRetailDt"), "TBusRetailDt", masterId, skip);
                Save(tx, TableOf(payments, "TBusRetailDtPw"), "TBusRetailDtPw", masterId, skip);
                Save(tx, TableOf(vouchers, "TBusVouchersUse"), "TBusVouchersUse", masterId, skip);
                Save(tx, TableOf(users, "TBusRetailDtUser"), "TBusRetailDtUser", masterId, skip);
                if (!Post(tx, masterId)) throw new InvalidOperationException("not posted: " + masterId);
                return true;
            });
        }

        private static void Save(Tx tx, DataTable table, string name, string masterId, ICollection<string> skip)
        {
            if (table == null) return;
            List<string> own = tx.Columns(name);
            foreach (DataRow row in table.Rows)
            {
                if (Convert.ToString(row["MasterId"]) != masterId) throw new InvalidOperationException(name + " of another bill");
                tx.Insert(name, row, own, skip);
            }
        }

        /// <summary>
        /// Posting: the sold quantities leave the store's stock and the bill is marked posted (Charged 1).
        /// </summary>
        private static bool Post(Tx tx, string masterId)
        {
            DataTable head = tx.Table("select Store from TBusRetail where MasterId = @p0 and Charged = 0 and Abolished = 0", masterId);
            if (head.Rows.Count == 0) return false;
            string store = Convert.ToString(head.Rows[0]["Store"]);
            foreach (DataRow line in tx.Table("select Sku, Qty from TBusRetailDt where MasterId = @p0", masterId).Rows)
            {
                if (tx.Execute("update TAccStock set Qty = Qty - @p2 where Store = @p0 and Sku = @p1", store, line["Sku"], line["Qty"]) == 0)
                {
                    tx.Execute("insert into TAccStock (Store, Sku, Qty) values (@p0, @p1, -@p2)", store, line["Sku"], line["Qty"]);
                }
            }
            tx.Execute("update TBusRetail set Charged = 1, ChargeDate = @p1 where MasterId = @p0", masterId, Now());
            return true;
        }
    }
}
