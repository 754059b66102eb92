/*
 * Queries headquarters once, in the constructor, for a barcode at a buyer's price. The result is
 * left in three public fields for the caller to read.
 */
using System;
using System.Data;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate.ServerAccessEntity
{
	/// <summary>
	/// 在总部按经销商的价格查找一个条码
	/// </summary>
	public class BusTranInputSku
	{
		/// <summary>
		/// 查询出错（如离线）
		/// </summary>
		public bool IsQueryError;

		/// <summary>
		/// 条码存在
		/// </summary>
		public bool IsSkuExist;

		/// <summary>
		/// 条码资料：Sku、Style、StyleName、Clr、Size、Price、DPrice、MyRetPrice
		/// </summary>
		public DataRow TranDtSkuRow;

		public BusTranInputSku(string sku, string buyerId)
		{
			try
			{
				DataTable table = new ProxyTBusSale().GetSkuByBuyer(sku.Trim(), buyerId).Tables["TDefSku"];
				IsSkuExist = null != table && table.Rows.Count > 0;
				if (IsSkuExist)
				{
					TranDtSkuRow = table.Rows[0];
				}
			}
			catch (Exception)
			{
				// Any failure, including a null sku, leaves IsSkuExist false and TranDtSkuRow
				// null.
				IsQueryError = true;
			}
		}
	}
}
