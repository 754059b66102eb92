/*
 * Changes a VIP card's password. The new password must match its confirmation before
 * ChangePassword is called with the old and new text, untrimmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// 修改VIP卡的密码
	/// </summary>
	public class VarPwdChangeForm : Form
	{
		private Label labelCard;
		private Label lblCardNo;
		private Label labelOld;
		private TextBox txtOld;
		private Label labelNew;
		private TextBox txtNew;
		private Label labelConfirm;
		private TextBox txtConfirm;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// 卡号
		/// </summary>
		public string CardNO = string.Empty;

		public VarPwdChangeForm()
		{
			InitializeComponent();
		}

		private void VarPwdChangeForm_Load(object sender, EventArgs e)
		{
			lblCardNo.Text = CardNO;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The comparison is exact and case-sensitive, and it passes when both entries are
			// empty.
			if (txtNew.Text != txtConfirm.Text)
			{
				MessageBox.Show(this, "两次输入的新密码不一致!", "提示");
				return;
			}
			// Any false result is reported as a wrong old password; only true shows success and
			// closes with OK.
			if (!new ProxyTDefVipManager().ChangePassword(CardNO, txtOld.Text, txtNew.Text))
			{
				MessageBox.Show(this, "原密码错误!", "提示");
				return;
			}
			MessageBox.Show(this, "密码修改成功!", "提示");
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.labelCard = new Label();
			this.lblCardNo = new Label();
			this.labelOld = new Label();
			this.txtOld = new TextBox();
			this.labelNew = new Label();
			this.txtNew = new TextBox();
			this.labelConfirm = new Label();
			this.txtConfirm = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			Label[] labels = { labelCard, labelOld, labelNew, labelConfirm };
			string[] texts = { "卡号：", "原密码：", "新密码：", "确认新密码：" };
			Control[] inputs = { lblCardNo, txtOld, txtNew, txtConfirm };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new Point(20, 18 + i * 32);
				labels[i].Size = new Size(85, 22);
				labels[i].Text = texts[i];
				inputs[i].Location = new Point(110, 15 + i * 32);
				inputs[i].Size = new Size(160, 22);
			}
			this.txtOld.PasswordChar = '*';
			this.txtNew.PasswordChar = '*';
			this.txtConfirm.PasswordChar = '*';
			// 
			// btnOk
			// 
			this.btnOk.Location = new Point(65, 150);
			this.btnOk.Size = new Size(75, 26);
			this.btnOk.Text = "确定(&O)";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(155, 150);
			this.btnCancel.Size = new Size(75, 26);
			this.btnCancel.Text = "取消(&C)";
			// 
			// VarPwdChangeForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(295, 190);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(inputs);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "修改VIP卡密码";
			this.Load += new EventHandler(this.VarPwdChangeForm_Load);
			this.ResumeLayout(false);
		}
	}
}
