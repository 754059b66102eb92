namespace EldaLor.BaseModule
{
    partial class BillFormDetExBase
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillFormDetExBase));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.myToolStrip1 = new EldaLor.UtilityLibrary.MyToolStrip();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.buttonMultiInput = new System.Windows.Forms.ToolStripButton();
            this.buttonDelete = new System.Windows.Forms.ToolStripButton();
            this.buttonAutoFill = new System.Windows.Forms.ToolStripButton();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonCharge = new System.Windows.Forms.ToolStripButton();
            this.buttonAccept = new System.Windows.Forms.ToolStripButton();
            this.buttonFileImport = new System.Windows.Forms.ToolStripButton();
            this.buttonBatchInput = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonImport = new System.Windows.Forms.ToolStripButton();
            this.buttonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.StockQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelInput = new EldaLor.UtilityLibrary.MyPanel();
            this.skuInputControl1 = new EldaLor.BaseModule.SkuInputControl();
            this.panelGrid = new EldaLor.UtilityLibrary.MyPanel();
            this.myTabControl1 = new EldaLor.UtilityLibrary.MyTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.myDExGridControl1 = new EldaLor.DExWinLibrary.MyDExGridControl();
            this.gbUnionBand = new EldaLor.UtilityLibrary.MyGroupBox();
            this.myCheckBoxOneStylePrice = new EldaLor.UtilityLibrary.MyCheckBox();
            this.txtUnionQty = new EldaLor.UtilityLibrary.MyNumericTextBox();
            this.lblUnionQty = new EldaLor.UtilityLibrary.MyLabel();
            this.txtUnionFPrice = new EldaLor.UtilityLibrary.MyNumericTextBox();
            this.lblUnionPrice = new EldaLor.UtilityLibrary.MyLabel();
            this.numUnionDiscount = new EldaLor.UtilityLibrary.MyNumericUpDown();
            this.lblUnionDiscount = new EldaLor.UtilityLibrary.MyLabel();
            this.tabPageOnlySku = new System.Windows.Forms.TabPage();
            this.myDExGridControl2 = new EldaLor.DExWinLibrary.MyDExGridControl();
            this.tabPageMatrix = new System.Windows.Forms.TabPage();
            this.myPivotGridControl1 = new EldaLor.DExWinLibrary.MyPivotGridControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.billStatusControl1 = new EldaLor.BaseModule.BillStatusControl();
            this.panelHead = new EldaLor.UtilityLibrary.MyPanel();
            this.myDataGridView1 = new EldaLor.UtilityLibrary.MyDataGridView();
            this.myToolStrip1.SuspendLayout();
            this.panelInput.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.myTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl1)).BeginInit();
            this.gbUnionBand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnionDiscount)).BeginInit();
            this.tabPageOnlySku.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl2)).BeginInit();
            this.tabPageMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myPivotGridControl1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // myToolStrip1
            // 
            this.myToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonRefresh,
            this.buttonMultiInput,
            this.buttonDelete,
            this.buttonAutoFill,
            this.buttonSave,
            this.toolStripSeparator1,
            this.buttonCharge,
            this.buttonAccept,
            this.buttonFileImport,
            this.buttonBatchInput,
            this.toolStripSeparator2,
            this.buttonImport,
            this.buttonExport,
            this.toolStripSeparator3,
            this.toolStripDropDownButton1});
            this.myToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.myToolStrip1.Name = "myToolStrip1";
            this.myToolStrip1.Size = new System.Drawing.Size(792, 35);
            this.myToolStrip1.TabIndex = 0;
            this.myToolStrip1.Text = "myToolStrip1";
            this.myToolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.myToolStrip1_ItemClicked);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(33, 32);
            this.buttonRefresh.Text = "刷新";
            this.buttonRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonMultiInput
            // 
            this.buttonMultiInput.Image = ((System.Drawing.Image)(resources.GetObject("buttonMultiInput.Image")));
            this.buttonMultiInput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonMultiInput.Name = "buttonMultiInput";
            this.buttonMultiInput.Size = new System.Drawing.Size(33, 32);
            this.buttonMultiInput.Text = "批量";
            this.buttonMultiInput.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(33, 32);
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonAutoFill
            // 
            this.buttonAutoFill.Image = ((System.Drawing.Image)(resources.GetObject("buttonAutoFill.Image")));
            this.buttonAutoFill.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAutoFill.Name = "buttonAutoFill";
            this.buttonAutoFill.Size = new System.Drawing.Size(33, 32);
            this.buttonAutoFill.Text = "匹配";
            this.buttonAutoFill.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonSave
            // 
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(33, 32);
            this.buttonSave.Text = "保存";
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // buttonCharge
            // 
            this.buttonCharge.Image = ((System.Drawing.Image)(resources.GetObject("buttonCharge.Image")));
            this.buttonCharge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonCharge.Name = "buttonCharge";
            this.buttonCharge.Size = new System.Drawing.Size(33, 32);
            this.buttonCharge.Text = "记账";
            this.buttonCharge.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Image = ((System.Drawing.Image)(resources.GetObject("buttonAccept.Image")));
            this.buttonAccept.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(33, 32);
            this.buttonAccept.Text = "验收";
            this.buttonAccept.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonFileImport
            // 
            this.buttonFileImport.Image = ((System.Drawing.Image)(resources.GetObject("buttonFileImport.Image")));
            this.buttonFileImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonFileImport.Name = "buttonFileImport";
            this.buttonFileImport.Size = new System.Drawing.Size(57, 32);
            this.buttonFileImport.Text = "文件导入";
            this.buttonFileImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonBatchInput
            // 
            this.buttonBatchInput.Image = ((System.Drawing.Image)(resources.GetObject("buttonBatchInput.Image")));
            this.buttonBatchInput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonBatchInput.Name = "buttonBatchInput";
            this.buttonBatchInput.Size = new System.Drawing.Size(57, 32);
            this.buttonBatchInput.Text = "批量输入";
            this.buttonBatchInput.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // buttonImport
            // 
            this.buttonImport.Image = ((System.Drawing.Image)(resources.GetObject("buttonImport.Image")));
            this.buttonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(33, 32);
            this.buttonImport.Text = "导入";
            this.buttonImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // buttonExport
            // 
            this.buttonExport.Image = ((System.Drawing.Image)(resources.GetObject("buttonExport.Image")));
            this.buttonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(33, 32);
            this.buttonExport.Text = "导出";
            this.buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StockQueryToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(66, 32);
            this.toolStripDropDownButton1.Text = "快捷查询";
            this.toolStripDropDownButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // StockQueryToolStripMenuItem
            // 
            this.StockQueryToolStripMenuItem.Name = "StockQueryToolStripMenuItem";
            this.StockQueryToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.StockQueryToolStripMenuItem.Text = "库存查询";
            // 
            // panelInput
            // 
            this.panelInput.Controls.Add(this.skuInputControl1);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInput.IsShowHideButton = false;
            this.panelInput.Location = new System.Drawing.Point(0, 526);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(792, 40);
            this.panelInput.TabIndex = 1;
            // 
            // skuInputControl1
            // 
            this.skuInputControl1.InputMode = EldaLor.BaseModule.SkuInputMode.StyleMatrix;
            this.skuInputControl1.InputSku = "";
            this.skuInputControl1.InputText = "";
            this.skuInputControl1.Location = new System.Drawing.Point(3, 6);
            this.skuInputControl1.Name = "skuInputControl1";
            this.skuInputControl1.Size = new System.Drawing.Size(777, 29);
            this.skuInputControl1.TabIndex = 1;
            this.skuInputControl1.ViewStyle = null;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.myTabControl1);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.IsShowHideButton = false;
            this.panelGrid.Location = new System.Drawing.Point(0, 233);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(792, 293);
            this.panelGrid.TabIndex = 2;
            // 
            // myTabControl1
            // 
            this.myTabControl1.Controls.Add(this.tabPage1);
            this.myTabControl1.Controls.Add(this.tabPageOnlySku);
            this.myTabControl1.Controls.Add(this.tabPageMatrix);
            this.myTabControl1.Controls.Add(this.tabPage2);
            this.myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTabControl1.Location = new System.Drawing.Point(0, 0);
            this.myTabControl1.Multiline = true;
            this.myTabControl1.Name = "myTabControl1";
            this.myTabControl1.SelectedIndex = 0;
            this.myTabControl1.Size = new System.Drawing.Size(792, 293);
            this.myTabControl1.TabIndex = 3;
            this.myTabControl1.SelectedIndexChanged += new System.EventHandler(this.myTabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.myDExGridControl1);
            this.tabPage1.Controls.Add(this.gbUnionBand);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(784, 268);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "单据明细";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // myDExGridControl1
            // 
            this.myDExGridControl1.BL_IsShowRowLine = true;
            this.myDExGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myDExGridControl1.Location = new System.Drawing.Point(3, 3);
            this.myDExGridControl1.LookAndFeel.SkinName = "Money Twins";
            this.myDExGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.myDExGridControl1.MyFooterDigit = EldaLor.DExWinLibrary.MyDExGridControl.FooterDigitType.Basis;
            this.myDExGridControl1.Name = "myDExGridControl1";
            this.myDExGridControl1.Size = new System.Drawing.Size(778, 226);
            this.myDExGridControl1.TabIndex = 4;
            // 
            // gbUnionBand
            // 
            this.gbUnionBand.Controls.Add(this.myCheckBoxOneStylePrice);
            this.gbUnionBand.Controls.Add(this.txtUnionQty);
            this.gbUnionBand.Controls.Add(this.lblUnionQty);
            this.gbUnionBand.Controls.Add(this.txtUnionFPrice);
            this.gbUnionBand.Controls.Add(this.lblUnionPrice);
            this.gbUnionBand.Controls.Add(this.numUnionDiscount);
            this.gbUnionBand.Controls.Add(this.lblUnionDiscount);
            this.gbUnionBand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbUnionBand.Location = new System.Drawing.Point(3, 229);
            this.gbUnionBand.Name = "gbUnionBand";
            this.gbUnionBand.Size = new System.Drawing.Size(778, 36);
            this.gbUnionBand.TabIndex = 3;
            this.gbUnionBand.TabStop = false;
            this.gbUnionBand.Text = "统一设置";
            this.gbUnionBand.Visible = false;
            // 
            // myCheckBoxOneStylePrice
            // 
            this.myCheckBoxOneStylePrice.AutoSize = true;
            this.myCheckBoxOneStylePrice.Checked = true;
            this.myCheckBoxOneStylePrice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myCheckBoxOneStylePrice.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myCheckBoxOneStylePrice.ForeColor = System.Drawing.Color.DimGray;
            this.myCheckBoxOneStylePrice.Location = new System.Drawing.Point(612, 15);
            this.myCheckBoxOneStylePrice.Name = "myCheckBoxOneStylePrice";
            this.myCheckBoxOneStylePrice.Size = new System.Drawing.Size(76, 16);
            this.myCheckBoxOneStylePrice.TabIndex = 6;
            this.myCheckBoxOneStylePrice.Text = "同款同价";
            this.myCheckBoxOneStylePrice.UseVisualStyleBackColor = true;
            // 
            // txtUnionQty
            // 
            this.txtUnionQty.InputType = EldaLor.UtilityLibrary.MyNumericTextBox.NumericTextBoxType.Int;
            this.txtUnionQty.IsUsedEnterNext = false;
            this.txtUnionQty.Location = new System.Drawing.Point(272, 12);
            this.txtUnionQty.Name = "txtUnionQty";
            this.txtUnionQty.Size = new System.Drawing.Size(80, 21);
            this.txtUnionQty.TabIndex = 5;
            this.txtUnionQty.Text = "0";
            this.txtUnionQty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUnionQty_KeyDown);
            // 
            // lblUnionQty
            // 
            this.lblUnionQty.AutoSize = true;
            this.lblUnionQty.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUnionQty.ForeColor = System.Drawing.Color.DimGray;
            this.lblUnionQty.Location = new System.Drawing.Point(220, 17);
            this.lblUnionQty.Name = "lblUnionQty";
            this.lblUnionQty.Size = new System.Drawing.Size(31, 12);
            this.lblUnionQty.TabIndex = 4;
            this.lblUnionQty.Text = "数量";
            // 
            // txtUnionFPrice
            // 
            this.txtUnionFPrice.InputType = EldaLor.UtilityLibrary.MyNumericTextBox.NumericTextBoxType.Decimal;
            this.txtUnionFPrice.IsUsedEnterNext = false;
            this.txtUnionFPrice.Location = new System.Drawing.Point(430, 12);
            this.txtUnionFPrice.Name = "txtUnionFPrice";
            this.txtUnionFPrice.Size = new System.Drawing.Size(100, 21);
            this.txtUnionFPrice.TabIndex = 3;
            this.txtUnionFPrice.Text = "0";
            this.txtUnionFPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUnionFPrice_KeyDown);
            // 
            // lblUnionPrice
            // 
            this.lblUnionPrice.AutoSize = true;
            this.lblUnionPrice.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUnionPrice.ForeColor = System.Drawing.Color.DimGray;
            this.lblUnionPrice.Location = new System.Drawing.Point(378, 17);
            this.lblUnionPrice.Name = "lblUnionPrice";
            this.lblUnionPrice.Size = new System.Drawing.Size(31, 12);
            this.lblUnionPrice.TabIndex = 2;
            this.lblUnionPrice.Text = "价格";
            // 
            // numUnionDiscount
            // 
            this.numUnionDiscount.DecimalPlaces = 4;
            this.numUnionDiscount.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numUnionDiscount.Location = new System.Drawing.Point(121, 12);
            this.numUnionDiscount.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUnionDiscount.Name = "numUnionDiscount";
            this.numUnionDiscount.Size = new System.Drawing.Size(69, 21);
            this.numUnionDiscount.TabIndex = 1;
            this.numUnionDiscount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUnionDiscount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numUnionDiscount_KeyDown);
            // 
            // lblUnionDiscount
            // 
            this.lblUnionDiscount.AutoSize = true;
            this.lblUnionDiscount.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUnionDiscount.ForeColor = System.Drawing.Color.DimGray;
            this.lblUnionDiscount.Location = new System.Drawing.Point(57, 17);
            this.lblUnionDiscount.Name = "lblUnionDiscount";
            this.lblUnionDiscount.Size = new System.Drawing.Size(31, 12);
            this.lblUnionDiscount.TabIndex = 0;
            this.lblUnionDiscount.Text = "折扣";
            // 
            // tabPageOnlySku
            // 
            this.tabPageOnlySku.Controls.Add(this.myDExGridControl2);
            this.tabPageOnlySku.Location = new System.Drawing.Point(4, 21);
            this.tabPageOnlySku.Name = "tabPageOnlySku";
            this.tabPageOnlySku.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOnlySku.Size = new System.Drawing.Size(784, 268);
            this.tabPageOnlySku.TabIndex = 2;
            this.tabPageOnlySku.Text = "唯一码信息";
            this.tabPageOnlySku.UseVisualStyleBackColor = true;
            // 
            // myDExGridControl2
            // 
            this.myDExGridControl2.BL_IsShowRowLine = true;
            this.myDExGridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myDExGridControl2.Location = new System.Drawing.Point(3, 3);
            this.myDExGridControl2.LookAndFeel.SkinName = "Money Twins";
            this.myDExGridControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.myDExGridControl2.MyFooterDigit = EldaLor.DExWinLibrary.MyDExGridControl.FooterDigitType.Basis;
            this.myDExGridControl2.Name = "myDExGridControl2";
            this.myDExGridControl2.Size = new System.Drawing.Size(778, 262);
            this.myDExGridControl2.TabIndex = 1;
            // 
            // tabPageMatrix
            // 
            this.tabPageMatrix.Controls.Add(this.myPivotGridControl1);
            this.tabPageMatrix.Location = new System.Drawing.Point(4, 21);
            this.tabPageMatrix.Name = "tabPageMatrix";
            this.tabPageMatrix.Size = new System.Drawing.Size(784, 268);
            this.tabPageMatrix.TabIndex = 3;
            this.tabPageMatrix.Text = "矩阵查看";
            this.tabPageMatrix.UseVisualStyleBackColor = true;
            // 
            // myPivotGridControl1
            // 
            this.myPivotGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.myPivotGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPivotGridControl1.Location = new System.Drawing.Point(0, 0);
            this.myPivotGridControl1.LookAndFeel.SkinName = "Money Twins";
            this.myPivotGridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.myPivotGridControl1.Name = "myPivotGridControl1";
            this.myPivotGridControl1.Size = new System.Drawing.Size(784, 268);
            this.myPivotGridControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.billStatusControl1);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(784, 268);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "单据状态";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // billStatusControl1
            // 
            this.billStatusControl1.Location = new System.Drawing.Point(121, 11);
            this.billStatusControl1.MainRow = null;
            this.billStatusControl1.Name = "billStatusControl1";
            this.billStatusControl1.Size = new System.Drawing.Size(456, 287);
            this.billStatusControl1.TabIndex = 0;
            // 
            // panelHead
            // 
            this.panelHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHead.IsShowHideButton = false;
            this.panelHead.Location = new System.Drawing.Point(0, 35);
            this.panelHead.Name = "panelHead";
            this.panelHead.Size = new System.Drawing.Size(792, 198);
            this.panelHead.TabIndex = 3;
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(553, 5);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(74, 24);
            this.myDataGridView1.TabIndex = 1;
            this.myDataGridView1.Visible = false;
            // 
            // BillFormDetExBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.myDataGridView1);
            this.Controls.Add(this.panelHead);
            this.Controls.Add(this.panelInput);
            this.Controls.Add(this.myToolStrip1);
            this.Name = "BillFormDetExBase";
            this.TabText = "单据明细";
            this.Text = "单据明细";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BillFormDetExBase_FormClosing);
            this.Load += new System.EventHandler(this.BillFormDetExBase_Load);
            this.myToolStrip1.ResumeLayout(false);
            this.myToolStrip1.PerformLayout();
            this.panelInput.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.myTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl1)).EndInit();
            this.gbUnionBand.ResumeLayout(false);
            this.gbUnionBand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUnionDiscount)).EndInit();
            this.tabPageOnlySku.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myDExGridControl2)).EndInit();
            this.tabPageMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myPivotGridControl1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected UtilityLibrary.MyPanel panelHead;
        protected UtilityLibrary.MyPanel panelGrid;
        protected System.Windows.Forms.ToolStripButton buttonMultiInput;
        protected System.Windows.Forms.ToolStripButton buttonDelete;
        protected System.Windows.Forms.ToolStripButton buttonAutoFill;
        protected System.Windows.Forms.ToolStripButton buttonSave;
        protected System.Windows.Forms.ToolStripButton buttonCharge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripButton buttonAccept;
        protected UtilityLibrary.MyTabControl myTabControl1;
        protected UtilityLibrary.MyPanel panelInput;
        protected SkuInputControl skuInputControl1;
        protected UtilityLibrary.MyToolStrip myToolStrip1;
        protected UtilityLibrary.MyDataGridView myDataGridView1;
        protected UtilityLibrary.MyGroupBox gbUnionBand;
        protected UtilityLibrary.MyCheckBox myCheckBoxOneStylePrice;
        protected UtilityLibrary.MyNumericTextBox txtUnionQty;
        private UtilityLibrary.MyLabel lblUnionQty;
        protected UtilityLibrary.MyNumericTextBox txtUnionFPrice;
        private UtilityLibrary.MyLabel lblUnionPrice;
        protected UtilityLibrary.MyNumericUpDown numUnionDiscount;
        private UtilityLibrary.MyLabel lblUnionDiscount;
        private BillStatusControl billStatusControl1;
        protected System.Windows.Forms.ToolStripMenuItem StockQueryToolStripMenuItem;
        protected DExWinLibrary.MyDExGridControl myDExGridControl1;
        protected System.Windows.Forms.TabPage tabPage2;
        protected System.Windows.Forms.TabPage tabPageOnlySku;
        protected DExWinLibrary.MyDExGridControl myDExGridControl2;
        protected System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.ToolStripButton buttonFileImport;
        protected System.Windows.Forms.ToolStripButton buttonBatchInput;
        protected System.Windows.Forms.ToolStripButton buttonImport;
        protected System.Windows.Forms.ToolStripButton buttonExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        protected System.Windows.Forms.TabPage tabPageMatrix;
        protected DExWinLibrary.MyPivotGridControl myPivotGridControl1;
        protected System.Windows.Forms.ToolStripButton buttonRefresh;
    }
}
