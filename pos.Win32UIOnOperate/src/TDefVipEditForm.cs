/*
 * Dialog for one headquarters VIP card. Its mode comes from CurrentState, and the caller sets
 * ViewEditCardNo and ViewEditValidState before showing it. On load it fetches the card together
 * with the type and sex lookup tables in one data set, fills the controls, and in view mode locks
 * them and hides Save. Save writes the controls back into a row of that data set and sends the
 * whole set to SaveVip; only a true result closes the dialog with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientEntity;
using pos.Win32UICommon;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// VIP卡资料：新建、修改或查看总部的一张VIP卡
	/// </summary>
	public class TDefVipEditForm : Form
	{
		private Label labelCardNo;
		private TextBox txtCardNo;
		private Label labelName;
		private TextBox txtVipName;
		private Label labelType;
		private ComboBox cmbVipType;
		private Label labelSex;
		private ComboBox cmbSex;
		private Label labelTel;
		private TextBox txtTel;
		private Label labelBirthday;
		private DateTimePicker dtBirthday;
		private Label labelValidDate;
		private DateTimePicker dtValidDate;
		private Label labelValid;
		private ComboBox cmbValid;
		private Label labelStore;
		private Label lblStore;
		private Button btnSave;
		private Button btnClose;

		private ProxyTDefVipManager vipManager = new ProxyTDefVipManager();
		private DataSet vipData;

		/// <summary>
		/// 窗口状态：新建、修改、查看
		/// </summary>
		public VipBillState CurrentState = VipBillState.View;

		/// <summary>
		/// 修改或查看的卡号
		/// </summary>
		public string ViewEditCardNo = string.Empty;

		/// <summary>
		/// 修改或查看的卡的状态
		/// </summary>
		public VipValidState ViewEditValidState = VipValidState.None;

		public TDefVipEditForm()
		{
			InitializeComponent();
		}

		private void TDefVipEditForm_Load(object sender, EventArgs e)
		{
			// In new mode the query uses an empty card number; the lookup tables in the same reply
			// still fill the combo boxes.
			vipData = vipManager.GetVipByCardNo(CurrentState == VipBillState.New ? string.Empty : ViewEditCardNo);
			cmbVipType.DisplayMember = "VipTypeName";
			cmbVipType.ValueMember = "VipType";
			cmbVipType.DataSource = vipData.Tables["TDefVipType"];
			cmbSex.DisplayMember = "SexName";
			cmbSex.ValueMember = "Sex";
			cmbSex.DataSource = vipData.Tables["VDefSex"];
			// The status combo's item index is the VipValidState value, so the enum order must
			// match the three items added in InitializeComponent.
			cmbValid.SelectedIndex = (int)VipValidState.Valid;

			DataTable vip = vipData.Tables["TDefVip"];
			if (CurrentState == VipBillState.New)
			{
				lblStore.Text = GlobalVars.StoreId;
				Text = "新建VIP卡";
			}
			else
			{
				if (vip.Rows.Count == 0)
				{
					MessageBox.Show(this, "VIP卡[" + ViewEditCardNo + "]不存在!", "提示");
					Close();
					return;
				}
				DataRow row = vip.Rows[0];
				txtCardNo.Text = row["CardNo"].ToString();
				txtVipName.Text = row["VipName"].ToString();
				cmbVipType.SelectedValue = row["VipType"].ToString();
				cmbSex.SelectedValue = row["Sex"].ToString();
				txtTel.Text = row["Phone"].ToString();
				SetDate(dtBirthday, row["Birthday"]);
				SetDate(dtValidDate, row["ValidDate"]);
				lblStore.Text = row["Store"].ToString();
				// A caller-supplied state other than None overrides the stored valid value.
				cmbValid.SelectedIndex = ViewEditValidState == VipValidState.None ? Convert.ToInt32(row["valid"]) : (int)ViewEditValidState;
				txtCardNo.ReadOnly = true;
				Text = (CurrentState == VipBillState.Edit ? "修改VIP卡 - " : "查看VIP卡 - ") + ViewEditCardNo;
			}
			if (CurrentState == VipBillState.View)
			{
				// Only direct children of the form are locked, which covers every input because
				// all of them are added straight to the form.
				foreach (Control c in Controls)
				{
					if (c is TextBox) ((TextBox)c).ReadOnly = true;
					else if (c is ComboBox || c is DateTimePicker) c.Enabled = false;
				}
				btnSave.Visible = false;
			}
		}

		private static void SetDate(DateTimePicker picker, object value)
		{
			DateTime date;
			// An empty or unparseable value, such as DBNull, unchecks the picker and leaves its
			// shown date unchanged.
			picker.Checked = DateTime.TryParse(Convert.ToString(value), out date);
			if (picker.Checked) picker.Value = date;
		}

		private static object GetDate(DateTimePicker picker)
		{
			// An unchecked picker saves DBNull; a checked one saves the date as yyyy-MM-dd text.
			return picker.Checked ? (object)picker.Value.ToString("yyyy-MM-dd") : DBNull.Value;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (txtCardNo.Text.Trim().Length == 0 || txtVipName.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "请输入卡号和姓名!", "提示");
				return;
			}
			DataTable vip = vipData.Tables["TDefVip"];
			// Edit reuses the fetched row. A new row is attached only after all its fields are
			// set.
			DataRow row = CurrentState == VipBillState.New ? vip.NewRow() : vip.Rows[0];
			row["CardNo"] = txtCardNo.Text.Trim();
			row["VipName"] = txtVipName.Text.Trim();
			row["VipType"] = cmbVipType.SelectedValue;
			row["Sex"] = cmbSex.SelectedValue;
			row["Phone"] = txtTel.Text.Trim();
			row["Birthday"] = GetDate(dtBirthday);
			row["ValidDate"] = GetDate(dtValidDate);
			row["Store"] = lblStore.Text;
			row["valid"] = cmbValid.SelectedIndex;
			if (CurrentState == VipBillState.New) vip.Rows.Add(row);

			if (!vipManager.SaveVip(vipData, CurrentState == VipBillState.New))
			{
				MessageBox.Show(this, "保存失败：卡号[" + txtCardNo.Text.Trim() + "]已存在!", "提示");
				// A failed save is reported as a duplicate card number. In new mode the row is
				// removed, so a retry does not add it twice.
				if (CurrentState == VipBillState.New) vip.Rows.Remove(row);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.labelCardNo = new Label();
			this.txtCardNo = new TextBox();
			this.labelName = new Label();
			this.txtVipName = new TextBox();
			this.labelType = new Label();
			this.cmbVipType = new ComboBox();
			this.labelSex = new Label();
			this.cmbSex = new ComboBox();
			this.labelTel = new Label();
			this.txtTel = new TextBox();
			this.labelBirthday = new Label();
			this.dtBirthday = new DateTimePicker();
			this.labelValidDate = new Label();
			this.dtValidDate = new DateTimePicker();
			this.labelValid = new Label();
			this.cmbValid = new ComboBox();
			this.labelStore = new Label();
			this.lblStore = new Label();
			this.btnSave = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			Label[] labels = { labelCardNo, labelName, labelType, labelSex, labelTel, labelBirthday, labelValidDate, labelValid, labelStore };
			string[] texts = { "卡号：", "姓名：", "VIP类型：", "性别：", "电话：", "生日：", "有效期至：", "状态：", "所属店铺：" };
			Control[] inputs = { txtCardNo, txtVipName, cmbVipType, cmbSex, txtTel, dtBirthday, dtValidDate, cmbValid, lblStore };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new Point(20, 18 + i * 32);
				labels[i].Size = new Size(80, 22);
				labels[i].Text = texts[i];
				inputs[i].Location = new Point(105, 15 + i * 32);
				inputs[i].Size = new Size(180, 22);
				inputs[i].TabIndex = i;
			}
			this.cmbVipType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSex.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dtBirthday.Format = DateTimePickerFormat.Short;
			this.dtBirthday.ShowCheckBox = true;
			this.dtValidDate.Format = DateTimePickerFormat.Short;
			this.dtValidDate.ShowCheckBox = true;
			this.cmbValid.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbValid.Items.AddRange(new object[] { "未生效", "有效", "失效" });
			// 
			// btnSave
			// 
			this.btnSave.Location = new Point(70, 310);
			this.btnSave.Size = new Size(75, 26);
			this.btnSave.Text = "保存(&S)";
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new Point(165, 310);
			this.btnClose.Size = new Size(75, 26);
			this.btnClose.Text = "关闭(&C)";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// TDefVipEditForm
			// 
			this.ClientSize = new Size(310, 350);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(inputs);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "VIP卡";
			this.Load += new EventHandler(this.TDefVipEditForm_Load);
			this.ResumeLayout(false);
		}
	}
}
