/*
 * Lists the printers installed on this machine in a combo box and preselects the name saved in
 * XmlPosConfig.RetailPrintName. Save stores the trimmed name, persists the config, copies the name
 * into GlobalVars.RetailPrintName and closes with OK.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using pos.ClientConfig;
using pos.Win32UICommon;

namespace pos.Win32Print.PrintForms
{
    /// <summary>
    /// 小票打印机设置：选择本机已安装的打印机，保存到POS设置
    /// </summary>
    public class PrinterSetupForm : Form
    {
        private Label labelPrinter;
        private ComboBox cmbPrinter;
        private Button btnOk;
        private Button btnCancel;

        public PrinterSetupForm()
        {
            InitializeComponent();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                this.cmbPrinter.Items.Add(printer);
            }
            // Setting Text rather than picking a list item keeps the saved name shown even when
            // that printer is not among the installed ones.
            this.cmbPrinter.Text = XmlPosConfig.RetailPrintName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            XmlPosConfig.RetailPrintName = this.cmbPrinter.Text.Trim();
            XmlPosConfig.SaveXmlConfig();
            GlobalVars.RetailPrintName = XmlPosConfig.RetailPrintName;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelPrinter = new Label();
            this.cmbPrinter = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPrinter
            // 
            this.labelPrinter.Location = new Point(20, 23);
            this.labelPrinter.Size = new Size(85, 22);
            this.labelPrinter.Text = "小票打印机：";
            // 
            // cmbPrinter
            // 
            this.cmbPrinter.Location = new Point(110, 20);
            this.cmbPrinter.Size = new Size(220, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(95, 60);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(185, 60);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // PrinterSetupForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(355, 100);
            this.Controls.AddRange(new Control[] { this.labelPrinter, this.cmbPrinter, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "打印机设置";
            this.ResumeLayout(false);
        }
    }
}
