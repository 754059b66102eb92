/*
 * Shows a user-chosen text file in a grid. Each non-empty line is split on spaces and tabs, the
 * first line fixes how many columns the table gets, and every line becomes a row of strings. The
 * clear button empties the rows and the close button closes the form.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace EldaLor.BaseModule
{
    public partial class ImportTextForm : Form
    {
        String fileFullName = String.Empty;
        /// <summary>
        /// Replaced by a new DataTable on every import, so clearing affects only the most recent
        /// import.
        /// </summary>
        DataTable table = new DataTable();

        public ImportTextForm()
        {
            InitializeComponent();
            // Overrides the designer's false setting so the grid builds its columns from the bound
            // table.
            this.myDataGridView1.AutoGenerateColumns = true;
        }

        private void ImportTextForm_Load(object sender, EventArgs e)
        {

        }

        private void b1SelFile_Click(object sender, EventArgs e)
        {
            // On cancel, fileFullName keeps any earlier choice, and that file is imported again.
            if( this.openFileDialog1.ShowDialog()==DialogResult.OK )
            {
                fileFullName = openFileDialog1.FileName;
            }
            if (String.IsNullOrEmpty(fileFullName))
                return;
            ImportText(fileFullName, this.myDataGridView1);
        }

        void ImportText(string fileName, EldaLor.UtilityLibrary.MyDataGridView mygrid1)
        {
            table = new DataTable();
            using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default))
            {
                this.Cursor = Cursors.WaitCursor;
                String str;
                bool init = true;
                while ((str = sr.ReadLine()) != null)
                {
                    if (str.Length == 0)
                        continue;
                    char[] delimiter = new char[] { ' ', '\t' };
                    String[] strarr;
                    // Without removing empty entries, two adjacent separators give an empty field,
                    // so "A  B" splits into three fields.
                    strarr = str.Trim().Split(delimiter);
                    if (init)
                    {
                        init = false;
                        for (int i = 0; i < strarr.Length; i++)
                        {
                            DataColumn dc = new DataColumn();
                            dc.ColumnName = "列"+i.ToString();
                            dc.Caption = "col" + i.ToString();
                            table.Columns.Add(dc);
                        }
                    }
                    // A line longer than the first stops reading; rows already read are still
                    // shown, and shorter lines leave their trailing cells unset.
                    if (strarr.Length > table.Columns.Count)
                    {
                        EldaLor.UtilityLibrary.MsgBoxHelper.ShowInformation("数据格式不规则.");
                        break;
                    }
                    if (strarr.Length > 0)
                    {
                        DataRow dr = table.NewRow();
                        for (int i = 0; i < strarr.Length; i++)
                        {
                            dr[i] = strarr[i];
                        }
                        table.Rows.Add(dr);
                    }
                }
                this.Cursor = Cursors.Default;
            }
            mygrid1.DataSource = table.DefaultView;
        }

        private void b1DelAll_Click(object sender, EventArgs e)
        {
            if (null != table)
            {
                table.Rows.Clear();
            }
        }

        private void b1Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
