/*
 * Recharges the card given in CardNO. After a positive amount and a Yes confirmation, it calls
 * Recharge with the current user and the memo, and closes with OK only when that returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.Win32UICommon;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// VIP卡充值：在总部增加卡余额并记录充值记录
	/// </summary>
	public class VIPChongForm : Form
	{
		private Label labelCard;
		private Label lblCardNo;
		private Label labelAmount;
		private NumericUpDown nudAmount;
		private Label labelMemo;
		private TextBox txtMemo;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// 卡号
		/// </summary>
		public string CardNO = string.Empty;

		public VIPChongForm()
		{
			InitializeComponent();
		}

		private void VIPChongForm_Load(object sender, EventArgs e)
		{
			lblCardNo.Text = CardNO;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Zero, the amount box's starting value, is rejected here.
			if (nudAmount.Value <= 0)
			{
				MessageBox.Show(this, "请输入充值金额!", "提示");
				return;
			}
			// The {1:c} format shows the amount in the current culture's currency style.
			if (MessageBox.Show(this, string.Format("确定为卡[{0}]充值{1:c}？", CardNO, nudAmount.Value), "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}
			if (!new ProxyTDefVipManager().Recharge(CardNO, nudAmount.Value, GlobalVars.UserId, txtMemo.Text.Trim()))
			{
				MessageBox.Show(this, "充值失败!", "提示");
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.labelCard = new Label();
			this.lblCardNo = new Label();
			this.labelAmount = new Label();
			this.nudAmount = new NumericUpDown();
			this.labelMemo = new Label();
			this.txtMemo = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.nudAmount)).BeginInit();
			this.SuspendLayout();
			Label[] labels = { labelCard, labelAmount, labelMemo };
			string[] texts = { "卡号：", "充值金额：", "备注：" };
			Control[] inputs = { lblCardNo, nudAmount, txtMemo };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new Point(20, 18 + i * 32);
				labels[i].Size = new Size(80, 22);
				labels[i].Text = texts[i];
				inputs[i].Location = new Point(105, 15 + i * 32);
				inputs[i].Size = new Size(160, 22);
			}
			this.nudAmount.DecimalPlaces = 2;
			this.nudAmount.Maximum = 100000;
			// 
			// btnOk
			// 
			this.btnOk.Location = new Point(60, 120);
			this.btnOk.Size = new Size(75, 26);
			this.btnOk.Text = "充值(&O)";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(150, 120);
			this.btnCancel.Size = new Size(75, 26);
			this.btnCancel.Text = "取消(&C)";
			// 
			// VIPChongForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(290, 160);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(inputs);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "VIP卡充值";
			((System.ComponentModel.ISupportInitialize)(this.nudAmount)).EndInit();
			this.Load += new EventHandler(this.VIPChongForm_Load);
			this.ResumeLayout(false);
		}
	}
}
