/*
 * Holds a flat list of SKU lines with style, colour, size, quantity and price. Rows come either
 * from flattening a MatrixSkuInputTable, one row per filled quantity cell, or from adding one SKU
 * at a time through AddSku or AddSku_Quick, usually after CheckSkuExist has confirmed it. Names
 * and prices come from the shared SKU, style, colour and size caches.
 */
using System;
using System.Data;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
	public class ReturnSkuInputTable : DataTable
    {
		/// <summary>
		/// Column names, also used as the keys when rows are filled.
		/// </summary>
		public const string Sku = "Sku";
		public const string Style = "Style";
		public const string StyleName = "StyleName";
		public const string Clr = "Clr";
		public const string ClrName = "ClrName";
		public const string DPrice = "DPrice";
		public const string SizeId = "SizeId";
		public const string SizeName = "SizeName";
		public const string Qty = "Qty";
		public const string InputText = "InputText";

		public ReturnSkuInputTable()
		{
			// At design time no columns are created.
			if (this.DesignMode) return;

			this.TableName = "ReturnSkuInputTable";
			this.Columns.Add(Sku, typeof(System.String));
			this.Columns.Add(Style, typeof(System.String));
			this.Columns.Add(StyleName, typeof(System.String));
			this.Columns.Add(Clr, typeof(System.String));
			this.Columns.Add(ClrName, typeof(System.String));
			this.Columns.Add(DPrice, typeof(System.Double));
			this.Columns.Add(SizeId, typeof(System.String));
			this.Columns.Add(SizeName, typeof(System.String));
			this.Columns.Add(Qty, typeof(System.Int32));
			this.Columns.Add(InputText, typeof(System.String));
		}

        /// <summary>
        /// Replaces all rows with one row per matrix cell holding a whole quantity of at least 1;
        /// e.g. sizes S=2, M blank and L=0 on one colour give a single row for S with Qty 2.
        /// </summary>
        public void GenReturnTable(MatrixSkuInputTable matrixSku)
        {
            // Clear removes the rows but keeps the columns.
            this.Clear();
            MyStyleData myStyle = SharedData.DataCacheTDefSku;

            string styleCol = myStyle.TDefSku.StyleColumn.ColumnName;
            string clrCol = myStyle.TDefSku.ClrColumn.ColumnName;
            string sizeCol = myStyle.TDefSku.SizeColumn.ColumnName;

            foreach (DataRow rowSku in matrixSku.Rows)
            {
                foreach (MatrixColumn mc in matrixSku.SizeColumns)
                {
                    string qty = rowSku[mc].ToString();
                    if (qty.Trim() == "")
                        continue;

                    int iQty;
                    if (!int.TryParse(qty, out iQty) || iQty < 1)
                        continue;

                    DataRow row = this.NewRow();
                    string strStyle = rowSku[MatrixSkuInputTable.Style].ToString();
                    string strClr = rowSku[MatrixSkuInputTable.Clr].ToString();
                    // SizeId[0] is used as a bare size code, the form that AddSizeCols(string) and
                    // GenSkuRow store, so it can match the SKU cache's size column.
                    string strSize = mc.SizeId[0];

                    row[ReturnSkuInputTable.Style] = strStyle;
                    row[ReturnSkuInputTable.Clr] = strClr;
                    row[ReturnSkuInputTable.SizeId] = strSize;

                    row[ReturnSkuInputTable.StyleName] = rowSku[MatrixSkuInputTable.StyleName];
                    row[ReturnSkuInputTable.ClrName] = rowSku[MatrixSkuInputTable.ClrName];
                    row[ReturnSkuInputTable.SizeName] = mc.SizeName[0];
                    row[ReturnSkuInputTable.Qty] = rowSku[mc];
                    row[ReturnSkuInputTable.DPrice] = rowSku[MatrixSkuInputTable.DPrice];

                    // The SKU is found by style, colour and size in the cached SKU table. With no
                    // match, a warning is shown and the cell is skipped, so the row built above is
                    // never added.
                    string strFilter = styleCol + "='" + strStyle + "' and " +
                        clrCol + "='" + strClr + "' and " +
                        sizeCol + "='" + strSize + "' ";
                    DataRow[] rows = myStyle.TDefSku.Select(strFilter);
                    if (rows == null || rows.Length < 1)
                    {
                        UtilityLibrary.MsgBoxHelper.ShowWarning("未检索到" + strFilter + "的条码数据!");
                        continue;
                    }
                    row[ReturnSkuInputTable.Sku] = rows[0][myStyle.TDefSku.SkuColumn.ColumnName];

                    this.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Looks up the trimmed SKU in the cache and shows a message when it is missing; a true
        /// result means AddSku will add a row for it.
        /// </summary>
        public bool CheckSkuExist(string sku)
        {
            MyStyleData.TDefSkuDataTable dtSku = SharedData.DataCacheTDefSku.TDefSku;
            MyStyleData.TDefSkuRow rowSku = dtSku.FindBySku(sku.Trim());
            bool exist = (rowSku != null);
            if (!exist)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("条码[" + sku + "]不存在.\n请检查录入是否正确，或款号已过期.");
            }
            return exist;
        }

        /// <summary>
        /// Appends one row for sku with qty and the typed text; an unknown SKU adds nothing and
        /// shows no message.
        /// </summary>
        public void AddSku(string text, string sku, int qty)
        {
            MyStyleData.TDefSkuDataTable dtSku = SharedData.DataCacheTDefSku.TDefSku;
            MyStyleData.TDefSkuRow rowSku = dtSku.FindBySku(sku.Trim());
            if (rowSku != null)
            {
                MyStyleData.TDefStyleRow rowStyle = SharedData.DataCacheTDefStyle.TDefStyle.FindByStyle(rowSku.Style);

                DataRow row = this.NewRow();
                // The lookup used the trimmed value, but this column receives sku exactly as
                // passed.
                row[Sku] = sku;
                row[Style] = rowSku.Style;
                row[Clr] = rowSku.Clr;
                row[SizeId] = rowSku.Size;

                // Colour and size names come from the cached views keyed by the style's colour and
                // size groups; a missing style or name leaves those cells empty.
                if (rowStyle != null)
                {
                    EldaLor.ServerDataModels.MyColorData.TDefClrViewRow clr =
                        SharedData.DataClr.TDefClrView.FindByClrGIdClr(rowStyle.ClrGId, rowSku.Clr);
                    if (clr != null)
                        row[ClrName] = clr.ClrName;

                    EldaLor.ServerDataModels.MySizeData.TDefSizeViewRow size = 
                        SharedData.DataSize.TDefSizeView.FindBySizeGIdSize(rowStyle.SizeGId, rowSku.Size);
                    if (size != null)
                        row[SizeName] = size.SizeName;
                }
                
                row[Qty] = qty;
                row[InputText] = text;

                // StyleName falls back to the SKU's PName and DPrice to 0 when the style is not
                // cached.
                row[StyleName] = rowSku.PName;
                row[DPrice] = 0;
                if (rowStyle != null)
                {
                    row[StyleName] = rowStyle.StyleName;
                    row[DPrice] = rowStyle.DPrice;
                }

                this.Rows.Add(row);
            }
        }

        /// <summary>
        /// Works like AddSku but skips the colour and size name lookups and copies the codes into
        /// the name columns, e.g. colour 01 shows as 01.
        /// </summary>
        public void AddSku_Quick(string text, string sku, int qty)
        {
            MyStyleData.TDefSkuDataTable dtSku = SharedData.DataCacheTDefSku.TDefSku;
            MyStyleData.TDefSkuRow rowSku = dtSku.FindBySku(sku.Trim());
            if (rowSku != null)
            {
                MyStyleData.TDefStyleRow rowStyle = SharedData.DataCacheTDefStyle.TDefStyle.FindByStyle(rowSku.Style);

                DataRow row = this.NewRow();
                row[Sku] = sku;
                row[Style] = rowSku.Style;
                row[Clr] = rowSku.Clr;
                row[SizeId] = rowSku.Size;

                row[ClrName] = row[Clr];
                row[SizeName] = row[SizeId];
                row[Qty] = qty;
                row[InputText] = text;

                row[StyleName] = rowSku.PName;
                row[DPrice] = 0;
                if (rowStyle != null)
                {
                    row[StyleName] = rowStyle.StyleName;
                    row[DPrice] = rowStyle.DPrice;
                }

                this.Rows.Add(row);
            }
        }
	}
}
