/*
 * Event arguments through which a handler configures an ImportBillForm. Each property reads or
 * writes the matching member of the wrapped form directly, so nothing is stored here.
 */
using System;

namespace EldaLor.BaseModule
{
    public class InitImportEventArgs : EventArgs
    {
        private ImportBillForm _billImport = null;

        public InitImportEventArgs()
        {
        }

        public InitImportEventArgs(ImportBillForm billImport)
        {
            _billImport = billImport;
        }

        //单据输入 主窗体标题
        public string FormTitle
        {
            get
            {
                return _billImport.FormTitle;
            }
            set
            {
                _billImport.FormTitle = value;
            }
        }

        //单据输入 单据条码显示模式 select=选择 import=输入
        public SelectMode Mode
        {
            get
            {
                return _billImport.Mode;
            }
            set
            {
                _billImport.Mode = value;
            }
        }

        //单据输入 主窗体网格
        public UtilityLibrary.MyDataGridView MainGrid
        {
            get
            {
                return _billImport.gridMain;
            }
            // Replaces the form's grid field itself, not the rows or columns of the existing grid.
            set
            {
                _billImport.gridMain = value;
            }
        }

        //单据输入 明细窗体网格
        public UtilityLibrary.MyDataGridView DetGrid
        {
            get
            {
                return _billImport.gridDet;
            }
            set
            {
                _billImport.gridDet = value;
            }
        }

        //单据输入 传送单号
        public string BillNoCol
        {
            get
            {
                return _billImport.ColBillNo;
            }
            set
            {
                // The values here are column names, which the form then uses to find the bill
                // number, date and style columns.
                _billImport.ColBillNo = value;
            }
        }

        //单据输入 传送日期
        public string BillDateCol
        {
            get
            {
                return _billImport.ColBillDate;
            }
            set
            {
                _billImport.ColBillDate = value;
            }
        }

        //单据输入 传送明细文本框焦点列
        public string StyleCol
        {
            get
            {
                return _billImport.ColStyle;
            }
            set
            {
                _billImport.ColStyle = value;
            }
        }
    }
}
