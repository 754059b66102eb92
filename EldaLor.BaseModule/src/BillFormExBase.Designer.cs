using EldaLor.DExWinLibrary;

namespace EldaLor.BaseModule
{
    partial class BillFormExBase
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myDExGridControl1 = new MyDExGridControl();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // myDExGridControl1
            // 
            this.myDExGridControl1.BL_IsShowRowLine = true;
            this.myDExGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.myDExGridControl1.EmbeddedNavigator.Name = "";
            this.myDExGridControl1.Location = new System.Drawing.Point(0, 105);
            this.myDExGridControl1.LookAndFeel.SkinName = "Money Twins";
            this.myDExGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.myDExGridControl1.MyFooterDigit = EldaLor.DExWinLibrary.MyDExGridControl.FooterDigitType.None;
            this.myDExGridControl1.Name = "myDExGridControl1";
            this.myDExGridControl1.Size = new System.Drawing.Size(508, 205);
            this.myDExGridControl1.TabIndex = 1;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // BillFormExBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 310);
            this.Controls.Add(this.myDExGridControl1);
            this.Name = "BillFormExBase";
            this.TabText = "BillFormExBase";
            this.Text = "BillFormExBase";
            this.Controls.SetChildIndex(this.myDExGridControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
