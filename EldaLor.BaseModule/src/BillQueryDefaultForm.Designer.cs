namespace EldaLor.BaseModule
{
    partial class BillQueryDefaultForm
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
            this.components = new System.ComponentModel.Container();
            this.myPropertyGridEx1 = new EldaLor.UtilityLibrary.MyPropertyGridEx();
            this.buttonOK = new EldaLor.UtilityLibrary.MyButton();
            this.buttonCancel = new EldaLor.UtilityLibrary.MyButton();
            this.SuspendLayout();
            // 
            // myPropertyGridEx1
            // 
            this.myPropertyGridEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.myPropertyGridEx1.DocCommentDescription.AutoEllipsis = true;
            this.myPropertyGridEx1.DocCommentDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.myPropertyGridEx1.DocCommentDescription.Location = new System.Drawing.Point(3, 19);
            this.myPropertyGridEx1.DocCommentDescription.Name = "";
            this.myPropertyGridEx1.DocCommentDescription.Size = new System.Drawing.Size(384, 36);
            this.myPropertyGridEx1.DocCommentDescription.TabIndex = 1;
            this.myPropertyGridEx1.DocCommentImage = null;
            // 
            // 
            // 
            this.myPropertyGridEx1.DocCommentTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.myPropertyGridEx1.DocCommentTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.myPropertyGridEx1.DocCommentTitle.Location = new System.Drawing.Point(3, 3);
            this.myPropertyGridEx1.DocCommentTitle.Name = "";
            this.myPropertyGridEx1.DocCommentTitle.Size = new System.Drawing.Size(384, 16);
            this.myPropertyGridEx1.DocCommentTitle.TabIndex = 0;
            this.myPropertyGridEx1.DocCommentTitle.UseMnemonic = false;
            this.myPropertyGridEx1.Location = new System.Drawing.Point(2, 3);
            this.myPropertyGridEx1.Name = "myPropertyGridEx1";
            this.myPropertyGridEx1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.myPropertyGridEx1.Size = new System.Drawing.Size(390, 385);
            this.myPropertyGridEx1.TabIndex = 0;
            // 
            // 
            // 
            this.myPropertyGridEx1.ToolStrip.AccessibleName = "工具栏";
            this.myPropertyGridEx1.ToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.myPropertyGridEx1.ToolStrip.AllowMerge = false;
            this.myPropertyGridEx1.ToolStrip.AutoSize = false;
            this.myPropertyGridEx1.ToolStrip.CanOverflow = false;
            this.myPropertyGridEx1.ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.myPropertyGridEx1.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.myPropertyGridEx1.ToolStrip.Location = new System.Drawing.Point(0, 1);
            this.myPropertyGridEx1.ToolStrip.Name = "";
            this.myPropertyGridEx1.ToolStrip.Padding = new System.Windows.Forms.Padding(2, 0, 1, 0);
            this.myPropertyGridEx1.ToolStrip.Size = new System.Drawing.Size(390, 25);
            this.myPropertyGridEx1.ToolStrip.TabIndex = 1;
            this.myPropertyGridEx1.ToolStrip.TabStop = true;
            this.myPropertyGridEx1.ToolStrip.Text = "PropertyGridToolBar";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.Location = new System.Drawing.Point(61, 395);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(238, 395);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // BillQueryDefaultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(399, 430);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.myPropertyGridEx1);
            this.Name = "BillQueryDefaultForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置单据查询条件";
            this.Load += new System.EventHandler(this.BillQueryFormBase_Load);
            this.ResumeLayout(false);
        }

        private EldaLor.UtilityLibrary.MyPropertyGridEx myPropertyGridEx1;
        private EldaLor.UtilityLibrary.MyButton buttonOK;
        private EldaLor.UtilityLibrary.MyButton buttonCancel;
    }
}
