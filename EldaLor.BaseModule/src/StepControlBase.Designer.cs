namespace EldaLor.BaseModule
{
    partial class StepControlBase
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
            this.SuspendLayout();
            // 
            // StepControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StepControlBase";
            this.Size = new System.Drawing.Size(104, 60);
            this.Load += new System.EventHandler(this.StepControlBase_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
