namespace EldaLor.BaseModule
{
	partial class BuyerQueryControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
			this.myGridRight = new EldaLor.UtilityLibrary.MyDataGridView();
			this.button2LeftAll = new EldaLor.UtilityLibrary.MyButton();
			this.button2RightAll = new EldaLor.UtilityLibrary.MyButton();
			this.button2Left = new EldaLor.UtilityLibrary.MyButton();
			this.button2Right = new EldaLor.UtilityLibrary.MyButton();
			this.myGridLeft = new EldaLor.UtilityLibrary.MyDataGridView();
			this.cbInputBuyerId = new EldaLor.UtilityLibrary.MyCheckBox();
			this.textBuyerId = new EldaLor.UtilityLibrary.MyTextBox();
			this.cbAllStore = new EldaLor.UtilityLibrary.MyCheckBox();
			this.buttonQuery = new EldaLor.UtilityLibrary.MyButton();
			this.buyerTaskPane1 = new EldaLor.BaseModule.BuyerTaskPane();
			this.myPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myGridRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).BeginInit();
			this.SuspendLayout();
			// 
			// myPanel1
			// 
			this.myPanel1.Controls.Add(this.myGridRight);
			this.myPanel1.Controls.Add(this.button2LeftAll);
			this.myPanel1.Controls.Add(this.button2RightAll);
			this.myPanel1.Controls.Add(this.button2Left);
			this.myPanel1.Controls.Add(this.button2Right);
			this.myPanel1.Controls.Add(this.myGridLeft);
			this.myPanel1.IsShowHideButton = false;
			this.myPanel1.Location = new System.Drawing.Point(211, 37);
			this.myPanel1.Name = "myPanel1";
			this.myPanel1.Size = new System.Drawing.Size(496, 361);
			this.myPanel1.TabIndex = 12;
			// 
			// myGridRight
			// 
			this.myGridRight.AllowUserToAddRows = false;
			this.myGridRight.AllowUserToOrderColumns = true;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
			this.myGridRight.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.myGridRight.AutoGenerateColumns = false;
			this.myGridRight.BackgroundColor = System.Drawing.SystemColors.Window;
			this.myGridRight.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.myGridRight.ibVirtual = false;
			this.myGridRight.IsImportAllwaysShow = false;
			this.myGridRight.Location = new System.Drawing.Point(273, 3);
			this.myGridRight.MyIsBindSourceUsed = true;
			this.myGridRight.MyIsShowHeaderLine = true;
			this.myGridRight.Name = "myGridRight";
			this.myGridRight.OwnerForm = null;
			this.myGridRight.RowHeadersWidth = 30;
			this.myGridRight.RowTemplate.Height = 23;
			this.myGridRight.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myGridRight.Size = new System.Drawing.Size(217, 355);
			this.myGridRight.TabIndex = 13;
			this.myGridRight.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridRight_CellDoubleClick);
			// 
			// button2LeftAll
			// 
			this.button2LeftAll.Location = new System.Drawing.Point(230, 279);
			this.button2LeftAll.Name = "button2LeftAll";
			this.button2LeftAll.Size = new System.Drawing.Size(29, 23);
			this.button2LeftAll.TabIndex = 12;
			this.button2LeftAll.Text = "<<";
			this.button2LeftAll.UseVisualStyleBackColor = true;
			this.button2LeftAll.Click += new System.EventHandler(this.button2LeftAll_Click);
			// 
			// button2RightAll
			// 
			this.button2RightAll.Location = new System.Drawing.Point(230, 116);
			this.button2RightAll.Name = "button2RightAll";
			this.button2RightAll.Size = new System.Drawing.Size(29, 23);
			this.button2RightAll.TabIndex = 11;
			this.button2RightAll.Text = ">>";
			this.button2RightAll.UseVisualStyleBackColor = true;
			this.button2RightAll.Click += new System.EventHandler(this.button2RightAll_Click);
			// 
			// button2Left
			// 
			this.button2Left.Location = new System.Drawing.Point(230, 237);
			this.button2Left.Name = "button2Left";
			this.button2Left.Size = new System.Drawing.Size(29, 23);
			this.button2Left.TabIndex = 10;
			this.button2Left.Text = "<";
			this.button2Left.UseVisualStyleBackColor = true;
			this.button2Left.Click += new System.EventHandler(this.button2Left_Click);
			// 
			// button2Right
			// 
			this.button2Right.Location = new System.Drawing.Point(230, 64);
			this.button2Right.Name = "button2Right";
			this.button2Right.Size = new System.Drawing.Size(29, 23);
			this.button2Right.TabIndex = 9;
			this.button2Right.Text = ">";
			this.button2Right.UseVisualStyleBackColor = true;
			this.button2Right.Click += new System.EventHandler(this.button2Right_Click);
			// 
			// myGridLeft
			// 
			this.myGridLeft.AllowUserToAddRows = false;
			this.myGridLeft.AllowUserToOrderColumns = true;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.Honeydew;
			this.myGridLeft.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
			this.myGridLeft.AutoGenerateColumns = false;
			this.myGridLeft.BackgroundColor = System.Drawing.SystemColors.Window;
			this.myGridLeft.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.myGridLeft.ibVirtual = false;
			this.myGridLeft.IsImportAllwaysShow = false;
			this.myGridLeft.Location = new System.Drawing.Point(0, 3);
			this.myGridLeft.MyIsBindSourceUsed = true;
			this.myGridLeft.MyIsShowHeaderLine = true;
			this.myGridLeft.Name = "myGridLeft";
			this.myGridLeft.OwnerForm = null;
			this.myGridLeft.RowHeadersWidth = 30;
			this.myGridLeft.RowTemplate.Height = 23;
			this.myGridLeft.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.myGridLeft.Size = new System.Drawing.Size(217, 355);
			this.myGridLeft.TabIndex = 7;
			this.myGridLeft.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridLeft_CellDoubleClick);
			// 
			// cbInputBuyerId
			// 
			this.cbInputBuyerId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbInputBuyerId.AutoSize = true;
			this.cbInputBuyerId.Location = new System.Drawing.Point(211, 408);
			this.cbInputBuyerId.Name = "cbInputBuyerId";
			this.cbInputBuyerId.Size = new System.Drawing.Size(162, 16);
			this.cbInputBuyerId.TabIndex = 11;
			this.cbInputBuyerId.Text = "手工输入店仓(输完回车）";
			this.cbInputBuyerId.UseVisualStyleBackColor = true;
			this.cbInputBuyerId.CheckedChanged += new System.EventHandler(this.cbInputBuyerId_CheckedChanged);
			// 
			// textBuyerId
			// 
			this.textBuyerId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textBuyerId.IsUsedEnterNext = false;
			this.textBuyerId.Location = new System.Drawing.Point(389, 403);
			this.textBuyerId.Name = "textBuyerId";
			this.textBuyerId.Size = new System.Drawing.Size(184, 21);
			this.textBuyerId.TabIndex = 10;
			this.textBuyerId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBuyerId_KeyPress);
			// 
			// cbAllStore
			// 
			this.cbAllStore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cbAllStore.AutoSize = true;
			this.cbAllStore.Location = new System.Drawing.Point(466, 11);
			this.cbAllStore.Name = "cbAllStore";
			this.cbAllStore.Size = new System.Drawing.Size(84, 16);
			this.cbAllStore.TabIndex = 8;
			this.cbAllStore.Text = "所有经销商";
			this.cbAllStore.UseVisualStyleBackColor = true;
			this.cbAllStore.CheckedChanged += new System.EventHandler(this.cbAllStore_CheckedChanged);
			// 
			// buttonQuery
			// 
			this.buttonQuery.Location = new System.Drawing.Point(211, 3);
			this.buttonQuery.Name = "buttonQuery";
			this.buttonQuery.Size = new System.Drawing.Size(92, 30);
			this.buttonQuery.TabIndex = 7;
			this.buttonQuery.Text = "查询经销商";
			this.buttonQuery.UseVisualStyleBackColor = true;
			this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
			// 
			// buyerTaskPane1
			// 
			this.buyerTaskPane1.AutoScroll = true;
			this.buyerTaskPane1.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.buyerTaskPane1.CornerStyle = VbPowerPack.TaskFrameCornerStyle.Square;
			this.buyerTaskPane1.Dock = System.Windows.Forms.DockStyle.Left;
			this.buyerTaskPane1.Location = new System.Drawing.Point(0, 0);
			this.buyerTaskPane1.Name = "buyerTaskPane1";
			this.buyerTaskPane1.Padding = 4;
			this.buyerTaskPane1.Size = new System.Drawing.Size(205, 434);
			this.buyerTaskPane1.TabIndex = 13;
			this.buyerTaskPane1.TIMER_DELTA = 50;
			this.buyerTaskPane1.TOTAL_CHANGE_TIME = 100;
			// 
			// BuyerQueryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buyerTaskPane1);
			this.Controls.Add(this.myPanel1);
			this.Controls.Add(this.cbInputBuyerId);
			this.Controls.Add(this.textBuyerId);
			this.Controls.Add(this.cbAllStore);
			this.Controls.Add(this.buttonQuery);
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "BuyerQueryControl";
			this.Size = new System.Drawing.Size(706, 434);
			this.Load += new System.EventHandler(this.BuyerQueryControl_Load);
			this.myPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.myGridRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private EldaLor.UtilityLibrary.MyButton buttonQuery;
		private EldaLor.UtilityLibrary.MyCheckBox cbAllStore;
		private EldaLor.UtilityLibrary.MyTextBox textBuyerId;
		private EldaLor.UtilityLibrary.MyCheckBox cbInputBuyerId;
		private EldaLor.UtilityLibrary.MyPanel myPanel1;
		private EldaLor.UtilityLibrary.MyButton button2LeftAll;
		private EldaLor.UtilityLibrary.MyButton button2RightAll;
		private EldaLor.UtilityLibrary.MyButton button2Left;
		private EldaLor.UtilityLibrary.MyButton button2Right;
		private EldaLor.UtilityLibrary.MyDataGridView myGridLeft;
		private EldaLor.UtilityLibrary.MyDataGridView myGridRight;
		private BuyerTaskPane buyerTaskPane1;
	}
}
