/*
 * Builds a fixed-size login dialog whose OK button checks the typed user number and password
 * through the overridable CheckLogin. A non-empty message, including one from a thrown exception,
 * is shown as a warning and keeps the dialog open with the password selected. Success runs OnLogin
 * and then sets DialogResult.OK, which closes a modal dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonConfig;

namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 登录窗口的基类：核对总部用户表中的用户和密码，成功后设置CommonGlobal并调用OnLogin
    /// </summary>
    public class LoginFormBase : Form
    {
        private Label labelTitle;
        private Label labelUser;
        private TextBox txtUserId;
        private Label labelPwd;
        private TextBox txtPassword;
        protected Button btnOk;
        protected Button btnCancel;

        public LoginFormBase()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string msg;
            try
            {
                msg = this.CheckLogin(this.txtUserId.Text, this.txtPassword.Text);
            }
            catch (Exception ex)
            {
                // Any exception from the check becomes the message, so it is reported the same way
                // as a rejected login.
                msg = "连接数据库失败：" + ex.Message;
            }
            if (msg.Length > 0)
            {
                MsgBoxHelper.ShowWarning(msg);
                this.txtPassword.SelectAll();
                return;
            }
            // OnLogin runs before DialogResult is set, so subsystem globals are ready by the time
            // ShowDialog returns OK.
            this.OnLogin();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 核对用户和密码并设置CommonGlobal，返回空串表示成功，否则返回原因
        /// </summary>
        protected virtual string CheckLogin(string userId, string password)
        {
            return UserLogin.Login(userId, password);
        }

        /// <summary>
        /// 登录成功后设置各子系统自己的全局信息
        /// </summary>
        protected virtual void OnLogin()
        {
        }

        /// <summary>
        /// 登录窗口的标题
        /// </summary>
        protected string TitleText
        {
            get { return this.labelTitle.Text; }
            set { this.labelTitle.Text = value; }
        }

        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.labelUser = new Label();
            this.txtUserId = new TextBox();
            this.labelPwd = new Label();
            this.txtPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new Font("SimSun", 16F, FontStyle.Bold);
            this.labelTitle.Location = new Point(10, 10);
            this.labelTitle.Size = new Size(275, 35);
            this.labelTitle.Text = "系统登录";
            this.labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelUser
            // 
            this.labelUser.Location = new Point(25, 63);
            this.labelUser.Size = new Size(70, 22);
            this.labelUser.Text = "用户编号：";
            // 
            // txtUserId
            // 
            this.txtUserId.CharacterCasing = CharacterCasing.Upper;
            this.txtUserId.Location = new Point(100, 60);
            this.txtUserId.Size = new Size(160, 22);
            // 
            // labelPwd
            // 
            this.labelPwd.Location = new Point(25, 98);
            this.labelPwd.Size = new Size(70, 22);
            this.labelPwd.Text = "密    码：";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(100, 95);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(160, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(65, 135);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "登录(&O)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(155, 135);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "退出(&X)";
            // 
            // LoginFormBase
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(295, 180);
            this.Controls.AddRange(new Control[] { this.labelTitle, this.labelUser, this.txtUserId, this.labelPwd, this.txtPassword, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
        }
    }
}
