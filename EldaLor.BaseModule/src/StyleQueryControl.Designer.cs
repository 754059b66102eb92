namespace EldaLor.BaseModule
{
    partial class StyleQueryControl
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
            this.myGridLeft = new EldaLor.UtilityLibrary.MyDataGridView();
            this.myGridRight = new EldaLor.UtilityLibrary.MyDataGridView();
            this.button2Right = new EldaLor.UtilityLibrary.MyButton();
            this.button2Left = new EldaLor.UtilityLibrary.MyButton();
            this.button2RightAll = new EldaLor.UtilityLibrary.MyButton();
            this.button2LeftAll = new EldaLor.UtilityLibrary.MyButton();
            this.buttonQuery = new EldaLor.UtilityLibrary.MyButton();
            this.textStyle = new EldaLor.UtilityLibrary.MyTextBox();
            this.cbInputStyle = new EldaLor.UtilityLibrary.MyCheckBox();
            this.checkOutDate = new EldaLor.UtilityLibrary.MyCheckBox();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbAttr = new System.Windows.Forms.RadioButton();
            this.rbMulti = new System.Windows.Forms.RadioButton();
            this.rbSku = new System.Windows.Forms.RadioButton();
            this.btnImportStyle = new System.Windows.Forms.Button();
            this.styleAttribTaskPane1 = new StyleAttribTaskPane();
            ((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myGridRight)).BeginInit();
            this.SuspendLayout();
            // 
            // myGridLeft
            // 
            this.myGridLeft.AllowUserToAddRows = false;
            this.myGridLeft.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
            this.myGridLeft.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.myGridLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myGridLeft.AutoGenerateColumns = false;
            this.myGridLeft.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myGridLeft.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myGridLeft.ibVirtual = false;
            this.myGridLeft.IsImportAllwaysShow = false;
            this.myGridLeft.Location = new System.Drawing.Point(211, 39);
            this.myGridLeft.MyIsBindSourceUsed = true;
            this.myGridLeft.MyIsShowHeaderLine = true;
            this.myGridLeft.Name = "myGridLeft";
            this.myGridLeft.OwnerForm = null;
            this.myGridLeft.RowHeadersWidth = 30;
            this.myGridLeft.RowTemplate.Height = 23;
            this.myGridLeft.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myGridLeft.Size = new System.Drawing.Size(199, 358);
            this.myGridLeft.TabIndex = 1;
            this.myGridLeft.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridLeft_CellDoubleClick);
            // 
            // myGridRight
            // 
            this.myGridRight.AllowUserToAddRows = false;
            this.myGridRight.AllowUserToOrderColumns = true;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Honeydew;
            this.myGridRight.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.myGridRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myGridRight.AutoGenerateColumns = false;
            this.myGridRight.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myGridRight.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myGridRight.ibVirtual = false;
            this.myGridRight.IsImportAllwaysShow = false;
            this.myGridRight.Location = new System.Drawing.Point(466, 39);
            this.myGridRight.MyIsBindSourceUsed = true;
            this.myGridRight.MyIsShowHeaderLine = true;
            this.myGridRight.Name = "myGridRight";
            this.myGridRight.OwnerForm = null;
            this.myGridRight.RowHeadersWidth = 30;
            this.myGridRight.RowTemplate.Height = 23;
            this.myGridRight.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myGridRight.Size = new System.Drawing.Size(220, 358);
            this.myGridRight.TabIndex = 2;
            this.myGridRight.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.myGridRight_CellDoubleClick);
            // 
            // button2Right
            // 
            this.button2Right.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2Right.Location = new System.Drawing.Point(421, 100);
            this.button2Right.Name = "button2Right";
            this.button2Right.Size = new System.Drawing.Size(29, 23);
            this.button2Right.TabIndex = 3;
            this.button2Right.Text = ">";
            this.button2Right.UseVisualStyleBackColor = true;
            this.button2Right.Click += new System.EventHandler(this.button2Right_Click);
            // 
            // button2Left
            // 
            this.button2Left.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2Left.Location = new System.Drawing.Point(421, 273);
            this.button2Left.Name = "button2Left";
            this.button2Left.Size = new System.Drawing.Size(29, 23);
            this.button2Left.TabIndex = 4;
            this.button2Left.Text = "<";
            this.button2Left.UseVisualStyleBackColor = true;
            this.button2Left.Click += new System.EventHandler(this.button2Left_Click);
            // 
            // button2RightAll
            // 
            this.button2RightAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2RightAll.Location = new System.Drawing.Point(421, 152);
            this.button2RightAll.Name = "button2RightAll";
            this.button2RightAll.Size = new System.Drawing.Size(29, 23);
            this.button2RightAll.TabIndex = 5;
            this.button2RightAll.Text = ">>";
            this.button2RightAll.UseVisualStyleBackColor = true;
            this.button2RightAll.Click += new System.EventHandler(this.button2RightAll_Click);
            // 
            // button2LeftAll
            // 
            this.button2LeftAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2LeftAll.Location = new System.Drawing.Point(421, 315);
            this.button2LeftAll.Name = "button2LeftAll";
            this.button2LeftAll.Size = new System.Drawing.Size(29, 23);
            this.button2LeftAll.TabIndex = 6;
            this.button2LeftAll.Text = "<<";
            this.button2LeftAll.UseVisualStyleBackColor = true;
            this.button2LeftAll.Click += new System.EventHandler(this.button2LeftAll_Click);
            // 
            // buttonQuery
            // 
            this.buttonQuery.Location = new System.Drawing.Point(211, 3);
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Size = new System.Drawing.Size(92, 30);
            this.buttonQuery.TabIndex = 7;
            this.buttonQuery.Text = "查询款号";
            this.buttonQuery.UseVisualStyleBackColor = true;
            this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
            // 
            // textStyle
            // 
            this.textStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textStyle.IsUsedEnterNext = false;
            this.textStyle.Location = new System.Drawing.Point(389, 403);
            this.textStyle.Name = "textStyle";
            this.textStyle.Size = new System.Drawing.Size(184, 21);
            this.textStyle.TabIndex = 10;
            this.textStyle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStyle_KeyPress);
            // 
            // cbInputStyle
            // 
            this.cbInputStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInputStyle.AutoSize = true;
            this.cbInputStyle.Location = new System.Drawing.Point(211, 408);
            this.cbInputStyle.Name = "cbInputStyle";
            this.cbInputStyle.Size = new System.Drawing.Size(162, 16);
            this.cbInputStyle.TabIndex = 11;
            this.cbInputStyle.Text = "手工输入款号(输完回车）";
            this.cbInputStyle.UseVisualStyleBackColor = true;
            this.cbInputStyle.CheckedChanged += new System.EventHandler(this.cbInputStyle_CheckedChanged);
            // 
            // checkOutDate
            // 
            this.checkOutDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.checkOutDate.AutoSize = true;
            this.checkOutDate.Location = new System.Drawing.Point(314, 11);
            this.checkOutDate.Name = "checkOutDate";
            this.checkOutDate.Size = new System.Drawing.Size(96, 16);
            this.checkOutDate.TabIndex = 12;
            this.checkOutDate.Text = "包括过期款号";
            this.checkOutDate.UseVisualStyleBackColor = true;
            this.checkOutDate.CheckedChanged += new System.EventHandler(this.checkOutDate_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(467, 11);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(59, 16);
            this.rbAll.TabIndex = 13;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "所有款";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbAttr
            // 
            this.rbAttr.AutoSize = true;
            this.rbAttr.Location = new System.Drawing.Point(592, 11);
            this.rbAttr.Name = "rbAttr";
            this.rbAttr.Size = new System.Drawing.Size(59, 16);
            this.rbAttr.TabIndex = 18;
            this.rbAttr.TabStop = true;
            this.rbAttr.Text = "按属性";
            this.rbAttr.UseVisualStyleBackColor = true;
            this.rbAttr.CheckedChanged += new System.EventHandler(this.rbAttr_CheckedChanged);
            // 
            // rbMulti
            // 
            this.rbMulti.AutoSize = true;
            this.rbMulti.Location = new System.Drawing.Point(527, 11);
            this.rbMulti.Name = "rbMulti";
            this.rbMulti.Size = new System.Drawing.Size(59, 16);
            this.rbMulti.TabIndex = 19;
            this.rbMulti.TabStop = true;
            this.rbMulti.Checked = true;
            this.rbMulti.Text = "多选款";
            this.rbMulti.UseVisualStyleBackColor = true;
            this.rbMulti.CheckedChanged += new System.EventHandler(this.rbMulti_CheckedChanged);
            // 
            // rbSku
            // 
            this.rbSku.AutoSize = true;
            this.rbSku.Location = new System.Drawing.Point(657, 11);
            this.rbSku.Name = "rbSku";
            this.rbSku.Size = new System.Drawing.Size(71, 16);
            this.rbSku.TabIndex = 20;
            this.rbSku.TabStop = true;
            this.rbSku.Text = "导入条码";
            this.rbSku.UseVisualStyleBackColor = true;
            this.rbSku.CheckedChanged += new System.EventHandler(this.rbSku_CheckedChanged);
            // 
            // btnImportStyle
            // 
            this.btnImportStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImportStyle.Location = new System.Drawing.Point(587, 401);
            this.btnImportStyle.Name = "btnImportStyle";
            this.btnImportStyle.Size = new System.Drawing.Size(75, 23);
            this.btnImportStyle.TabIndex = 21;
            this.btnImportStyle.Text = "导入款号";
            this.btnImportStyle.UseVisualStyleBackColor = true;
            this.btnImportStyle.Click += new System.EventHandler(this.btnImportStyle_Click);
            // 
            // styleAttribTaskPane1
            // 
            this.styleAttribTaskPane1.AutoScroll = true;
            this.styleAttribTaskPane1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.styleAttribTaskPane1.CornerStyle = (VbPowerPack.TaskFrameCornerStyle)2;
            this.styleAttribTaskPane1.Dock = System.Windows.Forms.DockStyle.Left;
            this.styleAttribTaskPane1.Location = new System.Drawing.Point(0, 0);
            this.styleAttribTaskPane1.Name = "styleAttribTaskPane1";
            this.styleAttribTaskPane1.Padding = 4;
            this.styleAttribTaskPane1.Size = new System.Drawing.Size(205, 434);
            this.styleAttribTaskPane1.TabIndex = 0;
            this.styleAttribTaskPane1.TIMER_DELTA = 50;
            this.styleAttribTaskPane1.TOTAL_CHANGE_TIME = 100;
            // 
            // StyleQueryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnImportStyle);
            this.Controls.Add(this.rbSku);
            this.Controls.Add(this.rbMulti);
            this.Controls.Add(this.rbAttr);
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.checkOutDate);
            this.Controls.Add(this.cbInputStyle);
            this.Controls.Add(this.textStyle);
            this.Controls.Add(this.buttonQuery);
            this.Controls.Add(this.button2LeftAll);
            this.Controls.Add(this.button2RightAll);
            this.Controls.Add(this.button2Left);
            this.Controls.Add(this.button2Right);
            this.Controls.Add(this.myGridRight);
            this.Controls.Add(this.myGridLeft);
            this.Controls.Add(this.styleAttribTaskPane1);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "StyleQueryControl";
            this.Size = new System.Drawing.Size(689, 434);
            this.Load += new System.EventHandler(this.StyleQueryControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myGridRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private StyleAttribTaskPane styleAttribTaskPane1;
        private EldaLor.UtilityLibrary.MyDataGridView myGridLeft;
        private EldaLor.UtilityLibrary.MyDataGridView myGridRight;
        private EldaLor.UtilityLibrary.MyButton button2Right;
        private EldaLor.UtilityLibrary.MyButton button2Left;
        private EldaLor.UtilityLibrary.MyButton button2RightAll;
        private EldaLor.UtilityLibrary.MyButton button2LeftAll;
        private EldaLor.UtilityLibrary.MyButton buttonQuery;
        private EldaLor.UtilityLibrary.MyTextBox textStyle;
        private EldaLor.UtilityLibrary.MyCheckBox cbInputStyle;
        public EldaLor.UtilityLibrary.MyCheckBox checkOutDate;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbAttr;
        private System.Windows.Forms.RadioButton rbMulti;
        private System.Windows.Forms.RadioButton rbSku;
        private System.Windows.Forms.Button btnImportStyle;
    }
}
