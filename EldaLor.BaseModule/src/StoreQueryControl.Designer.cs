namespace EldaLor.BaseModule
{
    partial class StoreQueryControl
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
            this.cbInputStore = new EldaLor.UtilityLibrary.MyCheckBox();
            this.textStore = new EldaLor.UtilityLibrary.MyTextBox();
            this.cbAllStore = new EldaLor.UtilityLibrary.MyCheckBox();
            this.buttonQuery = new EldaLor.UtilityLibrary.MyButton();
            this.StoreTaskPane1 = new StoreTaskPane();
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
            this.myPanel1.Size = new System.Drawing.Size(475, 361);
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
            this.myGridRight.Location = new System.Drawing.Point(252, 3);
            this.myGridRight.MyIsBindSourceUsed = true;
            this.myGridRight.MyIsShowHeaderLine = true;
            this.myGridRight.Name = "myGridRight";
            this.myGridRight.OwnerForm = null;
            this.myGridRight.RowHeadersWidth = 30;
            this.myGridRight.RowTemplate.Height = 23;
            this.myGridRight.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myGridRight.Size = new System.Drawing.Size(220, 355);
            this.myGridRight.TabIndex = 13;
            this.myGridRight.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridRight_CellDoubleClick);
            // 
            // button2LeftAll
            // 
            this.button2LeftAll.Location = new System.Drawing.Point(210, 279);
            this.button2LeftAll.Name = "button2LeftAll";
            this.button2LeftAll.Size = new System.Drawing.Size(29, 23);
            this.button2LeftAll.TabIndex = 12;
            this.button2LeftAll.Text = "<<";
            this.button2LeftAll.UseVisualStyleBackColor = true;
            this.button2LeftAll.Click += new System.EventHandler(this.button2LeftAll_Click);
            // 
            // button2RightAll
            // 
            this.button2RightAll.Location = new System.Drawing.Point(210, 116);
            this.button2RightAll.Name = "button2RightAll";
            this.button2RightAll.Size = new System.Drawing.Size(29, 23);
            this.button2RightAll.TabIndex = 11;
            this.button2RightAll.Text = ">>";
            this.button2RightAll.UseVisualStyleBackColor = true;
            this.button2RightAll.Click += new System.EventHandler(this.button2RightAll_Click);
            // 
            // button2Left
            // 
            this.button2Left.Location = new System.Drawing.Point(210, 237);
            this.button2Left.Name = "button2Left";
            this.button2Left.Size = new System.Drawing.Size(29, 23);
            this.button2Left.TabIndex = 10;
            this.button2Left.Text = "<";
            this.button2Left.UseVisualStyleBackColor = true;
            this.button2Left.Click += new System.EventHandler(this.button2Left_Click);
            // 
            // button2Right
            // 
            this.button2Right.Location = new System.Drawing.Point(210, 64);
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
            this.myGridLeft.Size = new System.Drawing.Size(199, 355);
            this.myGridLeft.TabIndex = 7;
            this.myGridLeft.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridLeft_CellDoubleClick);
            // 
            // cbInputStore
            // 
            this.cbInputStore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInputStore.AutoSize = true;
            this.cbInputStore.Location = new System.Drawing.Point(211, 408);
            this.cbInputStore.Name = "cbInputStore";
            this.cbInputStore.Size = new System.Drawing.Size(162, 16);
            this.cbInputStore.TabIndex = 11;
            this.cbInputStore.Text = "手工输入店仓(输完回车）";
            this.cbInputStore.UseVisualStyleBackColor = true;
            this.cbInputStore.CheckedChanged += new System.EventHandler(this.cbInputStore_CheckedChanged);
            // 
            // textStore
            // 
            this.textStore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textStore.IsUsedEnterNext = false;
            this.textStore.Location = new System.Drawing.Point(389, 403);
            this.textStore.Name = "textStore";
            this.textStore.Size = new System.Drawing.Size(184, 21);
            this.textStore.TabIndex = 10;
            this.textStore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStore_KeyPress);
            // 
            // cbAllStore
            // 
            this.cbAllStore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAllStore.AutoSize = true;
            this.cbAllStore.Location = new System.Drawing.Point(466, 11);
            this.cbAllStore.Name = "cbAllStore";
            this.cbAllStore.Size = new System.Drawing.Size(72, 16);
            this.cbAllStore.TabIndex = 8;
            this.cbAllStore.Text = "所有店仓";
            this.cbAllStore.UseVisualStyleBackColor = true;
            this.cbAllStore.CheckedChanged += new System.EventHandler(this.cbAllStore_CheckedChanged);
            // 
            // buttonQuery
            // 
            this.buttonQuery.Location = new System.Drawing.Point(211, 3);
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Size = new System.Drawing.Size(92, 30);
            this.buttonQuery.TabIndex = 7;
            this.buttonQuery.Text = "查询店仓";
            this.buttonQuery.UseVisualStyleBackColor = true;
            this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
            // 
            // StoreTaskPane1
            // 
            this.StoreTaskPane1.AutoScroll = true;
            this.StoreTaskPane1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.StoreTaskPane1.CornerStyle = VbPowerPack.TaskFrameCornerStyle.Square;
            this.StoreTaskPane1.Dock = System.Windows.Forms.DockStyle.Left;
            this.StoreTaskPane1.Location = new System.Drawing.Point(0, 0);
            this.StoreTaskPane1.Name = "StoreTaskPane1";
            this.StoreTaskPane1.Padding = 4;
            this.StoreTaskPane1.Size = new System.Drawing.Size(205, 434);
            this.StoreTaskPane1.TabIndex = 0;
            this.StoreTaskPane1.TIMER_DELTA = 50;
            this.StoreTaskPane1.TOTAL_CHANGE_TIME = 100;
            // 
            // StoreQueryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myPanel1);
            this.Controls.Add(this.cbInputStore);
            this.Controls.Add(this.textStore);
            this.Controls.Add(this.cbAllStore);
            this.Controls.Add(this.buttonQuery);
            this.Controls.Add(this.StoreTaskPane1);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "StoreQueryControl";
            this.Size = new System.Drawing.Size(689, 434);
            this.Load += new System.EventHandler(this.StoreQueryControl_Load);
            this.myPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myGridRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private StoreTaskPane StoreTaskPane1;
        private EldaLor.UtilityLibrary.MyButton buttonQuery;
        private EldaLor.UtilityLibrary.MyCheckBox cbAllStore;
        private EldaLor.UtilityLibrary.MyTextBox textStore;
        private EldaLor.UtilityLibrary.MyCheckBox cbInputStore;
        private EldaLor.UtilityLibrary.MyPanel myPanel1;
        private EldaLor.UtilityLibrary.MyButton button2LeftAll;
        private EldaLor.UtilityLibrary.MyButton button2RightAll;
        private EldaLor.UtilityLibrary.MyButton button2Left;
        private EldaLor.UtilityLibrary.MyButton button2Right;
        private EldaLor.UtilityLibrary.MyDataGridView myGridLeft;
        private EldaLor.UtilityLibrary.MyDataGridView myGridRight;
    }
}
