/*
 * Report table built on MatrixSizeTable. After the base constructor runs, it adds columns for
 * attribute, style, size group and size, a display order, quantity total, amount, average price
 * and quantity rate. The constants name these columns so callers can refer to them without
 * repeating the strings.
 */
namespace EldaLor.BaseModule
{
    public class MatrixOrderRptTable : MatrixSizeTable
    {
        public const string Attrib = "Attrib";
        public const string AttribName = "AttribName";
        public const string Style = "Style";
        public const string StyleName = "StyleName";
        public const string SizeGrp = "SizeGrp";
        public const string SizeId = "SizeId";
        public const string ShowOrder = "ShowOrder";
        public const string QtyTotal = "QtyTotal";
        public const string Amount = "Amount";
        public const string AvgPrice = "AvgPrice";
        public const string QtyRate = "QtyRate";

        public MatrixOrderRptTable()
            : base()
        {
            this.TableName = "MatrixOrderRptTable";
            this.Columns.Add(Attrib, typeof(string));
            this.Columns.Add(AttribName, typeof(string));
            this.Columns.Add(Style, typeof(string));
            this.Columns.Add(StyleName, typeof(string));
            this.Columns.Add(SizeGrp, typeof(string));
            this.Columns.Add(SizeId, typeof(string));
            this.Columns.Add(ShowOrder, typeof(int));
            this.Columns.Add(QtyTotal, typeof(int));
            this.Columns.Add(Amount, typeof(double));
            this.Columns.Add(AvgPrice, typeof(double));
            this.Columns.Add(QtyRate, typeof(double));
            // Adds Attrib1 through Attrib20; numbering starts at i + 1, so these never clash with
            // the plain Attrib column.
            for (int i = 0; i < 20; i++)
            {
                string colname = Attrib + (i + 1).ToString();
                this.Columns.Add(colname, typeof(string));
            }
        }
    }
}
