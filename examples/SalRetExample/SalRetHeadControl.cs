/*
 * Lays out five labelled header fields and binds each to a header-row column by name, type and
 * caption. The bill number, bill date and both stores are bound with the flag set to true, and the
 * remark with false.
 */
using System;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.UtilityLibrary;

namespace SalRetExample
{
    /// <summary>
    /// 销售退货单表头(示例)：单号、单据日期、退货店仓、收货店仓、备注
    /// </summary>
    public class SalRetHeadControl : BillHeadControlBase
    {
        private MyLabel lblBillNo;
        private MyTextBox txtBillNo;
        private MyLabel lblBillDate;
        private MyDateTimePicker dtpBillDate;
        private MyLabel lblOrig;
        private MyTextBox txtOrig;
        private MyLabel lblDest;
        private MyTextBox txtDest;
        private MyLabel lblRemark;
        private MyTextBox txtRemark;

        public SalRetHeadControl()
        {
            InitializeComponent();
            BindControl(txtBillNo, "BillNo", typeof(string), true, "单号");
            BindControl(dtpBillDate, "BillDate", typeof(DateTime), true, "单据日期");
            BindControl(txtOrig, "Orig", typeof(string), true, "退货店仓");
            BindControl(txtDest, "Dest", typeof(string), true, "收货店仓");
            BindControl(txtRemark, "Remark", typeof(string), false, "备注");
        }

        /// <summary>
        /// Labels sit at x 12 and 260 and inputs at x 80 and 330, on rows y 12, 44 and 76. The
        /// remark spans 370 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBillNo = new EldaLor.UtilityLibrary.MyLabel();
            this.txtBillNo = new EldaLor.UtilityLibrary.MyTextBox();
            this.lblBillDate = new EldaLor.UtilityLibrary.MyLabel();
            this.dtpBillDate = new EldaLor.UtilityLibrary.MyDateTimePicker();
            this.lblOrig = new EldaLor.UtilityLibrary.MyLabel();
            this.txtOrig = new EldaLor.UtilityLibrary.MyTextBox();
            this.lblDest = new EldaLor.UtilityLibrary.MyLabel();
            this.txtDest = new EldaLor.UtilityLibrary.MyTextBox();
            this.lblRemark = new EldaLor.UtilityLibrary.MyLabel();
            this.txtRemark = new EldaLor.UtilityLibrary.MyTextBox();
            this.SuspendLayout();
            this.lblBillNo.AutoSize = true;
            this.lblBillNo.Location = new System.Drawing.Point(12, 16);
            this.lblBillNo.Text = "单号";
            this.txtBillNo.Location = new System.Drawing.Point(80, 12);
            this.txtBillNo.Name = "txtBillNo";
            this.txtBillNo.Size = new System.Drawing.Size(150, 21);
            this.lblBillDate.AutoSize = true;
            this.lblBillDate.Location = new System.Drawing.Point(260, 16);
            this.lblBillDate.Text = "单据日期";
            this.dtpBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBillDate.Location = new System.Drawing.Point(330, 12);
            this.dtpBillDate.Name = "dtpBillDate";
            this.dtpBillDate.Size = new System.Drawing.Size(120, 21);
            this.lblOrig.AutoSize = true;
            this.lblOrig.Location = new System.Drawing.Point(12, 48);
            this.lblOrig.Text = "退货店仓";
            this.txtOrig.Location = new System.Drawing.Point(80, 44);
            this.txtOrig.Name = "txtOrig";
            this.txtOrig.Size = new System.Drawing.Size(150, 21);
            this.lblDest.AutoSize = true;
            this.lblDest.Location = new System.Drawing.Point(260, 48);
            this.lblDest.Text = "收货店仓";
            this.txtDest.Location = new System.Drawing.Point(330, 44);
            this.txtDest.Name = "txtDest";
            this.txtDest.Size = new System.Drawing.Size(120, 21);
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(12, 80);
            this.lblRemark.Text = "备注";
            this.txtRemark.Location = new System.Drawing.Point(80, 76);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(370, 21);
            this.Controls.Add(this.lblBillNo);
            this.Controls.Add(this.txtBillNo);
            this.Controls.Add(this.lblBillDate);
            this.Controls.Add(this.dtpBillDate);
            this.Controls.Add(this.lblOrig);
            this.Controls.Add(this.txtOrig);
            this.Controls.Add(this.lblDest);
            this.Controls.Add(this.txtDest);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.txtRemark);
            this.Name = "SalRetHeadControl";
            this.Size = new System.Drawing.Size(480, 110);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
