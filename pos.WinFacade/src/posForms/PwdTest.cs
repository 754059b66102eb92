/*
 * Asks the current operator to re-enter their password and reports success through Passvar and a
 * DialogResult of OK. A wrong password shows the check's message, selects the typed text for
 * retyping and keeps the dialog open. Cancel closes with Passvar still false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace pos.WinFacade.posForms
{
    /// <summary>
    /// 进入设置前再次输入当前操作员的密码
    /// </summary>
    public class PwdTest : Form
    {
        private Label labelPwd;
        private TextBox txtPassword;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// 密码核对通过
        /// </summary>
        public bool Passvar;

        public PwdTest()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MyUserData.TAdmUserRow user;
            // Any non-empty message from CheckUser counts as a failed check.
            string msg = UserLogin.CheckUser(CommonGlobal.UserId, this.txtPassword.Text, out user);
            if (msg.Length > 0)
            {
                MsgBoxHelper.ShowWarning(msg);
                this.txtPassword.SelectAll();
                return;
            }
            // Passvar is set before DialogResult closes the dialog, so the caller can read it once
            // ShowDialog returns.
            this.Passvar = true;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelPwd = new Label();
            this.txtPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPwd
            // 
            this.labelPwd.Location = new Point(20, 23);
            this.labelPwd.Size = new Size(90, 22);
            this.labelPwd.Text = "操作员密码：";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(115, 20);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(150, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(70, 60);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "确定(&O)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(160, 60);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // PwdTest
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(290, 100);
            this.Controls.AddRange(new Control[] { this.labelPwd, this.txtPassword, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "密码验证";
            this.ResumeLayout(false);
        }
    }
}
