namespace EldaLor.BaseModule
{
    partial class QueryDateForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
  
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.myButton1 = new EldaLor.UtilityLibrary.MyButton();
            this.myButton2 = new EldaLor.UtilityLibrary.MyButton();
            this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
            this.myGroupBox1 = new EldaLor.UtilityLibrary.MyGroupBox();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.myDateTimePicker1 = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.myDateTimePicker2 = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.myLabel2 = new EldaLor.UtilityLibrary.MyLabel();
            this.myPanel1.SuspendLayout();
            this.myGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myButton1
            // 
            this.myButton1.Location = new System.Drawing.Point(240, 37);
            this.myButton1.Name = "myButton1";
            this.myButton1.Size = new System.Drawing.Size(75, 23);
            this.myButton1.TabIndex = 0;
            this.myButton1.Text = "确定(&O)";
            this.myButton1.UseVisualStyleBackColor = true;
            this.myButton1.Click += new System.EventHandler(this.myButton1_Click);
            // 
            // myButton2
            // 
            this.myButton2.Location = new System.Drawing.Point(240, 69);
            this.myButton2.Name = "myButton2";
            this.myButton2.Size = new System.Drawing.Size(75, 23);
            this.myButton2.TabIndex = 1;
            this.myButton2.Text = "取消(&C)";
            this.myButton2.UseVisualStyleBackColor = true;
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.myGroupBox1);
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(12, 12);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(216, 115);
            this.myPanel1.TabIndex = 2;
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.Controls.Add(this.myDateTimePicker2);
            this.myGroupBox1.Controls.Add(this.myLabel2);
            this.myGroupBox1.Controls.Add(this.myDateTimePicker1);
            this.myGroupBox1.Controls.Add(this.myLabel1);
            this.myGroupBox1.Location = new System.Drawing.Point(9, 7);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Size = new System.Drawing.Size(199, 95);
            this.myGroupBox1.TabIndex = 1;
            this.myGroupBox1.TabStop = false;
            this.myGroupBox1.Text = "日期范围";
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(30, 27);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(17, 12);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "从";
            // 
            // myDateTimePicker1
            // 
            this.myDateTimePicker1.Location = new System.Drawing.Point(60, 22);
            this.myDateTimePicker1.Name = "myDateTimePicker1";
            this.myDateTimePicker1.Size = new System.Drawing.Size(117, 21);
            this.myDateTimePicker1.TabIndex = 1;
            // 
            // myDateTimePicker2
            // 
            this.myDateTimePicker2.Location = new System.Drawing.Point(60, 49);
            this.myDateTimePicker2.Name = "myDateTimePicker2";
            this.myDateTimePicker2.Size = new System.Drawing.Size(117, 21);
            this.myDateTimePicker2.TabIndex = 3;
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(30, 54);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(17, 12);
            this.myLabel2.TabIndex = 2;
            this.myLabel2.Text = "到";
            // 
            // QueryDateForm
            // 
            this.AcceptButton = this.myButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myButton2;
            this.ClientSize = new System.Drawing.Size(334, 151);
            this.Controls.Add(this.myPanel1);
            this.Controls.Add(this.myButton2);
            this.Controls.Add(this.myButton1);
            this.Name = "QueryDateForm";
            this.Text = "查询条件";
            this.myPanel1.ResumeLayout(false);
            this.myGroupBox1.ResumeLayout(false);
            this.myGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private UtilityLibrary.MyButton myButton1;
        private UtilityLibrary.MyButton myButton2;
        private UtilityLibrary.MyPanel myPanel1;
        private UtilityLibrary.MyGroupBox myGroupBox1;
        private UtilityLibrary.MyDateTimePicker myDateTimePicker2;
        private UtilityLibrary.MyLabel myLabel2;
        private UtilityLibrary.MyDateTimePicker myDateTimePicker1;
        private UtilityLibrary.MyLabel myLabel1;
    }
}
