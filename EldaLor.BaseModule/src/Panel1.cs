/*
 * Binds the PanelCust1 group of a BillStatusControl to the control's MainRow. lblMan and lblDate
 * set label text. txtMan and dtcDate take a column name, keep it in Tag and show that column's
 * value from the current row. The group starts hidden and appears once either of them finds its
 * column.
 */
using System;
using System.Linq;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 客户扩展Panel
    /// </summary>
    public class Panel1
    {
        private BillStatusControl _billStatus = null;
        /// <summary>
        /// Hides PanelCust1 until a txtMan or dtcDate assignment finds its column. The _row line
        /// writes MainRow back unchanged.
        /// </summary>
        public Panel1(BillStatusControl billStatus)
        {
            _billStatus = billStatus;
            _row = _billStatus.MainRow;
            _billStatus.PanelCust1.Visible = false;
        }

        #region 公开属性
        /// <summary>
        /// Reads and writes go straight to MainRow, so bindings use the control's current row.
        /// </summary>
        private DataRow _row
        {
            get { return _billStatus.MainRow; }
            set { _billStatus.MainRow = value; }
        }

        public string Check
        {
            get { return _billStatus.Cust1_chk.Text; }
            // An empty string hides Cust1_check and Cust1_chk; any other value, null included,
            // shows both.
            set
            {
                _billStatus.Cust1_chk.Text = value;
                if (value == string.Empty || value == "")
                {
                    _billStatus.Cust1_check.Visible = false;
                    _billStatus.Cust1_chk.Visible = false;
                }
                else
                {
                    _billStatus.Cust1_check.Visible = true;
                    _billStatus.Cust1_chk.Visible = true;
                }
            }
        }
        public string lblMan
        {
            get { return _billStatus.Cust1_lblMan.Text; }
            set { _billStatus.Cust1_lblMan.Text = value; }
        }
        public string txtMan
        {
            get { return _billStatus.Cust1_txtMan.Tag.ToString(); }
            set
            {
                // The name is kept in Tag first. With no row or no such column, the text and panel
                // visibility stay as they were.
                _billStatus.Cust1_txtMan.Tag = value;
                if (_row == null) return;
                if (_row.Table.Columns.Contains(value))
                {
                    _billStatus.Cust1_txtMan.Text = _row[value].ToString();
                    _billStatus.PanelCust1.Visible = true;
                }
            }
        }
        public string lblDate
        {
            get { return _billStatus.Cust1_lblDate.Text; }
            set { _billStatus.Cust1_lblDate.Text = value; }
        }
        public string dtcDate
        {
            get { return _billStatus.Cust1_dtcDate.Tag.ToString(); }
            set
            {
                _billStatus.Cust1_dtcDate.Tag = value;
                if (_row == null) return;
                if (_row.Table.Columns.Contains(value))
                {
                    DateTime dt;
                    // A parsable value shows in Long format and ticks Cust1_check. Otherwise, as
                    // with the empty string of a DBNull cell, a one-space custom format makes the
                    // picker look blank. Either way the panel is shown.
                    if (DateTime.TryParse(_row[value].ToString(), out dt))
                    {
                        _billStatus.Cust1_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Long;
                        _billStatus.Cust1_dtcDate.CustomFormat = null;
                        _billStatus.Cust1_dtcDate.Value = dt;
                        _billStatus.Cust1_check.Checked = true;
                    }
                    else
                    {
                        _billStatus.Cust1_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
                        _billStatus.Cust1_dtcDate.CustomFormat = " ";
                    }
                    _billStatus.PanelCust1.Visible = true;
                }
            }
        }

        #endregion
    }
}
