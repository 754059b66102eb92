namespace EldaLor.BaseModule
{
    partial class GenderComboBoxControl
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
            this.myComboBox1 = new EldaLor.UtilityLibrary.MyComboBox();
            this.SuspendLayout();
            // 
            // myComboBox1
            // 
            this.myComboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboBox1.FormattingEnabled = true;
            this.myComboBox1.Location = new System.Drawing.Point(0, 0);
            this.myComboBox1.Name = "myComboBox1";
            this.myComboBox1.Size = new System.Drawing.Size(121, 20);
            this.myComboBox1.TabIndex = 0;
            // 
            // GenderComboBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myComboBox1);
            this.Name = "GenderComboBoxControl";
            this.Size = new System.Drawing.Size(121, 20);
            this.Load += new System.EventHandler(this.GenderComboBoxControl_Load);
            this.ResumeLayout(false);
        }

        private EldaLor.UtilityLibrary.MyComboBox myComboBox1;
    }
}
