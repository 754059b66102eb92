/*
 * DataSet wrapping one MatrixOrderStyleTable. InitMatrix must run before MatrixTable is non-null;
 * it builds a new table, sets newline-separated, grouped size-id text before AddSizeCols, and
 * replaces every table in the set.
 */
using System.Data;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;


namespace EldaLor.BaseModule
{
    public class MatrixOrderStyleData : DataSet
    {
        MatrixOrderStyleTable table = null;
        public MatrixOrderStyleData()
        {
            this.DataSetName = "MatrixOrderStyleData";
        }

        public void InitMatrix()
        {
            table = new MatrixOrderStyleTable();
            table.SplitString = "\n";
            table.SplitGroup = true;
            table.TextMode = SizeTextMode.SizeId;
            table.AddSizeCols();

            this.Tables.Clear();
            this.Tables.Add(table);
        }

        public MatrixOrderStyleTable MatrixTable
        {
            get
            {
                return table;
            }
        }

    }
}
