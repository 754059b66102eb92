namespace EldaLor.BaseModule
{
    partial class BatchInputForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.myTabControl1 = new EldaLor.UtilityLibrary.MyTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.myDataGridView1 = new EldaLor.UtilityLibrary.MyDataGridView();
            this.textStyle = new EldaLor.UtilityLibrary.MyTextBox();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.myDataGridView2 = new EldaLor.UtilityLibrary.MyDataGridView();
            this.buttonMatrixButton = new EldaLor.UtilityLibrary.MyButton();
            this.textMatrixStyle = new EldaLor.UtilityLibrary.MyTextBox();
            this.myLabel3 = new EldaLor.UtilityLibrary.MyLabel();
            this.buttonOK = new EldaLor.UtilityLibrary.MyButton();
            this.buttonCancel = new EldaLor.UtilityLibrary.MyButton();
            this.myLabel2 = new EldaLor.UtilityLibrary.MyLabel();
            this.myButton1 = new EldaLor.UtilityLibrary.MyButton();
            this.myNumericUpDown1 = new EldaLor.UtilityLibrary.MyNumericUpDown();
            this.myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myNumericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // myTabControl1
            // 
            this.myTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myTabControl1.Controls.Add(this.tabPage1);
            this.myTabControl1.Controls.Add(this.tabPage2);
            this.myTabControl1.Location = new System.Drawing.Point(3, 6);
            this.myTabControl1.Name = "myTabControl1";
            this.myTabControl1.SelectedIndex = 0;
            this.myTabControl1.Size = new System.Drawing.Size(711, 470);
            this.myTabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.myDataGridView1);
            this.tabPage1.Controls.Add(this.textStyle);
            this.tabPage1.Controls.Add(this.myLabel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(703, 445);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "条码方式";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.myDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(6, 41);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(691, 401);
            this.myDataGridView1.TabIndex = 3;
            // 
            // textStyle
            // 
            this.textStyle.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textStyle.IsUsedEnterNext = false;
            this.textStyle.Location = new System.Drawing.Point(126, 12);
            this.textStyle.Name = "textStyle";
            this.textStyle.Size = new System.Drawing.Size(201, 21);
            this.textStyle.TabIndex = 1;
            this.textStyle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStyle_KeyPress);
            this.textStyle.TextChanged += new System.EventHandler(this.textStyle_TextChanged);
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(19, 15);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(101, 12);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "款号(模糊查询)：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.myDataGridView2);
            this.tabPage2.Controls.Add(this.buttonMatrixButton);
            this.tabPage2.Controls.Add(this.textMatrixStyle);
            this.tabPage2.Controls.Add(this.myLabel3);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(703, 445);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "矩阵方式";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // myDataGridView2
            // 
            this.myDataGridView2.AllowUserToAddRows = false;
            this.myDataGridView2.AllowUserToOrderColumns = true;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.myDataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myDataGridView2.AutoGenerateColumns = false;
            this.myDataGridView2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView2.ibVirtual = false;
            this.myDataGridView2.IsImportAllwaysShow = false;
            this.myDataGridView2.Location = new System.Drawing.Point(6, 43);
            this.myDataGridView2.MyIsBindSourceUsed = true;
            this.myDataGridView2.MyIsShowHeaderLine = true;
            this.myDataGridView2.Name = "myDataGridView2";
            this.myDataGridView2.OwnerForm = null;
            this.myDataGridView2.RowHeadersWidth = 30;
            this.myDataGridView2.RowTemplate.Height = 23;
            this.myDataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView2.Size = new System.Drawing.Size(691, 396);
            this.myDataGridView2.TabIndex = 6;
            // 
            // buttonMatrixButton
            // 
            this.buttonMatrixButton.Location = new System.Drawing.Point(321, 14);
            this.buttonMatrixButton.Name = "buttonMatrixButton";
            this.buttonMatrixButton.Size = new System.Drawing.Size(75, 23);
            this.buttonMatrixButton.TabIndex = 5;
            this.buttonMatrixButton.Text = "查询(&Q)";
            this.buttonMatrixButton.UseVisualStyleBackColor = true;
            this.buttonMatrixButton.Click += new System.EventHandler(this.buttonMatrixButton_Click);
            // 
            // textMatrixStyle
            // 
            this.textMatrixStyle.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textMatrixStyle.IsUsedEnterNext = false;
            this.textMatrixStyle.Location = new System.Drawing.Point(119, 16);
            this.textMatrixStyle.Name = "textMatrixStyle";
            this.textMatrixStyle.Size = new System.Drawing.Size(174, 21);
            this.textMatrixStyle.TabIndex = 4;
            this.textMatrixStyle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textMatrixStyle_KeyPress);
            // 
            // myLabel3
            // 
            this.myLabel3.AutoSize = true;
            this.myLabel3.Location = new System.Drawing.Point(12, 19);
            this.myLabel3.Name = "myLabel3";
            this.myLabel3.Size = new System.Drawing.Size(101, 12);
            this.myLabel3.TabIndex = 3;
            this.myLabel3.Text = "款号(完整款号)：";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(423, 482);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 30);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(565, 482);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 30);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // myLabel2
            // 
            this.myLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(11, 491);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(89, 12);
            this.myLabel2.TabIndex = 3;
            this.myLabel2.Text = "统一设置数量：";
            // 
            // myButton1
            // 
            this.myButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myButton1.Location = new System.Drawing.Point(163, 486);
            this.myButton1.Name = "myButton1";
            this.myButton1.Size = new System.Drawing.Size(56, 23);
            this.myButton1.TabIndex = 4;
            this.myButton1.Text = "设置(&S)";
            this.myButton1.UseVisualStyleBackColor = true;
            this.myButton1.Click += new System.EventHandler(this.myButton1_Click);
            // 
            // myNumericUpDown1
            // 
            this.myNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myNumericUpDown1.Location = new System.Drawing.Point(106, 486);
            this.myNumericUpDown1.Name = "myNumericUpDown1";
            this.myNumericUpDown1.Size = new System.Drawing.Size(51, 21);
            this.myNumericUpDown1.TabIndex = 5;
            // 
            // BatchInputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(716, 523);
            this.Controls.Add(this.myNumericUpDown1);
            this.Controls.Add(this.myButton1);
            this.Controls.Add(this.myLabel2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.myTabControl1);
            this.Name = "BatchInputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量输入";
            this.Load += new System.EventHandler(this.BatchInputForm_Load);
            this.myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myNumericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private EldaLor.UtilityLibrary.MyTabControl myTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private EldaLor.UtilityLibrary.MyButton buttonOK;
        private EldaLor.UtilityLibrary.MyButton buttonCancel;
        private EldaLor.UtilityLibrary.MyTextBox textStyle;
        private EldaLor.UtilityLibrary.MyLabel myLabel1;
        private EldaLor.UtilityLibrary.MyDataGridView myDataGridView1;
        private EldaLor.UtilityLibrary.MyLabel myLabel2;
        private EldaLor.UtilityLibrary.MyButton myButton1;
        private EldaLor.UtilityLibrary.MyNumericUpDown myNumericUpDown1;
        private EldaLor.UtilityLibrary.MyDataGridView myDataGridView2;
        private EldaLor.UtilityLibrary.MyButton buttonMatrixButton;
        private EldaLor.UtilityLibrary.MyTextBox textMatrixStyle;
        private EldaLor.UtilityLibrary.MyLabel myLabel3;
    }
}
