/*
 * Dialog that edits the upload, network-check and download intervals, each in minutes from 1 to
 * 1440. The constructor fills the spinners from XmlPelvoriaConfig. OK compares the spinner values
 * with the stored ones. It writes all three to the settings file only when at least one differs,
 * and sets IsValid so the caller knows new intervals were saved. Cancel closes the dialog without
 * writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pelvoria.WinPosTrans
{
	/// <summary>
	/// 选项：上传、网络检测、下载的间隔（分钟）。确定时保存到设置文件；IsValid表示有间隔被更改并已保存
	/// </summary>
	public class OptionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTrans;
		private System.Windows.Forms.Label lblNet;
		private System.Windows.Forms.Label lblDown;
		private System.Windows.Forms.NumericUpDown numTrans;
		private System.Windows.Forms.NumericUpDown numNet;
		private System.Windows.Forms.NumericUpDown numDown;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		public bool IsValid = false;

		public OptionForm()
		{
			InitializeComponent();
			// The spinners' Minimum is 1, and setting Value below Minimum throws, so a stored 0 or
			// negative value is shown as 1.
			this.numTrans.Value = Math.Max(1, XmlPelvoriaConfig.TransInterval);
			this.numNet.Value = Math.Max(1, XmlPelvoriaConfig.NetInterval);
			this.numDown.Value = Math.Max(1, XmlPelvoriaConfig.DownInterval);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.lblTrans = new System.Windows.Forms.Label();
			this.lblNet = new System.Windows.Forms.Label();
			this.lblDown = new System.Windows.Forms.Label();
			this.numTrans = new System.Windows.Forms.NumericUpDown();
			this.numNet = new System.Windows.Forms.NumericUpDown();
			this.numDown = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDown)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTrans
			// 
			this.lblTrans.Location = new System.Drawing.Point(16, 18);
			this.lblTrans.Name = "lblTrans";
			this.lblTrans.Size = new System.Drawing.Size(130, 20);
			this.lblTrans.Text = "上传间隔（分钟）：";
			// 
			// lblNet
			// 
			this.lblNet.Location = new System.Drawing.Point(16, 50);
			this.lblNet.Name = "lblNet";
			this.lblNet.Size = new System.Drawing.Size(130, 20);
			this.lblNet.Text = "网络检测间隔（分钟）：";
			// 
			// lblDown
			// 
			this.lblDown.Location = new System.Drawing.Point(16, 82);
			this.lblDown.Name = "lblDown";
			this.lblDown.Size = new System.Drawing.Size(130, 20);
			this.lblDown.Text = "下载间隔（分钟）：";
			// 
			// numTrans
			// 
			this.numTrans.Location = new System.Drawing.Point(150, 16);
			this.numTrans.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			this.numTrans.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numTrans.Name = "numTrans";
			this.numTrans.Size = new System.Drawing.Size(80, 21);
			// 
			// numNet
			// 
			this.numNet.Location = new System.Drawing.Point(150, 48);
			this.numNet.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			this.numNet.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numNet.Name = "numNet";
			this.numNet.Size = new System.Drawing.Size(80, 21);
			// 
			// numDown
			// 
			this.numDown.Location = new System.Drawing.Point(150, 80);
			this.numDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			this.numDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numDown.Name = "numDown";
			this.numDown.Size = new System.Drawing.Size(80, 21);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(74, 118);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(155, 118);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "取消";
			// 
			// OptionForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 156);
			this.Controls.Add(this.lblTrans);
			this.Controls.Add(this.lblNet);
			this.Controls.Add(this.lblDown);
			this.Controls.Add(this.numTrans);
			this.Controls.Add(this.numNet);
			this.Controls.Add(this.numDown);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "选项";
			((System.ComponentModel.ISupportInitialize)(this.numTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The spinners use no decimal places, so these casts lose nothing.
			int trans = (int)this.numTrans.Value;
			int net = (int)this.numNet.Value;
			int down = (int)this.numDown.Value;
			// 有间隔被更改时才保存
			if (trans != XmlPelvoriaConfig.TransInterval || net != XmlPelvoriaConfig.NetInterval || down != XmlPelvoriaConfig.DownInterval)
			{
				// After a stored 0 was shown as 1, pressing OK counts as a change (1 != 0), so 1
				// is saved even if the user touched nothing.
				XmlPelvoriaConfig.TransInterval = trans;
				XmlPelvoriaConfig.NetInterval = net;
				XmlPelvoriaConfig.DownInterval = down;
				XmlPelvoriaConfig.SaveXmlConfig();
				this.IsValid = true;
			}
			// btnOK has no DialogResult of its own, so setting it here is what closes the modal
			// dialog.
			this.DialogResult = DialogResult.OK;
		}
	}
}
