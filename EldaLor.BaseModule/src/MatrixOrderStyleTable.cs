/*
 * Order style table that adds eight columns after the base constructor: SerialNo as int, Style,
 * StyleName, Clr and ClrName as strings, DPrice as double, Ssubtotle as int and Smoney as float.
 */
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    public class MatrixOrderStyleTable : MatrixSizeTable
    {
        public const string SerialNo = "SerialNo";
        public const string Style = "Style";
        public const string StyleName = "StyleName";
        public const string Clr = "Clr";
        public const string ClrName = "ClrName";
        public const string DPrice = "DPrice";
        public const string Ssubtotle = "Ssubtotle";
        public const string Smoney = "Smoney";

        public MatrixOrderStyleTable()
            : base()
        {
            this.TableName = "MatrixOrderStyleTable";
            this.Columns.Add(SerialNo, typeof(int));
            this.Columns.Add(Style, typeof(string));
            this.Columns.Add(StyleName, typeof(string));
            this.Columns.Add(Clr, typeof(string));
            this.Columns.Add(ClrName, typeof(string));
            this.Columns.Add(DPrice, typeof(double));
            this.Columns.Add(Ssubtotle, typeof(int));
            // As a float, Smoney keeps about seven significant digits, so a value like 12345.678
            // is rounded when stored.
            this.Columns.Add(Smoney, typeof(float));
        }
    }
}
