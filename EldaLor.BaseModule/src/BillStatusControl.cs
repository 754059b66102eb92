/*
 * A WinForms user control that shows eight stacked status rows. Each row holds a read-only text
 * box, a disabled date picker, a disabled flat check box used as a colour swatch, and caption
 * labels. Each time the control becomes visible it raises BillStatusViewEvent, passing itself in
 * the event args. Assigning MainRow walks every nested control and copies cell values into the
 * text boxes and date pickers whose Tag names a column of the row's table. It also makes the panel
 * holding each such control visible.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class BillStatusControl : UserControl
    {
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public EldaLor.UtilityLibrary.MyPanel PanelCust1;
        public EldaLor.UtilityLibrary.MyLabel Cust1_lblMan;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust1_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust1_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust1_txtMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust1_check;
        public EldaLor.UtilityLibrary.MyLabel Cust1_chk;
        public EldaLor.UtilityLibrary.MyPanel PanelCust2;
        public EldaLor.UtilityLibrary.MyLabel Cust2_chk;
        public EldaLor.UtilityLibrary.MyCheckBox Cust2_check;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust2_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust2_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust2_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust2_lblMan;
        public EldaLor.UtilityLibrary.MyPanel PanelCust3;
        public EldaLor.UtilityLibrary.MyLabel Cust3_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust3_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust3_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust3_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust3_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust3_check;
        public EldaLor.UtilityLibrary.MyPanel PanelCust4;
        public EldaLor.UtilityLibrary.MyLabel Cust4_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust4_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust4_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust4_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust4_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust4_check;
        public EldaLor.UtilityLibrary.MyPanel PanelCust5;
        public EldaLor.UtilityLibrary.MyLabel Cust5_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust5_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust5_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust5_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust5_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust5_check;
        public EldaLor.UtilityLibrary.MyPanel PanelCust6;
        public EldaLor.UtilityLibrary.MyLabel Cust6_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust6_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust6_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust6_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust6_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust6_check;
        public EldaLor.UtilityLibrary.MyPanel PanelCust7;
        public EldaLor.UtilityLibrary.MyLabel Cust7_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust7_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust7_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust7_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust7_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust7_check;
        public EldaLor.UtilityLibrary.MyPanel PanelCust8;
        public EldaLor.UtilityLibrary.MyLabel Cust8_chk;
        public EldaLor.UtilityLibrary.MyDateTimePicker Cust8_dtcDate;
        public EldaLor.UtilityLibrary.MyLabel Cust8_lblDate;
        public EldaLor.UtilityLibrary.MyTextBox Cust8_txtMan;
        public EldaLor.UtilityLibrary.MyLabel Cust8_lblMan;
        public EldaLor.UtilityLibrary.MyCheckBox Cust8_check;
        private EldaLor.UtilityLibrary.MyLabel myLabel1;
        private EldaLor.UtilityLibrary.MyLabel myLabel2;
        private EldaLor.UtilityLibrary.MyLabel myLabel3;
        private EldaLor.UtilityLibrary.MyLabel myLabel4;
        private EldaLor.UtilityLibrary.MyLabel myLabel5;
        private EldaLor.UtilityLibrary.MyLabel myLabel6;
        private EldaLor.UtilityLibrary.MyLabel myLabel7;

        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the eight 445x30 panels inside the flow panel, at y = 3 + 36·(n−1), giving 3, 39,
        /// 75 … 255. Panels one to seven end with a 3-pixel bottom-docked label acting as a
        /// divider. Every date picker starts with CustomFormat " " under the Custom format, so it
        /// shows blank until setRow gives it a date.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.PanelCust1 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust1_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust1_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.Cust1_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust1_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust1_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust1_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.PanelCust2 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel2 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust2_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust2_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.Cust2_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust2_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust2_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust2_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.PanelCust3 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel3 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust3_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust3_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust3_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust3_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust3_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust3_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.PanelCust4 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel4 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust4_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust4_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust4_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust4_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust4_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust4_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.PanelCust5 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel5 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust5_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust5_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust5_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust5_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust5_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust5_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.PanelCust6 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel6 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust6_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust6_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust6_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust6_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust6_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust6_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.PanelCust7 = new EldaLor.UtilityLibrary.MyPanel();
            this.myLabel7 = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust7_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust7_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust7_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust7_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust7_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust7_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.PanelCust8 = new EldaLor.UtilityLibrary.MyPanel();
            this.Cust8_chk = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust8_dtcDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.Cust8_lblDate = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust8_txtMan = new EldaLor.UtilityLibrary.MyTextBox();
            this.Cust8_lblMan = new EldaLor.UtilityLibrary.MyLabel();
            this.Cust8_check = new EldaLor.UtilityLibrary.MyCheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.PanelCust1.SuspendLayout();
            this.PanelCust2.SuspendLayout();
            this.PanelCust3.SuspendLayout();
            this.PanelCust4.SuspendLayout();
            this.PanelCust5.SuspendLayout();
            this.PanelCust6.SuspendLayout();
            this.PanelCust7.SuspendLayout();
            this.PanelCust8.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.PanelCust1);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust2);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust3);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust4);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust5);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust6);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust7);
            this.flowLayoutPanel1.Controls.Add(this.PanelCust8);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(448, 296);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // PanelCust1
            // 
            this.PanelCust1.Controls.Add(this.myLabel1);
            this.PanelCust1.Controls.Add(this.Cust1_chk);
            this.PanelCust1.Controls.Add(this.Cust1_check);
            this.PanelCust1.Controls.Add(this.Cust1_dtcDate);
            this.PanelCust1.Controls.Add(this.Cust1_lblDate);
            this.PanelCust1.Controls.Add(this.Cust1_txtMan);
            this.PanelCust1.Controls.Add(this.Cust1_lblMan);
            this.PanelCust1.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.PanelCust1.IsShowHideButton = false;
            this.PanelCust1.Location = new System.Drawing.Point(3, 3);
            this.PanelCust1.Name = "PanelCust1";
            this.PanelCust1.Size = new System.Drawing.Size(445, 30);
            this.PanelCust1.TabIndex = 0;
            // 
            // myLabel1
            // 
            this.myLabel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel1.Location = new System.Drawing.Point(0, 27);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(445, 3);
            this.myLabel1.TabIndex = 8;
            // 
            // Cust1_chk
            // 
            this.Cust1_chk.AutoSize = true;
            this.Cust1_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust1_chk.Location = new System.Drawing.Point(29, 8);
            this.Cust1_chk.Name = "Cust1_chk";
            this.Cust1_chk.Size = new System.Drawing.Size(41, 12);
            this.Cust1_chk.TabIndex = 7;
            this.Cust1_chk.Text = "已创建";
            // 
            // Cust1_check
            // 
            this.Cust1_check.AutoSize = true;
            this.Cust1_check.BackColor = System.Drawing.Color.DimGray;
            this.Cust1_check.Enabled = false;
            this.Cust1_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust1_check.Location = new System.Drawing.Point(12, 7);
            this.Cust1_check.Name = "Cust1_check";
            this.Cust1_check.Size = new System.Drawing.Size(12, 11);
            this.Cust1_check.TabIndex = 6;
            this.Cust1_check.UseVisualStyleBackColor = false;
            // 
            // Cust1_dtcDate
            // 
            this.Cust1_dtcDate.CustomFormat = " ";
            this.Cust1_dtcDate.Enabled = false;
            this.Cust1_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust1_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust1_dtcDate.Name = "Cust1_dtcDate";
            this.Cust1_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust1_dtcDate.TabIndex = 5;
            // 
            // Cust1_lblDate
            // 
            this.Cust1_lblDate.AutoSize = true;
            this.Cust1_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust1_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust1_lblDate.Name = "Cust1_lblDate";
            this.Cust1_lblDate.Size = new System.Drawing.Size(65, 12);
            this.Cust1_lblDate.TabIndex = 4;
            this.Cust1_lblDate.Text = "创建日期：";
            // 
            // Cust1_txtMan
            // 
            this.Cust1_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust1_txtMan.IsUsedEnterNext = false;
            this.Cust1_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust1_txtMan.Name = "Cust1_txtMan";
            this.Cust1_txtMan.ReadOnly = true;
            this.Cust1_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust1_txtMan.TabIndex = 3;
            // 
            // Cust1_lblMan
            // 
            this.Cust1_lblMan.AutoSize = true;
            this.Cust1_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust1_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust1_lblMan.Name = "Cust1_lblMan";
            this.Cust1_lblMan.Size = new System.Drawing.Size(53, 12);
            this.Cust1_lblMan.TabIndex = 2;
            this.Cust1_lblMan.Text = "创建人：";
            // 
            // PanelCust2
            // 
            this.PanelCust2.Controls.Add(this.myLabel2);
            this.PanelCust2.Controls.Add(this.Cust2_chk);
            this.PanelCust2.Controls.Add(this.Cust2_check);
            this.PanelCust2.Controls.Add(this.Cust2_dtcDate);
            this.PanelCust2.Controls.Add(this.Cust2_lblDate);
            this.PanelCust2.Controls.Add(this.Cust2_txtMan);
            this.PanelCust2.Controls.Add(this.Cust2_lblMan);
            this.PanelCust2.ForeColor = System.Drawing.Color.DarkGoldenrod;
            this.PanelCust2.IsShowHideButton = false;
            this.PanelCust2.Location = new System.Drawing.Point(3, 39);
            this.PanelCust2.Name = "PanelCust2";
            this.PanelCust2.Size = new System.Drawing.Size(445, 30);
            this.PanelCust2.TabIndex = 8;
            // 
            // myLabel2
            // 
            this.myLabel2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel2.Location = new System.Drawing.Point(0, 27);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(445, 3);
            this.myLabel2.TabIndex = 9;
            // 
            // Cust2_chk
            // 
            this.Cust2_chk.AutoSize = true;
            this.Cust2_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust2_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust2_chk.Name = "Cust2_chk";
            this.Cust2_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust2_chk.TabIndex = 8;
            this.Cust2_chk.Text = "Cust2";
            // 
            // Cust2_check
            // 
            this.Cust2_check.AutoSize = true;
            this.Cust2_check.BackColor = System.Drawing.Color.DarkGoldenrod;
            this.Cust2_check.Enabled = false;
            this.Cust2_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust2_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust2_check.Location = new System.Drawing.Point(12, 8);
            this.Cust2_check.Name = "Cust2_check";
            this.Cust2_check.Size = new System.Drawing.Size(12, 11);
            this.Cust2_check.TabIndex = 6;
            this.Cust2_check.UseVisualStyleBackColor = false;
            // 
            // Cust2_dtcDate
            // 
            this.Cust2_dtcDate.CustomFormat = " ";
            this.Cust2_dtcDate.Enabled = false;
            this.Cust2_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust2_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust2_dtcDate.Name = "Cust2_dtcDate";
            this.Cust2_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust2_dtcDate.TabIndex = 5;
            // 
            // Cust2_lblDate
            // 
            this.Cust2_lblDate.AutoSize = true;
            this.Cust2_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust2_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust2_lblDate.Name = "Cust2_lblDate";
            this.Cust2_lblDate.Size = new System.Drawing.Size(65, 12);
            this.Cust2_lblDate.TabIndex = 4;
            this.Cust2_lblDate.Text = "修改日期：";
            // 
            // Cust2_txtMan
            // 
            this.Cust2_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust2_txtMan.IsUsedEnterNext = false;
            this.Cust2_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust2_txtMan.Name = "Cust2_txtMan";
            this.Cust2_txtMan.ReadOnly = true;
            this.Cust2_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust2_txtMan.TabIndex = 3;
            // 
            // Cust2_lblMan
            // 
            this.Cust2_lblMan.AutoSize = true;
            this.Cust2_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust2_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust2_lblMan.Name = "Cust2_lblMan";
            this.Cust2_lblMan.Size = new System.Drawing.Size(53, 12);
            this.Cust2_lblMan.TabIndex = 2;
            this.Cust2_lblMan.Text = "修改人：";
            // 
            // PanelCust3
            // 
            this.PanelCust3.Controls.Add(this.myLabel3);
            this.PanelCust3.Controls.Add(this.Cust3_chk);
            this.PanelCust3.Controls.Add(this.Cust3_dtcDate);
            this.PanelCust3.Controls.Add(this.Cust3_lblDate);
            this.PanelCust3.Controls.Add(this.Cust3_txtMan);
            this.PanelCust3.Controls.Add(this.Cust3_lblMan);
            this.PanelCust3.Controls.Add(this.Cust3_check);
            this.PanelCust3.ForeColor = System.Drawing.Color.Teal;
            this.PanelCust3.IsShowHideButton = false;
            this.PanelCust3.Location = new System.Drawing.Point(3, 75);
            this.PanelCust3.Name = "PanelCust3";
            this.PanelCust3.Size = new System.Drawing.Size(445, 30);
            this.PanelCust3.TabIndex = 9;
            // 
            // myLabel3
            // 
            this.myLabel3.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel3.Location = new System.Drawing.Point(0, 27);
            this.myLabel3.Name = "myLabel3";
            this.myLabel3.Size = new System.Drawing.Size(445, 3);
            this.myLabel3.TabIndex = 9;
            // 
            // Cust3_chk
            // 
            this.Cust3_chk.AutoSize = true;
            this.Cust3_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust3_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust3_chk.Name = "Cust3_chk";
            this.Cust3_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust3_chk.TabIndex = 8;
            this.Cust3_chk.Text = "Cust3";
            // 
            // Cust3_dtcDate
            // 
            this.Cust3_dtcDate.CustomFormat = " ";
            this.Cust3_dtcDate.Enabled = false;
            this.Cust3_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust3_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust3_dtcDate.Name = "Cust3_dtcDate";
            this.Cust3_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust3_dtcDate.TabIndex = 5;
            // 
            // Cust3_lblDate
            // 
            this.Cust3_lblDate.AutoSize = true;
            this.Cust3_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust3_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust3_lblDate.Name = "Cust3_lblDate";
            this.Cust3_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust3_lblDate.TabIndex = 4;
            this.Cust3_lblDate.Text = "Date：";
            // 
            // Cust3_txtMan
            // 
            this.Cust3_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust3_txtMan.IsUsedEnterNext = false;
            this.Cust3_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust3_txtMan.Name = "Cust3_txtMan";
            this.Cust3_txtMan.ReadOnly = true;
            this.Cust3_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust3_txtMan.TabIndex = 3;
            // 
            // Cust3_lblMan
            // 
            this.Cust3_lblMan.AutoSize = true;
            this.Cust3_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust3_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust3_lblMan.Name = "Cust3_lblMan";
            this.Cust3_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust3_lblMan.TabIndex = 2;
            this.Cust3_lblMan.Text = "Man：";
            // 
            // Cust3_check
            // 
            this.Cust3_check.AutoSize = true;
            this.Cust3_check.BackColor = System.Drawing.Color.Teal;
            this.Cust3_check.Enabled = false;
            this.Cust3_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust3_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust3_check.Location = new System.Drawing.Point(12, 7);
            this.Cust3_check.Name = "Cust3_check";
            this.Cust3_check.Size = new System.Drawing.Size(12, 11);
            this.Cust3_check.TabIndex = 1;
            this.Cust3_check.UseVisualStyleBackColor = false;
            // 
            // PanelCust4
            // 
            this.PanelCust4.Controls.Add(this.myLabel4);
            this.PanelCust4.Controls.Add(this.Cust4_chk);
            this.PanelCust4.Controls.Add(this.Cust4_dtcDate);
            this.PanelCust4.Controls.Add(this.Cust4_lblDate);
            this.PanelCust4.Controls.Add(this.Cust4_txtMan);
            this.PanelCust4.Controls.Add(this.Cust4_lblMan);
            this.PanelCust4.Controls.Add(this.Cust4_check);
            this.PanelCust4.ForeColor = System.Drawing.Color.Navy;
            this.PanelCust4.IsShowHideButton = false;
            this.PanelCust4.Location = new System.Drawing.Point(3, 111);
            this.PanelCust4.Name = "PanelCust4";
            this.PanelCust4.Size = new System.Drawing.Size(445, 30);
            this.PanelCust4.TabIndex = 10;
            // 
            // myLabel4
            // 
            this.myLabel4.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel4.Location = new System.Drawing.Point(0, 27);
            this.myLabel4.Name = "myLabel4";
            this.myLabel4.Size = new System.Drawing.Size(445, 3);
            this.myLabel4.TabIndex = 9;
            // 
            // Cust4_chk
            // 
            this.Cust4_chk.AutoSize = true;
            this.Cust4_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust4_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust4_chk.Name = "Cust4_chk";
            this.Cust4_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust4_chk.TabIndex = 8;
            this.Cust4_chk.Text = "Cust4";
            // 
            // Cust4_dtcDate
            // 
            this.Cust4_dtcDate.CustomFormat = " ";
            this.Cust4_dtcDate.Enabled = false;
            this.Cust4_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust4_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust4_dtcDate.Name = "Cust4_dtcDate";
            this.Cust4_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust4_dtcDate.TabIndex = 5;
            // 
            // Cust4_lblDate
            // 
            this.Cust4_lblDate.AutoSize = true;
            this.Cust4_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust4_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust4_lblDate.Name = "Cust4_lblDate";
            this.Cust4_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust4_lblDate.TabIndex = 4;
            this.Cust4_lblDate.Text = "Date：";
            // 
            // Cust4_txtMan
            // 
            this.Cust4_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust4_txtMan.IsUsedEnterNext = false;
            this.Cust4_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust4_txtMan.Name = "Cust4_txtMan";
            this.Cust4_txtMan.ReadOnly = true;
            this.Cust4_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust4_txtMan.TabIndex = 3;
            // 
            // Cust4_lblMan
            // 
            this.Cust4_lblMan.AutoSize = true;
            this.Cust4_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust4_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust4_lblMan.Name = "Cust4_lblMan";
            this.Cust4_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust4_lblMan.TabIndex = 2;
            this.Cust4_lblMan.Text = "Man：";
            // 
            // Cust4_check
            // 
            this.Cust4_check.AutoSize = true;
            this.Cust4_check.BackColor = System.Drawing.Color.Navy;
            this.Cust4_check.Enabled = false;
            this.Cust4_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust4_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust4_check.Location = new System.Drawing.Point(12, 7);
            this.Cust4_check.Name = "Cust4_check";
            this.Cust4_check.Size = new System.Drawing.Size(12, 11);
            this.Cust4_check.TabIndex = 1;
            this.Cust4_check.UseVisualStyleBackColor = false;
            // 
            // PanelCust5
            // 
            this.PanelCust5.Controls.Add(this.myLabel5);
            this.PanelCust5.Controls.Add(this.Cust5_chk);
            this.PanelCust5.Controls.Add(this.Cust5_dtcDate);
            this.PanelCust5.Controls.Add(this.Cust5_lblDate);
            this.PanelCust5.Controls.Add(this.Cust5_txtMan);
            this.PanelCust5.Controls.Add(this.Cust5_lblMan);
            this.PanelCust5.Controls.Add(this.Cust5_check);
            this.PanelCust5.ForeColor = System.Drawing.Color.Purple;
            this.PanelCust5.IsShowHideButton = false;
            this.PanelCust5.Location = new System.Drawing.Point(3, 147);
            this.PanelCust5.Name = "PanelCust5";
            this.PanelCust5.Size = new System.Drawing.Size(445, 30);
            this.PanelCust5.TabIndex = 11;
            // 
            // myLabel5
            // 
            this.myLabel5.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel5.Location = new System.Drawing.Point(0, 27);
            this.myLabel5.Name = "myLabel5";
            this.myLabel5.Size = new System.Drawing.Size(445, 3);
            this.myLabel5.TabIndex = 9;
            // 
            // Cust5_chk
            // 
            this.Cust5_chk.AutoSize = true;
            this.Cust5_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust5_chk.Location = new System.Drawing.Point(29, 8);
            this.Cust5_chk.Name = "Cust5_chk";
            this.Cust5_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust5_chk.TabIndex = 8;
            this.Cust5_chk.Text = "Cust5";
            // 
            // Cust5_dtcDate
            // 
            this.Cust5_dtcDate.CustomFormat = " ";
            this.Cust5_dtcDate.Enabled = false;
            this.Cust5_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust5_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust5_dtcDate.Name = "Cust5_dtcDate";
            this.Cust5_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust5_dtcDate.TabIndex = 5;
            // 
            // Cust5_lblDate
            // 
            this.Cust5_lblDate.AutoSize = true;
            this.Cust5_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust5_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust5_lblDate.Name = "Cust5_lblDate";
            this.Cust5_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust5_lblDate.TabIndex = 4;
            this.Cust5_lblDate.Text = "Date：";
            // 
            // Cust5_txtMan
            // 
            this.Cust5_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust5_txtMan.IsUsedEnterNext = false;
            this.Cust5_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust5_txtMan.Name = "Cust5_txtMan";
            this.Cust5_txtMan.ReadOnly = true;
            this.Cust5_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust5_txtMan.TabIndex = 3;
            // 
            // Cust5_lblMan
            // 
            this.Cust5_lblMan.AutoSize = true;
            this.Cust5_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust5_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust5_lblMan.Name = "Cust5_lblMan";
            this.Cust5_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust5_lblMan.TabIndex = 2;
            this.Cust5_lblMan.Text = "Man：";
            // 
            // Cust5_check
            // 
            this.Cust5_check.AutoSize = true;
            this.Cust5_check.BackColor = System.Drawing.Color.Purple;
            this.Cust5_check.Enabled = false;
            this.Cust5_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust5_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust5_check.Location = new System.Drawing.Point(12, 7);
            this.Cust5_check.Name = "Cust5_check";
            this.Cust5_check.Size = new System.Drawing.Size(12, 11);
            this.Cust5_check.TabIndex = 1;
            this.Cust5_check.UseVisualStyleBackColor = false;
            // 
            // PanelCust6
            // 
            this.PanelCust6.Controls.Add(this.myLabel6);
            this.PanelCust6.Controls.Add(this.Cust6_chk);
            this.PanelCust6.Controls.Add(this.Cust6_dtcDate);
            this.PanelCust6.Controls.Add(this.Cust6_lblDate);
            this.PanelCust6.Controls.Add(this.Cust6_txtMan);
            this.PanelCust6.Controls.Add(this.Cust6_lblMan);
            this.PanelCust6.Controls.Add(this.Cust6_check);
            this.PanelCust6.ForeColor = System.Drawing.Color.Red;
            this.PanelCust6.IsShowHideButton = false;
            this.PanelCust6.Location = new System.Drawing.Point(3, 183);
            this.PanelCust6.Name = "PanelCust6";
            this.PanelCust6.Size = new System.Drawing.Size(445, 30);
            this.PanelCust6.TabIndex = 12;
            // 
            // myLabel6
            // 
            this.myLabel6.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel6.Location = new System.Drawing.Point(0, 27);
            this.myLabel6.Name = "myLabel6";
            this.myLabel6.Size = new System.Drawing.Size(445, 3);
            this.myLabel6.TabIndex = 9;
            // 
            // Cust6_chk
            // 
            this.Cust6_chk.AutoSize = true;
            this.Cust6_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust6_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust6_chk.Name = "Cust6_chk";
            this.Cust6_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust6_chk.TabIndex = 8;
            this.Cust6_chk.Text = "Cust6";
            // 
            // Cust6_dtcDate
            // 
            this.Cust6_dtcDate.CustomFormat = " ";
            this.Cust6_dtcDate.Enabled = false;
            this.Cust6_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust6_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust6_dtcDate.Name = "Cust6_dtcDate";
            this.Cust6_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust6_dtcDate.TabIndex = 5;
            // 
            // Cust6_lblDate
            // 
            this.Cust6_lblDate.AutoSize = true;
            this.Cust6_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust6_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust6_lblDate.Name = "Cust6_lblDate";
            this.Cust6_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust6_lblDate.TabIndex = 4;
            this.Cust6_lblDate.Text = "Date：";
            // 
            // Cust6_txtMan
            // 
            this.Cust6_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust6_txtMan.IsUsedEnterNext = false;
            this.Cust6_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust6_txtMan.Name = "Cust6_txtMan";
            this.Cust6_txtMan.ReadOnly = true;
            this.Cust6_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust6_txtMan.TabIndex = 3;
            // 
            // Cust6_lblMan
            // 
            this.Cust6_lblMan.AutoSize = true;
            this.Cust6_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust6_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust6_lblMan.Name = "Cust6_lblMan";
            this.Cust6_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust6_lblMan.TabIndex = 2;
            this.Cust6_lblMan.Text = "Man：";
            // 
            // Cust6_check
            // 
            this.Cust6_check.AutoSize = true;
            this.Cust6_check.BackColor = System.Drawing.Color.Red;
            this.Cust6_check.Enabled = false;
            this.Cust6_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust6_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust6_check.Location = new System.Drawing.Point(12, 7);
            this.Cust6_check.Name = "Cust6_check";
            this.Cust6_check.Size = new System.Drawing.Size(12, 11);
            this.Cust6_check.TabIndex = 1;
            this.Cust6_check.UseVisualStyleBackColor = false;
            // 
            // PanelCust7
            // 
            this.PanelCust7.Controls.Add(this.myLabel7);
            this.PanelCust7.Controls.Add(this.Cust7_chk);
            this.PanelCust7.Controls.Add(this.Cust7_dtcDate);
            this.PanelCust7.Controls.Add(this.Cust7_lblDate);
            this.PanelCust7.Controls.Add(this.Cust7_txtMan);
            this.PanelCust7.Controls.Add(this.Cust7_lblMan);
            this.PanelCust7.Controls.Add(this.Cust7_check);
            this.PanelCust7.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.PanelCust7.IsShowHideButton = false;
            this.PanelCust7.Location = new System.Drawing.Point(3, 219);
            this.PanelCust7.Name = "PanelCust7";
            this.PanelCust7.Size = new System.Drawing.Size(445, 30);
            this.PanelCust7.TabIndex = 13;
            // 
            // myLabel7
            // 
            this.myLabel7.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.myLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.myLabel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myLabel7.Location = new System.Drawing.Point(0, 27);
            this.myLabel7.Name = "myLabel7";
            this.myLabel7.Size = new System.Drawing.Size(445, 3);
            this.myLabel7.TabIndex = 9;
            // 
            // Cust7_chk
            // 
            this.Cust7_chk.AutoSize = true;
            this.Cust7_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust7_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust7_chk.Name = "Cust7_chk";
            this.Cust7_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust7_chk.TabIndex = 8;
            this.Cust7_chk.Text = "Cust7";
            // 
            // Cust7_dtcDate
            // 
            this.Cust7_dtcDate.CustomFormat = " ";
            this.Cust7_dtcDate.Enabled = false;
            this.Cust7_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust7_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust7_dtcDate.Name = "Cust7_dtcDate";
            this.Cust7_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust7_dtcDate.TabIndex = 5;
            // 
            // Cust7_lblDate
            // 
            this.Cust7_lblDate.AutoSize = true;
            this.Cust7_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust7_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust7_lblDate.Name = "Cust7_lblDate";
            this.Cust7_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust7_lblDate.TabIndex = 4;
            this.Cust7_lblDate.Text = "Date：";
            // 
            // Cust7_txtMan
            // 
            this.Cust7_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust7_txtMan.IsUsedEnterNext = false;
            this.Cust7_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust7_txtMan.Name = "Cust7_txtMan";
            this.Cust7_txtMan.ReadOnly = true;
            this.Cust7_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust7_txtMan.TabIndex = 3;
            // 
            // Cust7_lblMan
            // 
            this.Cust7_lblMan.AutoSize = true;
            this.Cust7_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust7_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust7_lblMan.Name = "Cust7_lblMan";
            this.Cust7_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust7_lblMan.TabIndex = 2;
            this.Cust7_lblMan.Text = "Man：";
            // 
            // Cust7_check
            // 
            this.Cust7_check.AutoSize = true;
            this.Cust7_check.BackColor = System.Drawing.Color.Olive;
            this.Cust7_check.Enabled = false;
            this.Cust7_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust7_check.Location = new System.Drawing.Point(12, 7);
            this.Cust7_check.Name = "Cust7_check";
            this.Cust7_check.Size = new System.Drawing.Size(12, 11);
            this.Cust7_check.TabIndex = 1;
            this.Cust7_check.UseVisualStyleBackColor = false;
            // 
            // PanelCust8
            // 
            this.PanelCust8.Controls.Add(this.Cust8_chk);
            this.PanelCust8.Controls.Add(this.Cust8_dtcDate);
            this.PanelCust8.Controls.Add(this.Cust8_lblDate);
            this.PanelCust8.Controls.Add(this.Cust8_txtMan);
            this.PanelCust8.Controls.Add(this.Cust8_lblMan);
            this.PanelCust8.Controls.Add(this.Cust8_check);
            this.PanelCust8.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.PanelCust8.IsShowHideButton = false;
            this.PanelCust8.Location = new System.Drawing.Point(3, 255);
            this.PanelCust8.Name = "PanelCust8";
            this.PanelCust8.Size = new System.Drawing.Size(445, 30);
            this.PanelCust8.TabIndex = 14;
            // 
            // Cust8_chk
            // 
            this.Cust8_chk.AutoSize = true;
            this.Cust8_chk.ForeColor = System.Drawing.Color.DimGray;
            this.Cust8_chk.Location = new System.Drawing.Point(29, 9);
            this.Cust8_chk.Name = "Cust8_chk";
            this.Cust8_chk.Size = new System.Drawing.Size(35, 12);
            this.Cust8_chk.TabIndex = 8;
            this.Cust8_chk.Text = "Cust8";
            // 
            // Cust8_dtcDate
            // 
            this.Cust8_dtcDate.CustomFormat = " ";
            this.Cust8_dtcDate.Enabled = false;
            this.Cust8_dtcDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Cust8_dtcDate.Location = new System.Drawing.Point(322, 4);
            this.Cust8_dtcDate.Name = "Cust8_dtcDate";
            this.Cust8_dtcDate.Size = new System.Drawing.Size(109, 21);
            this.Cust8_dtcDate.TabIndex = 5;
            // 
            // Cust8_lblDate
            // 
            this.Cust8_lblDate.AutoSize = true;
            this.Cust8_lblDate.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust8_lblDate.Location = new System.Drawing.Point(251, 9);
            this.Cust8_lblDate.Name = "Cust8_lblDate";
            this.Cust8_lblDate.Size = new System.Drawing.Size(41, 12);
            this.Cust8_lblDate.TabIndex = 4;
            this.Cust8_lblDate.Text = "Date：";
            // 
            // Cust8_txtMan
            // 
            this.Cust8_txtMan.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust8_txtMan.IsUsedEnterNext = false;
            this.Cust8_txtMan.Location = new System.Drawing.Point(136, 5);
            this.Cust8_txtMan.Name = "Cust8_txtMan";
            this.Cust8_txtMan.ReadOnly = true;
            this.Cust8_txtMan.Size = new System.Drawing.Size(100, 21);
            this.Cust8_txtMan.TabIndex = 3;
            // 
            // Cust8_lblMan
            // 
            this.Cust8_lblMan.AutoSize = true;
            this.Cust8_lblMan.ForeColor = System.Drawing.Color.FromArgb(64, 0, 64);
            this.Cust8_lblMan.Location = new System.Drawing.Point(78, 9);
            this.Cust8_lblMan.Name = "Cust8_lblMan";
            this.Cust8_lblMan.Size = new System.Drawing.Size(35, 12);
            this.Cust8_lblMan.TabIndex = 2;
            this.Cust8_lblMan.Text = "Man：";
            // 
            // Cust8_check
            // 
            this.Cust8_check.AutoSize = true;
            this.Cust8_check.BackColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.Cust8_check.Enabled = false;
            this.Cust8_check.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cust8_check.ForeColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.Cust8_check.Location = new System.Drawing.Point(12, 7);
            this.Cust8_check.Name = "Cust8_check";
            this.Cust8_check.Size = new System.Drawing.Size(12, 11);
            this.Cust8_check.TabIndex = 1;
            this.Cust8_check.UseVisualStyleBackColor = false;
            // 
            // BillStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "BillStatusControl";
            this.Size = new System.Drawing.Size(456, 304);
            this.VisibleChanged += new System.EventHandler(this.BillStatusControl_VisibleChanged);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.PanelCust1.ResumeLayout(false);
            this.PanelCust1.PerformLayout();
            this.PanelCust2.ResumeLayout(false);
            this.PanelCust2.PerformLayout();
            this.PanelCust3.ResumeLayout(false);
            this.PanelCust3.PerformLayout();
            this.PanelCust4.ResumeLayout(false);
            this.PanelCust4.PerformLayout();
            this.PanelCust5.ResumeLayout(false);
            this.PanelCust5.PerformLayout();
            this.PanelCust6.ResumeLayout(false);
            this.PanelCust6.PerformLayout();
            this.PanelCust7.ResumeLayout(false);
            this.PanelCust7.PerformLayout();
            this.PanelCust8.ResumeLayout(false);
            this.PanelCust8.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raised from BillStatusControl_VisibleChanged each time the control turns visible, never
        /// when it is hidden.
        /// </summary>
        public event EventHandler<BillStatusViewEventArgs> BillStatusViewEvent;

        DataRow _mainRow = null;
        /// <summary>
        /// The setter stores any value, including null or a detached row, but fills controls only
        /// for a non-null row that is not Detached. Assigning a detached row therefore replaces the
        /// stored row while leaving the displayed values unchanged.
        /// </summary>
        public DataRow MainRow
        {
            get { return _mainRow; }
            set
            {
                _mainRow = value;
                if (value == null || _mainRow.RowState == DataRowState.Detached)
                    return;

                setRow(this, _mainRow);
            }
        }
        /// <summary>
        /// Depth-first walk: children are visited before their container is checked. Because of
        /// this, values in nested panels are filled in the same pass as direct children.
        /// </summary>
        void setRow(Control ctls, DataRow row)
        {
            for (int i = 0; i < ctls.Controls.Count; i++)
            {
                Control c = ctls.Controls[i];

                if (c.Controls.Count > 0)
                {
                    setRow(c, row);
                }

                if (c is TextBox || c is DateTimePicker)
                {
                    // An untagged text box or date picker is skipped, so it keeps whatever it
                    // showed before.
                    if (c.Tag == null) continue;

                    string tag = c.Tag.ToString();

                    // A Tag that matches no column leaves the control untouched and does not make
                    // its panel visible.
                    if (row.Table.Columns.Contains(tag))
                    {
                        if (c is TextBox)
                        {
                            (c as TextBox).Text = row[tag].ToString();
                        }
                        else if (c is DateTimePicker)
                        {
                            DateTime DtDate;

                            // The cell is parsed from its string form. A DBNull cell becomes an
                            // empty string and fails, so the picker is reset to the blank
                            // single-space format instead of keeping a stale date.
                            if (DateTime.TryParse(row[tag].ToString(), out DtDate))
                            {
                                (c as DateTimePicker).Format = DateTimePickerFormat.Long;
                                (c as DateTimePicker).CustomFormat = null;
                                (c as DateTimePicker).Value = DtDate;
                            }
                            else
                            {
                                (c as DateTimePicker).Format = DateTimePickerFormat.Custom;
                                (c as DateTimePicker).CustomFormat = " ";
                                (c as DateTimePicker).Text = "";
                            }
                        }

                        // Any matching column shows the parent panel, even when the value is empty
                        // or unparseable.
                        c.Parent.Visible = true;
                    }
                }
            }
        }


        public BillStatusControl()
        {
            InitializeComponent();
            if (DesignMode)
                return;
        }

        /// <summary>
        /// Runs on every visibility change, but acts only when the control becomes visible and not
        /// in design mode.
        /// </summary>
        private void BillStatusControl_VisibleChanged(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            if (this.Visible)
            {
                // Layout is suspended around the handler so that control changes made by
                // subscribers are batched. ResumeLayout(false) then resumes layout without forcing
                // an immediate pass.
                this.SuspendLayout();
                // Copying the delegate to a local means an unsubscribe between the null check and
                // the call cannot cause a null invocation.
                EventHandler<BillStatusViewEventArgs> handler = BillStatusViewEvent;
                if (handler != null)
                    handler(this, new BillStatusViewEventArgs(this));
                this.ResumeLayout(false);
            }
        }
    }
}
