/*
 * Builds an untyped DataSet with five empty tables that mirror the head-office retail tables: the
 * bill, its lines, payments, vouchers used and salespeople. Each table is created by the AddTable
 * helper with every listed column typed as string. The constructor then switches only two voucher
 * date columns to DateTime, so callers must put text in every other column. Rows are filled by the
 * caller.
 */
using System;
using System.Data;

namespace pos.ServerDataModel
{
    /// <summary>
    /// 总部零售单：表TBusRetail（主表）、TBusRetailDt（明细）、TBusRetailDtPw（付款）、TBusVouchersUse（购物券）、
    /// TBusRetailDtUser（营业员），列与总部数据库的同名表相同；上传时每个数据集只填其中一个表
    /// </summary>
    public class TBusRetailData : DataSet
    {
        public TBusRetailData()
        {
            DataSetName = "TBusRetailData";
            AddTable("TBusRetail", "MasterId", "BillDate", "Store", "VipNo", "CardNO", "PayWay", "PayAmount", "TicketAmount",
                "TPayAmount", "HangUp", "Opr", "OpDate", "Remark", "TransState", "RefNo", "TicketFAmount", "DisModified", "flag",
                "MyHour", "MyMinute", "MySecond", "Manager", "Ext1", "Ext2", "Ext3", "Ext4", "Ext5");
            AddTable("TBusRetailDt", "MasterId", "Sku", "Qty", "Fob", "DPrice", "Price", "FAmount", "Sales", "RetailPrice",
                "RetailDiscount", "SkuLine", "SkuStatus", "NorDis", "NorDisValue", "SingleDis", "SingleDisId", "SingleDisType",
                "SingleDisContent", "SingleDisResultValue", "VipDis", "VipDisVipNo", "VipDisValue", "VipDisResultValue",
                "MultiDis", "MultiDisId", "MultiDisType", "MultiDisContent", "MultiDisResultValue", "TotalDis", "TotalDisId",
                "TotalDisType", "TotalDisContent", "TotalDisResultValue", "TicketDisc", "Ext1", "Ext2", "Ext3", "Ext4", "Ext5");
            AddTable("TBusRetailDtPw", "MasterId", "Line", "PayWay", "PayAmount", "PrePayId");
            AddTable("TBusVouchersUse", "MasterId", "VouchNo", "BatchID", "VouchName", "ParValue", "useType", "UsedAmt",
                "Creator", "CustName", "SendDate", "SendResult", "Checked", "CheckDate", "PosDisId");
            AddTable("TBusRetailDtUser", "MasterId", "UserID", "Ex1", "Ex2", "Ex3", "Ex4", "Ex5",
                "Amt1", "Amt2", "Amt3", "Amt4", "Amt5");
            // Changing DataType is allowed here only because the tables are still empty. It must
            // stay after the AddTable calls, since the columns do not exist before them.
            Tables["TBusVouchersUse"].Columns["SendDate"].DataType = typeof(DateTime);
            Tables["TBusVouchersUse"].Columns["CheckDate"].DataType = typeof(DateTime);
        }

        /// <summary>
        /// Column order follows the argument order. A duplicate column name in one call would make
        /// Columns.Add throw.
        /// </summary>
        private void AddTable(string name, params string[] columns)
        {
            DataTable table = Tables.Add(name);
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
        }
    }
}
