/*
 * Edits the headquarters service address. The box shows the stored ServerURL; on save the text is
 * trimmed, given a trailing slash and written back, and the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 总部服务地址设置
    /// </summary>
    public class UrlConfigForm : Form
    {
        private Label labelUrl;
        private TextBox txtUrl;
        private Button btnOk;
        private Button btnCancel;

        public UrlConfigForm()
        {
            InitializeComponent();
            this.txtUrl.Text = XmlAppConfig.ServerURL;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // 服务地址以“/”结尾，各服务文件名直接接在后面
            string url = this.txtUrl.Text.Trim();
            // For example, "svc" becomes "svc/", text already ending in "/" is kept as is, and an
            // empty box is saved as "/".
            if (!url.EndsWith("/")) url += "/";
            XmlAppConfig.SaveValue("ServerURL", url);
            // Setting DialogResult closes the modal dialog, while Cancel closes it without saving.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelUrl = new Label();
            this.txtUrl = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelUrl
            // 
            this.labelUrl.Location = new Point(20, 23);
            this.labelUrl.Size = new Size(70, 22);
            this.labelUrl.Text = "服务地址：";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new Point(95, 20);
            this.txtUrl.Size = new Size(280, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(115, 60);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(205, 60);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // UrlConfigForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(395, 100);
            this.Controls.AddRange(new Control[] { this.labelUrl, this.txtUrl, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "服务地址设置";
            this.ResumeLayout(false);
        }
    }
}
