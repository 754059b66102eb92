/*
 * Two typed tables: styles TDefStyle keyed by Style and SKUs TDefSku keyed by Sku, each with
 * column accessors, typed rows and a finder. ITDefStyle returns this type. No DataRelation is
 * declared between them, so a SKU's style is found by passing its Style value to FindByStyle.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 款式与条码（SKU）
    /// </summary>
    public class MyStyleData : DataSet
    {
        public MyStyleData()
        {
            DataSetName = "MyStyleData";
            Tables.Add(new TDefStyleDataTable());
            Tables.Add(new TDefSkuDataTable());
        }

        public TDefStyleDataTable TDefStyle { get { return (TDefStyleDataTable)Tables["TDefStyle"]; } }

        public TDefSkuDataTable TDefSku { get { return (TDefSkuDataTable)Tables["TDefSku"]; } }

        public class TDefStyleDataTable : TypedDataTable<TDefStyleRow>
        {
            /// <summary>
            /// DPrice is followed by typeof(double) and IsValid by typeof(int); the other columns
            /// carry no type.
            /// </summary>
            public TDefStyleDataTable()
                : base("TDefStyle", "Style", "Style", "StyleName", "ClrGId", "SizeGId", "DPrice", typeof(double), "OuterNo", "IsValid", typeof(int))
            {
            }

            public DataColumn StyleColumn { get { return Columns["Style"]; } }
            public DataColumn StyleNameColumn { get { return Columns["StyleName"]; } }
            public DataColumn SizeGIdColumn { get { return Columns["SizeGId"]; } }
            public DataColumn DPriceColumn { get { return Columns["DPrice"]; } }
            /// <summary>
            /// OuterNo has a column accessor but no row property, so row values are read as
            /// row[OuterNoColumn]; IsValid has neither.
            /// </summary>
            public DataColumn OuterNoColumn { get { return Columns["OuterNo"]; } }

            /// <summary>
            /// Looks up one style by its string key.
            /// </summary>
            public TDefStyleRow FindByStyle(string style) { return FindByKey(style); }
        }

        public class TDefStyleRow : TypedDataRow
        {
            public TDefStyleRow(DataRowBuilder rb) : base(rb) { }

            public string Style { get { return Get<string>("Style"); } set { this["Style"] = value; } }
            public string StyleName { get { return Get<string>("StyleName"); } set { this["StyleName"] = value; } }
            public string ClrGId { get { return Get<string>("ClrGId"); } set { this["ClrGId"] = value; } }
            public string SizeGId { get { return Get<string>("SizeGId"); } set { this["SizeGId"] = value; } }
            /// <summary>
            /// DPrice is a double, so sums can carry binary rounding; for example, 0.1 + 0.2 gives
            /// 0.30000000000000004.
            /// </summary>
            public double DPrice { get { return Get<double>("DPrice"); } set { this["DPrice"] = value; } }
        }

        public class TDefSkuDataTable : TypedDataTable<TDefSkuRow>
        {
            /// <summary>
            /// Keyed on Sku alone. Style, Clr and Size are untyped columns that share their names
            /// with this file's Style key and with the colour and size tables, but nothing enforces
            /// matching values.
            /// </summary>
            public TDefSkuDataTable()
                : base("TDefSku", "Sku", "Sku", "Style", "Clr", "Size", "PName")
            {
            }

            public DataColumn SkuColumn { get { return Columns["Sku"]; } }
            public DataColumn StyleColumn { get { return Columns["Style"]; } }
            public DataColumn ClrColumn { get { return Columns["Clr"]; } }
            public DataColumn SizeColumn { get { return Columns["Size"]; } }

            /// <summary>
            /// Looks up one SKU by its string code.
            /// </summary>
            public TDefSkuRow FindBySku(string sku) { return FindByKey(sku); }
        }

        public class TDefSkuRow : TypedDataRow
        {
            public TDefSkuRow(DataRowBuilder rb) : base(rb) { }

            public string Sku { get { return Get<string>("Sku"); } set { this["Sku"] = value; } }
            public string Style { get { return Get<string>("Style"); } set { this["Style"] = value; } }
            public string Clr { get { return Get<string>("Clr"); } set { this["Clr"] = value; } }
            public string Size { get { return Get<string>("Size"); } set { this["Size"] = value; } }
            /// <summary>
            /// PName has no column accessor on the table, only this row property.
            /// </summary>
            public string PName { get { return Get<string>("PName"); } set { this["PName"] = value; } }
        }
    }
}
