namespace EldaLor.BaseModule
{
    partial class BatchInputForm_bak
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
            this.myTabControl1 = new EldaLor.UtilityLibrary.MyTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.Btn_MatrixQuit = new EldaLor.UtilityLibrary.MyButton();
            this.Btn_MatrixOk = new EldaLor.UtilityLibrary.MyButton();
            this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
            this.skuInputControl1 = new SkuInputControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chk_ShowInput = new EldaLor.UtilityLibrary.MyCheckBox();
            this.Btn_SelQuit = new EldaLor.UtilityLibrary.MyButton();
            this.Btn_SelOk = new EldaLor.UtilityLibrary.MyButton();
            this.Btn_Query = new EldaLor.UtilityLibrary.MyButton();
            this.myPanel2 = new EldaLor.UtilityLibrary.MyPanel();
            this.DGV_Select = new EldaLor.UtilityLibrary.MyDataGridView();
            this.styleAttribTaskPane1 = new StyleAttribTaskPane();
            this.DGV_Filter = new EldaLor.UtilityLibrary.MyDataGridView();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.myPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Select)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Filter)).BeginInit();
            this.SuspendLayout();
            // 
            // myTabControl1
            // 
            this.myTabControl1.Controls.Add(this.tabPage1);
            this.myTabControl1.Controls.Add(this.tabPage2);
            this.myTabControl1.Location = new System.Drawing.Point(7, 12);
            this.myTabControl1.Name = "myTabControl1";
            this.myTabControl1.SelectedIndex = 0;
            this.myTabControl1.Size = new System.Drawing.Size(638, 482);
            this.myTabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.myLabel1);
            this.tabPage1.Controls.Add(this.Btn_MatrixQuit);
            this.tabPage1.Controls.Add(this.Btn_MatrixOk);
            this.tabPage1.Controls.Add(this.myPanel1);
            this.tabPage1.Controls.Add(this.skuInputControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(630, 457);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "矩阵方式";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Btn_MatrixQuit
            // 
            this.Btn_MatrixQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Btn_MatrixQuit.Location = new System.Drawing.Point(546, 8);
            this.Btn_MatrixQuit.Name = "Btn_MatrixQuit";
            this.Btn_MatrixQuit.Size = new System.Drawing.Size(75, 23);
            this.Btn_MatrixQuit.TabIndex = 4;
            this.Btn_MatrixQuit.Text = "退出(&Q)";
            this.Btn_MatrixQuit.UseVisualStyleBackColor = true;
            // 
            // Btn_MatrixOk
            // 
            this.Btn_MatrixOk.Location = new System.Drawing.Point(445, 8);
            this.Btn_MatrixOk.Name = "Btn_MatrixOk";
            this.Btn_MatrixOk.Size = new System.Drawing.Size(75, 23);
            this.Btn_MatrixOk.TabIndex = 3;
            this.Btn_MatrixOk.Text = "确定(&O)";
            this.Btn_MatrixOk.UseVisualStyleBackColor = true;
            this.Btn_MatrixOk.Click += new System.EventHandler(this.Btn_MatrixOk_Click);
            // 
            // myPanel1
            // 
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(3, 37);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(627, 414);
            this.myPanel1.TabIndex = 2;
            // 
            // skuInputControl1
            // 
            this.skuInputControl1.InputMode = SkuInputMode.StyleMatrix;
            this.skuInputControl1.Location = new System.Drawing.Point(6, 6);
            this.skuInputControl1.Name = "skuInputControl1";
            this.skuInputControl1.Size = new System.Drawing.Size(534, 29);
            this.skuInputControl1.TabIndex = 1;
            this.skuInputControl1.ViewStyle = null;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chk_ShowInput);
            this.tabPage2.Controls.Add(this.Btn_SelQuit);
            this.tabPage2.Controls.Add(this.Btn_SelOk);
            this.tabPage2.Controls.Add(this.Btn_Query);
            this.tabPage2.Controls.Add(this.myPanel2);
            this.tabPage2.Controls.Add(this.styleAttribTaskPane1);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(630, 457);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "选择方式";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // chk_ShowInput
            // 
            this.chk_ShowInput.AutoSize = true;
            this.chk_ShowInput.Location = new System.Drawing.Point(306, 10);
            this.chk_ShowInput.Name = "chk_ShowInput";
            this.chk_ShowInput.Size = new System.Drawing.Size(96, 16);
            this.chk_ShowInput.TabIndex = 7;
            this.chk_ShowInput.Text = "显示已输条码";
            this.chk_ShowInput.UseVisualStyleBackColor = true;
            this.chk_ShowInput.CheckedChanged += new System.EventHandler(this.chk_ShowInput_CheckedChanged);
            // 
            // Btn_SelQuit
            // 
            this.Btn_SelQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Btn_SelQuit.Location = new System.Drawing.Point(548, 6);
            this.Btn_SelQuit.Name = "Btn_SelQuit";
            this.Btn_SelQuit.Size = new System.Drawing.Size(75, 23);
            this.Btn_SelQuit.TabIndex = 6;
            this.Btn_SelQuit.Text = "退出(&Q)";
            this.Btn_SelQuit.UseVisualStyleBackColor = true;
            // 
            // Btn_SelOk
            // 
            this.Btn_SelOk.Location = new System.Drawing.Point(447, 6);
            this.Btn_SelOk.Name = "Btn_SelOk";
            this.Btn_SelOk.Size = new System.Drawing.Size(75, 23);
            this.Btn_SelOk.TabIndex = 5;
            this.Btn_SelOk.Text = "确定(&O)";
            this.Btn_SelOk.UseVisualStyleBackColor = true;
            this.Btn_SelOk.Click += new System.EventHandler(this.Btn_SelOk_Click);
            // 
            // Btn_Query
            // 
            this.Btn_Query.Location = new System.Drawing.Point(178, 6);
            this.Btn_Query.Name = "Btn_Query";
            this.Btn_Query.Size = new System.Drawing.Size(75, 23);
            this.Btn_Query.TabIndex = 2;
            this.Btn_Query.Text = "查询条码";
            this.Btn_Query.UseVisualStyleBackColor = true;
            this.Btn_Query.Click += new System.EventHandler(this.Btn_Query_Click);
            // 
            // myPanel2
            // 
            this.myPanel2.Controls.Add(this.DGV_Select);
            this.myPanel2.IsShowHideButton = false;
            this.myPanel2.Location = new System.Drawing.Point(173, 32);
            this.myPanel2.Name = "myPanel2";
            this.myPanel2.Size = new System.Drawing.Size(457, 422);
            this.myPanel2.TabIndex = 1;
            // 
            // DGV_Select
            // 
            this.DGV_Select.AllowUserToAddRows = false;
            this.DGV_Select.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
            this.DGV_Select.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DGV_Select.AutoGenerateColumns = false;
            this.DGV_Select.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV_Select.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_Select.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGV_Select.ibVirtual = false;
            this.DGV_Select.IsImportAllwaysShow = false;
            this.DGV_Select.Location = new System.Drawing.Point(0, 0);
            this.DGV_Select.MyIsBindSourceUsed = true;
            this.DGV_Select.MyIsShowHeaderLine = true;
            this.DGV_Select.Name = "DGV_Select";
            this.DGV_Select.OwnerForm = null;
            this.DGV_Select.RowHeadersWidth = 30;
            this.DGV_Select.RowTemplate.Height = 23;
            this.DGV_Select.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_Select.Size = new System.Drawing.Size(457, 422);
            this.DGV_Select.TabIndex = 1;
            // 
            // styleAttribTaskPane1
            // 
            this.styleAttribTaskPane1.AutoScroll = true;
            this.styleAttribTaskPane1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.styleAttribTaskPane1.CornerStyle = VbPowerPack.TaskFrameCornerStyle.Rounded;
            this.styleAttribTaskPane1.Dock = System.Windows.Forms.DockStyle.Left;
            this.styleAttribTaskPane1.Location = new System.Drawing.Point(3, 3);
            this.styleAttribTaskPane1.Name = "styleAttribTaskPane1";
            this.styleAttribTaskPane1.Padding = 4;
            this.styleAttribTaskPane1.Size = new System.Drawing.Size(169, 451);
            this.styleAttribTaskPane1.TabIndex = 0;
            this.styleAttribTaskPane1.TIMER_DELTA = 50;
            this.styleAttribTaskPane1.TOTAL_CHANGE_TIME = 100;
            // 
            // DGV_Filter
            // 
            this.DGV_Filter.AllowUserToAddRows = false;
            this.DGV_Filter.AllowUserToOrderColumns = true;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Honeydew;
            this.DGV_Filter.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.DGV_Filter.AutoGenerateColumns = false;
            this.DGV_Filter.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGV_Filter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_Filter.ibVirtual = false;
            this.DGV_Filter.IsImportAllwaysShow = false;
            this.DGV_Filter.Location = new System.Drawing.Point(564, -4);
            this.DGV_Filter.MyIsBindSourceUsed = true;
            this.DGV_Filter.MyIsShowHeaderLine = true;
            this.DGV_Filter.Name = "DGV_Filter";
            this.DGV_Filter.OwnerForm = null;
            this.DGV_Filter.RowHeadersWidth = 30;
            this.DGV_Filter.RowTemplate.Height = 23;
            this.DGV_Filter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_Filter.Size = new System.Drawing.Size(54, 29);
            this.DGV_Filter.TabIndex = 3;
            this.DGV_Filter.Visible = false;
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.ForeColor = System.Drawing.Color.Navy;
            this.myLabel1.Location = new System.Drawing.Point(283, 13);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(77, 12);
            this.myLabel1.TabIndex = 5;
            this.myLabel1.Text = "确认请按回车";
            // 
            // BatchInputForm_bak
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(651, 494);
            this.Controls.Add(this.DGV_Filter);
            this.Controls.Add(this.myTabControl1);
            this.Name = "BatchInputForm";
            this.Load += new System.EventHandler(this.BatchInputForm_Load);
            this.myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.myPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Select)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Filter)).EndInit();
            this.ResumeLayout(false);
        }

        private EldaLor.UtilityLibrary.MyTabControl myTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private SkuInputControl skuInputControl1;
        private StyleAttribTaskPane styleAttribTaskPane1;
        private EldaLor.UtilityLibrary.MyPanel myPanel2;
        private EldaLor.UtilityLibrary.MyPanel myPanel1;
        private EldaLor.UtilityLibrary.MyDataGridView DGV_Select;
        private EldaLor.UtilityLibrary.MyDataGridView DGV_Filter;
        private EldaLor.UtilityLibrary.MyButton Btn_MatrixQuit;
        private EldaLor.UtilityLibrary.MyButton Btn_MatrixOk;
        private EldaLor.UtilityLibrary.MyButton Btn_SelQuit;
        private EldaLor.UtilityLibrary.MyButton Btn_SelOk;
        private EldaLor.UtilityLibrary.MyButton Btn_Query;
        private EldaLor.UtilityLibrary.MyCheckBox chk_ShowInput;
        private EldaLor.UtilityLibrary.MyLabel myLabel1;
    }
}
