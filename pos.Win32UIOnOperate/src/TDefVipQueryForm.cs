/*
 * Collects VIP search criteria in a dialog whose checkboxes and count box are exposed as
 * read/write properties. A caller can preset them before ShowDialog and read them after OK. Query
 * and Cancel close the dialog through their DialogResult values; the form itself runs no search.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// VIP查询条件：卡号前缀、有效/无效/未激活、其他门店、返回条数
	/// </summary>
	public class TDefVipQueryForm : Form
	{
		private CheckBox chkUseCard;
		private TextBox txtCardNo;
		private CheckBox chkValid;
		private CheckBox chkNoValid;
		private CheckBox chkNoChecked;
		private CheckBox chkOtherStore;
		private Label labelCount;
		private NumericUpDown nudCount;
		private Button btnOk;
		private Button btnCancel;

		public TDefVipQueryForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 按卡号前缀查询
		/// </summary>
		public bool IsUseCard
		{
			get { return this.chkUseCard.Checked; }
			set { this.chkUseCard.Checked = value; }
		}

		/// <summary>
		/// 卡号前缀
		/// </summary>
		public string LeftCardNo
		{
			// Reading trims the text; setting stores it as given.
			get { return this.txtCardNo.Text.Trim(); }
			set { this.txtCardNo.Text = value; }
		}

		/// <summary>
		/// 显示有效的卡
		/// </summary>
		public bool IsRightValid
		{
			get { return this.chkValid.Checked; }
			set { this.chkValid.Checked = value; }
		}

		/// <summary>
		/// 显示无效的卡
		/// </summary>
		public bool IsRightNoValid
		{
			get { return this.chkNoValid.Checked; }
			set { this.chkNoValid.Checked = value; }
		}

		/// <summary>
		/// 显示未激活的卡
		/// </summary>
		public bool IsRightNoChecked
		{
			get { return this.chkNoChecked.Checked; }
			set { this.chkNoChecked.Checked = value; }
		}

		/// <summary>
		/// 包括其他门店的卡
		/// </summary>
		public bool IsOtherStore
		{
			get { return this.chkOtherStore.Checked; }
			set { this.chkOtherStore.Checked = value; }
		}

		/// <summary>
		/// 最多返回的条数
		/// </summary>
		public int ResultCount
		{
			get { return (int)this.nudCount.Value; }
			// Clamps the value into 1 to 100000 before assigning, since NumericUpDown throws on an
			// out-of-range Value. For example, 0 becomes 1.
			set { this.nudCount.Value = Math.Max(this.nudCount.Minimum, Math.Min(this.nudCount.Maximum, value)); }
		}

		private void chkUseCard_CheckedChanged(object sender, EventArgs e)
		{
			// The prefix box is usable only while its checkbox is ticked; setting IsUseCard also
			// raises this handler.
			this.txtCardNo.Enabled = this.chkUseCard.Checked;
		}

		private void InitializeComponent()
		{
			this.chkUseCard = new CheckBox();
			this.txtCardNo = new TextBox();
			this.chkValid = new CheckBox();
			this.chkNoValid = new CheckBox();
			this.chkNoChecked = new CheckBox();
			this.chkOtherStore = new CheckBox();
			this.labelCount = new Label();
			this.nudCount = new NumericUpDown();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
			this.SuspendLayout();
			// 
			// chkUseCard
			// 
			this.chkUseCard.Location = new Point(20, 18);
			this.chkUseCard.Size = new Size(110, 22);
			this.chkUseCard.Text = "卡号开头为：";
			this.chkUseCard.CheckedChanged += new EventHandler(this.chkUseCard_CheckedChanged);
			// 
			// txtCardNo
			// 
			this.txtCardNo.Enabled = false;
			this.txtCardNo.Location = new Point(135, 18);
			this.txtCardNo.Size = new Size(140, 22);
			// 
			// chkValid
			// 
			this.chkValid.Location = new Point(20, 50);
			this.chkValid.Size = new Size(85, 22);
			this.chkValid.Text = "有效";
			// 
			// chkNoValid
			// 
			this.chkNoValid.Location = new Point(110, 50);
			this.chkNoValid.Size = new Size(85, 22);
			this.chkNoValid.Text = "无效";
			// 
			// chkNoChecked
			// 
			this.chkNoChecked.Location = new Point(200, 50);
			this.chkNoChecked.Size = new Size(85, 22);
			this.chkNoChecked.Text = "未激活";
			// 
			// chkOtherStore
			// 
			this.chkOtherStore.Location = new Point(20, 80);
			this.chkOtherStore.Size = new Size(160, 22);
			this.chkOtherStore.Text = "包括其他门店的VIP";
			// 
			// labelCount
			// 
			this.labelCount.Location = new Point(20, 113);
			this.labelCount.Size = new Size(110, 22);
			this.labelCount.Text = "最多显示条数：";
			// 
			// nudCount
			// 
			this.nudCount.Location = new Point(135, 110);
			this.nudCount.Maximum = 100000;
			this.nudCount.Minimum = 1;
			this.nudCount.Size = new Size(100, 22);
			this.nudCount.Value = 50;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(65, 150);
			this.btnOk.Size = new Size(75, 26);
			this.btnOk.Text = "查询(&Q)";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(155, 150);
			this.btnCancel.Size = new Size(75, 26);
			this.btnCancel.Text = "取消(&C)";
			// 
			// TDefVipQueryForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(300, 190);
			this.Controls.AddRange(new Control[] { this.chkUseCard, this.txtCardNo, this.chkValid, this.chkNoValid, this.chkNoChecked, this.chkOtherStore, this.labelCount, this.nudCount, this.btnOk, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "VIP查询";
			((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
