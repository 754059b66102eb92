namespace EldaLor.BaseModule
{
    partial class BillHeadControlBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BillHeadControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BillHeadControlBase";
            this.Size = new System.Drawing.Size(121, 49);
            this.Load += new System.EventHandler(this.BillHeadControlBase_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BillHeadControlBase_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
