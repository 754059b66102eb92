/*
 * Builds DataTables with one column per size, or per group of sizes sharing a display order, and
 * rows carrying style and colour, forming a style-by-size quantity matrix. The base class reads
 * the caption style from a cached system parameter at construction, and MakeSizeTable fills
 * columns from the shared size cache. MatrixSkuInputTable adds fixed columns for SKU, style,
 * colour and price. It then either builds size columns for one style from a query (AddSizeCols)
 * before AddClrRows adds a row per colour, or rebuilds itself around one scanned SKU (GenSkuRow).
 * Every size column is also kept in SizeColumns so later code can find the quantity cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EldaLor.ServerDataModels;
using System.Data.Common;

namespace EldaLor.BaseModule
{
    public class MatrixSizeTable : DataTable
    {
        /// <summary>
        /// Returns the largest show order in the size table; MakeSizeTable loops from zero up to
        /// and including this value.
        /// </summary>
        private string select_SizeCount = "select max(showorder) from Tmerchsize";

        /// <summary>
        /// Placed between size captions when several sizes share one column, so by default they
        /// stack on separate lines.
        /// </summary>
        public string SplitString = "\n";
        /// <summary>
        /// When true, MakeSizeTable merges sizes with the same show order into one column; when
        /// false, it makes one column per size.
        /// </summary>
        public bool SplitGroup = true;

        /// <summary>
        /// Chooses the caption format: SizeName gives the name, SizeIdName gives the code in
        /// brackets followed by the name, and any other value gives the code alone.
        /// </summary>
        public SizeTextMode TextMode = SizeTextMode.SizeIdName;
        /// <summary>
        /// Data type given to every size column created here, so quantity cells hold integers by
        /// default.
        /// </summary>
        public Type SizeColType = typeof(int);

        /// <summary>
        /// Tracks only the size columns added by this table, not the fixed ones, so they can be
        /// enumerated and removed later.
        /// </summary>
        public List<MatrixColumn> SizeColumns = new List<MatrixColumn>();

        public MatrixSizeTable()
        {
            // Replaces the default caption mode with cached system parameter C0111 when that row
            // exists and its trimmed value is a defined SizeTextMode number; otherwise SizeIdName
            // stays.
            MySysParameterData sysPara = SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache");

            if (sysPara != null)
            {
                MySysParameterData.TSysParmRow rowPara = sysPara.TSysParm.FindByParmId("C0111");
                if (rowPara != null)
                {
                    int iSizePara = System.Convert.ToInt32(rowPara.ParmValue.Trim());
                    if (Enum.IsDefined(typeof(SizeTextMode), iSizePara))
                    {
                        this.TextMode = (SizeTextMode)iSizePara;
                    }
                }
            }
        }

        /// <summary>
        /// this() runs first, so the caption mode is already loaded before the separator is
        /// replaced.
        /// </summary>
        public MatrixSizeTable(string split)
            : this()
        {
            this.SplitString = split;
        }

        /// <summary>
        /// Appends size columns from the cached size data; existing columns are not removed first.
        /// </summary>
        public void MakeSizeTable()
        {
            MySizeData sizeData=SharedData.DataSize;
            if (this.SplitGroup)
            {
                // The maximum show order fixes the loop bound; each value from 0 to it is tried
                // and values with no sizes are skipped, so gaps in the numbering produce no empty
                // columns.
                object o = EldaLor.DatabaseLibrary.DirectDbHelper.ExecuteScalar(this.select_SizeCount, CommandType.Text);
                int sizeCount = int.Parse(o.ToString());
                for (int g = 0; g <= sizeCount; g++)
                {
                    // The filter is set on the cached table's own DefaultView, so it is still in
                    // place there after this method returns.
                    DataView dw = sizeData.TDefSizeView.DefaultView;
                    dw.RowFilter = sizeData.TDefSizeView.ShowOrderColumn.ColumnName + "=" + g.ToString();
                    if (dw.Count == 0)
                        continue;

                    // One column per show order; e.g. sizes S (Small) and M (Medium) of group G1,
                    // both at order 2 with SizeIdName, give caption [S]Small, newline, [M]Medium,
                    // and SizeId entries G1_S and G1_M.
                    MatrixColumn c = new MatrixColumn();
                    c.Caption = "";
                    c.ShowOrder = g;
                    c.DataType = this.SizeColType;

                    for (int i = 0; i < dw.Count; i++)
                    {
                        string sizeGId = dw[i][sizeData.TDefSizeView.SizeGIdColumn.ColumnName].ToString();
                        string size = dw[i][sizeData.TDefSizeView.SizeColumn.ColumnName].ToString();
                        string sizeName = dw[i][sizeData.TDefSizeView.SizeNameColumn.ColumnName].ToString();
                        if (this.TextMode == SizeTextMode.SizeName)
                            c.Caption += sizeName;
                        else if (this.TextMode == SizeTextMode.SizeIdName)
                            c.Caption += "[" + size + "]" + sizeName;
                        else
                            c.Caption += size;
                        // The separator goes only between sizes, never after the last one.
                        if (i < dw.Count - 1)
                            c.Caption += this.SplitString;

                        // SizeId and SizeName stay index-aligned with the sizes listed in the
                        // caption.
                        c.SizeId.Add(sizeGId + "_" + size);
                        c.SizeName.Add(sizeName);
                    }
                    this.Columns.Add(c);
                    this.SizeColumns.Add(c);
                }
            }
            else
            {
                // Without grouping, each size row gets its own column whose name and caption join
                // its group and code with an underscore, e.g. group G1 and size S give G1_S.
                for (int i = 0; i < sizeData.TDefSize.Count; i++)
                {
                    MatrixColumn c = new MatrixColumn();
                    string colName = sizeData.TDefSizeView[i].SizeGId.ToString() + "_" + sizeData.TDefSizeView[i].Size;
                    c.Caption = colName;
                    c.ColumnName = colName;
                    c.DataType = this.SizeColType;
                    c.SizeId.Add(colName);
                    c.SizeName.Add(sizeData.TDefSizeView[i].SizeName);

                    this.Columns.Add(c);
                    this.SizeColumns.Add(c);
                }
            }
        }

        /// <summary>
        /// Overridable entry point for building size columns; here it just runs MakeSizeTable with
        /// the current settings.
        /// </summary>
        public virtual void AddSizeCols()
        {
            this.MakeSizeTable();
        }
    }

    /// <summary>
    /// 按条码录输入框数据
    /// </summary>
    public class MatrixSkuInputTable : MatrixSizeTable
	{
		/// <summary>
		/// Names of the fixed columns, added in the constructor before any size column.
		/// </summary>
		public const string Sku = "Sku";
		public const string Style = "Style";
		public const string StyleName = "StyleName";
		public const string Clr = "Clr";
		public const string ClrName = "ClrName";
		public const string DPrice = "DPrice";

        /// <summary>
        /// Shared caches captured in the constructor; their column names are used to read the query
        /// results. They stay null at design time.
        /// </summary>
        private MyStyleData styledata = null;
        private MyStyleData skudata = null;
        private MySizeData sizedata = null;

        /// <summary>
        /// 此sql用于生成款号的条码矩阵时使用
        /// </summary>
        private string sql_AddSizeCols = "select distinct a.SizeGId,b.Size,c.SizeName,c.showorder,a.*   from TDefStyle a,TDefSku b,tmerchsize c   where a.style = b.style and b.Size = c.sizeid and  a.SizeGId=c.sizegrp and a.style='";

        /// <summary>
        /// Joined with the quoted style by AddClrRows to fetch one row per colour of that style.
        /// </summary>
        private string sql_AddClrRows = "select distinct b.Clr,c.ClrName,a.*  from TDefStyle a,TDefSku b,TDefClr c   where a.style = b.style and a.ClrGId=c.ClrGId and b.Clr = c.Clr and a.style='";

        /// <summary>
        /// Joined with the quoted SKU by GenSkuRow; the result must hold exactly one row.
        /// </summary>
        private string sql_SelSkuRow = "select distinct b.Sku,b.Clr,c.ClrName,b.Size,a.*  from TDefStyle a,TDefSku b,TDefClr c  where a.style = b.style and b.clr = c.clr and a.ClrGId=c.ClrGId and b.sku='";

        /// <summary>
        /// The base constructor has already set TextMode; this one adds only the fixed columns, so
        /// size columns always come after them.
        /// </summary>
        public MatrixSkuInputTable()
        {
            if (this.DesignMode) return;

            this.TableName = "MatrixSkuInputTable";

            this.styledata = SharedData.DataCacheTDefStyle;
            this.skudata = SharedData.DataCacheTDefSku;
            this.sizedata = SharedData.DataSize;

            this.Columns.Add(MatrixSkuInputTable.Sku, typeof(System.String));
            this.Columns.Add(MatrixSkuInputTable.Style, typeof(System.String));
            this.Columns.Add(MatrixSkuInputTable.StyleName, typeof(System.String));
            this.Columns.Add(MatrixSkuInputTable.Clr, typeof(System.String));
            this.Columns.Add(MatrixSkuInputTable.ClrName, typeof(System.String));
            this.Columns.Add(MatrixSkuInputTable.DPrice, typeof(System.Double));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds one column per size found for aStyle, in show order. Existing size columns are
        /// kept, so RemoveSizeCols should precede a rebuild.
        /// </summary>
        public void AddSizeCols(string aStyle)
        {
            // Only an empty style cache stops here; a style unknown to the database just returns
            // no rows and adds no columns.
            if (styledata.TDefStyle.Rows.Count < 1)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("未找到款号[" + aStyle + "]。");
                return;
            }

            DataTable sizeTable = new DataTable();
            string strSql = sql_AddSizeCols + EscapeSqlValue(aStyle) + "'";

            EldaLor.DatabaseLibrary.DirectDbHelper.FillData(strSql, CommandType.Text, sizeTable);
            
            DataView sizeView = sizeTable.DefaultView;
            // Sorting by show order puts columns in display order; ShowOrder then records the
            // position 0, 1, 2 and so on, not the stored value.
            sizeView.Sort = sizedata.TDefSizeView.ShowOrderColumn.ColumnName;
            for (int i = 0; i < sizeView.Count; i++)
            {
                MatrixColumn c = new MatrixColumn();
                c.Caption = "";
                c.ShowOrder = i;
                c.DataType = this.SizeColType;

                string sizeGId = sizeView[i][styledata.TDefStyle.SizeGIdColumn.ColumnName].ToString();
                string size = sizeView[i][skudata.TDefSku.SizeColumn.ColumnName].ToString();
                string sizeName = sizeView[i][sizedata.TDefSize.SizeNameColumn.ColumnName].ToString();
                if (this.TextMode == SizeTextMode.SizeName)
                    c.Caption += sizeName;
                else if (this.TextMode == SizeTextMode.SizeIdName)
                    c.Caption += "[" + size + "]" + sizeName;
                else
                    c.Caption += size;

                // Only the bare size code is stored; this is the form GenReturnTable later matches
                // against the SKU cache's size column.
                c.SizeId.Add(size);
                c.SizeName.Add(sizeName);

                this.Columns.Add(c);
                this.SizeColumns.Add(c);//加载时使用
            }
        }

        /// <summary>
        /// Removes only the tracked size columns, along with their cell values; fixed columns and
        /// the rows themselves remain.
        /// </summary>
        public void RemoveSizeCols()
        {
            foreach(MatrixColumn mc in this.SizeColumns)
            {
                this.Columns.Remove(mc);
            }
            this.SizeColumns.Clear();
        }

        /// <summary>
        /// Adds one row per colour of aStyle, with style, colour and price filled and size cells
        /// left empty for quantities. AddSizeCols must run first, and existing rows are not
        /// cleared.
        /// </summary>
        public void AddClrRows(string aStyle)
        {
            if (this.SizeColumns.Count == 0)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("请先定义款号[" + aStyle + "]的尺寸。");
                return;
            }

            if (styledata.TDefStyle.FindByStyle(aStyle) == null)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("未找到款号[" + aStyle + "]。");
                return;
            }

            DataTable clrTable = new DataTable();
            string strSql = sql_AddClrRows + EscapeSqlValue(aStyle) + "'";

            EldaLor.DatabaseLibrary.DirectDbHelper.FillData(strSql, CommandType.Text, clrTable);
            
            DataView clrView = clrTable.DefaultView;

            for (int i = 0; i < clrView.Count; i++)
            {
                DataRow row = this.NewRow();
                row[MatrixSkuInputTable.Style] = clrView[i][styledata.TDefStyle.StyleColumn.ColumnName].ToString();
                row[MatrixSkuInputTable.StyleName] = clrView[i][styledata.TDefStyle.StyleNameColumn.ColumnName].ToString();
                row[MatrixSkuInputTable.Clr] = clrView[i][skudata.TDefSku.ClrColumn.ColumnName].ToString();
                // Colour shows as the code in brackets followed by the name, e.g. colour 01 named
                // Red gives [01]Red.
                row[MatrixSkuInputTable.ClrName] = "[" + clrView[i][skudata.TDefSku.ClrColumn.ColumnName].ToString() + "]" + clrView[i][MatrixSkuInputTable.ClrName].ToString();
                row[MatrixSkuInputTable.DPrice] = clrView[i][styledata.TDefStyle.DPriceColumn.ColumnName];
                this.Rows.Add(row);
            }
        }

        /// <summary>
        /// Rebuilds the matrix around one SKU: one size column and one row holding aQty. Both
        /// lookups run before anything is cleared, so a failed lookup returns false and leaves the
        /// table unchanged.
        /// </summary>
        public bool GenSkuRow(string aSku, string aQty)
        {
            DataTable skuTable = new DataTable();
            string strSql = sql_SelSkuRow + EscapeSqlValue(aSku) + "'";
            EldaLor.DatabaseLibrary.DirectDbHelper.FillData(strSql, CommandType.Text, skuTable);
            
            DataView skuView = skuTable.DefaultView;
            // Zero rows and several rows are both reported as not found.
            if (skuView.Count != 1)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("条码[" + aSku + "]不存在。");
                return false;
            }

            string sizeGId = skuView[0][styledata.TDefStyle.SizeGIdColumn.ColumnName].ToString();
            string size = skuView[0][skudata.TDefSku.SizeColumn.ColumnName].ToString();
            // The size must also exist in the cached size view under the SKU's size group; the
            // cached code and name then form the caption.
            EldaLor.ServerDataModels.MySizeData.TDefSizeViewRow sizeRow = 
                SharedData.DataSize.TDefSizeView.FindBySizeGIdSize(sizeGId, size);
            if (sizeRow == null)
            {
                UtilityLibrary.MsgBoxHelper.ShowInformation("生成条码矩阵取条码[" + aSku + "]的尺寸数据时异常。");
                return false;
            }

            // Clears the size columns and all rows but keeps the fixed columns.
            this.RemoveSizeCols();
            this.Rows.Clear();

            MatrixColumn c = new MatrixColumn();
            c.Caption = "";
            c.ShowOrder = 1;
            c.DataType = this.SizeColType;
            size = sizeRow.Size;
            string sizeName = sizeRow.SizeName;
            if (this.TextMode == SizeTextMode.SizeName)
                c.Caption += sizeName;
            else if (this.TextMode == SizeTextMode.SizeIdName)
                c.Caption += "[" + size + "]" + sizeName;
            else
                c.Caption += size;
            c.SizeId.Add(size);
            c.SizeName.Add(sizeName);
            this.Columns.Add(c);//加载时使用
            this.SizeColumns.Add(c);//生成时使用

            DataRow row = this.NewRow();
            row[MatrixSkuInputTable.Sku] = skuView[0][skudata.TDefSku.SkuColumn.ColumnName].ToString();
            row[MatrixSkuInputTable.Style] = skuView[0][skudata.TDefSku.StyleColumn.ColumnName].ToString();
            row[MatrixSkuInputTable.StyleName] = skuView[0][styledata.TDefStyle.StyleNameColumn.ColumnName].ToString();
            row[MatrixSkuInputTable.Clr] = skuView[0][skudata.TDefSku.ClrColumn.ColumnName].ToString();
            row[MatrixSkuInputTable.ClrName] = "[" + skuView[0][skudata.TDefSku.ClrColumn.ColumnName].ToString() + "]" + skuView[0][MatrixSkuInputTable.ClrName].ToString();
            row[MatrixSkuInputTable.DPrice] = skuView[0][skudata.TDefStyle.DPriceColumn.ColumnName];

            // aQty is stored in the new size cell, where the row converts it to SizeColType.
            row[c] = aQty;
            this.Rows.Add(row);

            return true;
        }
    }
}
