/*
 * DataSet holding an order report matrix table and a style report table. The constructor only
 * names the set. InitMatrix must run before either property returns anything but null, and each
 * call builds fresh tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class MatrixOrderRptData : DataSet
    {
        MatrixOrderRptTable table = null;
        MatrixStyleRptTable table1 = null;

        public MatrixOrderRptData()
        {
            this.DataSetName = "MatrixOrderRptData";
        }

        public void InitMatrix()
        {
            table = new MatrixOrderRptTable();

            table.SplitString = "\n";
            table.SplitGroup = true;
            table.TextMode = SizeTextMode.SizeId;
            table.SizeColType = typeof(Double);
            // The separator, grouping, text mode and double size type are all set before
            // AddSizeCols is called.
            table.AddSizeCols();

            // Clearing first keeps a repeated InitMatrix from adding a second table with the same
            // name, which a DataSet rejects.
            this.Tables.Clear();
            this.Tables.Add(table);

            table1 = new MatrixStyleRptTable();
            table1.Clear();
            this.Tables.Add(table1);
        }

        public MatrixOrderRptTable MatrixTable
        {
            get
            {
                return table;
            }
        }

        public MatrixStyleRptTable MatrixStyleTable
        {
            get
            {
                return table1;
            }
        }

    }
}
