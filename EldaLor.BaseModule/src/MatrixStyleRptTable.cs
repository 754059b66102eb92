/*
 * Style report table adding Style, QtyTotal and Rank columns after the base constructor; it sets
 * no TableName.
 */
namespace EldaLor.BaseModule
{
    public class MatrixStyleRptTable : MatrixSizeTable
    {
        public const string Style = "Style";
        public const string QtyTotal = "QtyTotal";
        public const string Rank = "Rank";

        public MatrixStyleRptTable()
            : base()
        {
            this.Columns.Add(Style, typeof(string));
            this.Columns.Add(QtyTotal, typeof(int));
            this.Columns.Add(Rank, typeof(int));
        }

    }
}
