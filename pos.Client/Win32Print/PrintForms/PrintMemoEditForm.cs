/*
 * Lets the user edit the memo text kept in XmlPosConfig.PrintMemo. The constructor loads it into a
 * multiline box, Save writes it back, persists the whole config and closes with OK, and Cancel
 * closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.Win32Print.PrintForms
{
    /// <summary>
    /// 小票备注：打印在小票末尾的文字，保存到POS设置
    /// </summary>
    public class PrintMemoEditForm : Form
    {
        private TextBox txtMemo;
        private Button btnOk;
        private Button btnCancel;

        public PrintMemoEditForm()
        {
            InitializeComponent();
            this.txtMemo.Text = XmlPosConfig.PrintMemo;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            XmlPosConfig.PrintMemo = this.txtMemo.Text;
            XmlPosConfig.SaveXmlConfig();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtMemo = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new Point(12, 12);
            this.txtMemo.Multiline = true;
            this.txtMemo.Size = new Size(336, 120);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(95, 145);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(185, 145);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // PrintMemoEditForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 185);
            this.Controls.AddRange(new Control[] { this.txtMemo, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "小票备注";
            this.ResumeLayout(false);
        }
    }
}
