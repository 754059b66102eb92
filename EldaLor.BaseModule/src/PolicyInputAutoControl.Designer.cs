using System;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    partial class PolicyInputAutoControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.myTabControl1 = new EldaLor.UtilityLibrary.MyTabControl();
            this.tabPageVip = new System.Windows.Forms.TabPage();
            this.myListVip = new EldaLor.UtilityLibrary.MyListBox();
            this.tabPageSingle = new System.Windows.Forms.TabPage();
            this.myListSingle = new EldaLor.UtilityLibrary.MyListBox();
            this.tabPageMulti = new System.Windows.Forms.TabPage();
            this.myListMulti = new EldaLor.UtilityLibrary.MyListBox();
            this.tabPageTotal = new System.Windows.Forms.TabPage();
            this.myListTotal = new EldaLor.UtilityLibrary.MyListBox();
            this.tabPageZeng = new System.Windows.Forms.TabPage();
            this.myListZeng = new EldaLor.UtilityLibrary.MyListBox();
            this.myPanel1 = new EldaLor.UtilityLibrary.MyPanel();
            this.myPickerSmall = new EldaLor.BaseModule.MyPickerButton();
            this.myPickerBig = new EldaLor.BaseModule.MyPickerButton();
            this.myPickerNotEqual = new EldaLor.BaseModule.MyPickerButton();
            this.myButton5 = new EldaLor.UtilityLibrary.MyButton();
            this.myPickerEqual = new EldaLor.BaseModule.MyPickerButton();
            this.myButton6 = new EldaLor.UtilityLibrary.MyButton();
            this.myButton7 = new EldaLor.UtilityLibrary.MyButton();
            this.myButton8 = new EldaLor.UtilityLibrary.MyButton();
            this.myTabControl1.SuspendLayout();
            this.tabPageVip.SuspendLayout();
            this.tabPageSingle.SuspendLayout();
            this.tabPageMulti.SuspendLayout();
            this.tabPageTotal.SuspendLayout();
            this.tabPageZeng.SuspendLayout();
            this.myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTabControl1
            // 
            this.myTabControl1.Controls.Add(this.tabPageVip);
            this.myTabControl1.Controls.Add(this.tabPageSingle);
            this.myTabControl1.Controls.Add(this.tabPageMulti);
            this.myTabControl1.Controls.Add(this.tabPageTotal);
            this.myTabControl1.Controls.Add(this.tabPageZeng);
            this.myTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTabControl1.Location = new System.Drawing.Point(0, 0);
            this.myTabControl1.Name = "myTabControl1";
            this.myTabControl1.SelectedIndex = 0;
            this.myTabControl1.Size = new System.Drawing.Size(198, 326);
            this.myTabControl1.TabIndex = 0;
            // 
            // tabPageVip
            // 
            this.tabPageVip.Controls.Add(this.myListVip);
            this.tabPageVip.Location = new System.Drawing.Point(4, 21);
            this.tabPageVip.Name = "tabPageVip";
            this.tabPageVip.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVip.Size = new System.Drawing.Size(190, 301);
            this.tabPageVip.TabIndex = 0;
            this.tabPageVip.Text = "VIP";
            this.tabPageVip.UseVisualStyleBackColor = true;
            // 
            // myListVip
            // 
            this.myListVip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListVip.FormattingEnabled = true;
            this.myListVip.ItemHeight = 12;
            this.myListVip.Location = new System.Drawing.Point(3, 3);
            this.myListVip.Name = "myListVip";
            this.myListVip.Size = new System.Drawing.Size(184, 292);
            this.myListVip.TabIndex = 1;
            this.myListVip.DoubleClick += new System.EventHandler(this.myListVip_DoubleClick);
            // 
            // tabPageSingle
            // 
            this.tabPageSingle.Controls.Add(this.myListSingle);
            this.tabPageSingle.Location = new System.Drawing.Point(4, 21);
            this.tabPageSingle.Name = "tabPageSingle";
            this.tabPageSingle.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSingle.Size = new System.Drawing.Size(190, 301);
            this.tabPageSingle.TabIndex = 1;
            this.tabPageSingle.Text = "单品";
            this.tabPageSingle.UseVisualStyleBackColor = true;
            // 
            // myListSingle
            // 
            this.myListSingle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListSingle.FormattingEnabled = true;
            this.myListSingle.ItemHeight = 12;
            this.myListSingle.Location = new System.Drawing.Point(3, 3);
            this.myListSingle.Name = "myListSingle";
            this.myListSingle.Size = new System.Drawing.Size(184, 292);
            this.myListSingle.TabIndex = 0;
            this.myListSingle.DoubleClick += new System.EventHandler(this.listDanpin_DoubleClick);
            // 
            // tabPageMulti
            // 
            this.tabPageMulti.Controls.Add(this.myListMulti);
            this.tabPageMulti.Location = new System.Drawing.Point(4, 21);
            this.tabPageMulti.Name = "tabPageMulti";
            this.tabPageMulti.Size = new System.Drawing.Size(190, 301);
            this.tabPageMulti.TabIndex = 2;
            this.tabPageMulti.Text = "组合";
            this.tabPageMulti.UseVisualStyleBackColor = true;
            // 
            // myListMulti
            // 
            this.myListMulti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListMulti.FormattingEnabled = true;
            this.myListMulti.ItemHeight = 12;
            this.myListMulti.Location = new System.Drawing.Point(0, 0);
            this.myListMulti.Name = "myListMulti";
            this.myListMulti.Size = new System.Drawing.Size(190, 292);
            this.myListMulti.TabIndex = 1;
            this.myListMulti.DoubleClick += new System.EventHandler(this.myListMulti_DoubleClick);
            // 
            // tabPageTotal
            // 
            this.tabPageTotal.Controls.Add(this.myListTotal);
            this.tabPageTotal.Location = new System.Drawing.Point(4, 21);
            this.tabPageTotal.Name = "tabPageTotal";
            this.tabPageTotal.Size = new System.Drawing.Size(190, 301);
            this.tabPageTotal.TabIndex = 3;
            this.tabPageTotal.Text = "整单";
            this.tabPageTotal.UseVisualStyleBackColor = true;
            // 
            // myListTotal
            // 
            this.myListTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListTotal.FormattingEnabled = true;
            this.myListTotal.ItemHeight = 12;
            this.myListTotal.Location = new System.Drawing.Point(0, 0);
            this.myListTotal.Name = "myListTotal";
            this.myListTotal.Size = new System.Drawing.Size(190, 292);
            this.myListTotal.TabIndex = 1;
            this.myListTotal.DoubleClick += new System.EventHandler(this.myListTotal_DoubleClick);
            // 
            // tabPageZeng
            // 
            this.tabPageZeng.Controls.Add(this.myListZeng);
            this.tabPageZeng.Location = new System.Drawing.Point(4, 21);
            this.tabPageZeng.Name = "tabPageZeng";
            this.tabPageZeng.Size = new System.Drawing.Size(190, 301);
            this.tabPageZeng.TabIndex = 4;
            this.tabPageZeng.Text = "赠送";
            this.tabPageZeng.UseVisualStyleBackColor = true;
            // 
            // myListZeng
            // 
            this.myListZeng.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListZeng.FormattingEnabled = true;
            this.myListZeng.ItemHeight = 12;
            this.myListZeng.Location = new System.Drawing.Point(0, 0);
            this.myListZeng.Name = "myListZeng";
            this.myListZeng.Size = new System.Drawing.Size(190, 292);
            this.myListZeng.TabIndex = 1;
            this.myListZeng.DoubleClick += new System.EventHandler(this.myListZeng_DoubleClick);
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.myPickerSmall);
            this.myPanel1.Controls.Add(this.myPickerBig);
            this.myPanel1.Controls.Add(this.myPickerNotEqual);
            this.myPanel1.Controls.Add(this.myButton5);
            this.myPanel1.Controls.Add(this.myPickerEqual);
            this.myPanel1.Controls.Add(this.myButton6);
            this.myPanel1.Controls.Add(this.myButton7);
            this.myPanel1.Controls.Add(this.myButton8);
            this.myPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myPanel1.IsShowHideButton = false;
            this.myPanel1.Location = new System.Drawing.Point(0, 326);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(198, 80);
            this.myPanel1.TabIndex = 1;
            // 
            // myPickerSmall
            // 
            this.myPickerSmall.Appearance = EldaLor.UtilityLibrary.PickerAppearance.Flat;
            this.myPickerSmall.DisplayAdapter = new EldaLor.UtilityLibrary.CheckButtonDisplayAdapter();
            this.myPickerSmall.ForeColor = System.Drawing.SystemColors.WindowText;
            this.myPickerSmall.IsAutoClose = true;
            this.myPickerSmall.IsDropSizable = true;
            this.myPickerSmall.Location = new System.Drawing.Point(162, 6);
            this.myPickerSmall.Name = "myPickerSmall";
            this.myPickerSmall.Size = new System.Drawing.Size(26, 21);
            this.myPickerSmall.TabIndex = 12;
            this.myPickerSmall.Value = new MyPickerResult();
            // 
            // myPickerBig
            // 
            this.myPickerBig.Appearance = EldaLor.UtilityLibrary.PickerAppearance.Flat;
            this.myPickerBig.DisplayAdapter = new EldaLor.UtilityLibrary.CheckButtonDisplayAdapter();
            this.myPickerBig.ForeColor = System.Drawing.SystemColors.WindowText;
            this.myPickerBig.IsAutoClose = true;
            this.myPickerBig.IsDropSizable = true;
            this.myPickerBig.Location = new System.Drawing.Point(110, 6);
            this.myPickerBig.Name = "myPickerBig";
            this.myPickerBig.Size = new System.Drawing.Size(26, 21);
            this.myPickerBig.TabIndex = 11;
            this.myPickerBig.Value = new MyPickerResult();
            // 
            // myPickerNotEqual
            // 
            this.myPickerNotEqual.Appearance = EldaLor.UtilityLibrary.PickerAppearance.Flat;
            this.myPickerNotEqual.DisplayAdapter = new EldaLor.UtilityLibrary.CheckButtonDisplayAdapter();
            this.myPickerNotEqual.ForeColor = System.Drawing.SystemColors.WindowText;
            this.myPickerNotEqual.IsAutoClose = true;
            this.myPickerNotEqual.IsDropSizable = true;
            this.myPickerNotEqual.Location = new System.Drawing.Point(62, 6);
            this.myPickerNotEqual.Name = "myPickerNotEqual";
            this.myPickerNotEqual.Size = new System.Drawing.Size(26, 21);
            this.myPickerNotEqual.TabIndex = 10;
            this.myPickerNotEqual.Value = new MyPickerResult();
            // 
            // myButton5
            // 
            this.myButton5.Location = new System.Drawing.Point(162, 46);
            this.myButton5.Name = "myButton5";
            this.myButton5.Size = new System.Drawing.Size(26, 23);
            this.myButton5.TabIndex = 8;
            this.myButton5.Text = "或";
            this.myButton5.UseVisualStyleBackColor = true;
            this.myButton5.Click += new System.EventHandler(this.myButton5_Click);
            // 
            // myPickerEqual
            // 
            this.myPickerEqual.Appearance = EldaLor.UtilityLibrary.PickerAppearance.Flat;
            this.myPickerEqual.DisplayAdapter = new EldaLor.UtilityLibrary.CheckButtonDisplayAdapter();
            this.myPickerEqual.ForeColor = System.Drawing.SystemColors.WindowText;
            this.myPickerEqual.IsAutoClose = true;
            this.myPickerEqual.IsDropSizable = true;
            this.myPickerEqual.Location = new System.Drawing.Point(13, 6);
            this.myPickerEqual.Name = "myPickerEqual";
            this.myPickerEqual.Size = new System.Drawing.Size(26, 21);
            this.myPickerEqual.TabIndex = 9;
            this.myPickerEqual.Value = new MyPickerResult();
            // 
            // myButton6
            // 
            this.myButton6.Location = new System.Drawing.Point(110, 46);
            this.myButton6.Name = "myButton6";
            this.myButton6.Size = new System.Drawing.Size(26, 23);
            this.myButton6.TabIndex = 7;
            this.myButton6.Text = "且";
            this.myButton6.UseVisualStyleBackColor = true;
            this.myButton6.Click += new System.EventHandler(this.myButton6_Click);
            // 
            // myButton7
            // 
            this.myButton7.Location = new System.Drawing.Point(62, 46);
            this.myButton7.Name = "myButton7";
            this.myButton7.Size = new System.Drawing.Size(26, 23);
            this.myButton7.TabIndex = 6;
            this.myButton7.Text = ")";
            this.myButton7.UseVisualStyleBackColor = true;
            this.myButton7.Click += new System.EventHandler(this.myButton7_Click);
            // 
            // myButton8
            // 
            this.myButton8.Location = new System.Drawing.Point(13, 46);
            this.myButton8.Name = "myButton8";
            this.myButton8.Size = new System.Drawing.Size(26, 23);
            this.myButton8.TabIndex = 5;
            this.myButton8.Text = "(";
            this.myButton8.UseVisualStyleBackColor = true;
            this.myButton8.Click += new System.EventHandler(this.myButton8_Click);
            // 
            // PolicyInputAutoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myTabControl1);
            this.Controls.Add(this.myPanel1);
            this.Name = "PolicyInputAutoControl";
            this.Size = new System.Drawing.Size(198, 406);
            this.Load += new System.EventHandler(this.UserControl1_Load);
            this.myTabControl1.ResumeLayout(false);
            this.tabPageVip.ResumeLayout(false);
            this.tabPageSingle.ResumeLayout(false);
            this.tabPageMulti.ResumeLayout(false);
            this.tabPageTotal.ResumeLayout(false);
            this.tabPageZeng.ResumeLayout(false);
            this.myPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private UtilityLibrary.MyTabControl myTabControl1;
        private TabPage tabPageVip;
        private TabPage tabPageSingle;
        private UtilityLibrary.MyPanel myPanel1;
        private UtilityLibrary.MyButton myButton5;
        private UtilityLibrary.MyButton myButton6;
        private UtilityLibrary.MyButton myButton7;
        private UtilityLibrary.MyButton myButton8;
        private TabPage tabPageMulti;
        private TabPage tabPageTotal;
        private TabPage tabPageZeng;
        private UtilityLibrary.MyListBox myListSingle;
        private MyPickerButton myPickerEqual;
        private MyPickerButton myPickerSmall;
        private MyPickerButton myPickerBig;
        private MyPickerButton myPickerNotEqual;
        private UtilityLibrary.MyListBox myListVip;
        private UtilityLibrary.MyListBox myListMulti;
        private UtilityLibrary.MyListBox myListTotal;
        private UtilityLibrary.MyListBox myListZeng;

    }
}
