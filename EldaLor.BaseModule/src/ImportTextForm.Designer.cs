namespace EldaLor.BaseModule
{
    partial class ImportTextForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportTextForm));
            this.myDataGridView1 = new EldaLor.UtilityLibrary.MyDataGridView();
            this.myToolStrip1 = new EldaLor.UtilityLibrary.MyToolStrip();
            this.b1SelFile = new System.Windows.Forms.ToolStripButton();
            this.b1Ok = new System.Windows.Forms.ToolStripButton();
            this.b1DelAll = new System.Windows.Forms.ToolStripButton();
            this.b1Close = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.myToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            this.myDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.Location = new System.Drawing.Point(0, 36);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(679, 386);
            this.myDataGridView1.TabIndex = 0;
            // 
            // myToolStrip1
            // 
            this.myToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.b1SelFile,
            this.b1DelAll,
            this.b1Ok,
            this.b1Close});
            this.myToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.myToolStrip1.Name = "myToolStrip1";
            this.myToolStrip1.Size = new System.Drawing.Size(691, 35);
            this.myToolStrip1.TabIndex = 1;
            this.myToolStrip1.Text = "myToolStrip1";
            // 
            // b1SelFile
            // 
            this.b1SelFile.Image = ((System.Drawing.Image)(resources.GetObject("b1SelFile.Image")));
            this.b1SelFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b1SelFile.Name = "b1SelFile";
            this.b1SelFile.Size = new System.Drawing.Size(57, 32);
            this.b1SelFile.Text = "选择文件";
            this.b1SelFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.b1SelFile.Click += new System.EventHandler(this.b1SelFile_Click);
            // 
            // b1Ok
            // 
            this.b1Ok.Image = ((System.Drawing.Image)(resources.GetObject("b1Ok.Image")));
            this.b1Ok.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b1Ok.Name = "b1Ok";
            this.b1Ok.Size = new System.Drawing.Size(57, 32);
            this.b1Ok.Text = "确定返回";
            this.b1Ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // b1DelAll
            // 
            this.b1DelAll.Image = ((System.Drawing.Image)(resources.GetObject("b1DelAll.Image")));
            this.b1DelAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b1DelAll.Name = "b1DelAll";
            this.b1DelAll.Size = new System.Drawing.Size(57, 32);
            this.b1DelAll.Text = "清空导入";
            this.b1DelAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.b1DelAll.Click += new System.EventHandler(this.b1DelAll_Click);
            // 
            // b1Close
            // 
            this.b1Close.Image = ((System.Drawing.Image)(resources.GetObject("b1Close.Image")));
            this.b1Close.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b1Close.Name = "b1Close";
            this.b1Close.Size = new System.Drawing.Size(33, 32);
            this.b1Close.Text = "关闭";
            this.b1Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.b1Close.Click += new System.EventHandler(this.b1Close_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "文本文件(*.txt)|*.txt";
            // 
            // ImportTextForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 454);
            this.Controls.Add(this.myToolStrip1);
            this.Controls.Add(this.myDataGridView1);
            this.Name = "ImportTextForm";
            this.Text = "ImportTextForm";
            this.Load += new System.EventHandler(this.ImportTextForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.myToolStrip1.ResumeLayout(false);
            this.myToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private EldaLor.UtilityLibrary.MyDataGridView myDataGridView1;
        private EldaLor.UtilityLibrary.MyToolStrip myToolStrip1;
        private System.Windows.Forms.ToolStripButton b1SelFile;
        private System.Windows.Forms.ToolStripButton b1Ok;
        private System.Windows.Forms.ToolStripButton b1DelAll;
        private System.Windows.Forms.ToolStripButton b1Close;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
