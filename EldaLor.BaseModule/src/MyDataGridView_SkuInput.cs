/*
 * Restricts a data grid to numeric entry and keyboard movement between editable cells. Two key
 * hooks share the same rules: ProcessDialogKey sees keys with modifiers stripped, and
 * ProcessDataGridViewKey sees the full KeyData. Enter becomes a queued Tab. Tab moves to the next
 * editable cell, wraps to the first editable cell of the next row, or on the last row leaves the
 * grid for the enclosing form's accept button. Other keys reach the grid only if they are editing,
 * arrow or digit keys or are listed in KeyNum; the rest are consumed.
 */
using System;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
using EldaLor.CommonFunction;

namespace EldaLor.BaseModule
{
    public class MyDataGridView_SkuInput : MyDataGridView
    {
        /// <summary>
        /// Extra key codes, compared as ints, that bypass the filter; e.g. passing
        /// (int)Keys.Decimal (110) lets the numeric keypad decimal point through.
        /// </summary>
        int[] KeyNum = null;
        public MyDataGridView_SkuInput()
        {
            if (this.DesignMode) return;

            // Cell selection keeps movement at cell level for the Tab handling below.
            this.SelectionMode = DataGridViewSelectionMode.CellSelect;
        }

        public MyDataGridView_SkuInput(params int[] keyNum)
            : this()
        {
            KeyNum = keyNum;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Masking with KeyCode drops Shift, Ctrl and Alt, so here Shift+Tab is handled as Tab
            // and Shift plus a digit as the digit key.
            Keys key = (keyData & Keys.KeyCode);
            if (key == Keys.Enter)
            {
                // The queued Tab comes back through these hooks and gets the Tab handling;
                // returning true stops Enter's own processing.
                System.Windows.Forms.SendKeys.Send("{Tab}");

                return true;
            }
            
            // Any exception in the Tab handling, such as one from a missing current cell, is
            // swallowed; Tab then falls through to the filter below, which consumes it.
            try
            {
                if (key == Keys.Tab)
                {
                    // Scans right from the next column for the first column that is not read-only.
                    int iColNum = this.CurrentCell.ColumnIndex + 1;
                    for (; iColNum < this.Columns.Count; iColNum++)
                    {
                        if (!this.Columns[iColNum].ReadOnly)
                            break;
                    }

                    if (iColNum < this.Columns.Count)//如果当前不是最后一个格
                    {
                        this.CurrentCell = this.Rows[CurrentCell.RowIndex].Cells[iColNum];
                        return true;
                    }
                    else
                    {
                        // On any row but the last, this finds the first editable column no further
                        // right than the current one and moves there in the next row; if there is
                        // none, the cell stays put.
                        if (this.CurrentCell.RowIndex != this.Rows.Count - 1)//当前不是最后一格
                        {
                            iColNum = 0;
                            for (; iColNum <= this.CurrentCell.ColumnIndex; iColNum++)
                            {
                                if (!this.Columns[iColNum].ReadOnly)
                                    break;
                            }

                            if (iColNum <= this.CurrentCell.ColumnIndex)
                            {
                                this.CurrentCell = this.Rows[CurrentCell.RowIndex + 1].Cells[iColNum];
                            }
                        }
                        else//当前是最后一格
                        {
                            // On the last row the loop climbs the parent chain: casting a non-Form
                            // parent throws, and the catch steps one level up, until a Form is
                            // reached. Its accept button, if set, gets focus, then the form
                            // itself.
                            Control c = this;
                            while (true)
                            {
                                try
                                {
                                    c = ((Form)c.Parent);
                                    try
                                    {
                                        if (((Form)c).AcceptButton != null)
                                            ((Control)((Form)c).AcceptButton).Focus();
                                    }
                                    catch (Exception) { }
                                    c.Focus();
                                    break;
                                }
                                catch (Exception)
                                {
                                    c = c.Parent;
                                    continue;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            catch { }

            // Keys listed in KeyNum go to the base handling unfiltered.
            int iKey = (int)key;

            if (KeyNum != null)
            {
                for (int i = 0; i < KeyNum.Length; i++)
                {
                    if (iKey == KeyNum[i])
                        return base.ProcessDialogKey(keyData);
                }
            }

            bool isOtherKey;
            // Any key not matched here is consumed; e.g. the letter C (67) is outside every
            // allowed range.
            switch (iKey)
            {
                case 8://退格BackSpace
                case 27://Esc
                case 46://Del
                    isOtherKey = false;
                    break;
                default:
                    if ((iKey >= 37 && iKey <= 40) //方向
                        || (iKey >= 48 && iKey <= 57)//数字
                        || (iKey >= 96 && iKey <= 105))//小键盘数字
                        isOtherKey = false;
                    else
                        isOtherKey = true;
                    break;
            }

            // Allowed keys get the base handling; returning true for the rest discards them.
            if (!isOtherKey)
            {
                return base.ProcessDialogKey(keyData);
            }
            return true;
        }

        /// <summary>
        /// Runs when the grid itself handles a key, with the same Enter, Tab and filter rules but
        /// applied to the unmasked KeyData.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                System.Windows.Forms.SendKeys.Send("{Tab}");
                return true;
            }

            // KeyData includes modifiers, so Shift+Tab does not take this branch here.
            if (e.KeyData == Keys.Tab)
            {
                int iColNum = this.CurrentCell.ColumnIndex + 1;
                for (; iColNum < this.Columns.Count; iColNum++)
                {
                    if (!this.Columns[iColNum].ReadOnly)
                        break;
                }

                if (iColNum < this.Columns.Count)//如果当前不是最后一个格
                {
                    this.CurrentCell = this.Rows[CurrentCell.RowIndex].Cells[iColNum];
                }
                else
                {
                    if (this.CurrentCell.RowIndex != this.Rows.Count - 1)//当前不是最后一格
                    {
                        iColNum = 0;
                        for (; iColNum <= this.CurrentCell.ColumnIndex; iColNum++)
                        {
                            if (!this.Columns[iColNum].ReadOnly)
                                break;
                        }

                        if (iColNum <= this.CurrentCell.ColumnIndex)
                        {
                            this.CurrentCell = this.Rows[CurrentCell.RowIndex + 1].Cells[iColNum];
                        }
                    }
                    else//当前是最后一格
                    {
                        Control c = this;
                        while (true)
                        {
                            try
                            {
                                c = ((Form)c.Parent);
                                try
                                {
                                    if (((Form)c).AcceptButton != null)
                                        ((Control)((Form)c).AcceptButton).Focus();
                                }
                                catch (Exception) { }
                                c.Focus();
                                break;
                            }
                            catch (Exception)
                            {
                                c = c.Parent;
                                continue;
                            }
                        }
                    }
                }
                return true;
            }

            // Modifier bits stay in this value, so a key held with Shift, Ctrl or Alt falls
            // outside the allowed ranges and is consumed unless it is listed in KeyNum; e.g.
            // Ctrl+C gives 131072 + 67 = 131139.
            int iKey = (int)e.KeyData;

            if (KeyNum != null)
            {
                for (int i = 0; i < KeyNum.Length; i++)
                {
                    if (iKey == KeyNum[i])
                        return base.ProcessDataGridViewKey(e);
                }
            }

            bool isOtherKey;
            switch (iKey)
            {
                case 8://退格BackSpace
                case 27://Esc
                case 46://Del
                    isOtherKey = false;
                    break;
                default:
                    if ((iKey >= 37 && iKey <= 40) //方向
                        || (iKey >= 48 && iKey <= 57)//数字
                        || (iKey >= 96 && iKey <= 105))//小键盘数字
                        isOtherKey = false;
                    else
                        isOtherKey = true;
                    break;
            }

            if (!isOtherKey)
            {
                return base.ProcessDataGridViewKey(e);
            }
            return true;
        }
    }
}
