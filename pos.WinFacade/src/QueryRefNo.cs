/*
 * Lists paid retail receipts for a date range and an optional operator, shows a total row under
 * them, and loads the payments, salespeople and item lines of the current receipt, adding voucher
 * lines to the item view. The current datasets live in fields: a query replaces the receipt list
 * and loads the first receipt's details, and a cell change reloads the details unless the number
 * equals _lastRefNo. Printing reads the payment grid, the voucher-free copy in dataBack and the
 * selected grid cells. Reversal saves a negated copy of a K-numbered receipt, then restores card
 * balances and feeds the configured mall interfaces. Load must add the grid columns before it
 * binds and runs the first query.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using EldaLor.CommonItfs;
using pos.ClientTransfer;
using pos.ClientConfig;
using pos.ClientLogic;
using pos.ClientEntity;
using pos.ClientDataModel;
using pos.Win32UICommon;
using EldaLor.UtilityLibrary;
using pos.Win32Print.PrintForms;
using NorriLioOld.WinControls;
using System.Data;
using System.Data.Odbc;
using Interface;

using System.IO;


using pos.WinWSProxy;
using pos.WinFacade.TryVip.PosFormsLocal;

namespace pos.WinFacade
{
	/// <summary>
	/// 根据单号查询一张单据
	/// </summary>
	public class QueryRefNo : DockFormBase
	{
		#region memeber winForm
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Operator filter. A non-empty value switches the query to the overloads that take an
        /// operator, and the hide-reversed checkbox then plays no part.
        /// </summary>
        private System.Windows.Forms.TextBox Opr;
        private System.Windows.Forms.Button btnQuery;

        private System.Windows.Forms.Button btnPrint;

        private System.Windows.Forms.DateTimePicker EndData;
        private System.Windows.Forms.DateTimePicker StartData;
        /// <summary>
        /// Reversal button, wired to button1_Click. Load hides it for two client types and also
        /// disables it for one of them.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Hidden in the layout but still read by btnQuery_Click as a second filter, so any text it
        /// holds changes which query overload runs.
        /// </summary>
        private System.Windows.Forms.TextBox txbOpno;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Splitter splitter2;
        /// <summary>
        /// The numbered table styles are split among the four grids in InitializeComponent. On each
        /// grid, the style set as CurTableStyle is the only one with the AliceBlue alternating row
        /// colour.
        /// </summary>
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTableStyle dataGridTableStyle3;
        /// <summary>
        /// Receipt list. Its CurrentCellChanged handler reloads the detail grids, and print and
        /// reversal read the selected row's cells by column index.
        /// </summary>
        private ExtraGrid RefextraGrid;
        /// <summary>
        /// Payment lines of the current receipt. Printing reads its first two columns, description
        /// and amount, by index.
        /// </summary>
        private ExtraGrid PaywayextraGrid;
        private ExtraGrid RetailextraGrid;
        private DataGridTableStyle dataGridTableStyle4;
        private DataGridTableStyle dataGridTableStyle5;
        private DataGridTableStyle dataGridTableStyle7;
        private DataGridTableStyle dataGridTableStyle8;
        /// <summary>
        /// Checking or unchecking re-runs the query through ckboxHide_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox ckboxHide;
        private DataGridTableStyle dataGridTableStyle10;
        private DataGridTableStyle dataGridTableStyle11;
        private DataGridTableStyle dataGridTableStyle13;
        private DataGridTableStyle dataGridTableStyle14;
        private DataGridTableStyle dataGridTableStyle16;
        private DataGridTableStyle dataGridTableStyle17;
        private DataGridTableStyle dataGridTableStyle19;
        private DataGridTableStyle dataGridTableStyle20;
        private DataGridTableStyle dataGridTableStyle22;
        private DataGridTableStyle dataGridTableStyle23;
        private DataGridTableStyle dataGridTableStyle25;
        private DataGridTableStyle dataGridTableStyle26;
        private DataGridTableStyle dataGridTableStyle28;
        private DataGridTableStyle dataGridTableStyle29;
        private ExtraGrid gvUser;
        private DataGridTableStyle dataGridTableStyle2;
        private DataGridTableStyle dataGridTableStyle6;
        private DataGridTableStyle dataGridTableStyle9;
        private DataGridTableStyle dataGridTableStyle12;
        private DataGridTableStyle dataGridTableStyle15;
        /// <summary>
        /// Shown by Load only when a mall interface setting is on. It opens the mall data transfer
        /// dialog.
        /// </summary>
        private Button btnUploadSC;
        /// <summary>
        /// Moves the daily interface files, written by the reversal's file interface, to the mall
        /// path or by FTP.
        /// </summary>
        private Button btnUploadFile;
        private DataGridTableStyle dataGridTableStyle18;
        private DataGridTableStyle dataGridTableStyle21;
        private DataGridTableStyle dataGridTableStyle24;
        private DataGridTableStyle dataGridTableStyle27;
        private DataGridTableStyle dataGridTableStyle30;
        private DataGridTableStyle dataGridTableStyle31;
        private DataGridTableStyle dataGridTableStyle32;
        private DataGridTableStyle dataGridTableStyle33;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region 类成员
		/// <summary>
		/// Each dataset starts as an empty typed dataset so Load can bind the grids before any
		/// query. Queries and row changes replace the field with a newly fetched dataset rather
		/// than refilling it.
		/// </summary>
		DataSet		                                _refData = new pos.ClientDataModel.td_saledData();
        DataSet		                                _paywayData = new pos.ClientDataModel.td_saled_dt1Data();		                                
		DataSet		                                _retailData = new pos.ClientDataModel.td_saled_dtData();
        /// <summary>
        /// Can become null when the salesperson fetch returns null. The binds after a fetch check
        /// for that. BindAllData does not check, and it runs only from Load, on the initial empty
        /// dataset.
        /// </summary>
        DataSet		userData = new pos.ClientDataModel.TBusRetailDtUserData();      
		/// <summary>
		/// This holds the receipt whose details are loaded; moving within the same row does not
		/// fetch again.
		/// </summary>
		private string		 	                    _lastRefNo = string.Empty;	
        /// <summary>
        /// This holds the item rows without the voucher lines added for display, and printing reads
        /// from it.
        /// </summary>
        private DataSet dataBack = new DataSet();
		#endregion
        /// <summary>
        /// When this is set before showing, Shown runs one extra query and clears the flag. Load
        /// already runs one query.
        /// </summary>
        public bool IsAutoShow = false; 
		#region 构造及其他
		/// <summary>
		/// Only builds the controls. Grid columns, bindings and the first query wait for Load.
		/// </summary>
		public QueryRefNo()
		{	 
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true for an explicit Dispose call. The designer components are released
			// then, before the base form cleans up.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Lays out a filter bar docked at the top and the receipt list filling the middle. A
		/// right-hand panel holds payments above salespeople, and the item grid is docked at the
		/// bottom, with splitters between the parts. It also wires every event handler the form
		/// uses.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Opr = new System.Windows.Forms.TextBox();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.StartData = new System.Windows.Forms.DateTimePicker();
            this.EndData = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUploadFile = new System.Windows.Forms.Button();
            this.btnUploadSC = new System.Windows.Forms.Button();
            this.ckboxHide = new System.Windows.Forms.CheckBox();
            this.txbOpno = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.RetailextraGrid = new NorriLioOld.WinControls.ExtraGrid();
            this.dataGridTableStyle30 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle18 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle6 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle28 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle25 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle22 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle19 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle16 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle13 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle10 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle7 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle4 = new System.Windows.Forms.DataGridTableStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.RefextraGrid = new NorriLioOld.WinControls.ExtraGrid();
            this.dataGridTableStyle31 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle21 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle9 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle29 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle26 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle23 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle20 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle17 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle14 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle11 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle8 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle5 = new System.Windows.Forms.DataGridTableStyle();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gvUser = new NorriLioOld.WinControls.ExtraGrid();
            this.dataGridTableStyle32 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle24 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle12 = new System.Windows.Forms.DataGridTableStyle();
            this.PaywayextraGrid = new NorriLioOld.WinControls.ExtraGrid();
            this.dataGridTableStyle33 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle15 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle27 = new System.Windows.Forms.DataGridTableStyle();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RetailextraGrid)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RefextraGrid)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaywayextraGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "起始日期：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(184, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "终止日期：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(368, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "操作员：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Opr
            // 
            this.Opr.Location = new System.Drawing.Point(424, 16);
            this.Opr.Name = "Opr";
            this.Opr.Size = new System.Drawing.Size(96, 21);
            this.Opr.TabIndex = 5;
            // 
            // btnQuery
            // 
            this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnQuery.Location = new System.Drawing.Point(536, 16);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(65, 23);
            this.btnQuery.TabIndex = 8;
            this.btnQuery.Text = "查询";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPrint.Location = new System.Drawing.Point(696, 16);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(65, 23);
            this.btnPrint.TabIndex = 9;
            this.btnPrint.Text = "打印";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // StartData
            // 
            this.StartData.Location = new System.Drawing.Point(72, 16);
            this.StartData.Name = "StartData";
            this.StartData.Size = new System.Drawing.Size(112, 21);
            this.StartData.TabIndex = 13;
            // 
            // EndData
            // 
            this.EndData.Location = new System.Drawing.Point(248, 16);
            this.EndData.Name = "EndData";
            this.EndData.Size = new System.Drawing.Size(112, 21);
            this.EndData.TabIndex = 14;
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button1.Location = new System.Drawing.Point(617, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(65, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "冲红";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnUploadFile);
            this.panel1.Controls.Add(this.btnUploadSC);
            this.panel1.Controls.Add(this.ckboxHide);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.EndData);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.StartData);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.Opr);
            this.panel1.Controls.Add(this.txbOpno);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1060, 48);
            this.panel1.TabIndex = 16;
            // 
            // btnUploadFile
            // 
            this.btnUploadFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUploadFile.Location = new System.Drawing.Point(989, 16);
            this.btnUploadFile.Name = "btnUploadFile";
            this.btnUploadFile.Size = new System.Drawing.Size(59, 23);
            this.btnUploadFile.TabIndex = 21;
            this.btnUploadFile.Text = "上传文件";
            this.btnUploadFile.Visible = false;
            this.btnUploadFile.Click += new System.EventHandler(this.btnUploadFile_Click);
            // 
            // btnUploadSC
            // 
            this.btnUploadSC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUploadSC.Location = new System.Drawing.Point(896, 16);
            this.btnUploadSC.Name = "btnUploadSC";
            this.btnUploadSC.Size = new System.Drawing.Size(96, 23);
            this.btnUploadSC.TabIndex = 18;
            this.btnUploadSC.Text = "商场数据传输";
            this.btnUploadSC.Click += new System.EventHandler(this.btnUploadSC_Click);
            // 
            // ckboxHide
            // 
            this.ckboxHide.AutoSize = true;
            this.ckboxHide.Location = new System.Drawing.Point(782, 20);
            this.ckboxHide.Name = "ckboxHide";
            this.ckboxHide.Size = new System.Drawing.Size(108, 16);
            this.ckboxHide.TabIndex = 17;
            this.ckboxHide.Text = "不显示冲红单据";
            this.ckboxHide.UseVisualStyleBackColor = true;
            this.ckboxHide.CheckedChanged += new System.EventHandler(this.ckboxHide_CheckedChanged);
            // 
            // txbOpno
            // 
            this.txbOpno.Location = new System.Drawing.Point(752, 32);
            this.txbOpno.Name = "txbOpno";
            this.txbOpno.Size = new System.Drawing.Size(24, 21);
            this.txbOpno.TabIndex = 16;
            this.txbOpno.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.RetailextraGrid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 275);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1060, 248);
            this.panel2.TabIndex = 17;
            // 
            // RetailextraGrid
            // 
            this.RetailextraGrid.AllowSorting = false;
            this.RetailextraGrid.CaptionVisible = false;
            this.RetailextraGrid.CurTableStyle = this.dataGridTableStyle3;
            this.RetailextraGrid.DataMember = "";
            this.RetailextraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RetailextraGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.RetailextraGrid.HoldBackColor = true;
            this.RetailextraGrid.HoldForeColor = true;
            this.RetailextraGrid.HoldRanDbClick = true;
            this.RetailextraGrid.IsUseAlterColor = true;
            this.RetailextraGrid.Location = new System.Drawing.Point(0, 0);
            this.RetailextraGrid.MappingName = "";
            this.RetailextraGrid.Name = "RetailextraGrid";
            this.RetailextraGrid.ShowRowHeaderNo = true;
            this.RetailextraGrid.SingleSelect = false;
            this.RetailextraGrid.Size = new System.Drawing.Size(1060, 248);
            this.RetailextraGrid.TabIndex = 0;
            this.RetailextraGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle30,
            this.dataGridTableStyle18,
            this.dataGridTableStyle6,
            this.dataGridTableStyle28,
            this.dataGridTableStyle25,
            this.dataGridTableStyle22,
            this.dataGridTableStyle19,
            this.dataGridTableStyle16,
            this.dataGridTableStyle13,
            this.dataGridTableStyle10,
            this.dataGridTableStyle7,
            this.dataGridTableStyle4,
            this.dataGridTableStyle3});
            // 
            // dataGridTableStyle30
            // 
            this.dataGridTableStyle30.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle30.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle30.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle3.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle3.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle18
            // 
            this.dataGridTableStyle18.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle18.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle18.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle6
            // 
            this.dataGridTableStyle6.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle6.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle6.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle28
            // 
            this.dataGridTableStyle28.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle28.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle28.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle25
            // 
            this.dataGridTableStyle25.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle25.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle25.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle22
            // 
            this.dataGridTableStyle22.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle22.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle22.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle19
            // 
            this.dataGridTableStyle19.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle19.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle19.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle16
            // 
            this.dataGridTableStyle16.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle16.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle16.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle13
            // 
            this.dataGridTableStyle13.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle13.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle13.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle10
            // 
            this.dataGridTableStyle10.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle10.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle10.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle7
            // 
            this.dataGridTableStyle7.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle7.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle7.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle4
            // 
            this.dataGridTableStyle4.DataGrid = this.RetailextraGrid;
            this.dataGridTableStyle4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle4.RowHeaderWidth = 25;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitter2);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 48);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1060, 227);
            this.panel3.TabIndex = 18;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(849, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 227);
            this.splitter2.TabIndex = 15;
            this.splitter2.TabStop = false;
            this.splitter2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter2_SplitterMoved);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.RefextraGrid);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(852, 227);
            this.panel5.TabIndex = 14;
            // 
            // RefextraGrid
            // 
            this.RefextraGrid.CaptionVisible = false;
            this.RefextraGrid.CurTableStyle = this.dataGridTableStyle1;
            this.RefextraGrid.DataMember = "";
            this.RefextraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RefextraGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.RefextraGrid.HoldBackColor = true;
            this.RefextraGrid.HoldForeColor = true;
            this.RefextraGrid.HoldRanDbClick = true;
            this.RefextraGrid.IsUseAlterColor = true;
            this.RefextraGrid.Location = new System.Drawing.Point(0, 0);
            this.RefextraGrid.MappingName = "";
            this.RefextraGrid.Name = "RefextraGrid";
            this.RefextraGrid.ShowRowHeaderNo = true;
            this.RefextraGrid.SingleSelect = false;
            this.RefextraGrid.Size = new System.Drawing.Size(852, 227);
            this.RefextraGrid.TabIndex = 0;
            this.RefextraGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle31,
            this.dataGridTableStyle21,
            this.dataGridTableStyle9,
            this.dataGridTableStyle29,
            this.dataGridTableStyle26,
            this.dataGridTableStyle23,
            this.dataGridTableStyle20,
            this.dataGridTableStyle17,
            this.dataGridTableStyle14,
            this.dataGridTableStyle11,
            this.dataGridTableStyle8,
            this.dataGridTableStyle5,
            this.dataGridTableStyle1});
            this.RefextraGrid.CurrentCellChanged += new System.EventHandler(this.RefextraGrid_CurrentCellChanged);
            // 
            // dataGridTableStyle31
            // 
            this.dataGridTableStyle31.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle31.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle31.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle1.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle21
            // 
            this.dataGridTableStyle21.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle21.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle21.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle9
            // 
            this.dataGridTableStyle9.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle9.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle9.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle29
            // 
            this.dataGridTableStyle29.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle29.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle29.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle26
            // 
            this.dataGridTableStyle26.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle26.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle26.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle23
            // 
            this.dataGridTableStyle23.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle23.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle23.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle20
            // 
            this.dataGridTableStyle20.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle20.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle20.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle17
            // 
            this.dataGridTableStyle17.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle17.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle17.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle14
            // 
            this.dataGridTableStyle14.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle14.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle14.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle11
            // 
            this.dataGridTableStyle11.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle11.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle11.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle8
            // 
            this.dataGridTableStyle8.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle8.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle8.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle5
            // 
            this.dataGridTableStyle5.DataGrid = this.RefextraGrid;
            this.dataGridTableStyle5.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle5.RowHeaderWidth = 25;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gvUser);
            this.panel4.Controls.Add(this.PaywayextraGrid);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(852, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(208, 227);
            this.panel4.TabIndex = 12;
            // 
            // gvUser
            // 
            this.gvUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gvUser.CaptionVisible = false;
            this.gvUser.CurTableStyle = this.dataGridTableStyle2;
            this.gvUser.DataMember = "";
            this.gvUser.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gvUser.HoldBackColor = true;
            this.gvUser.HoldForeColor = true;
            this.gvUser.HoldRanDbClick = true;
            this.gvUser.IsUseAlterColor = true;
            this.gvUser.Location = new System.Drawing.Point(0, 149);
            this.gvUser.MappingName = "";
            this.gvUser.Name = "gvUser";
            this.gvUser.ShowRowHeaderNo = true;
            this.gvUser.SingleSelect = false;
            this.gvUser.Size = new System.Drawing.Size(209, 75);
            this.gvUser.TabIndex = 2;
            this.gvUser.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle32,
            this.dataGridTableStyle24,
            this.dataGridTableStyle12,
            this.dataGridTableStyle2});
            // 
            // dataGridTableStyle32
            // 
            this.dataGridTableStyle32.DataGrid = this.gvUser;
            this.dataGridTableStyle32.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle32.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle2.DataGrid = this.gvUser;
            this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle2.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle24
            // 
            this.dataGridTableStyle24.DataGrid = this.gvUser;
            this.dataGridTableStyle24.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle24.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle12
            // 
            this.dataGridTableStyle12.DataGrid = this.gvUser;
            this.dataGridTableStyle12.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle12.RowHeaderWidth = 25;
            // 
            // PaywayextraGrid
            // 
            this.PaywayextraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PaywayextraGrid.CaptionVisible = false;
            this.PaywayextraGrid.CurTableStyle = this.dataGridTableStyle15;
            this.PaywayextraGrid.DataMember = "";
            this.PaywayextraGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.PaywayextraGrid.HoldBackColor = true;
            this.PaywayextraGrid.HoldForeColor = true;
            this.PaywayextraGrid.HoldRanDbClick = true;
            this.PaywayextraGrid.IsUseAlterColor = true;
            this.PaywayextraGrid.Location = new System.Drawing.Point(0, 0);
            this.PaywayextraGrid.MappingName = "";
            this.PaywayextraGrid.Name = "PaywayextraGrid";
            this.PaywayextraGrid.ShowRowHeaderNo = true;
            this.PaywayextraGrid.SingleSelect = false;
            this.PaywayextraGrid.Size = new System.Drawing.Size(208, 149);
            this.PaywayextraGrid.TabIndex = 0;
            this.PaywayextraGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle33,
            this.dataGridTableStyle27,
            this.dataGridTableStyle15});
            // 
            // dataGridTableStyle33
            // 
            this.dataGridTableStyle33.DataGrid = this.PaywayextraGrid;
            this.dataGridTableStyle33.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle33.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle15
            // 
            this.dataGridTableStyle15.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle15.DataGrid = this.PaywayextraGrid;
            this.dataGridTableStyle15.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle15.RowHeaderWidth = 25;
            // 
            // dataGridTableStyle27
            // 
            this.dataGridTableStyle27.DataGrid = this.PaywayextraGrid;
            this.dataGridTableStyle27.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle27.RowHeaderWidth = 25;
            // 
            // splitter1
            // 
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 272);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1060, 3);
            this.splitter1.TabIndex = 19;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // QueryRefNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1060, 523);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "QueryRefNo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TabText = "查询已付款单据";
            this.Text = "查询已付款单据";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.QueryRefNo_Load);
            this.SizeChanged += new System.EventHandler(this.QueryRefNo_SizeChanged);
            this.Shown += new System.EventHandler(this.QueryRefNo_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RetailextraGrid)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RefextraGrid)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaywayextraGrid)).EndInit();
            this.ResumeLayout(false);

		}
		#region 界面绑定
		/// <summary>
		/// 绑定列
		/// </summary>
		private void InitRefextraGrid()
		{
			// The grid is display only; nothing in the form edits its cells.
			RefextraGrid.ReadOnly = true;
			// The mapping name is the name of the table that BindRefDataSet binds.
			RefextraGrid.MappingName = "td_saled";			
			// Column order fixes the cell indexes used elsewhere: 0 is ref_no, 1 is post_date, 4
			// is card_no and 6 is op_date.
			RefextraGrid.AddTextColumn("ref_no", "单据号", 130);			
			RefextraGrid.AddTextColumn("post_date", "单据日期", 100);
			RefextraGrid.AddTextColumn("t_qty", "总数量", 50);
			RefextraGrid.AddTextMoneyColumns("t_amount", "总金额", 80);
			RefextraGrid.AddTextColumn("card_no", "VIP卡号", 50);
			RefextraGrid.AddTextColumn("opr", "操作员", 60);
			RefextraGrid.AddTextColumn("op_date", "录入时间", 130);
			RefextraGrid.AddTextColumn("remark", "备注", 100);
            // The bool column reads HelpTranstate, which BindRefDataSet fills from transstate
            // before each bind.
            DataGridBoolColumn colBool = RefextraGrid.AddBoolColumn("HelpTranstate", "上传", 40);            			
			
			// Binds the empty initial dataset so the grid shows its columns before the first query
			// returns.
			BindRefDataSet(_refData);
		}
		private void InitPaywayextraGrid()
		{
			PaywayextraGrid.ReadOnly = true;			
			// Column 0 is the payment description and column 1 the amount. btnPrint_Click reads
			// both by these indexes.
			PaywayextraGrid.MappingName = "td_saled_dt1";			
			PaywayextraGrid.AddTextColumn("describ", "付款方式", 100);
			PaywayextraGrid.AddTextColumn("paynum", "付款", 60);
			
			BindPaywayDataSet(_paywayData);
		}

        private void InitgvUser()
        {
            gvUser.ReadOnly = true;
            gvUser.MappingName = "TBusRetailDtUser";
            // UserID and Ex1 are shown as salesperson id and name for the current receipt.
            gvUser.AddTextColumn("UserID", "营业员", 70);
            gvUser.AddTextColumn("Ex1", "营业员名称", 80);

            BindgvUserDataSet(userData);
        }

        /// <summary>
        /// Binds the salesperson table's default view. It is called after every fetch of userData
        /// that returns a dataset.
        /// </summary>
        private void BindgvUserDataSet(DataSet data)
        {
            // The dataset must contain a TBusRetailDtUser table, or binding throws.
            gvUser.BindGrid(data.Tables["TBusRetailDtUser"].DefaultView);
        }

		/// <summary>
		/// Columns for item lines. Voucher display lines reuse sku for the voucher number and style
		/// for the voucher name and its sent or used mark.
		/// </summary>
		private void InitRetailextraGrid()
		{
			RetailextraGrid.ReadOnly = true;
			RetailextraGrid.MappingName = "td_saled_dt";			
			RetailextraGrid.AddTextColumn("sku", "条码", 110);	
			RetailextraGrid.AddTextColumn("style", "款号", 100); 
			RetailextraGrid.AddTextColumn("clr", "颜色", 50);
			RetailextraGrid.AddTextColumn("size", "尺寸", 50);
			RetailextraGrid.AddTextColumn("fcode", "原厂编码", 100);    
			RetailextraGrid.AddTextColumn("qty", "数量", 50);
			RetailextraGrid.AddTextMoneyColumns("price", "原价", 70);
			RetailextraGrid.AddTextPercentColumns("discount", "折扣", 60);
			RetailextraGrid.AddTextMoneyColumns("fprice", "实价", 80);
			RetailextraGrid.AddTextMoneyColumns("amount", "金额", 90);
			RetailextraGrid.AddTextColumn("sales", "营业员", 70);
			BindRetailDataSet(_retailData);
		}
        /// <summary>
        /// Rewrites HelpTranstate in place on the passed rows before binding, so the table must
        /// have both HelpTranstate and transstate columns.
        /// </summary>
        private void BindRefDataSet(DataSet data)
        {
            DataTable dtMaster = data.Tables["td_saled"];
            for (int i = 0; i < dtMaster.Rows.Count; i++)
            {
                DataRow drT = dtMaster.Rows[i];
                // HelpTranstate mirrors transstate on every row, including the total row. It feeds
                // the bool "上传" column.
                drT["HelpTranstate"] = drT["transstate"];                    
            }
            RefextraGrid.BindGrid(dtMaster.DefaultView);
        }

		/// <summary>
		/// Adjusts descriptions in place, then binds. Deleted rows are skipped because their fields
		/// cannot be read.
		/// </summary>
		private void BindPaywayDataSet(DataSet data)
		{
			foreach(DataRow dr in data.Tables["td_saled_dt1"].Rows)
			{
				if(dr.RowState == DataRowState.Deleted) continue;
                // Rows with payway "-1" get a fixed description.
                if (dr["payway"].ToString() == "-1")
                {
                    dr["describ"] = "购物券费用";
                }
                // Each call appends the prepay id to describ again. It is meant to run once per
                // freshly fetched dataset.
                if (dr["PrePayId"].ToString() != "")
                {
                    dr["describ"] += string.Format("[{0}]", dr["PrePayId"]);
                }
			}
			PaywayextraGrid.BindGrid(data.Tables["td_saled_dt1"].DefaultView);
		}


		/// <summary>
		/// Binds the item lines as they are, including any voucher display lines already added.
		/// </summary>
		private void BindRetailDataSet(DataSet data)
		{			
			RetailextraGrid.BindGrid(data.Tables["td_saled_dt"].DefaultView);
		}
		/// <summary>
		/// Binds all four current datasets to their grids. Load calls it once, after the Init
		/// methods.
		/// </summary>
		private void BindAllData()
		{
			BindRefDataSet(_refData);
			BindPaywayDataSet(_paywayData);
			BindRetailDataSet(_retailData);
            BindgvUserDataSet(userData);
		}
		#endregion 
		#endregion

		#region 事件处理
		/// <summary>
		/// 加载表单，根据表主键查询数据绑定表单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void QueryRefNo_Load(object sender, System.EventArgs e)
		{
            // The mall upload button appears when either interface setting is on.
            btnUploadSC.Visible = XmlAppConfig.IsUserInterSCLO > 0 || XmlAppConfig.IsUserInter > 0;
            // Starts with no operator filter, so the first query takes a path without an operator.
            Opr.Text = string.Empty;
			// Columns must exist before any binding. Each Init method binds its empty dataset, and
			// BindAllData then binds them again.
			InitRefextraGrid();
			InitPaywayextraGrid();
            InitgvUser();
			InitRetailextraGrid();
			BindAllData();

			QueryRefNo_SizeChanged(sender,e);

            // For this client type the reversal button is both disabled and hidden.
            if (GlobalVars.CurrentClient == ClientType.Pelronor)
            {
                button1.Enabled = false;
                button1.Visible = false;
            }

            if (GlobalVars.CurrentClient == ClientType.Belbetor)
            {
                StartData.Value = DateTime.Today;
                // For one client type, dates start at today and earlier start dates cannot be
                // picked.
                StartData.MinDate = DateTime.Today;
                EndData.Value = DateTime.Today;
            }    
            
            // Here the reversal button is only hidden; it stays enabled.
            if (GlobalVars.CurrentClient == ClientType.RENVEVEX)
            {
                button1.Visible = false;
            }

            // The first query runs with the pickers' current values.
            btnQuery_Click(null, null);
		}

		/// <summary>
		/// 根据参数查询单据 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnQuery_Click(object sender, System.EventArgs e)
		{
			// New business-logic objects are created for each query; nothing is kept between
			// clicks.
			pos.ClientLogic.td_saledBL	         blRetail = new pos.ClientLogic.td_saledBL();
			pos.ClientLogic.td_saled_dt1BL       blPayway = new pos.ClientLogic.td_saled_dt1BL();
			pos.ClientLogic.td_saled_dtBL        blSale = new pos.ClientLogic.td_saled_dtBL();
            TBusRetailDtUserBL blUser = new TBusRetailDtUserBL();
			
			// The picker values are passed with whatever time of day they hold. For Belbetor, Load
			// starts them at midnight today.
			DateTime RefStartDate = StartData.Value;
			DateTime RefEndDate = EndData.Value;
			string opNo = txbOpno.Text.Trim();
			// Single quotes are doubled, as in SQL string literals, before the text is passed on.
			opNo = opNo.Replace("'","''");
			string opr = Opr.Text.Trim();
			opr = opr.Replace("'","''");
			// The branch depends on which filters are non-empty. With no operator and no number, a
			// date-only query runs, and a number alone is added to it. An operator runs the
			// operator overloads, with or without the number.
			if(Opr.Text.Trim().Length == 0)
			{
				if(txbOpno.Text.Trim().Length == 0)
				{
                    // The hide-reversed checkbox changes the query only when the operator box is
                    // empty.
                    if (ckboxHide.Checked)
                    {
                        // On this date-only path, a checked box calls GetDataRefNoNew and an
                        // unchecked one calls GetDataRefNo.
                        _refData = blRetail.GetDataRefNoNew(RefStartDate, RefEndDate);
                    }
                    else
                    {
                        _refData = blRetail.GetDataRefNo(RefStartDate, RefEndDate);
                    }
				}
				else
				{
                    // On this path, a checked box calls GetDataQueryRefNo and an unchecked one
                    // calls GetDataQueryRefNoNew.
                    if (ckboxHide.Checked)
                    {
                        _refData = blRetail.GetDataQueryRefNo(RefStartDate, RefEndDate, opNo);
                    }
                    else
                    {
                        _refData = blRetail.GetDataQueryRefNoNew(RefStartDate, RefEndDate, opNo);
                    }
				}
			}
			else
			{
				if(txbOpno.Text.Trim().Length == 0)
				{
					// An operator is given, so the hide-reversed checkbox is not consulted.
					_refData = blRetail.GetDataRefNo(RefStartDate, RefEndDate, opr);
				}
				else
				{
					_refData = blRetail.GetDataRefNo(RefStartDate, RefEndDate, opr, opNo);
				}
			}
			// When nothing matches, the method returns before any rebinding, so the grids keep
			// showing the previous query's rows.
			if(_refData.Tables["td_saled"].Rows.Count == 0) return;
			// Totals over the returned receipts. For example, rows with t_qty 2 and 3 and t_amount
			// 100 and 50.5 give a total row of 5 and 150.5. t_qty must be integer text and
			// t_amount numeric text, or the parse throws.
			int sumQty = 0;
			double sumAmount = 0;
			foreach(DataRow dr in _refData.Tables["td_saled"].Rows)
			{
				if(dr.RowState == DataRowState.Deleted)
					continue;

				sumQty += int.Parse(dr["t_qty"].ToString());
				sumAmount += double.Parse(dr["t_amount"].ToString());
			}
			// The total row is added to the same DataTable as the receipts, so it shows as the
			// last grid row with ref_no "总计".
			DataRow totalRow = _refData.Tables["td_saled"].NewRow();
			totalRow["ref_no"] = "总计";
			totalRow["t_qty"] = sumQty;
			totalRow["t_amount"] = sumAmount;
            // transstate is set so the upload column has a value to copy from the total row as
            // well.
            totalRow["transstate"] = 0;
			// Each query builds a new _refData, so the list never holds more than one total row.
			_refData.Tables["td_saled"].Rows.Add(totalRow);
			BindRefDataSet(_refData);

			// The early return above guarantees at least one receipt, so row 0 exists when it is
			// selected here.
			RefextraGrid.CurrentRowIndex = 0;
			RefextraGrid.Select(RefextraGrid.CurrentRowIndex);
			// Column 0 holds ref_no, so the first receipt's details load straight after each
			// query.
			string refNo = RefextraGrid[RefextraGrid.CurrentRowIndex,0].ToString();
			// The detail fetches below all use the number read from row 0.
			_paywayData = blPayway.GetPayWay(refNo);
			//商场项目新增营业员
            if (_paywayData != null) BindPaywayDataSet(_paywayData);
            // Salesperson names for the receipt, bound only when the fetch returns a dataset.
            userData = blUser.GetDataNameByMasterID(refNo);
            if (userData != null) BindgvUserDataSet(userData);
			_retailData = blSale.GetRetailData(refNo);
            // The copy is taken before voucher lines are added, so it holds item rows only.
            dataBack = _retailData.Copy();
            // Voucher usage rows for the same number. A missing table or no rows leaves the item
            // lines as fetched.
            TBusVouchersUseData vouchuseData = new TBusVouchersUseBL().GetDataByMasterID(refNo);
            if (vouchuseData != null && vouchuseData.Tables["TBusVouchersUse"] != null && vouchuseData.Tables["TBusVouchersUse"].Rows.Count > 0)
            {
                foreach (DataRow dr in vouchuseData.Tables["TBusVouchersUse"].Rows)
                {
                    // Each voucher becomes a display line. Its voucher number goes under sku, and
                    // its name is marked "发送" when useType is 1 and "使用" otherwise. Qty is 1, and
                    // the prices are two-decimal text.
                    DataRow vouchDr = _retailData.Tables["td_saled_dt"].NewRow();
                    vouchDr["sku"] = dr["VouchNo"];
                    vouchDr["style"] = string.Format("{0}({1})",dr["VouchName"].ToString(),dr["useType"].ToString() == "1" ? "发送" : "使用");
                    vouchDr["qty"] = 1;
                    vouchDr["price"] = Convert.ToDouble(dr["ParValue"]).ToString("f2");
                    vouchDr["fprice"] = Convert.ToDouble(dr["UsedAmt"]).ToString("f2");
                    _retailData.Tables["td_saled_dt"].Rows.Add(vouchDr);
                }
            }
			// Binding comes after the voucher lines are added, so the grid shows the items
			// followed by the vouchers.
			if(_retailData != null) BindRetailDataSet(_retailData);
			// Recording the number makes a later cell change on this same receipt return early.
			_lastRefNo = refNo;
		}


		/// <summary>
		/// 当前rowIndex改变时触发的事件，查询付款方式 和 零售明细
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RefextraGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// An empty grid has no current row to read.
			if(RefextraGrid.VisibleRowCount == 0) return;
			// Selecting highlights the whole current row, even when the cell moved only sideways.
			RefextraGrid.Select(RefextraGrid.CurrentRowIndex);			
			// When the cursor stays on the same receipt, the cell change does not reload payments,
			// items or salespeople.
			if(RefextraGrid[RefextraGrid.CurrentRowIndex, 0].ToString() == _lastRefNo)
				return;
			
            // The wait cursor covers the fetches below and is reset at the end.
            this.Cursor = Cursors.WaitCursor;

			pos.ClientLogic.td_saled_dt1BL		blPayway = new pos.ClientLogic.td_saled_dt1BL();
			pos.ClientLogic.td_saled_dtBL		blSale = new pos.ClientLogic.td_saled_dtBL();
			// On the total row this is the text 总计, which is passed to the fetches like any
			// receipt number.
			string		refNo = RefextraGrid[RefextraGrid.CurrentRowIndex,0].ToString();

			// The old datasets are cleared before being replaced by fresh ones.
			_paywayData.Clear();
			_paywayData = blPayway.GetPayWay(refNo);
			_retailData.Clear();
			_retailData = blSale.GetRetailData(refNo);
            // Salespeople are bound as soon as they arrive; payments and items are bound at the
            // end.
            userData = new TBusRetailDtUserBL().GetDataNameByMasterID(refNo);
            if (userData != null) BindgvUserDataSet(userData);
            // Taken before the voucher lines are added, as in btnQuery_Click, so printing sees
            // item rows only.
            dataBack = _retailData.Copy();
            // Builds the same voucher display lines as btnQuery_Click. A change to their layout
            // has to be made in both places.
            TBusVouchersUseData vouchuseData = new TBusVouchersUseBL().GetDataByMasterID(refNo);
            if (vouchuseData != null && vouchuseData.Tables["TBusVouchersUse"] != null && vouchuseData.Tables["TBusVouchersUse"].Rows.Count > 0)
            {
                foreach (DataRow dr in vouchuseData.Tables["TBusVouchersUse"].Rows)
                {
                    DataRow vouchDr = _retailData.Tables["td_saled_dt"].NewRow();
                    vouchDr["sku"] = dr["VouchNo"];
                    vouchDr["style"] = string.Format("{0}({1})", dr["VouchName"].ToString(), dr["useType"].ToString() == "1" ? "发送" : "使用");
                    vouchDr["qty"] = 1;
                    vouchDr["price"] = Convert.ToDouble(dr["ParValue"]).ToString("f2");
                    vouchDr["fprice"] = Convert.ToDouble(dr["UsedAmt"]).ToString("f2");
                    _retailData.Tables["td_saled_dt"].Rows.Add(vouchDr);
                }
            }
			// Payments and items are bound only after the voucher lines have been added to the
			// item table.
			if(_paywayData != null) BindPaywayDataSet(_paywayData);
			if(_retailData != null) BindRetailDataSet(_retailData);
			// Stored after loading so that later cell changes within this row skip the fetches.
			_lastRefNo = refNo;

            this.Cursor = Cursors.Default;
		}


		/// <summary>
		/// Builds the receipt for the selected row from several sources. The grid cells give
		/// number, date, card and entry time, the master row in _refData gives the remark, and the
		/// payment grid gives payment texts and amounts. dataBack supplies item lines and totals,
		/// and voucher and prepay rows are fetched again. The result is printed to the receipt
		/// printer.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// With no current row there is nothing to print.
			if(RefextraGrid.CurrentRowIndex < 0) return;			
			string refNo = RefextraGrid[RefextraGrid.CurrentRowIndex, 0].ToString();  //单号
			string postDate = RefextraGrid[RefextraGrid.CurrentRowIndex, 1].ToString(); //日期
			string vip = RefextraGrid[RefextraGrid.CurrentRowIndex, 4].ToString();//会员

			// Column 6 is op_date in the column order set by InitRefextraGrid, and it is passed on
			// as OprDate. Print and reversal read cells by index, so reordering those columns
			// changes what they read.
			string opDate = RefextraGrid[RefextraGrid.CurrentRowIndex, 6].ToString();//录入时间
			DataRow RetailRow = null;

			// Finds the master row whose number matches the selected cell, ignoring case and the
			// spaces around the cell value.
			foreach(DataRow dr in _refData.Tables["td_saled"].Rows)
			{
				if(dr.RowState != DataRowState.Deleted)
				{
					if(dr["ref_no"].ToString().ToUpper() == refNo.Trim().ToUpper())
					{
						RetailRow = dr;
						break;
					}
				}
			}
			//（小票已经改成读取td_saled的remark了，所以打印时读取到得field为空）

			string note = RetailRow["remark"].ToString();//备注
			string paywayStr = string.Empty;             //付款方式;
			string paywayStr1 = string.Empty;             //赊账付款方式;
			double dcPaywayAmount1 = 0;             //赊账付款方式2;
			string haveback = string.Empty;           //是否找零，现在必须找零
			double dcCustomerPay = 0;           //付款额
			double dcCustomerback = 0;          //找零额
			double dcPaywayAnotherAmount = 0;     //其他付款方式合计
			

			// The first payment row is printed on its own. All later rows are joined with spaces
			// and summed into the other-payments total. At least one payment row must be bound, or
			// the index throws.
			paywayStr1 = PaywayextraGrid[0, 0].ToString();
			// The first row's amount must be numeric text.
			dcPaywayAmount1 = double.Parse(PaywayextraGrid[0, 1].ToString());
			// 计算付款额
			for(int iRow = 0; iRow < PaywayextraGrid.VisibleRowCount ; ++iRow)
			{				
				double payAmount = double.Parse(PaywayextraGrid[iRow, 1].ToString());
				
				if (iRow > 0)
				{
					paywayStr = paywayStr + PaywayextraGrid[iRow, 0].ToString() + " ";
					dcPaywayAnotherAmount = dcPaywayAnotherAmount + payAmount;
				}

				dcCustomerPay = dcCustomerPay + payAmount;
			}
			// 计算总原价
			DataSet curAllRetail = dataBack.Copy();
			// The full style table is loaded once per print. If it comes back null, style names
			// are not filled and both totals stay zero.
			DataSet styleDataSet = new tc_styleBL().GetDataAll();
            int iTotalQty = 0;
			double oSumPrice = 0;
			if( styleDataSet != null )
			{
				foreach(DataRow dr in curAllRetail.Tables["td_saled_dt"].Rows)
				{
					if(dr.RowState == DataRowState.Deleted) continue;

                    // Find needs the view sorted on its search key, style.
                    DataView vwStyle = styleDataSet.Tables["tc_style"].DefaultView;
                    vwStyle.Sort = "style";
                    int iFind = vwStyle.Find(dr["style"].ToString() );
                    if( iFind >= 0 )
                    {
                        // The item table needs a style_name column for this assignment.
                        dr["style_name"] = vwStyle[iFind]["style_name"];
                    }
                    // A row whose qty or price does not parse is left out of both totals without
                    // notice. For example, price 99 and qty 2 adds 198 to the original-price
                    // total.
                    try
                    {
                        iTotalQty += int.Parse(dr["qty"].ToString());
                        oSumPrice += double.Parse(dr["price"].ToString()) * int.Parse(dr["qty"].ToString());
                    }
                    catch { }
				}
			}
            // Vouchers go into a second copy, so the totals above count item rows only.
            DataSet curAllRetail1 = curAllRetail.Copy();
            TBusVouchersUseData vouchData = new TBusVouchersUseBL().GetDataByMasterID(refNo);
            foreach (DataRow dr in vouchData.Tables["TBusVouchersUse"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                // Tables[0] is taken to be the item table of the copied dataset.
                DataRow vouchDr = curAllRetail1.Tables[0].NewRow();
                vouchDr["ref_no"] = dr["MasterId"];
                vouchDr["sku"] = dr["VouchNo"];
                vouchDr["style_name"] = string.Format("{0}({1})", dr["VouchName"].ToString(), dr["useType"].ToString() == "1" ? "发送" : "使用");
                // Voucher lines print with qty 0, so they add nothing to the item count. A sent
                // voucher (useType 1) prints 0. A used one prints its face value as a negative
                // amount, so a 50 voucher shows -50.
                vouchDr["qty"] = 0;
                vouchDr["price"] = dr["ParValue"];
                vouchDr["fprice"] = Convert.ToInt32(dr["useType"]) == 1 ? 0 : dr["ParValue"];
                vouchDr["amount"] = Convert.ToInt32(dr["useType"]) == 1 ? 0 : Convert.ToDouble(dr["ParValue"]) * -1;
                // Voucher lines print with a discount of 1.
                vouchDr["discount"] = 1;
                curAllRetail1.Tables[0].Rows.Add(vouchDr);
            }
			// The report receives the item rows followed by the voucher rows.
			PosRetailReportForm posHuiDouReport = new PosRetailReportForm(curAllRetail1);						

			posHuiDouReport.MasterIdText = refNo;
			// postDate is the grid's post_date text, parsed with DateTime.Parse under the current
			// culture.
			posHuiDouReport.BillDateText = StrFormat.GetDateShortDateString(
				DateTime.Parse(postDate));
			posHuiDouReport.NoteText = note;
			posHuiDouReport.PayWayText = paywayStr;
			posHuiDouReport.PayWayText1 = paywayStr1;
			// The c format renders currency by the current culture.
			posHuiDouReport.PayWayAmount1 = dcPaywayAmount1.ToString("c");

			posHuiDouReport.PayWayAnotherAmount = dcPaywayAnotherAmount.ToString("c");			
			posHuiDouReport.OprDate = opDate;
			// The original-price total is the sum of price times qty over the items. The amount
			// total is the sum paid from the payment rows.
			posHuiDouReport.TotalOldAmountText = oSumPrice.ToString("c");
			posHuiDouReport.TotalAmountText = dcCustomerPay.ToString("c");

			posHuiDouReport.VipCardNo = vip;
			// Change is passed as 0; nothing in this method changes dcCustomerback.
			posHuiDouReport.CustomerBack = dcCustomerback;			
			posHuiDouReport.CustomerPay = dcCustomerPay;
			posHuiDouReport.TotalQty = iTotalQty;

            string prepayNo = "";
            // Payments are fetched again here rather than read from the grid, so prepayid is the
            // raw id without the description suffix.
            DataSet PrepayInfo = new pos.ClientLogic.td_saled_dt1BL().GetPayWay(refNo);
            foreach (DataRow dr in PrepayInfo.Tables[0].Rows)
            {
                // Only ids longer than 12 characters are listed, with their last 12 characters
                // dropped; a 16-character id prints its first 4. The card-number field is set only
                // when at least one id qualifies.
                if (Convert.ToString(dr["prepayid"]).Trim().Length > 12)
                    prepayNo += string.Format("{0},", Convert.ToString(dr["prepayid"]).Trim().Substring(0,Convert.ToString(dr["prepayid"]).Trim().Length - 12));
            }
            // Drops the trailing comma, so "ABCD,EFGH," prints as "ABCD,EFGH".
            if (prepayNo.EndsWith(","))
            {
                posHuiDouReport.ChuZhiKaHao = prepayNo.Substring(0, prepayNo.Length - 1);
            }

			// The report is shown and hidden at once so the form exists before it is sent straight
			// to the receipt printer.
			posHuiDouReport.Show();
			posHuiDouReport.Hide();//放到打印机缓冲区 不显示 2007-04-20
						
			// 打印到小票打印机
			posHuiDouReport.SetPrinterName(GlobalVars.RetailPrintName);
			posHuiDouReport.myDirPrintBill();
			// The report form is closed and disposed right after printing.
			posHuiDouReport.Close();
			posHuiDouReport.Dispose();
		}

		/// <summary>
		/// Reverses the selected receipt by saving a new receipt whose quantities and amounts are
		/// negated. Date, month and card-payment checks and a confirmation come first. After a
		/// successful save it restores card balances and sends the reversal to whichever mall
		/// interfaces are configured, then reports the result and queries again.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
        {
            if (RefextraGrid.CurrentRowIndex < 0) return;
            string refNo = string.Empty;
            refNo = RefextraGrid[RefextraGrid.CurrentRowIndex, 0].ToString();
            //日期
            string strCurDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            // The post_date text from the grid's column 1.
            string strPageDate = RefextraGrid[RefextraGrid.CurrentRowIndex, 1].ToString();
            // For one client type, only receipts dated today may be reversed. This needs the
            // grid's post_date text in yyyy-MM-dd form to match.
            if (GlobalVars.CurrentClient == ClientType.PelroNix && strCurDate != strPageDate)
            {
                MessageBox.Show("只能操作当天的单据！", "提示");
                return;
            }

            #region 只允许冲红pc机上的k的零售小票单

            // Only numbers starting with K, in any case, are reversed. The appended total row
            // therefore never passes this check.
            if (refNo.ToUpper().StartsWith("K")) // 零售小票据才可以红冲
            {
                DataSet refunData = null;
                DataSet saleData = null;
                DataSet payData = null;
                DataSet vouchData = null;
                DataSet useData = null;

                pos.ClientLogic.td_saledBL blSale = new pos.ClientLogic.td_saledBL();
                pos.ClientLogic.td_saled_dtBL blSalet = new pos.ClientLogic.td_saled_dtBL();
                pos.ClientLogic.td_saled_dt1BL blSalet1 = new pos.ClientLogic.td_saled_dt1BL();
                pos.ClientLogic.TBusVouchersUseBL blVouchUses = new pos.ClientLogic.TBusVouchersUseBL();
                pos.ClientLogic.TBusRetailDtUserBL blTUser = new TBusRetailDtUserBL();

                this.Cursor = Cursors.WaitCursor;

                // The master is fetched again by number rather than taken from the grid, so the
                // reversal works on stored values.
                refunData = blSale.GetDataByRefNo(refNo);
                if (refunData == null || refunData.Tables["td_saled"] == null)
                {
                    MessageBox.Show("查询数据出错.");
                    this.Cursor = Cursors.Default;
                    return;
                }
                if (refunData.Tables["td_saled"].Rows.Count == 0)
                {
                    MessageBox.Show("单据号不存在！");
                    this.Cursor = Cursors.Default;
                    return;
                }

                // Only the first returned master row is used.
                DataRow drTemp = refunData.Tables["td_saled"].Rows[0];
                string strPostDate = drTemp["post_date"].ToString();

                #region

                if (OnLineGlobals.IsGetSysMonthError)
                {
                    // Offline, only receipts from the current month can be reversed; online, only
                    // receipts not before the stock month. The check compares the first seven
                    // characters as text, so both sides must use the same zero-padded year-month
                    // form.
                    if (strPostDate.Substring(0, 7).CompareTo(StrFormat.
                        GetDateShortDateString(System.DateTime.Now).Substring(0, 7)) < 0)
                    {
                        MessageBox.Show(this, "离线状态时，冲红只能冲本月单据。",
                            "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    // SysStockMonthString is compared as text with the first seven characters of
                    // post_date.
                    if (strPostDate.Substring(0, 7).CompareTo(OnLineGlobals.SysStockMonthString) < 0)
                    {
                        MessageBox.Show(this, "单据日期小于当前库存月。",
                           "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }

                #endregion

                // All four detail fetches must return their tables, or the reversal stops before
                // anything is built.
                saleData = blSalet.GetRetailData(refNo);
                payData = blSalet1.GetPayWay(refNo);
                vouchData = blVouchUses.GetDataByMasterID(refNo);
                useData = blTUser.GetDataByMasterID(refNo);
                if (saleData == null || saleData.Tables["td_saled_dt"] == null || payData == null || payData.Tables["td_saled_dt1"] == null || vouchData == null
                    || vouchData.Tables["TBusVouchersUse"] == null || useData == null || useData.Tables["TBusRetailDtUser"] == null)
                {
                    MessageBox.Show("查询数据出错.");
                    this.Cursor = Cursors.Default;
                    return;
                }

                pos.ClientLogic.sys_parmBL blParm = new pos.ClientLogic.sys_parmBL();
                string depositCardPayway = "";//储值卡付款方式代码
                string memberCardPayway = "";//会员卡付款方式代码

                try
                {
                    // P008 gives the stored-value card payway code and P010 the member card code.
                    // Both feed the filter below.
                    depositCardPayway = blParm.GetSysParmByID("P008");
                    memberCardPayway = blParm.GetSysParmByID("P010");
                }
                catch
                {
                    MessageBox.Show("获取储值卡/会员卡付款方式失败！");
                    return;
                }

                //从付款表明细中查询是否包含有低值卡，中含有储值卡/会员卡的付款方式
                DataRow[] payResult = payData.Tables["td_saled_dt1"].Select(string.Format("payway = '{0}' or payway = '{1}'", depositCardPayway, memberCardPayway));
                bool hasPay = payResult.Length > 0;   //不等于0表示存在
                // A reversal that involves card payments is refused offline, because the card
                // balances below are restored only on the online path.
                if (hasPay && !XmlAppConfig.PcOnlineNow)
                {
                    MessageBox.Show("本单包含储值卡或会员卡付款方式,只能在线冲红！");
                    return;
                }

                // Answering No skips everything below except the cursor reset.
                if (MessageBox.Show("确定冲红？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    if (refunData != null && saleData != null && refunData.Tables["td_saled"] != null && saleData.Tables["td_saled_dt"] != null &&
                         refunData.Tables["td_saled"].Rows.Count > 0)
                    {
                        DataRow temprow = refunData.Tables["td_saled"].Rows[0];
                        // The new number is made from "K", the POS number and the store id, so the
                        // negative copy can itself pass the K-prefix check. The original number
                        // must be read into currenrefno before temprow's ref_no is overwritten on
                        // the next line. Reversing those two steps would lose the link back to the
                        // original.
                        string refNoN = blSale.GetNewLocalRefNo("K" + XmlPosConfig.POSNo + GlobalVars.StoreId, XmlPosConfig.RetailPrefixNo);
                        string currenrefno = temprow["ref_no"].ToString();
                        temprow["ref_no"] = refNoN;

                        #region 构造新一张冲红单
                        // A new typed master dataset. Its row is filled column by column from the
                        // fetched master.
                        td_saledData mySaled = new pos.ClientDataModel.td_saledData();
                        DataRow drm = mySaled.Tables["td_saled"].NewRow();
                        // Columns are copied by the new table's schema. Every column of
                        // td_saledData must also exist on the fetched row, or this indexer throws.
                        foreach (DataColumn dc in mySaled.Tables["td_saled"].Columns)
                        {
                            drm[dc.ColumnName] = temprow[dc.ColumnName];
                        }
                        // op_date becomes the current time, while post_date keeps the original's
                        // value.
                        drm["op_date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // transstate 0 makes the copy show unchecked in the upload column.
                        drm["transstate"] = 0;
                        // Every amount on the copy is the negated original, for example a t_amount
                        // of 120.5 becomes -120.5. The fields must be numeric text, or the parse
                        // throws before anything is saved.
                        drm["t_qty"] = -1 * int.Parse(temprow["t_qty"].ToString());
                        drm["t_amount"] = -1.0 * double.Parse(temprow["t_amount"].ToString());
                        // For an original numbered K001, the remark gains the suffix (由K001冲红生成).
                        drm["remark"] = drm["remark"].ToString() + "(由" + currenrefno + "冲红生成)";
                        // Ext2 and the remark both carry the original number, which ties the
                        // negative copy back to the receipt it reverses.
                        drm["Ext2"] = currenrefno;
                        drm["payamount"] = -1 * double.Parse(temprow["payamount"].ToString());
                        drm["ticketamount"] = -1 * double.Parse(temprow["ticketamount"].ToString());
                        drm["ticketfamount"] = -1 * double.Parse(temprow["ticketfamount"].ToString());
                        // The flag maps 0 or 1 to -1 on the copy, and any other value to 1.
                        int MasterFlag = Convert.ToInt32(temprow["flag"]);
                        if (MasterFlag == 0)
                            drm["flag"] = -1;
                        else if (MasterFlag == 1)
                            drm["flag"] = -1;
                        else
                            drm["flag"] = 1;                               
                        mySaled.Tables["td_saled"].Rows.Add(drm);

                        // Item lines are copied by the new table's columns, so every such column
                        // must exist on the fetched rows.
                        td_saled_dtData mytd_sale = new pos.ClientDataModel.td_saled_dtData();
                        foreach (DataRow dt in saleData.Tables["td_saled_dt"].Rows)
                        {
                            if (dt.RowState != DataRowState.Deleted)
                            {
                                DataRow drn = mytd_sale.Tables["td_saled_dt"].NewRow();
                                foreach (DataColumn dc in mytd_sale.Tables["td_saled_dt"].Columns)
                                {
                                    drn[dc.ColumnName] = dt[dc.ColumnName];
                                }
                                mytd_sale.Tables["td_saled_dt"].Rows.Add(drn);
                            }
                        }
                        // The negation runs on the copies, so saleData keeps its original values.
                        // For example, qty 2 and amount 198 become -2 and -198, while price and
                        // fprice keep their sign.
                        foreach (DataRow dt in mytd_sale.Tables["td_saled_dt"].Rows)
                        {
                            if (dt.RowState != DataRowState.Deleted)
                            {
                                dt["ref_no"] = refNoN;
                                dt["qty"] = -1 * int.Parse(dt["qty"].ToString());
                                dt["amount"] = -1 * Convert.ToDouble(dt["amount"].ToString());
                                // A null TicketDisc is treated as 0 before negating. The copy's
                                // ticket discount therefore has the opposite sign to the
                                // original's.
                                dt["TicketDisc"] = -1 * Convert.ToDouble(dt["TicketDisc"] == DBNull.Value ? 0 : dt["TicketDisc"]);   //负数乘负数为正数，那么发行返金额减少 

                            }
                        }
                        // Payment lines are copied the same way before being negated.
                        td_saled_dt1Data mytd_fu = new pos.ClientDataModel.td_saled_dt1Data();
                        foreach (DataRow dp in payData.Tables["td_saled_dt1"].Rows)
                        {
                            if (dp.RowState != DataRowState.Deleted)
                            {
                                DataRow dnp = mytd_fu.Tables["td_saled_dt1"].NewRow();
                                foreach (DataColumn dc in mytd_fu.Tables["td_saled_dt1"].Columns)
                                {
                                    dnp[dc.ColumnName] = dp[dc.ColumnName];
                                }
                                mytd_fu.Tables["td_saled_dt1"].Rows.Add(dnp);
                            }
                        }
                        foreach (DataRow dp in mytd_fu.Tables["td_saled_dt1"].Rows)
                        {
                            if (dp.RowState != DataRowState.Deleted)
                            {
                                dp["ref_no"] = refNoN;
                                // For example, paynum 80 becomes -80 on the copy.
                                dp["paynum"] = -1.0 * double.Parse(dp["paynum"].ToString());
                            }
                        }

                        // Voucher rows are copied by the new table's columns, then re-pointed at
                        // the new number.
                        TBusVouchersUseData mytd_vouc = new TBusVouchersUseData();
                        foreach (DataRow dr1 in vouchData.Tables["TBusVouchersUse"].Rows)
                        {
                            if (dr1.RowState != DataRowState.Deleted)
                            {
                                DataRow drn = mytd_vouc.Tables["TBusVouchersUse"].NewRow();
                                foreach (DataColumn dc in mytd_vouc.Tables["TBusVouchersUse"].Columns)
                                {
                                    drn[dc.ColumnName] = dr1[dc.ColumnName];
                                }
                                mytd_vouc.Tables["TBusVouchersUse"].Rows.Add(drn);
                            }
                        }
                        foreach (DataRow dr1 in mytd_vouc.Tables["TBusVouchersUse"].Rows)
                        {
                            if (dr1.RowState != DataRowState.Deleted)
                            {
                                dr1["MasterId"] = refNoN;
                                // Only UsedAmt is negated on the voucher rows; ParValue keeps the
                                // original's value.
                                dr1["UsedAmt"] = -1.0 * double.Parse(dr1["UsedAmt"].ToString());
                            }
                        }

                        // Salesperson rows are copied and only re-pointed at the new number.
                        TBusRetailDtUserData mytd_user = new TBusRetailDtUserData();
                        foreach (DataRow dp in useData.Tables["TBusRetailDtUser"].Rows)
                        {
                            if (dp.RowState != DataRowState.Deleted)
                            {
                                DataRow dnp = mytd_user.Tables["TBusRetailDtUser"].NewRow();
                                foreach (DataColumn dc in mytd_user.Tables["TBusRetailDtUser"].Columns)
                                {
                                    dnp[dc.ColumnName] = dp[dc.ColumnName];
                                }
                                mytd_user.Tables["TBusRetailDtUser"].Rows.Add(dnp);
                            }
                        }
                        foreach (DataRow dr1 in mytd_user.Tables["TBusRetailDtUser"].Rows)
                        {
                            if (dr1.RowState != DataRowState.Deleted)
                            {
                                dr1["MasterId"] = refNoN;
                            }
                        }


                        #endregion

                        bool result = false;
                        pos.ClientLogic.td_saledBillBL salebill = new pos.ClientLogic.td_saledBillBL();
                        // The three details, vouchers and salespeople are saved together with the
                        // new master. The original number is passed along as well.
                        result = salebill.SaveBillDataNew(mySaled, mytd_sale, mytd_fu, mytd_vouc, mytd_user, currenrefno);
                        // The card, mall and file steps run only after a successful save; none of
                        // them undoes the save when it fails.
                        if (result)
                        {
                            //存储卡余额恢复(单笔作废)
                            #region
                            if (hasPay && XmlAppConfig.PcOnlineNow)
                            {
                                ProxyTTDbHelper dbHelper = new ProxyTTDbHelper();
                                // payResult holds the original receipt's card rows, so paynum is
                                // still positive here. For example, paynum 30 lowers the
                                // stored-value useamount by 30, or raises the member card baseamt
                                // by 30. Rows with no PrePayId are skipped. This runs only after
                                // the save succeeded, as a separate step outside it.
                                foreach (DataRow dr in payResult)
                                {
                                    // A card row without a card id has nothing to update.
                                    if (dr["PrePayId"].ToString() == string.Empty) continue;
                                    string curPayway = Convert.ToString(dr["payway"]);
                                    // The card id and user id have single quotes doubled before
                                    // they are placed into the SQL text.
                                    string cardNo = dr["PrePayId"].ToString().Replace("'", "''");
                                    string userId = Convert.ToString(GlobalVars.UserId).Replace("'", "''");
                                    // Each matching card row runs one update and one log insert.
                                    // If both parameters hold the same code, both branches run.
                                    if (curPayway == depositCardPayway)
                                    {
                                        dbHelper.ExecuteNonQuery(string.Format(@"
update tbusdeposit set useamount = useamount - {1} where customerno = '{0}';
INSERT INTO dbo.TBusDepositLog(CardNo ,LogDate ,Active ,Creater ,CreateDate ,Memo ,Amt)
VALUES  ( '{0}',GETDATE(),'POS冲红','{2}',GETDATE(),'{3}','{1}');",
                                            cardNo, Convert.ToDecimal(dr["paynum"]),
                                            userId, string.Format("POS冲红减去储值卡[{0}]的消费金额[{1}]", dr["PrePayId"], dr["paynum"]).Replace("'", "''")));
                                    }
                                    if (curPayway == memberCardPayway)
                                    {
                                        // For the member card, baseamt is raised by the paid
                                        // amount, and a log row is written.
                                        dbHelper.ExecuteNonQuery(string.Format(@"
update tdefcard set baseamt = baseamt + {1} where cardno = '{0}';
INSERT INTO TDefCardLog(CardNo,LogDate,Active,Creater,CreateDate,Memo) VALUES ('{0}',GETDATE(),'POS冲红','{2}',GETDATE(),'{3}');",
                                          cardNo, Convert.ToDecimal(dr["paynum"]), userId, string.Format("POS冲红增加会员卡[{0}]的消费刷卡金额[{1}]", dr["PrePayId"], dr["paynum"]).Replace("'", "''")));
                                    }
                                }

                                
                            }

                            #endregion
                            #region 商场接口

                            // Mode 1 sends the reversal to the mall system line by line: payment
                            // types first, then items, then payments, then finish.
                            if (XmlAppConfig.IsUserInterSCLO == 1)
                            {
                                // hResult starts true. If the payment-type step is skipped and no
                                // item line is sent, it stays true, so neither payments nor finish
                                // are sent.
                                bool hResult = true;
                                #region 付款接口
                                if (XmlAppConfig.InitPayTypeSCLO)
                                {
                                    try
                                    {
                                        // The full payment-type table is sent one row at a time;
                                        // exceptions are swallowed by the empty catch.
                                        DataTable dbPayType = new tc_paywayBL().GetDataAll().Tables["tc_payway"];
                                        foreach (DataRow dr in dbPayType.Rows)
                                        {
                                            hResult = SCLOHelper.SendPaymentType(Convert.ToString(dr["payway"]), Convert.ToString(dr["describ"]));
                                            // A true result is handled as an error: the message is
                                            // shown and the loop stops. InitPayTypeSCLO is cleared
                                            // only when every payment type went through.
                                            if (hResult)
                                            {
                                                MessageBox.Show("付款方式基础资料同步海鼎系统出错,请联系管理员!", "提示");
                                                break;
                                            }
                                        }

                                        if (!hResult)
                                            XmlAppConfig.InitPayTypeSCLO = false;

                                    }
                                    catch { }
                                }

                                #endregion

                                #region 零售商品接口
                                // Walks the negated item copies.
                                foreach (DataRow dr in mytd_sale.Tables["td_saled_dt"].Rows)
                                {
                                    // Rows here are already negated. Lines with zero fprice are
                                    // skipped, and so are lines whose net amount minus TicketDisc
                                    // is zero. For example, amount -100 with TicketDisc -10 sends
                                    // a net of -90.
                                    if (Convert.ToDouble(dr["fprice"]) == 0) continue;
                                    double discamt = Convert.ToDouble(dr["TicketDisc"]);
                                    if (Convert.ToDouble(dr["amount"]) - discamt == 0)
                                        continue;
                                    // Sends the new number, sku, negative qty, fprice and net
                                    // amount, with 0 as the last argument.
                                    hResult = SCLOHelper.SendRetail(refNoN,
                                        Convert.ToString(dr["sku"]), Convert.ToDouble(dr["qty"]), Convert.ToDouble(dr["fprice"]), Convert.ToDouble(dr["amount"]) - discamt, 0);

                                    if (hResult)
                                    {
                                        MessageBox.Show(string.Format("[{0}]零售商品信息同步海鼎系统出错,请联系管理员!", refNoN), "提示");
                                        break;
                                    }
                                }
                                #endregion

                                #region 零售付款接口
                                // Payments are sent only when every item line returned false. The
                                // finish call below follows the same rule for the payment step.
                                if (!hResult)
                                {
                                    // The payment copies are negated, so the amounts go out
                                    // negative.
                                    foreach (DataRow dr in mytd_fu.Tables["td_saled_dt1"].Rows)
                                    {
                                        hResult = SCLOHelper.SendPayment(refNoN, Convert.ToString(dr["payway"]), "", Convert.ToDouble(dr["paynum"]));
                                        if (hResult)
                                        {
                                            MessageBox.Show(string.Format("[{0}]零售付款信息同步海鼎系统出错,请联系管理员!", refNoN), "提示");
                                            break;
                                        }
                                    }
                                }
                                #endregion

                                #region 零售完成接口
                                if (!hResult)
                                {
                                    // The finish call is stamped with the current time.
                                    hResult = SCLOHelper.SendFinish(refNoN,
                                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "");

                                    if (hResult)
                                    {
                                        MessageBox.Show(string.Format("[{0}]零售完成信息同步海鼎系统出错,请联系管理员!", refNoN), "提示");
                                    }
                                }

                                #endregion
                            }
                            #endregion

                            #region 商场数据库接口

                            // Mode 2 writes one summary row per reversal to the mall database
                            // instead of calling per line.
                            if (XmlAppConfig.IsUserInterSCLO == 2)
                            {
                                // Accumulators for the single summary row, all taken from the
                                // negated copies.
                                double card = 0;
                                double dMasterAmt = 0;
                                double other = 0;
                                double cash = 0;
                                double dMasterDisAmt = 0;
                                double coupon = 0;

                                foreach (DataRow dr in mytd_sale.Tables["td_saled_dt"].Rows)
                                {
                                    double discamt = Convert.ToDouble(dr["TicketDisc"]);
                                    dMasterAmt += Convert.ToDouble(dr["amount"]) - discamt;
                                    // Discount is list price times qty, minus amount, plus ticket
                                    // discount, all on the negated lines. For example, price 100,
                                    // qty -1, amount -80, TicketDisc -5 gives -100 + 80 - 5 = -25
                                    // here and -75 in dMasterAmt.
                                    dMasterDisAmt += Convert.ToDouble(dr["price"]) * Convert.ToDouble(dr["qty"])
                                       - Convert.ToDouble(dr["amount"]) + discamt;
                                }

                                foreach (DataRow dr in mytd_fu.Tables["td_saled_dt1"].Rows)
                                {
                                    // The payway code must parse as an integer, or this throws
                                    // outside the try below. Code 1 goes to Cash, 2 and 3 to Card,
                                    // 5 to Coupon, and every other code to Other.
                                    int payway = Convert.ToInt32(dr["payway"]);
                                    double dPayAmt = Convert.ToDouble(dr["paynum"]);
                                    if (payway == 1)     //零售付款
                                    {
                                        cash += dPayAmt;
                                    }
                                    else if (payway == 2 || payway == 3)     //预付款/提货金额
                                    {
                                        card += dPayAmt;
                                    }
                                    else if (payway == 5)     //购物券
                                    {
                                        coupon += dPayAmt;
                                    }
                                    else
                                    {
                                        other += dPayAmt;
                                    }
                                }

                                #region
                                // The ODBC connection string comes from configuration.
                                string strDBCon = XmlAppConfig.MallOdbcConnection;
                                OdbcConnection odbConn = null;
                                OdbcCommand odCommand = null;
                                try
                                {
                                    odbConn = new OdbcConnection(strDBCon);
                                    odbConn.Open();
                                    string strSql = "insert into dalritia(TranDateTime,PayAmt,Cash,Card,Other,Coupon,DisAmt) " +
                                      "Values('{0}',{1},{2},{3},{4},{5},{6})";
                                    // Values are inserted in the order: time, net amount, cash,
                                    // card, other, coupon, discount. This must match the column
                                    // list above.
                                    string insertSql = string.Format(strSql, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dMasterAmt, cash, card, other, coupon,
                                        dMasterDisAmt);
                                    odCommand = new OdbcCommand(insertSql, odbConn);
                                    // One insert per reversal. An error shows a message and leaves
                                    // the saved reversal in place.
                                    odCommand.ExecuteNonQuery();
                                    odbConn.Close();
                                }

                                catch (Exception ex) { MessageBox.Show("商品传输数据失败.\r\n" + ex.Message, "提示"); }
                                finally { }
                                #endregion
                            }

                            #endregion

                            #region 商场文件接口
                            // The file interface appends one line per reversal. The upload button
                            // later moves these files.
                            if (XmlAppConfig.IsUserInter == 1)
                            {
                                try
                                {
                                    // op_date was set above as yyyy-MM-dd HH:mm:ss text and is
                                    // parsed back here for the file name and line.
                                    DateTime DPostDate = Convert.ToDateTime(mySaled.Tables["td_saled"].Rows[0]["op_date"]);
                                    string strRefNo = Convert.ToString(mySaled.Tables["td_saled"].Rows[0]["ref_no"]);
                                    // Only the last 9 characters of the new number are written. A
                                    // shorter number throws here, and the catch below reports it.
                                    strRefNo = strRefNo.Substring(strRefNo.Length - 9);
                                    // The same net amount as mode 2: amount minus TicketDisc over
                                    // the negated lines. For example, lines with amount -100 and
                                    // TicketDisc -10, and amount -50 and TicketDisc 0, give -140.
                                    double ddTotalamt = 0;
                                    foreach (DataRow dr in mytd_sale.Tables["td_saled_dt"].Rows)
                                    {
                                        double discamt = Convert.ToDouble(dr["TicketDisc"]);
                                        ddTotalamt += Convert.ToDouble(dr["amount"]) - discamt;
                                    }

                                    // Each line holds store number, date (yyyyMMdd), time (HHmm),
                                    // POS number, number tail and net total, separated by spaces.
                                    // It is appended to that day's file, named after op_date.
                                    string oneRow = "{0} {1} {2} {3} {4} {5}";
                                    oneRow = string.Format(oneRow, XmlAppConfig.StoreNo, DPostDate.ToString("yyyyMMdd"),
                                        DPostDate.ToString("HHmm"), XmlAppConfig.PosNo, strRefNo, ddTotalamt);

                                    // The client folder is created on first use.
                                    if (!Directory.Exists(XmlAppConfig.ClientPath))
                                        Directory.CreateDirectory(XmlAppConfig.ClientPath);

                                    // One file per day, named yyyyMMdd.txt after op_date.
                                    string file = Path.Combine(XmlAppConfig.ClientPath, string.Format("{0}.txt", DPostDate.ToString("yyyyMMdd")));
                                    // Append mode creates the file when it is absent and adds to
                                    // it otherwise.
                                    FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                                    StreamWriter sw = new StreamWriter(fs);
                                    sw.WriteLine(oneRow);
                                    sw.Flush();
                                    sw.Close();
                                    fs.Close();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("生成商场接口文件失败！" + ex.Message, "提示");
                                }
                            }

                            #endregion

                        }
                        // The result message is shown whether or not saving succeeded. The list is
                        // queried again only on success, so the new negative copy appears.
                        MessageBox.Show(result ? "冲红成功！" : "冲红失败！");

                        if (result)
                        {
                            // The re-query reuses the current dates, operator and checkbox.
                            this.btnQuery_Click(sender, e);
                        }
                    }
                }
                // Reached after the confirmation step, whatever the answer.
                this.Cursor = Cursors.Default;
            }
            #endregion
		}
		#endregion

		private void QueryRefNo_SizeChanged(object sender, System.EventArgs e)
		{
           
		}

		private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			QueryRefNo_SizeChanged(sender,e);
		}

		private void splitter2_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			QueryRefNo_SizeChanged(sender,e);
		}

        private void QueryRefNo_Shown(object sender, EventArgs e)
        {
            // Runs once, because the flag is cleared before querying.
            if (IsAutoShow)
            {
                IsAutoShow = false;
                btnQuery_Click(sender, e);
            }
        }

        private void ckboxHide_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox re-runs the query with the current dates and operator.
            btnQuery_Click(sender, e);
        }

        /// <summary>
        /// Opens the mall transfer dialog modally; the list is not queried again afterwards.
        /// </summary>
        private void btnUploadSC_Click(object sender, EventArgs e)
        {
            PosDataToShangChang form = new PosDataToShangChang();
            form.ShowDialog();
        }

        /// <summary>
        /// Sends every file in the client folder. Each is backed up to bak under it before the
        /// original is deleted.
        /// </summary>
        private void btnUploadFile_Click(object sender, EventArgs e)
        {
            string strClientPath = XmlAppConfig.ClientPath;
            string strServerPath = XmlAppConfig.ServerPath;
            string strBakPath = Path.Combine(XmlAppConfig.ClientPath, "bak");
            if (!Directory.Exists(strClientPath))
            {
                MessageBox.Show(string.Format("客户端路径[{0}]不存在！", strClientPath), "提示");
                return;
            }

            // With TransType "1", files are copied to a shared path; any other value sends them by
            // FTP.
            if (XmlAppConfig.TransType == "1")
            {
                // The shared path is checked only in copy mode; in FTP mode ServerPath is handed
                // to the FTP upload.
                if (!Directory.Exists(strServerPath))
                {
                    MessageBox.Show(string.Format("商场共享路径[{0}]不存在！", strServerPath), "提示");
                    return;
                }
            }

            // The bak folder is created on the first upload.
            if (!Directory.Exists(strBakPath))
            {
                Directory.CreateDirectory(strBakPath);
            }

            try
            {
                DirectoryInfo dirClient = new DirectoryInfo(strClientPath);

                // Only files directly in the client path are taken, so the bak folder beneath it
                // is not uploaded again.
                FileInfo[] files = dirClient.GetFiles();

                // An empty client folder ends the upload with a message.
                if (files.Length == 0)
                {
                    MessageBox.Show("没有发现需要上传的文件！", "提示");
                    return;
                }

                foreach (FileInfo fi in files)
                {
                    // Overwrite is on, so a file of the same name in bak is replaced.
                    System.IO.File.Copy(fi.FullName, System.IO.Path.Combine(strBakPath, fi.Name), true);
                    if (XmlAppConfig.TransType == "1")
                    {
                        System.IO.File.Copy(fi.FullName, System.IO.Path.Combine(strServerPath, fi.Name), true);
                    }
                    else
                    {
                        // FTP gets the bak copy's path, which still exists after the original is
                        // deleted below.
                        FtpUpload.RunsOnWorkerThread(strServerPath, System.IO.Path.Combine(strBakPath, fi.Name));
                    }
                    // Each file is copied to bak and then deleted, so the next upload
                    // sends only new files.
                    System.IO.File.Delete(fi.FullName);
                }
                // Shown once, after all files have been handled.
                MessageBox.Show("上传成功！", "提示");
            }
            catch (Exception ex)
            {
                // Errors are reported only in copy mode. In FTP mode a failure ends the loop
                // without a message.
                if (XmlAppConfig.TransType == "1")
                {
                    MessageBox.Show("上传文件失败:" + ex.Message);
                }
            }
        }
	}
}
