/*
 * Dialog that collects a date range and, when OK is clicked, writes a filter on the [日期] column
 * into retStr and closes with OK; on Cancel retStr stays empty.
 */
using System;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public partial class QueryDateForm : PopupModalFormBase
    {
        public string retStr = "";
        public QueryDateForm()
        {
            InitializeComponent();
            // Start date defaults to one month before now.
            myDateTimePicker1.Value = System.DateTime.Now.AddMonths(-1);
        }

        private void myButton1_Click(object sender, EventArgs e)
        {
            string st = MyFormater.GetShortDate(myDateTimePicker1.Value);
            string en = MyFormater.GetShortDate(myDateTimePicker2.Value);
            // Both bounds are inclusive.
            retStr = " [日期]>='" + st + "' and [日期]<='" + en + "'";
            this.DialogResult = DialogResult.OK;
        }
    }
}
