namespace EldaLor.BaseModule
{
    partial class XlsProcessControl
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
            this.SuspendLayout();
            // 
            // XlsImportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "XlsImportControl";
            this.Size = new System.Drawing.Size(55, 42);
            this.Load += new System.EventHandler(this.XlsImportControl_Load);
            this.ResumeLayout(false);
        }
    }
}
