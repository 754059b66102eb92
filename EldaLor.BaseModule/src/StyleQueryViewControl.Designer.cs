using System;
using VbPowerPack;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    partial class StyleQueryViewControl
    {
        /// <summary>
        /// 释放所有正在使用的资源。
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInputStyle = new MyCheckBox();
            this.textStyle = new MyTextBox();
            this.cbAllStyle = new MyCheckBox();
            this.buttonQuery = new MyButton();
            this.myGridLeft = new MyDataGridView();
            this.styleAttribTaskPane1 = new StyleAttribTaskPane();
            ((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // cbInputStyle
            // 
            this.cbInputStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInputStyle.AutoSize = true;
            this.cbInputStyle.Location = new System.Drawing.Point(239, 463);
            this.cbInputStyle.Name = "cbInputStyle";
            this.cbInputStyle.Size = new System.Drawing.Size(162, 16);
            this.cbInputStyle.TabIndex = 22;
            this.cbInputStyle.Text = "手工输入款号(输完回车）";
            this.cbInputStyle.UseVisualStyleBackColor = true;
            this.cbInputStyle.CheckedChanged += new System.EventHandler(this.cbInputStyle_CheckedChanged);
            // 
            // textStyle
            // 
            this.textStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textStyle.Location = new System.Drawing.Point(407, 458);
            this.textStyle.Name = "textStyle";
            this.textStyle.Size = new System.Drawing.Size(184, 21);
            this.textStyle.TabIndex = 21;
            this.textStyle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStyle_KeyPress);
            // 
            // cbAllStyle
            // 
            this.cbAllStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAllStyle.AutoSize = true;
            this.cbAllStyle.Location = new System.Drawing.Point(504, 11);
            this.cbAllStyle.Name = "cbAllStyle";
            this.cbAllStyle.Size = new System.Drawing.Size(72, 16);
            this.cbAllStyle.TabIndex = 20;
            this.cbAllStyle.Text = "所有款号";
            this.cbAllStyle.UseVisualStyleBackColor = true;
            this.cbAllStyle.CheckedChanged += new System.EventHandler(this.cbAllStyle_CheckedChanged);
            // 
            // buttonQuery
            // 
            this.buttonQuery.Location = new System.Drawing.Point(239, 3);
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Size = new System.Drawing.Size(92, 30);
            this.buttonQuery.TabIndex = 19;
            this.buttonQuery.Text = "查询款号";
            this.buttonQuery.UseVisualStyleBackColor = true;
            this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
            // 
            // myGridLeft
            // 
            this.myGridLeft.AllowUserToAddRows = false;
            this.myGridLeft.AllowUserToOrderColumns = true;
            this.myGridLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myGridLeft.AutoGenerateColumns = false;
            this.myGridLeft.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myGridLeft.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myGridLeft.IsImportAllwaysShow = false;
            this.myGridLeft.Location = new System.Drawing.Point(239, 39);
            this.myGridLeft.MyIsBindSourceUsed = true;
            this.myGridLeft.MyIsShowHeaderLine = true;
            this.myGridLeft.Name = "myGridLeft";
            this.myGridLeft.OwnerForm = null;
            this.myGridLeft.RowTemplate.Height = 23;
            this.myGridLeft.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myGridLeft.Size = new System.Drawing.Size(498, 405);
            this.myGridLeft.TabIndex = 13;
            // 
            // styleAttribTaskPane1
            // 
            this.styleAttribTaskPane1.AutoScroll = true;
            this.styleAttribTaskPane1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.styleAttribTaskPane1.CornerStyle = VbPowerPack.TaskFrameCornerStyle.Round;
            this.styleAttribTaskPane1.Dock = System.Windows.Forms.DockStyle.Left;
            this.styleAttribTaskPane1.Location = new System.Drawing.Point(0, 0);
            this.styleAttribTaskPane1.Name = "styleAttribTaskPane1";
            this.styleAttribTaskPane1.Padding = 4;
            this.styleAttribTaskPane1.Size = new System.Drawing.Size(230, 492);
            this.styleAttribTaskPane1.TabIndex = 12;

            // 
            // StyleQueryViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInputStyle);
            this.Controls.Add(this.textStyle);
            this.Controls.Add(this.cbAllStyle);
            this.Controls.Add(this.buttonQuery);
            this.Controls.Add(this.myGridLeft);
            this.Controls.Add(this.styleAttribTaskPane1);
            this.Name = "StyleQueryViewControl";
            this.Size = new System.Drawing.Size(740, 492);
            this.Load += new System.EventHandler(this.StyleQueryViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myGridLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MyCheckBox cbInputStyle;
        private MyTextBox textStyle;
        private MyCheckBox cbAllStyle;
        private MyButton buttonQuery;
        private MyDataGridView myGridLeft;
        /// <summary>
        /// 属性任务窗
        /// </summary>
        private StyleAttribTaskPane styleAttribTaskPane1;
    }

}
