namespace EldaLor.BaseModule
{
    /// <summary>
    /// Sku加入matrix用输入框
    /// </summary>
    public partial class SkuInputControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textSku = new EldaLor.UtilityLibrary.MyTextBox();
            this.textQty = new EldaLor.UtilityLibrary.MyNumericUpDown();
            this.checkQtyCfrm = new EldaLor.UtilityLibrary.MyCheckBox();
            this.lblSku = new EldaLor.UtilityLibrary.MyLabel();
            this.lblQty = new EldaLor.UtilityLibrary.MyLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textSixe = new EldaLor.UtilityLibrary.MyTextBox();
            this.textClr = new EldaLor.UtilityLibrary.MyTextBox();
            this.myComboBox1 = new EldaLor.UtilityLibrary.MyComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.textQty)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textSku
            // 
            this.textSku.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textSku.IsUsedEnterNext = false;
            this.textSku.Location = new System.Drawing.Point(67, 6);
            this.textSku.Name = "textSku";
            this.textSku.Size = new System.Drawing.Size(139, 21);
            this.textSku.TabIndex = 0;
            this.textSku.TextChanged += new System.EventHandler(this.textSku_TextChanged);
            // 
            // textQty
            // 
            this.textQty.Enabled = false;
            this.textQty.Location = new System.Drawing.Point(52, 6);
            this.textQty.Maximum = new decimal(new int[] {
            65537,
            0,
            0,
            0});
            this.textQty.Minimum = new decimal(new int[] {
            65537,
            0,
            0,
            -2147483648});
            this.textQty.Name = "textQty";
            this.textQty.Size = new System.Drawing.Size(52, 21);
            this.textQty.TabIndex = 0;
            this.textQty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textQty_KeyPress);
            // 
            // checkQtyCfrm
            // 
            this.checkQtyCfrm.AutoSize = true;
            this.checkQtyCfrm.Enabled = false;
            this.checkQtyCfrm.Location = new System.Drawing.Point(120, 8);
            this.checkQtyCfrm.Name = "checkQtyCfrm";
            this.checkQtyCfrm.Size = new System.Drawing.Size(72, 16);
            this.checkQtyCfrm.TabIndex = 1;
            this.checkQtyCfrm.Text = "确认数量";
            this.checkQtyCfrm.UseVisualStyleBackColor = true;
            // 
            // lblSku
            // 
            this.lblSku.AutoSize = true;
            this.lblSku.Location = new System.Drawing.Point(7, 9);
            this.lblSku.Name = "lblSku";
            this.lblSku.Size = new System.Drawing.Size(59, 12);
            this.lblSku.TabIndex = 4;
            this.lblSku.Text = "输入款号:";
            // 
            // lblQty
            // 
            this.lblQty.AutoSize = true;
            this.lblQty.Location = new System.Drawing.Point(5, 11);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(41, 12);
            this.lblQty.TabIndex = 5;
            this.lblQty.Text = "数量：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textSixe);
            this.panel2.Controls.Add(this.textClr);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(211, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(134, 33);
            this.panel2.TabIndex = 1;
            // 
            // textSixe
            // 
            this.textSixe.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textSixe.IsUsedEnterNext = false;
            this.textSixe.Location = new System.Drawing.Point(70, 5);
            this.textSixe.Name = "textSixe";
            this.textSixe.Size = new System.Drawing.Size(57, 21);
            this.textSixe.TabIndex = 1;
            this.textSixe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textSixe_KeyPress);
            // 
            // textClr
            // 
            this.textClr.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textClr.IsUsedEnterNext = false;
            this.textClr.Location = new System.Drawing.Point(4, 5);
            this.textClr.Name = "textClr";
            this.textClr.Size = new System.Drawing.Size(60, 21);
            this.textClr.TabIndex = 0;
            this.textClr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textClr_KeyPress);
            // 
            // myComboBox1
            // 
            this.myComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboBox1.FormattingEnabled = true;
            this.myComboBox1.Items.AddRange(new object[] {
            "款号矩阵",
            "条码扫描",
            "款色码"});
            this.myComboBox1.Location = new System.Drawing.Point(198, 5);
            this.myComboBox1.MaxDropDownItems = 16;
            this.myComboBox1.MyReadOnly = true;
            this.myComboBox1.Name = "myComboBox1";
            this.myComboBox1.Size = new System.Drawing.Size(101, 20);
            this.myComboBox1.TabIndex = 2;
            this.myComboBox1.TabStop = false;
            this.myComboBox1.SelectedIndexChanged += new System.EventHandler(this.myComboBox1_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblSku);
            this.panel1.Controls.Add(this.textSku);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(211, 33);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkQtyCfrm);
            this.panel3.Controls.Add(this.textQty);
            this.panel3.Controls.Add(this.myComboBox1);
            this.panel3.Controls.Add(this.lblQty);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(345, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(306, 33);
            this.panel3.TabIndex = 2;
            // 
            // SkuInputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SkuInputControl";
            this.Size = new System.Drawing.Size(651, 33);
            this.Load += new System.EventHandler(this.SkuInputControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textQty)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
       
        #endregion

        private EldaLor.UtilityLibrary.MyLabel lblSku;
        private EldaLor.UtilityLibrary.MyLabel lblQty;
        public EldaLor.UtilityLibrary.MyNumericUpDown textQty;
        public EldaLor.UtilityLibrary.MyCheckBox checkQtyCfrm;
        public EldaLor.UtilityLibrary.MyTextBox textSku;
        private System.Windows.Forms.Panel panel2;
        public EldaLor.UtilityLibrary.MyTextBox textSixe;
        public EldaLor.UtilityLibrary.MyTextBox textClr;
        private EldaLor.UtilityLibrary.MyComboBox myComboBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
    }
}
