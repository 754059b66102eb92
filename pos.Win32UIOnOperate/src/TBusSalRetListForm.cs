/*
 * Lists the sales return bills whose origin is the current store and opens one in the detail form
 * to create, edit, view or post it. The Load handler defines the grid columns and then runs the
 * refresh query. Every dialog that closes with OK triggers another refresh. The current row's bill
 * number and posted flag are read by fixed column positions, so those constants must follow the
 * order of the column calls in the Load handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.DatabaseLibrary;
using NorriLioOld.WinControls;
using pos.Win32UICommon;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// 销售退货单列表：本店的退货单，新建、修改、查看、记帐
	/// </summary>
	public class TBusSalRetListForm : EldaLor.UtilityLibrary.DockFormBase
	{
		private Panel panelTop;
		private Button btnNew;
		private Button btnEdit;
		private Button btnView;
		private Button btnCharge;
		private Button btnRefresh;
		private ExtraGrid extraGrid1;

		/// <summary>
		/// 表格中单号、已记帐两列的序号
		/// </summary>
		private const int GridMasterIdNo = 0;
		/// <summary>
		/// Index 6 is the seventh column added in the Load handler, Charged; index 0 is MasterId.
		/// </summary>
		private const int GridChargedNo = 6;

		public TBusSalRetListForm()
		{
			InitializeComponent();
		}

		private void TBusSalRetListForm_Load(object sender, EventArgs e)
		{
			extraGrid1.ReadOnly = true;
			extraGrid1.MappingName = "TBusSalRet";
			extraGrid1.AddTextColumn("MasterId", "单号", 140);
			extraGrid1.AddTextColumn("BillDate", "单据日期", 90);
			extraGrid1.AddTextColumn("DestName", "收货店仓", 120);
			extraGrid1.AddTextColumn("RetTypeName", "退货类型", 90);
			extraGrid1.AddTextColumn("PreQty", "退货数量", 70);
			extraGrid1.AddBoolColumn("Checked", "已审核", 60);
			extraGrid1.AddBoolColumn("Charged", "已记帐", 60);
			extraGrid1.AddTextColumn("Remark", "备注", 160);
			btnRefresh_Click(sender, e);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			DataTable table = new DataTable("TBusSalRet");
			// The returned quantity per bill is a subquery summing PreQty over its detail lines.
			// The left joins keep bills whose return type or destination store has no match,
			// leaving those names null.
			DirectDbHelper.FillData("select a.MasterId, a.BillDate, d.StoreName as DestName, b.RetTypeName, "
				+ "(select sum(PreQty) from TBusSalRetDt c where c.MasterId = a.MasterId) as PreQty, a.Checked, a.Charged, a.Remark "
				+ "from TBusSalRet a left join VDefSaleRetType b on a.ReturnType = b.RetType left join TDefStore d on a.Dest = d.Store "
				+ "where a.Orig = @p0 order by a.MasterId desc", CommandType.Text, table, GlobalVars.StoreId);
			extraGrid1.BindGrid(table);
		}

		/// <summary>
		/// 当前行的单号；没有行时为空串
		/// </summary>
		private string CurrentBillId()
		{
			if (extraGrid1.VisibleRowCount == 0 || extraGrid1.CurrentRowIndex < 0) return string.Empty;
			return extraGrid1[extraGrid1.CurrentRowIndex, GridMasterIdNo].ToString();
		}

		private bool CurrentCharged()
		{
			// Assumes CurrentBillId has already confirmed that there is a current row.
			return Convert.ToBoolean(extraGrid1[extraGrid1.CurrentRowIndex, GridChargedNo]);
		}

		/// <summary>
		/// 以某状态打开一张退货单，保存或记帐后刷新列表
		/// </summary>
		private void OpenBill(BillOpState state, string billId)
		{
			TBusSalRetDtForm frm = new TBusSalRetDtForm(state, billId);
			// A cancelled or closed dialog leaves the list as it was.
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				btnRefresh_Click(this, EventArgs.Empty);
			}
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			OpenBill(BillOpState.New, string.Empty);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			string billId = CurrentBillId();
			if (billId.Length == 0) return;
			// Only Edit checks the posted flag, so a posted bill cannot be opened for editing from
			// here.
			if (CurrentCharged())
			{
				MessageBox.Show(this, "单据" + billId + "已记帐，不能修改。", "提示");
				return;
			}
			OpenBill(BillOpState.Edit, billId);
		}

		private void btnView_Click(object sender, EventArgs e)
		{
			string billId = CurrentBillId();
			if (billId.Length == 0) return;
			OpenBill(BillOpState.View, billId);
		}

		private void btnCharge_Click(object sender, EventArgs e)
		{
			string billId = CurrentBillId();
			if (billId.Length == 0) return;
			OpenBill(BillOpState.Charge, billId);
		}

		private void InitializeComponent()
		{
			this.panelTop = new Panel();
			this.btnNew = new Button();
			this.btnEdit = new Button();
			this.btnView = new Button();
			this.btnCharge = new Button();
			this.btnRefresh = new Button();
			this.extraGrid1 = new ExtraGrid();
			((System.ComponentModel.ISupportInitialize)(this.extraGrid1)).BeginInit();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			Button[] buttons = { btnNew, btnEdit, btnView, btnCharge, btnRefresh };
			string[] texts = { "新建(&N)", "修改(&E)", "查看(&V)", "记帐(&C)", "刷新(&R)" };
			EventHandler[] handlers = { btnNew_Click, btnEdit_Click, btnView_Click, btnCharge_Click, btnRefresh_Click };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Location = new Point(10 + i * 80, 8);
				buttons[i].Size = new Size(72, 26);
				buttons[i].Text = texts[i];
				buttons[i].Click += handlers[i];
			}
			// 
			// panelTop
			// 
			this.panelTop.Controls.AddRange(buttons);
			this.panelTop.Dock = DockStyle.Top;
			this.panelTop.Height = 42;
			// 
			// extraGrid1
			// 
			this.extraGrid1.CaptionVisible = false;
			this.extraGrid1.DataMember = "";
			this.extraGrid1.Dock = DockStyle.Fill;
			this.extraGrid1.HoldRanDbClick = true;
			this.extraGrid1.IsUseAlterColor = true;
			this.extraGrid1.ShowRowHeaderNo = true;
			this.extraGrid1.SingleSelect = true;
			this.extraGrid1.TRowHeaderDoubleClick += new EventHandler(this.btnView_Click);
			this.extraGrid1.TBDoubleClickEvent += new EventHandler(this.btnView_Click);
			// 
			// TBusSalRetListForm
			// 
			this.ClientSize = new Size(800, 500);
			this.Controls.Add(this.extraGrid1);
			this.Controls.Add(this.panelTop);
			this.TabText = "销售退货";
			this.Text = "销售退货";
			this.Load += new EventHandler(this.TBusSalRetListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.extraGrid1)).EndInit();
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
