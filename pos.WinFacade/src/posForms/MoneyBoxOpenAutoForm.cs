/*
 * Edits one setting: whether the cash drawer opens automatically after payment. The caller passes
 * the current value to the constructor. Save copies the checkbox state to CustomConfig, writes the
 * config and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.WinFacade.posForms
{
    /// <summary>
    /// 钱箱设置：收款后是否自动打开钱箱，保存到本机自定义设置
    /// </summary>
    public class MoneyBoxOpenAutoForm : Form
    {
        private CheckBox chkOpenAuto;
        private Button btnOk;
        private Button btnCancel;

        public MoneyBoxOpenAutoForm(bool openAuto)
        {
            InitializeComponent();
            this.chkOpenAuto.Checked = openAuto;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The value is assigned before SaveConfig so that the written config includes it.
            CustomConfig.MyMonneyBoxOpenAuto = this.chkOpenAuto.Checked;
            CustomConfig.SaveConfig();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.chkOpenAuto = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkOpenAuto
            // 
            this.chkOpenAuto.Location = new Point(25, 20);
            this.chkOpenAuto.Size = new Size(230, 24);
            this.chkOpenAuto.Text = "收款后自动打开钱箱";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(55, 60);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(145, 60);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // MoneyBoxOpenAutoForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(275, 100);
            this.Controls.AddRange(new Control[] { this.chkOpenAuto, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "钱箱设置";
            this.ResumeLayout(false);
        }
    }
}
