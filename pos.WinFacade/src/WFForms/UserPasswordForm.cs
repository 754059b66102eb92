/*
 * Changes the logged-in operator's password in the TAdmUser table after checking the old one. The
 * handler first calls UserLogin.CheckUser with the current user id and the typed old password, and
 * any non-empty message counts as failure. It then requires the two new entries to match. Only
 * after both checks does it update the row for that user id and close the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 修改当前操作员在总部用户表中的密码
    /// </summary>
    public class UserPasswordForm : Form
    {
        private Label labelOld;
        private TextBox txtOld;
        private Label labelNew;
        private TextBox txtNew;
        private Label labelConfirm;
        private TextBox txtConfirm;
        private Button btnOk;
        private Button btnCancel;

        public UserPasswordForm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MyUserData.TAdmUserRow user;
            string msg = UserLogin.CheckUser(CommonGlobal.UserId, this.txtOld.Text, out user);
            if (msg.Length > 0)
            {
                // The check's message gets a prefix meaning "old", so it reads as a message about
                // the old password.
                MsgBoxHelper.ShowWarning("原" + msg);
                return;
            }
            // The comparison is exact and case-sensitive with no trimming, so two empty
            // new-password boxes pass.
            if (this.txtNew.Text != this.txtConfirm.Text)
            {
                MsgBoxHelper.ShowWarning("两次输入的新密码不一致！");
                return;
            }
            // The parameters are filled in order: the new password text for @p0, then the current
            // user id for @p1.
            DirectDbHelper.ExecuteNonQuery("update TAdmUser set Password = @p0 where UserId = @p1", CommandType.Text,
                this.txtNew.Text, CommonGlobal.UserId);
            MsgBoxHelper.ShowInformation("密码修改成功！");
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelOld = new Label();
            this.txtOld = new TextBox();
            this.labelNew = new Label();
            this.txtNew = new TextBox();
            this.labelConfirm = new Label();
            this.txtConfirm = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelOld
            // 
            this.labelOld.Location = new Point(20, 23);
            this.labelOld.Size = new Size(80, 22);
            this.labelOld.Text = "原密码：";
            // 
            // txtOld
            // 
            this.txtOld.Location = new Point(105, 20);
            this.txtOld.PasswordChar = '*';
            this.txtOld.Size = new Size(160, 22);
            // 
            // labelNew
            // 
            this.labelNew.Location = new Point(20, 58);
            this.labelNew.Size = new Size(80, 22);
            this.labelNew.Text = "新密码：";
            // 
            // txtNew
            // 
            this.txtNew.Location = new Point(105, 55);
            this.txtNew.PasswordChar = '*';
            this.txtNew.Size = new Size(160, 22);
            // 
            // labelConfirm
            // 
            this.labelConfirm.Location = new Point(20, 93);
            this.labelConfirm.Size = new Size(80, 22);
            this.labelConfirm.Text = "确认新密码：";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new Point(105, 90);
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new Size(160, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(65, 130);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "确定(&O)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(155, 130);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // UserPasswordForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(295, 170);
            this.Controls.AddRange(new Control[] { this.labelOld, this.txtOld, this.labelNew, this.txtNew, this.labelConfirm, this.txtConfirm, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.ResumeLayout(false);
        }
    }
}
