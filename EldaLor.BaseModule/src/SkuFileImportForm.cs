/*
 * A dialog that reads a barcode and quantity file and hands the result to subscribers through
 * events. An .xls or .xlsx file goes through ImportExcel when ExcelImportedEvent has a handler.
 * Any other file, or an Excel file with no such handler, goes through FileImportProcessor with the
 * chosen layout and store filter, and is reported through FileImportedEvent. Both event argument
 * types carry this form's progress bar and label, so the handler can show its progress here.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EncodingTools;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 条码文件导入：读取文本文件(条码 数量)，检查条码与数量后交给单据；Excel文件(.xls/.xlsx)按第一个工作表的“条码”“数量”列读取
    /// </summary>
    public class SkuFileImportForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MyLabel myLabel1;
        private MyTextBox textFileName;
        private MyButton buttonBrowse;
        private MyLabel myLabel2;
        private MyComboBox comboMode;
        private MyLabel myLabel3;
        private MyTextBox textFilter;
        private MyProgressBar progressBar1;
        private MyLabel lblProgress;
        private MyButton buttonImport;
        private MyButton buttonClose;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// With no handler attached, a non-Excel import returns without reading the file.
        /// </summary>
        public event EventHandler<FileImportedEventArgs> FileImportedEvent;
        public event EventHandler<ExcelImportedEventArgs> ExcelImportedEvent;

        public SkuFileImportForm()
        {
            InitializeComponent();
            // The combo index also selects the processor's ImportMode, so a starting selection is
            // needed.
            comboMode.SelectedIndex = 0;
        }

        /// <summary>
        /// 要导入的文件
        /// </summary>
        public string FileName
        {
            get { return textFileName.Text.Trim(); }
            set { textFileName.Text = value; }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK) FileName = openFileDialog1.FileName;
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // FileName is trimmed, so an empty box fails here and shows the warning.
            if (!File.Exists(FileName))
            {
                MsgBoxHelper.ShowWarning("文件不存在：" + FileName);
                return;
            }
            // Lower-casing lets ".XLSX" match as well.
            string ext = Path.GetExtension(FileName).ToLower();
            if ((ext == ".xls" || ext == ".xlsx") && null != ExcelImportedEvent)
            {
                ImportExcel();
                return;
            }
            if (null == FileImportedEvent) return;
            FileImportProcessor processor = new FileImportProcessor();
            processor.FileName = FileName;
            // Combo index 0..2 maps to ImportMode 1..3. For example, the third item, the
            // store-filtered three-column layout, gives mode 3.
            processor.ImMode = (FileImportProcessor.ImportMode)(comboMode.SelectedIndex + 1);
            processor.FilterValue = textFilter.Text.Trim();
            FileImportedEventArgs args = new FileImportedEventArgs();
            args.FileName = FileName;
            // The file is processed before the button is disabled, so only the handler call runs
            // with the button off.
            args.table = processor.Execute();
            args.notExistList = processor.notExistList;
            args.wrongQtyList = processor.wrongQtyList;
            args.progress = progressBar1;
            args.lblprogress = lblProgress;
            // The finally block re-enables the button even if the handler throws.
            buttonImport.Enabled = false;
            try
            {
                FileImportedEvent(this, args);
            }
            finally
            {
                buttonImport.Enabled = true;
            }
        }

        private void ImportExcel()
        {
            // The first sheet, read with ExcelDataReader (XlsProcessControl needs the Jet OLE DB provider).
            DataTable data = TTHelper.GetDataTableByFileFormat(FileName, Path.GetExtension(FileName));
            // A null table, or one missing either required column, stops the import with a warning
            // and raises no event.
            if (null == data || !data.Columns.Contains(XlsProcessControl.COLSKU) || !data.Columns.Contains(XlsProcessControl.COLQTY))
            {
                MsgBoxHelper.ShowWarning("读取Excel文件失败，需要“" + XlsProcessControl.COLSKU + "”“" + XlsProcessControl.COLQTY + "”两列。");
                return;
            }
            ExcelImportedEventArgs args = new ExcelImportedEventArgs();
            args.FileName = FileName;
            args.xlstable = new ExcelImportedDataTable();
            args.notExistList = new System.Collections.Generic.List<string>();
            args.wrongQtyList = new System.Collections.Generic.List<string>();
            args.progress = progressBar1;
            args.lblprogress = lblProgress;
            foreach (DataRow row in data.Rows)
            {
                string sku = Convert.ToString(row[XlsProcessControl.COLSKU]).Trim();
                // Blank barcodes are skipped without being listed.
                if (sku.Length == 0) continue;
                // A barcode not in the cached SKU table goes to notExistList and is checked no
                // further.
                if (null == SharedData.DataCacheTDefSku.TDefSku.FindBySku(sku))
                {
                    args.notExistList.Add(sku);
                    continue;
                }
                int qty;
                // The quantity must parse as a whole number. "12.0" fails and lists the barcode in
                // wrongQtyList, while "-3" passes.
                if (!int.TryParse(Convert.ToString(row[XlsProcessControl.COLQTY]).Trim(), out qty))
                {
                    args.wrongQtyList.Add(sku);
                    continue;
                }
                // Only rows that pass both checks reach xlstable.
                DataRow r = args.xlstable.NewRow();
                r[ExcelImportedDataTable.SKU] = sku;
                r[ExcelImportedDataTable.QTY] = qty;
                args.xlstable.Rows.Add(r);
            }
            // Raised even when every row was rejected, so the handler still receives the two
            // lists.
            ExcelImportedEvent(this, args);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of comboMode's items sets the ImportMode mapping used in buttonImport_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.textFileName = new EldaLor.UtilityLibrary.MyTextBox();
            this.buttonBrowse = new EldaLor.UtilityLibrary.MyButton();
            this.myLabel2 = new EldaLor.UtilityLibrary.MyLabel();
            this.comboMode = new EldaLor.UtilityLibrary.MyComboBox();
            this.myLabel3 = new EldaLor.UtilityLibrary.MyLabel();
            this.textFilter = new EldaLor.UtilityLibrary.MyTextBox();
            this.progressBar1 = new EldaLor.UtilityLibrary.MyProgressBar();
            this.lblProgress = new EldaLor.UtilityLibrary.MyLabel();
            this.buttonImport = new EldaLor.UtilityLibrary.MyButton();
            this.buttonClose = new EldaLor.UtilityLibrary.MyButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(12, 18);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Text = "文件";
            // 
            // textFileName
            // 
            this.textFileName.Location = new System.Drawing.Point(80, 14);
            this.textFileName.Name = "textFileName";
            this.textFileName.Size = new System.Drawing.Size(260, 21);
            this.textFileName.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(346, 13);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "浏览...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(12, 50);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Text = "格式";
            // 
            // comboMode
            // 
            this.comboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMode.Items.AddRange(new object[] { "两列：条码 数量", "多列：最后两列为条码 数量", "三列：店仓 条码 数量(按店仓过滤)" });
            this.comboMode.Location = new System.Drawing.Point(80, 46);
            this.comboMode.Name = "comboMode";
            this.comboMode.Size = new System.Drawing.Size(200, 20);
            this.comboMode.TabIndex = 2;
            // 
            // myLabel3
            // 
            this.myLabel3.AutoSize = true;
            this.myLabel3.Location = new System.Drawing.Point(290, 50);
            this.myLabel3.Name = "myLabel3";
            this.myLabel3.Text = "店仓";
            // 
            // textFilter
            // 
            this.textFilter.Location = new System.Drawing.Point(326, 46);
            this.textFilter.Name = "textFilter";
            this.textFilter.Size = new System.Drawing.Size(80, 21);
            this.textFilter.TabIndex = 3;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(14, 82);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(320, 16);
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(346, 84);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Text = "";
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(250, 112);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 4;
            this.buttonImport.Text = "导入";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(331, 112);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "关闭";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "文本文件(*.txt)|*.txt|Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
            // 
            // SkuFileImportForm
            // 
            this.AcceptButton = this.buttonImport;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(420, 148);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.myLabel2);
            this.Controls.Add(this.comboMode);
            this.Controls.Add(this.myLabel3);
            this.Controls.Add(this.textFilter);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SkuFileImportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "条码文件导入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
