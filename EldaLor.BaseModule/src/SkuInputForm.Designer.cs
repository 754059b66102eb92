namespace EldaLor.BaseModule
{
    partial class SkuInputForm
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
            this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
            this.myButton1 = new EldaLor.UtilityLibrary.MyButton();
            this.myButton2 = new EldaLor.UtilityLibrary.MyButton();
            this.SuspendLayout();
            // 
            // myPanel1
            // 
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(12, 12);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(517, 350);
            this.myPanel1.TabIndex = 0;
            // 
            // myButton1
            // 
            this.myButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myButton1.Location = new System.Drawing.Point(284, 377);
            this.myButton1.Name = "myButton1";
            this.myButton1.Size = new System.Drawing.Size(75, 23);
            this.myButton1.TabIndex = 1;
            this.myButton1.Text = "确定(&O)";
            this.myButton1.UseVisualStyleBackColor = true;
            // 
            // myButton2
            // 
            this.myButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.myButton2.Location = new System.Drawing.Point(401, 377);
            this.myButton2.Name = "myButton2";
            this.myButton2.Size = new System.Drawing.Size(75, 23);
            this.myButton2.TabIndex = 2;
            this.myButton2.Text = "退出(&Q)";
            this.myButton2.UseVisualStyleBackColor = true;
            // 
            // SkuInputForm
            // 
            this.AcceptButton = this.myButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myButton2;
            this.ClientSize = new System.Drawing.Size(541, 412);
            this.Controls.Add(this.myButton2);
            this.Controls.Add(this.myButton1);
            this.Controls.Add(this.myPanel1);
            this.Name = "SkuInputForm";
            this.Text = "条码录入窗口";
            this.Load += new System.EventHandler(this.SkuInputForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private UtilityLibrary.MyPanel myPanel1;
        private UtilityLibrary.MyButton myButton1;
        private UtilityLibrary.MyButton myButton2;
    }
}
