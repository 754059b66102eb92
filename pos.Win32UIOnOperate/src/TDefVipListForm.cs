/*
 * Lists VIP card records and, under them, the recharge records of the selected card. Load and
 * refresh run the same order of steps: MakeSqlText builds `_sqltext` from the public filter
 * fields, GetListDataAll fills `maindata`, MakeDataView wraps its TDefVip table in the sorted
 * `maindv`, and BindDataSet shows it and loads the recharge rows for the first row. The three
 * state checkboxes never change the query; they only set `maindv.RowFilter` through
 * MakeViewFilter. Edit, view, password and recharge actions first call SetCurrentValues, which
 * reads the current row's card number, state and store from fixed grid column positions.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using pos.ClientLogic;
using pos.ClientConfig;
using pos.ClientEntity;
using pos.Win32UICommon;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// TDefVipListForm VIP众化资料列表主界面
	/// </summary>
	public class TDefVipListForm : EldaLor.UtilityLibrary.DockFormBase
	{
		private System.Windows.Forms.Panel panel1Head;
		private System.Windows.Forms.Panel panel2Foot;
		private System.Windows.Forms.Panel panel3Body;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Button btnChong;
		private System.Windows.Forms.CheckBox cbValid;
		private System.Windows.Forms.CheckBox cbNoValid;
		private System.Windows.Forms.CheckBox cbNoChecked;
		private System.Windows.Forms.Button btnQuery; 
		/// <summary>
		/// Main list of VIP rows bound to `maindv`; its column order is set in InitGrid and read by
		/// position through GridValidNo, GridStoreNo and GridCardNo.
		/// </summary>
		private NorriLioOld.WinControls.ExtraGrid extraGrid1;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Shows the TDefCardValueView rows of one card, reloaded whenever the current cell of
		/// extraGrid1 changes.
		/// </summary>
		private NorriLioOld.WinControls.ExtraGrid extraGrid2;
		
        
		/// <summary>
		/// TDefVipListForm 构造函数
		/// </summary>
		public TDefVipListForm()
		{
			// Only builds the controls; no data is read until the Load event.
			InitializeComponent();
		}	
				
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1Head = new System.Windows.Forms.Panel();
			this.btnPwd = new System.Windows.Forms.Button();
			this.btnQuery = new System.Windows.Forms.Button();
			this.cbNoChecked = new System.Windows.Forms.CheckBox();
			this.cbNoValid = new System.Windows.Forms.CheckBox();
			this.cbValid = new System.Windows.Forms.CheckBox();
			this.btnChong = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.panel2Foot = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.extraGrid2 = new NorriLioOld.WinControls.ExtraGrid();
			this.dataGridTableStyle6 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle4 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.panel3Body = new System.Windows.Forms.Panel();
			this.extraGrid1 = new NorriLioOld.WinControls.ExtraGrid();
			this.dataGridTableStyle7 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTableStyle5 = new System.Windows.Forms.DataGridTableStyle();
			this.panel1Head.SuspendLayout();
			this.panel2Foot.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.extraGrid2)).BeginInit();
			this.panel3Body.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.extraGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1Head
			// 
			this.panel1Head.Controls.Add(this.btnPwd);
			this.panel1Head.Controls.Add(this.btnQuery);
			this.panel1Head.Controls.Add(this.cbNoChecked);
			this.panel1Head.Controls.Add(this.cbNoValid);
			this.panel1Head.Controls.Add(this.cbValid);
			this.panel1Head.Controls.Add(this.btnChong);
			this.panel1Head.Controls.Add(this.btnView);
			this.panel1Head.Controls.Add(this.btnEdit);
			this.panel1Head.Controls.Add(this.btnNew);
			this.panel1Head.Controls.Add(this.btnRefresh);
			this.panel1Head.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1Head.Location = new System.Drawing.Point(0, 0);
			this.panel1Head.Name = "panel1Head";
			this.panel1Head.Size = new System.Drawing.Size(812, 48);
			this.panel1Head.TabIndex = 0;
			// 
			// btnPwd
			// 
			this.btnPwd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPwd.Location = new System.Drawing.Point(432, 16);
			this.btnPwd.Name = "btnPwd";
			this.btnPwd.Size = new System.Drawing.Size(64, 24);
			this.btnPwd.TabIndex = 10;
			this.btnPwd.Text = "修改密码";
			this.btnPwd.Click += new System.EventHandler(this.btnPwd_Click);
			// 
			// btnQuery
			// 
			this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnQuery.Location = new System.Drawing.Point(16, 16);
			this.btnQuery.Name = "btnQuery";
			this.btnQuery.Size = new System.Drawing.Size(64, 24);
			this.btnQuery.TabIndex = 9;
			this.btnQuery.Text = "查询";
			this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
			// 
			// cbNoChecked
			// 
			this.cbNoChecked.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cbNoChecked.ForeColor = System.Drawing.Color.Black;
			this.cbNoChecked.Location = new System.Drawing.Point(711, 16);
			this.cbNoChecked.Name = "cbNoChecked";
			this.cbNoChecked.Size = new System.Drawing.Size(104, 24);
			this.cbNoChecked.TabIndex = 8;
			this.cbNoChecked.Text = "显示未激活卡";
			this.cbNoChecked.CheckedChanged += new System.EventHandler(this.cbNoChecked_CheckedChanged);
			// 
			// cbNoValid
			// 
			this.cbNoValid.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cbNoValid.ForeColor = System.Drawing.Color.Red;
			this.cbNoValid.Location = new System.Drawing.Point(615, 16);
			this.cbNoValid.Name = "cbNoValid";
			this.cbNoValid.Size = new System.Drawing.Size(88, 24);
			this.cbNoValid.TabIndex = 7;
			this.cbNoValid.Text = "显示失效卡";
			this.cbNoValid.CheckedChanged += new System.EventHandler(this.cbNoValid_CheckedChanged);
			// 
			// cbValid
			// 
			this.cbValid.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cbValid.ForeColor = System.Drawing.Color.Blue;
			this.cbValid.Location = new System.Drawing.Point(519, 16);
			this.cbValid.Name = "cbValid";
			this.cbValid.Size = new System.Drawing.Size(88, 24);
			this.cbValid.TabIndex = 6;
			this.cbValid.Text = "显示有效卡";
			this.cbValid.CheckedChanged += new System.EventHandler(this.cbValid_CheckedChanged);
			// 
			// btnChong
			// 
			this.btnChong.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnChong.Location = new System.Drawing.Point(363, 16);
			this.btnChong.Name = "btnChong";
			this.btnChong.Size = new System.Drawing.Size(64, 24);
			this.btnChong.TabIndex = 5;
			this.btnChong.Text = "充值";
			this.btnChong.Click += new System.EventHandler(this.btnChong_Click);
			// 
			// btnView
			// 
			this.btnView.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnView.Location = new System.Drawing.Point(292, 16);
			this.btnView.Name = "btnView";
			this.btnView.Size = new System.Drawing.Size(64, 24);
			this.btnView.TabIndex = 4;
			this.btnView.Text = "详细";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEdit.Location = new System.Drawing.Point(223, 16);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(64, 24);
			this.btnEdit.TabIndex = 3;
			this.btnEdit.Text = "编辑";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnNew
			// 
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNew.Location = new System.Drawing.Point(154, 16);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(64, 24);
			this.btnNew.TabIndex = 2;
			this.btnNew.Text = "新增";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRefresh.Location = new System.Drawing.Point(85, 16);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(64, 24);
			this.btnRefresh.TabIndex = 1;
			this.btnRefresh.Text = "刷新";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// panel2Foot
			// 
			this.panel2Foot.Controls.Add(this.groupBox1);
			this.panel2Foot.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2Foot.Location = new System.Drawing.Point(0, 408);
			this.panel2Foot.Name = "panel2Foot";
			this.panel2Foot.Size = new System.Drawing.Size(812, 248);
			this.panel2Foot.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.extraGrid2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(812, 248);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "充值记录";
			// 
			// extraGrid2
			// 
			this.extraGrid2.CaptionVisible = false;
			this.extraGrid2.CurTableStyle = this.dataGridTableStyle1;
			this.extraGrid2.DataMember = "";
			this.extraGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extraGrid2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.extraGrid2.HoldBackColor = true;
			this.extraGrid2.HoldForeColor = true;
			this.extraGrid2.HoldRanDbClick = true;
			this.extraGrid2.IsUseAlterColor = true;
			this.extraGrid2.Location = new System.Drawing.Point(3, 17);
			this.extraGrid2.MappingName = "";
			this.extraGrid2.Name = "extraGrid2";
			this.extraGrid2.ShowRowHeaderNo = true;
			this.extraGrid2.SingleSelect = false;
			this.extraGrid2.Size = new System.Drawing.Size(806, 228);
			this.extraGrid2.TabIndex = 2;
			this.extraGrid2.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
				this.dataGridTableStyle6,
				this.dataGridTableStyle4,
				this.dataGridTableStyle2,
				this.dataGridTableStyle1});
			// 
			// dataGridTableStyle6
			// 
			this.dataGridTableStyle6.DataGrid = this.extraGrid2;
			this.dataGridTableStyle6.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle6.RowHeaderWidth = 25;
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.AliceBlue;
			this.dataGridTableStyle1.DataGrid = this.extraGrid2;
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.RowHeaderWidth = 25;
			// 
			// dataGridTableStyle4
			// 
			this.dataGridTableStyle4.DataGrid = this.extraGrid2;
			this.dataGridTableStyle4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle4.RowHeaderWidth = 25;
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.DataGrid = this.extraGrid2;
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle2.RowHeaderWidth = 25;
			// 
			// panel3Body
			// 
			this.panel3Body.Controls.Add(this.extraGrid1);
			this.panel3Body.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3Body.ForeColor = System.Drawing.Color.Black;
			this.panel3Body.Location = new System.Drawing.Point(0, 48);
			this.panel3Body.Name = "panel3Body";
			this.panel3Body.Size = new System.Drawing.Size(812, 360);
			this.panel3Body.TabIndex = 2;
			this.panel3Body.SizeChanged += new System.EventHandler(this.panel3Body_SizeChanged);
			// 
			// extraGrid1
			// 
			this.extraGrid1.CaptionVisible = false;
			this.extraGrid1.CurTableStyle = this.dataGridTableStyle3;
			this.extraGrid1.DataMember = "";
			this.extraGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.extraGrid1.HoldBackColor = true;
			this.extraGrid1.HoldForeColor = true;
			this.extraGrid1.HoldRanDbClick = true;
			this.extraGrid1.IsUseAlterColor = true;
			this.extraGrid1.Location = new System.Drawing.Point(8, 8);
			this.extraGrid1.MappingName = "";
			this.extraGrid1.Name = "extraGrid1";
			this.extraGrid1.ShowRowHeaderNo = true;
			this.extraGrid1.SingleSelect = false;
			this.extraGrid1.Size = new System.Drawing.Size(516, 318);
			this.extraGrid1.TabIndex = 0;
			this.extraGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
				this.dataGridTableStyle7,
				this.dataGridTableStyle5,
				this.dataGridTableStyle3});
			this.extraGrid1.TRowHeaderDoubleClick += new System.EventHandler(this.extraGrid1_TRowHeaderDoubleClick);
			this.extraGrid1.CurrentCellChanged += new System.EventHandler(this.extraGrid1_CurrentCellChanged);
			this.extraGrid1.TBDoubleClickEvent += new System.EventHandler(this.extraGrid1_TBDoubleClickEvent);
			this.extraGrid1.TRowTextForeColorEvent += new pos.PSWinControls.CellColorEventHandler(this.extraGrid1_TRowTextForeColorEvent);
			// 
			// dataGridTableStyle7
			// 
			this.dataGridTableStyle7.DataGrid = this.extraGrid1;
			this.dataGridTableStyle7.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle7.RowHeaderWidth = 25;
			// 
			// dataGridTableStyle3
			// 
			this.dataGridTableStyle3.AlternatingBackColor = System.Drawing.Color.AliceBlue;
			this.dataGridTableStyle3.DataGrid = this.extraGrid1;
			this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle3.RowHeaderWidth = 25;
			// 
			// dataGridTableStyle5
			// 
			this.dataGridTableStyle5.DataGrid = this.extraGrid1;
			this.dataGridTableStyle5.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle5.RowHeaderWidth = 25;
			// 
			// TDefVipListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(812, 656);
			this.Controls.Add(this.panel3Body);
			this.Controls.Add(this.panel2Foot);
			this.Controls.Add(this.panel1Head);
			this.Name = "TDefVipListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TabText = "VIP列表";
			this.Text = "VIP列表";
			this.Load += new System.EventHandler(this.TDefVipListForm_Load);
			this.panel1Head.ResumeLayout(false);
			this.panel2Foot.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.extraGrid2)).EndInit();
			this.panel3Body.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.extraGrid1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Set instance VIP ActiveDAL object
		/// </summary>
		private ProxyTDefVipManager objvip = new ProxyTDefVipManager();

		/// <summary>
		/// 外部传入的变量，是否启用VIP卡号过滤！
		/// </summary>
		public bool IsUseCard = true;

		/// <summary>
		/// 外部传入的变量，VIP卡号的前缀！
		/// </summary>
		public string LeftCardNo = string.Empty;
		
		/// <summary>
		/// 是否显示有效的卡
		/// </summary>
		public bool IsRightValid = true;

		/// <summary>
		/// 是否显示失效的卡
		/// </summary>
		public bool IsRightNoValid = true;

		/// <summary>
		/// 是否显示未激活的卡
		/// </summary>
		public bool IsRightNoChecked = true;

		/// <summary>
		/// 是否显示其他店铺的VIP
		/// </summary>
		public bool IsOtherStore = false;

		/// <summary>
		/// 返回结果集的数量
		/// </summary>
		public int ResultCount = 50;

		/// <summary>
		/// 存放主视图主表的数据的DataSet
		/// </summary>
		private DataSet maindata = null;

		/// <summary>
		/// 存放主视图主表数据的DataView
		/// </summary>
		private DataView maindv = null;

		/// <summary>
		/// SQL头部
		/// </summary>
		private readonly string SqlQueryPrefix = " a.*,b.VipTypeName,b.Grade,f.StoreName as StoreName, "+
			" e.SexName , case a.valid when 0 then '未生效' when 1 then '有效' when 2 then '失效' end as validText "+
			"   from TDefVip a "+
			"   inner join TDefVipType b on a.VipType=b.VipType "+
			"   left join VDefSex e on e.Sex=a.Sex "+
			" left join TDefStore f on f.Store = a.Store ";

		/// <summary>
		/// 表格中的列名和位置类成员变量序号
		/// </summary>
		private readonly int GridValidNo = 0;		//VIP状态值,这个列是隐藏的
		/// <summary>
		/// Each index counts the hidden columns added first in InitGrid: valid is 0, VipType 1,
		/// Store 2, Sex 3, so CardNo lands at 4. Adding or moving a column there means changing
		/// these numbers.
		/// </summary>
		private readonly int GridCardNo = 4;	//VIP卡号
		private readonly int GridStoreNo = 2;	//VIP所属店铺

		private string _currentCardNo = string.Empty ;//私有.当前行的卡号
		private string _currentVipStore = string.Empty;//私有.当前行的店铺
		/// <summary>
		/// Filled from the hidden valid column by SetCurrentValues and passed to the edit form.
		/// </summary>
		private VipValidState _vipvalid = VipValidState.None;//私有.当前行的卡的状态值
		/// <summary>
		/// Empty when the three state flags are all false and no card filter is used;
		/// GetListDataAll then quietly returns false.
		/// </summary>
		private string _sqltext = string.Empty;//保存当前的SQL语句

		/* 定义和VIP的事务操作类 */
		private ProxyTTDbHelper bll = new ProxyTTDbHelper();
		private System.Windows.Forms.Button btnPwd;
		/// <summary>
		/// Recharge rows last loaded for extraGrid2; renamed to TDefCardValueView so it matches the
		/// MappingName set in InitGrid.
		/// </summary>
		private DataTable valuedt = null;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTableStyle dataGridTableStyle2;
		private DataGridTableStyle dataGridTableStyle3;
		private DataGridTableStyle dataGridTableStyle4;
		private DataGridTableStyle dataGridTableStyle5;
		private DataGridTableStyle dataGridTableStyle6;
		private DataGridTableStyle dataGridTableStyle7;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 将单引号转义后再拼入SQL语句
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote so a value such as O'Neil ends up as 'O''Neil' inside the
			// literal; null passes through unchanged and concatenates as empty.
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// 面板级联
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panel3Body_SizeChanged(object sender, System.EventArgs e)
		{
			// The grid sits at (8,8), so it keeps a 16 pixel width and 10 pixel height margin: a
			// panel of 812 by 360 gives a grid of 796 by 350.
			extraGrid1.Width=panel3Body.Width-16;	//让DataGrid的宽度和
			extraGrid1.Height=panel3Body.Height-10;	//让DataGrid的宽度和
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TDefVipListForm_Load(object sender, System.EventArgs e)
		{
			// Read before MakeSqlText, so the first query follows the shared setting rather than
			// the field's default of false.
			IsOtherStore = TDefVipClientHelper.IsShowOtherStoreVIP;//初始赋值默认显示本店

			this.panel3Body_SizeChanged(sender,e);//先调整表格的大小
			this.InitGrid();
			this.MakeSqlText	();//生成查询用的SQL语句
			this.GetListDataAll ();//获取全部数据
			this.MakeDataView();//根据数据生成DataView
			this.BindDataSet();//将DataSet与表格绑定

			// The boxes start unchecked, so each assignment of true raises CheckedChanged and
			// reruns MakeViewFilter; the filter left in place is the one built after the last box
			// is set.
			cbValid.Checked = this.IsRightValid;
			cbNoValid.Checked = this.IsRightNoValid ;
			cbNoChecked.Checked = this.IsRightNoChecked ;
		}

		/// <summary>
		/// 组织SQL语句
		/// </summary>
		private void MakeSqlText()
		{
			// The prefix begins with a space, so ResultCount 50 yields "select top 50 a.*,...".
			_sqltext = "select top " + ResultCount.ToString()+ SqlQueryPrefix;
			
			//如果使用卡号，那么
			if (IsUseCard )
			{
				// With LeftCardNo "88" and IsOtherStore false this gives "where a.CardNo like
				// '88%' and a.Store='<store id>'". In this branch the three state flags are not
				// used.
				_sqltext +=" where a.CardNo like '"+SqlText(LeftCardNo)+"%' ";
				//let 判断是否显示其他店铺的VIP
				if ( !IsOtherStore )
				{
					_sqltext +=" and a.Store='"+SqlText(GlobalVars.StoreId) +"' ";
				}
			}
			else //如果不使用卡号
			{
				//如果这些条件中有一个是False，那么直接查不出来
				if ( !IsRightValid && !IsRightNoValid && !IsRightNoChecked )
				{
					// Clearing the text makes GetListDataAll return false without a message, so
					// the grid keeps the rows it already had.
					_sqltext=string.Empty;
				}
				else 
				{  
					//let 判断是否显示其他店铺的VIP
					if ( IsOtherStore )
					{
					}
					else
					{
						// The prefix as written holds no WHERE, so this branch starts the clause
						// with "where".
						if ( _sqltext.Length >0 && _sqltext.ToUpper().IndexOf("WHERE")>=0 )
						{
							_sqltext +=" and a.Store='"+SqlText(GlobalVars.StoreId) +"' ";
						}
						else
						{
							_sqltext +=" where a.Store='"+SqlText(GlobalVars.StoreId) +"' ";
						}
					}
				}
			}

		}

		/// <summary>
		/// 得到全部明细数据
		/// </summary>
		/// <returns></returns>
		/// 
		private bool GetListDataAll()
		{ 
			// Returns false in two cases: empty SQL, silently, and a failed query, after a
			// warning. The Load handler ignores the result, and on first load `maindata` then
			// stays null.
			if ( _sqltext.Length==0) return false;//说明没数据了
			maindata = objvip.GetDataListBySQL(_sqltext) ;
			// The lookup needs a table named TDefVip in the returned set; MakeDataView and the
			// grid mapping use the same name.
			if ( maindata == null || maindata.Tables["TDefVip"] ==null )
			{
				MessageBox.Show(this,"查询数据出错！请重试！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			else 
			{
				return  true;
			}
		}

		/// <summary>
		/// 只需设置一次.
		/// 包括定义MappingName.
		/// 定义ReadOnly.
		/// 定义要显示的列.定义列的标题和宽度.
		/// </summary>
		private void InitGrid()
		{
			// Must run before any BindGrid, because the MappingName values tie each grid's column
			// styles to the table names set on the data.
			extraGrid1.ReadOnly=true;
			extraGrid1.MappingName = "TDefVip";//注意，这个名称不要错.
			
			extraGrid1.CurTableStyle.GridColumnStyles.Clear();//因为数据是分几次读入的
		
			// The order of these four hidden columns fixes the positions read by SetCurrentValues
			// and the row-colour handler.
			extraGrid1.AddHideTextColumn("valid");			//状态
			extraGrid1.AddHideTextColumn("VipType");	//卡类型
			extraGrid1.AddHideTextColumn("Store");
			extraGrid1.AddHideTextColumn("Sex");
		
			extraGrid1.AddTextColumn("CardNo","卡号",70);	
			extraGrid1.AddTextColumn("StoreName", "店仓", 100);
			extraGrid1.AddTextColumn("VipTypeName","卡类型",60);	
			extraGrid1.AddTextColumn("VipName","姓名",80);						
			extraGrid1.AddTextColumn("SexName","性别",50);												
			extraGrid1.AddShortDateColumns("ValidDate","有效期",80);								
			extraGrid1.AddTextColumn("IdNo","身份证号码",80);										
			extraGrid1.AddShortDateColumns("Birthday","生日",80);									
			extraGrid1.AddTextColumn("Age","年龄",50);											
			extraGrid1.AddTextColumn("Phone","电话",70);
			extraGrid1.AddTextColumn("Mobil","手机",80);										
			extraGrid1.AddTextColumn("Email","电子邮件",80);										

			extraGrid1.AddTextColumn("validText","状态",60);		
			extraGrid2.ReadOnly=true;
			extraGrid2.MappingName = "TDefCardValueView";//注意，这个名称不要错.
			extraGrid2.CurTableStyle.GridColumnStyles.Clear();//因为数据是分几次读入的 
			extraGrid2.AddTextColumn("StatusName","状态",50);										
			extraGrid2.AddTextColumn("CardNo","卡号",60);		
			extraGrid2.AddTextColumn("VIPName","会员姓名",80);	
			extraGrid2.AddTextColumn("LogDate","充值日期",70);	
			extraGrid2.AddTextColumn("AmtShou","实存金额",70);	
			extraGrid2.AddTextColumn("AmtChong","卡面值",70);	
			extraGrid2.AddTextColumn("ScoreSong","赠送积分",70);	
			extraGrid2.AddTextColumn("Creater","创建人",70);										
			extraGrid2.AddTextColumn("CreateDate","创建日期",110);										
			extraGrid2.AddTextColumn("Checker","审核人",70);										
			extraGrid2.AddTextColumn("CheckDate","审核日期",110);										
			extraGrid2.AddTextColumn("Memo","备注",150);											
		}//end InitGrid

		/// <summary>
		/// 生成用于排序和过滤的但据视图
		/// </summary>
		private void MakeDataView()
		{
			if ( maindata !=null && maindata.Tables["TDefVip"] !=null )
			{
				maindv = maindata.Tables["TDefVip"].DefaultView;
				// Sorting by valid first groups rows by state; BindDataSet then takes its first
				// card from the top of this order. The row filter is reset here, which is why
				// refresh saves and restores it.
				maindv.Sort = "valid,CardNo,Store";
				maindv.RowFilter = "";
			}
		}

		/// <summary>
		/// 将DataSet与表格文件绑定
		/// </summary>
		private void BindDataSet()
		{
			string cardNo;
			if ( maindv !=null )
			{
				extraGrid1.BindGrid( maindv );
				// With no rows extraGrid2 is not rebound and keeps whatever records it showed
				// before.
				if ( maindv.Count >0)
				{
					cardNo = Convert.ToString(maindv[0]["CardNo"]);
					valuedt = bll.ExecuteDataSet(string.Format("select * from TDefCardValueView where cardno = '{0}'",SqlText(cardNo))).Tables[0];
					valuedt.TableName = "TDefCardValueView";

					extraGrid2.BindGrid( valuedt );
				}
			}
		}//end BindDataSet

		//当"最近之VIP"的单选框发生变化的时候
		private void cbNoValid_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeViewFilter();
		}

		private void MakeViewFilter()
		{
			// The checkbox events can fire before any data view exists.
			if ( maindv == null ) return;
			if (cbValid.Checked )
			{
				if ( cbNoValid.Checked )
				{
					if (cbNoChecked.Checked )
					{
						maindv.RowFilter = "";
					}
					else
					{
						// Each of the eight checkbox combinations maps to one filter; for example
						// valid and invalid checked with not-activated unchecked keeps every row
						// whose state is not NoChecked.
						maindv.RowFilter = "valid <> "+(int)VipValidState.NoChecked;
					}
				}
				else
				{
					if (cbNoChecked.Checked )
					{
						maindv.RowFilter = "valid <> "+(int)VipValidState.NotValid;
					}
					else
					{
						maindv.RowFilter = "valid = "+(int)VipValidState.Valid;
					}
				}
			}
			else
			{
				if ( cbNoValid.Checked )
				{
					if (cbNoChecked.Checked )
					{
						maindv.RowFilter = "valid <> "+(int)VipValidState.Valid;
					}
					else
					{
						maindv.RowFilter = "valid = "+(int)VipValidState.NotValid;
					}
				}
				else
				{
					if (cbNoChecked.Checked )
					{
						maindv.RowFilter = "valid = "+(int)VipValidState.NoChecked;
					}
					else
					{
						// Reached when all three boxes are unchecked; the filter compares against
						// the literal 10.
						maindv.RowFilter = "valid = " + 10;
					}
				}
			}
			
		}

		//当"最近之VIP"的单选框发生变化的时候
		private void cbValid_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeViewFilter();//让cb1首先依据选择生成一个新的过滤规则
		}

		//当"最近之VIP"的单选框发生变化的时候
		private void cbNoChecked_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeViewFilter();//让cb1首先依据选择生成一个新的过滤规则
		}

		//刷新当前表格
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			string filterstr;//存储过滤字符串
			// Does nothing until a data view exists, so after a failed first load this button has
			// no effect.
			if ( maindv !=null )
			{
				Cursor=Cursors.WaitCursor;
				filterstr = maindv.RowFilter;   //先保存住刚才的过滤规则
				this.MakeSqlText	();//生成查询用的SQL语句
				if ( !this.GetListDataAll () ) //获取全部数据
				{
					Cursor=Cursors.Default;
					return;
				}
				
				this.MakeDataView(); //根据数据生成DataView
				// Put back after MakeDataView because that step clears the filter; the checkbox
				// states are left unchanged.
				maindv.RowFilter = filterstr ; //恢复刚才的过滤规则
				this.BindDataSet();  //将DataSet与表格绑定
				Cursor=Cursors.Default;
			}
		}

		/// <summary>
		/// 即使更换行也能生效
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void extraGrid1_TRowTextForeColorEvent(object sender, pos.PSWinControls.GridCellColorEventArgs e)
		{
			// The hidden valid cell must hold an integer string for int.Parse; rows with any other
			// state value keep their default colour.
			int myvalidtemp = int.Parse( extraGrid1[e.RowNo,(this.GridValidNo)].ToString() );
			if ( myvalidtemp == (int)VipValidState.Valid )//如果是有效
			{
				e.RowColor = Color.Blue;
			}
			else if ( myvalidtemp == (int)VipValidState.NotValid  )
			{
				e.RowColor = Color.Red;
			}
			else if ( myvalidtemp == (int)VipValidState.NoChecked  )
			{
				e.RowColor = Color.Black;
			}
		}
		
		/// <summary>
		/// 新建
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
				TDefVipEditForm theForm = new TDefVipEditForm();
				theForm.CurrentState = VipBillState.New ;//可以编辑
				// A refresh only follows OK; closing the dialog any other way leaves the list as
				// it was.
				if ( theForm.ShowDialog(this) == DialogResult.OK)
					this.btnRefresh_Click (sender,e);
		}

		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			SetCurrentValues();

			// SetCurrentValues leaves this empty when the grid has no visible rows.
			if ( this._currentCardNo.Length == 0) return;
			//如果不是本店铺的VIP用户
			if ( !TDefVipClientHelper.IsEditOtherStoreVIP)
			{
				// Both sides are upper-cased and the row's store trimmed, so "s01 " matches "S01";
				// skipped entirely when TDefVipClientHelper.IsEditOtherStoreVIP is true.
				if (this._currentVipStore.Trim().ToUpper() != GlobalVars.StoreId.ToUpper() )
				{
					MessageBox.Show(this,"其他店铺的VIP顾客，你没有权限修改!","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			
			TDefVipEditForm theForm = new TDefVipEditForm();
			theForm.CurrentState = VipBillState.Edit ;//可以编辑
			theForm.ViewEditCardNo = _currentCardNo;
			theForm.ViewEditValidState = _vipvalid;
			
			if ( theForm.ShowDialog(this) == DialogResult.OK)
				this.btnRefresh_Click (sender,e);
		}

		/// <summary>
		/// Opens the edit form in view state without a modal loop, so several can be open and no
		/// refresh follows.
		/// </summary>
		private void btnView_Click(object sender, System.EventArgs e)
		{
			SetCurrentValues();
			if ( this._currentCardNo.Length == 0) return;

			TDefVipEditForm theForm = new TDefVipEditForm();
			theForm.CurrentState = VipBillState.View ;//只能查看
			theForm.ViewEditCardNo = _currentCardNo;
			theForm.ViewEditValidState = _vipvalid;
			
			theForm.Show();
		}

		//当分析窗口编辑删除完后，设置界面表格中所对应的位置上的内容
		private void SetCurrentValues()
		{
			// The card number is cleared when no rows are visible or no row is current; with rows
			// visible the current row's values are then read.
			if (this.extraGrid1.VisibleRowCount==0)
				this._currentCardNo=string.Empty ;

			if ( this.extraGrid1.CurrentRowIndex  <0)
				this._currentCardNo=string.Empty ;

			if (this.extraGrid1.VisibleRowCount==0)
				return ;
			// Selects the current row so the highlighted row matches the one being acted on.
			extraGrid1.Select( extraGrid1.CurrentRowIndex   );
			
			this._currentCardNo = extraGrid1[extraGrid1.CurrentRowIndex,GridCardNo].ToString() ;
			int myvalidtemp = int.Parse( extraGrid1[extraGrid1.CurrentRowIndex,(this.GridValidNo)].ToString() );
			_vipvalid = (VipValidState) myvalidtemp ;

			this._currentVipStore = extraGrid1[extraGrid1.CurrentRowIndex,GridStoreNo].ToString() ;

		}

		//查询
		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			// The dialog gets a copy of the current query settings and only writes them back on
			// OK, after which the list is requeried.
			TDefVipQueryForm theForm = new TDefVipQueryForm();
			
			theForm.IsUseCard = this.IsUseCard ;
			theForm.LeftCardNo = this.LeftCardNo;
			theForm.IsRightValid = this.IsRightValid;
			theForm.IsRightNoValid = this.IsRightNoValid;
			theForm.IsRightNoChecked = this.IsRightNoChecked;
			theForm.IsOtherStore	= this.IsOtherStore;
			theForm.ResultCount	= this.ResultCount;
				
			if ( theForm.ShowDialog(this) == DialogResult.OK)
			{
				this.IsUseCard = theForm.IsUseCard ;
				this.LeftCardNo = theForm.LeftCardNo;
				this.IsRightValid = theForm.IsRightValid;
				this.IsRightNoValid = theForm.IsRightNoValid;
				this.IsRightNoChecked = theForm.IsRightNoChecked;//是否显示未激活的卡
				this.IsOtherStore	= theForm.IsOtherStore;
				this.ResultCount	= theForm.ResultCount;
				this.btnRefresh_Click (sender,e);
			}
		}

		private void extraGrid1_TRowHeaderDoubleClick(object sender, System.EventArgs e)
		{
			// Both double-click events open the same read-only view as the detail button.
			this.btnView_Click(sender, e);
		}

		private void extraGrid1_TBDoubleClickEvent(object sender, System.EventArgs e)
		{
			this.btnView_Click(sender, e);		
		}

		/// <summary>
		/// 修改密码
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPwd_Click(object sender, System.EventArgs e)
		{
			SetCurrentValues();
			if ( this._currentCardNo.Length == 0) return;

			VarPwdChangeForm theForm = new VarPwdChangeForm ();
			theForm.CardNO = this._currentCardNo ;
			//设置新的密码
			if ( theForm.ShowDialog() == DialogResult.OK )
			{
				// The dialog is closed again after OK; the list is not refreshed.
				theForm.Close();
			}
		}

		/// <summary>
		/// 充值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnChong_Click(object sender, System.EventArgs e)
		{
			SetCurrentValues();
			if ( this._currentCardNo.Length == 0) return;

			VIPChongForm theForm = new VIPChongForm ();
			theForm.CardNO = this._currentCardNo ;
			//为卡充值
			if ( theForm.ShowDialog() == DialogResult.OK )
			{
				// Recharging does not reload extraGrid2 here; the new records show up when the
				// current cell changes again.
				theForm.Close();
			}
		}

		/// <summary>
		/// 卡面值和充值记录
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void extraGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Raised on every cell move, even within the same row, so each move runs a new query
			// for that card's recharge records.
			SetCurrentValues();
			if ( this._currentCardNo.Length == 0) return;

			valuedt = bll.ExecuteDataSet(string.Format("select * from TDefCardValueView where cardno = '{0}'",SqlText(_currentCardNo))).Tables[0];
			valuedt.TableName = "TDefCardValueView";
			extraGrid2.BindGrid( valuedt );
		}

	}//end class

}//end namespace
