/*
 * Uploads paid receipts for a chosen date range to up to three mall interfaces. The click handler
 * reads td_saled for the range and wraps each row in a ShangChangBill that loads its details and
 * payments. It then hands the array to SendSCLO, SendDatabase and SendFile for each checked box,
 * in that order. Each sender logs per-receipt results through AddResult and returns how many
 * receipts it got through, and the counts are joined into labelInfo. Senders report their own
 * failures through the count, so later ones still run; an exception escaping any of them ends the
 * upload in the handler's catch.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using Interface;
using pos.ClientConfig;
using pos.ClientLogic;

namespace pos.WinFacade.TryVip.PosFormsLocal
{
    /// <summary>
    /// 上传商场数据：把一段日期内已付款的小票，按设置的商场接口发给商场，与冲红时发送一张小票的方式相同：
    /// 海鼎系统接口（IsUserInterSCLO 1）、商场数据库接口（IsUserInterSCLO 2，dalritia表）、商场文件接口（IsUserInter 1）
    /// </summary>
    public class PosDataToShangChang : Form
    {
        private Label labelBegin;
        private DateTimePicker dtpBegin;
        private Label labelEnd;
        private DateTimePicker dtpEnd;
        private GroupBox groupInter;
        private CheckBox chkSCLO;
        private CheckBox chkDatabase;
        private CheckBox chkFile;
        private ListBox listResult;
        private Label labelInfo;
        private Button btnUpload;
        private Button btnClose;

        public PosDataToShangChang()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each box is enabled and checked only when its interface is configured; IsUserInterSCLO
        /// holds one value, so SCLO and database cannot both be on.
        /// </summary>
        private void PosDataToShangChang_Load(object sender, EventArgs e)
        {
            this.dtpBegin.Value = DateTime.Today;
            this.dtpEnd.Value = DateTime.Today;
            this.chkSCLO.Enabled = this.chkSCLO.Checked = XmlAppConfig.IsUserInterSCLO == 1;
            this.chkDatabase.Enabled = this.chkDatabase.Checked = XmlAppConfig.IsUserInterSCLO == 2;
            this.chkFile.Enabled = this.chkFile.Checked = XmlAppConfig.IsUserInter == 1;
            // With no interface configured, upload stays disabled for the life of the form.
            if (!this.chkSCLO.Enabled && !this.chkDatabase.Enabled && !this.chkFile.Enabled)
            {
                this.labelInfo.Text = "没有设置商场接口，不能上传。";
                this.btnUpload.Enabled = false;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            DateTime begin = this.dtpBegin.Value.Date;
            DateTime end = this.dtpEnd.Value.Date;
            if (begin > end)
            {
                MsgBoxHelper.ShowWarning("开始日期不能晚于结束日期！");
                return;
            }
            if (!this.chkSCLO.Checked && !this.chkDatabase.Checked && !this.chkFile.Checked)
            {
                MsgBoxHelper.ShowWarning("请选择要上传的商场接口！");
                return;
            }

            // The button is disabled while the work runs on the UI thread. The finally block
            // re-enables it on every exit, including the early return when there are no receipts.
            this.Cursor = Cursors.WaitCursor;
            this.btnUpload.Enabled = false;
            this.listResult.Items.Clear();
            try
            {
                // Receipts for the range are read once and shared by all checked interfaces.
                DataTable saled = new td_saledBL().GetDataRefNo(begin, end).Tables["td_saled"];
                AddResult(string.Format("{0:yyyy-MM-dd} 至 {1:yyyy-MM-dd}：已付款小票 {2} 张", begin, end, saled.Rows.Count));
                if (saled.Rows.Count == 0)
                {
                    this.labelInfo.Text = "没有需要上传的小票。";
                    return;
                }

                // Building every bill queries details and payments for all receipts before
                // anything is sent, so a query failure aborts before any interface is touched.
                ShangChangBill[] bills = new ShangChangBill[saled.Rows.Count];
                for (int i = 0; i < bills.Length; i++)
                {
                    bills[i] = new ShangChangBill(saled.Rows[i]);
                }

                // Each checked sender adds its name and count to info; the counts can differ,
                // since each interface reports only what it got through.
                string info = "";
                if (this.chkSCLO.Checked)
                {
                    info += string.Format("海鼎系统接口：{0} 张；", SendSCLO(bills));
                }
                if (this.chkDatabase.Checked)
                {
                    info += string.Format("商场数据库接口：{0} 张；", SendDatabase(bills));
                }
                if (this.chkFile.Checked)
                {
                    info += string.Format("商场文件接口：{0} 张；", SendFile(bills));
                }
                this.labelInfo.Text = "共 " + bills.Length + " 张，已上传 " + info.TrimEnd('；');
                AddResult(this.labelInfo.Text);
            }
            catch (Exception ex)
            {
                // Reached only by exceptions that escape the queries or a sender; any later
                // senders are skipped.
                this.labelInfo.Text = "上传失败：" + ex.Message;
                AddResult(this.labelInfo.Text);
            }
            finally
            {
                this.btnUpload.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Scrolls to the newest line and repaints at once, since the upload blocks the message
        /// loop.
        /// </summary>
        private void AddResult(string text)
        {
            this.listResult.Items.Add(text);
            this.listResult.TopIndex = this.listResult.Items.Count - 1;
            this.listResult.Update();
        }

        #region 海鼎系统接口

        /// <summary>
        /// 逐张发送：商品明细、付款、完成；出错即停止（主机多半不通），返回发送完成的张数
        /// </summary>
        private int SendSCLO(ShangChangBill[] bills)
        {
            // 付款方式基础资料只同步一次，全部成功后清除InitPayTypeSCLO
            if (XmlAppConfig.InitPayTypeSCLO)
            {
                // Every row of tc_payway is sent as a payment type, using its payway code and
                // describ text.
                DataTable payType = new tc_paywayBL().GetDataAll().Tables["tc_payway"];
                foreach (DataRow dr in payType.Rows)
                {
                    // A true return from SCLOHelper is handled as a failure here and in every send
                    // below. The first failure ends the sync and returns 0, leaving
                    // InitPayTypeSCLO set so the next upload retries all types.
                    if (SCLOHelper.SendPaymentType(Convert.ToString(dr["payway"]), Convert.ToString(dr["describ"])))
                    {
                        AddResult("付款方式基础资料同步海鼎系统出错：" + SCLOHelper.LastError);
                        return 0;
                    }
                }
                XmlAppConfig.InitPayTypeSCLO = false;
            }

            int sent = 0;
            foreach (ShangChangBill bill in bills)
            {
                foreach (DataRow dr in bill.Details.Rows)
                {
                    // Lines with zero fprice, or with zero net after the receipt discount, are not
                    // sent.
                    if (ShangChangBill.Num(dr["fprice"]) == 0) continue;
                    // Example: amount 180 and TicketDisc 10 send 170 as the line amount, with qty
                    // and fprice unchanged.
                    double net = ShangChangBill.Num(dr["amount"]) - ShangChangBill.Num(dr["TicketDisc"]);
                    if (net == 0) continue;
                    if (SCLOHelper.SendRetail(bill.RefNo, Convert.ToString(dr["sku"]), ShangChangBill.Num(dr["qty"]),
                        ShangChangBill.Num(dr["fprice"]), net, 0))
                    {
                        // Stops the whole batch. Items already sent for this receipt are not
                        // withdrawn, and later receipts are not attempted.
                        return StopSCLO(bill, "零售商品", sent);
                    }
                }
                foreach (DataRow dr in bill.Payments.Rows)
                {
                    if (SCLOHelper.SendPayment(bill.RefNo, Convert.ToString(dr["payway"]), "", ShangChangBill.Num(dr["paynum"])))
                    {
                        return StopSCLO(bill, "零售付款", sent);
                    }
                }
                if (SCLOHelper.SendFinish(bill.RefNo, bill.OpDate.ToString("yyyy-MM-dd HH:mm:ss"), ""))
                {
                    return StopSCLO(bill, "零售完成", sent);
                }
                sent++;
                AddResult(string.Format("[{0}] 海鼎系统接口：已发送", bill.RefNo));
            }
            return sent;
        }

        /// <summary>
        /// Logs the failing step with SCLOHelper.LastError and returns the number of receipts
        /// finished before this one.
        /// </summary>
        private int StopSCLO(ShangChangBill bill, string step, int sent)
        {
            AddResult(string.Format("[{0}]{1}信息同步海鼎系统出错，停止发送：{2}", bill.RefNo, step, SCLOHelper.LastError));
            return sent;
        }

        #endregion

        #region 商场数据库接口

        /// <summary>
        /// 每张小票在商场数据库的dalritia表写一行汇总，全部在一个事务中；返回写入的张数
        /// </summary>
        private int SendDatabase(ShangChangBill[] bills)
        {
            // Without a connection string nothing is written, and the interface reports 0.
            if (string.IsNullOrEmpty(XmlAppConfig.MallOdbcConnection))
            {
                AddResult("商场数据库接口：没有设置连接串（MallOdbcConnection）");
                return 0;
            }
            try
            {
                using (OdbcConnection con = new OdbcConnection(XmlAppConfig.MallOdbcConnection))
                {
                    con.Open();
                    // All receipts share one transaction. If any insert fails, disposing it
                    // uncommitted rolls back every row, so the count is all or nothing.
                    using (OdbcTransaction tran = con.BeginTransaction())
                    {
                        foreach (ShangChangBill bill in bills)
                        {
                            // ODBC binds ? markers by position, so parameters must be added in
                            // column order; their names are not used.
                            using (OdbcCommand cmd = new OdbcCommand(
                                "insert into dalritia(TranDateTime,PayAmt,Cash,Card,Other,Coupon,DisAmt) Values(?,?,?,?,?,?,?)", con, tran))
                            {
                                // DalritiaSums returns PayAmt, Cash, Card, Other, Coupon and
                                // DisAmt in that order, matching the columns after TranDateTime.
                                double[] sums = bill.DalritiaSums();
                                cmd.Parameters.Add("TranDateTime", OdbcType.VarChar, 19).Value = bill.OpDate.ToString("yyyy-MM-dd HH:mm:ss");
                                for (int i = 0; i < sums.Length; i++)
                                {
                                    cmd.Parameters.Add("p" + i, OdbcType.Double).Value = sums[i];
                                }
                                cmd.ExecuteNonQuery();
                            }
                            // These lines are logged before the commit, so after a rollback they
                            // stay in the list even though nothing was kept.
                            AddResult(string.Format("[{0}] 商场数据库接口：已写入", bill.RefNo));
                        }
                        tran.Commit();
                    }
                }
                return bills.Length;
            }
            catch (Exception ex)
            {
                AddResult("商品传输数据失败，已撤销：" + ex.Message);
                return 0;
            }
        }

        #endregion

        #region 商场文件接口

        /// <summary>
        /// 每张小票在ClientPath下当天（按op_date）的yyyyMMdd.txt追加一行；返回写入的张数
        /// </summary>
        private int SendFile(ShangChangBill[] bills)
        {
            // Receipts appended before a failure stay in their files and are counted.
            int sent = 0;
            try
            {
                if (!Directory.Exists(XmlAppConfig.ClientPath))
                    Directory.CreateDirectory(XmlAppConfig.ClientPath);
                foreach (ShangChangBill bill in bills)
                {
                    // The file name comes from the receipt's OpDate rather than the upload range,
                    // so a range of several days writes several files.
                    string file = Path.Combine(XmlAppConfig.ClientPath, bill.OpDate.ToString("yyyyMMdd") + ".txt");
                    // The file is opened in append mode, so uploading the same range twice writes
                    // each receipt's line twice.
                    using (StreamWriter sw = new StreamWriter(file, true))
                    {
                        sw.WriteLine(bill.FileRow());
                    }
                    sent++;
                    AddResult(string.Format("[{0}] 商场文件接口：{1}", bill.RefNo, Path.GetFileName(file)));
                }
            }
            catch (Exception ex)
            {
                AddResult("生成商场接口文件失败！" + ex.Message);
            }
            return sent;
        }

        #endregion

        private void InitializeComponent()
        {
            this.labelBegin = new Label();
            this.dtpBegin = new DateTimePicker();
            this.labelEnd = new Label();
            this.dtpEnd = new DateTimePicker();
            this.groupInter = new GroupBox();
            this.chkSCLO = new CheckBox();
            this.chkDatabase = new CheckBox();
            this.chkFile = new CheckBox();
            this.listResult = new ListBox();
            this.labelInfo = new Label();
            this.btnUpload = new Button();
            this.btnClose = new Button();
            this.groupInter.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelBegin
            // 
            this.labelBegin.Location = new Point(15, 18);
            this.labelBegin.Size = new Size(65, 20);
            this.labelBegin.Text = "开始日期：";
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy-MM-dd";
            this.dtpBegin.Format = DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new Point(80, 15);
            this.dtpBegin.Size = new Size(110, 21);
            // 
            // labelEnd
            // 
            this.labelEnd.Location = new Point(215, 18);
            this.labelEnd.Size = new Size(65, 20);
            this.labelEnd.Text = "结束日期：";
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy-MM-dd";
            this.dtpEnd.Format = DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new Point(280, 15);
            this.dtpEnd.Size = new Size(110, 21);
            // 
            // chkSCLO
            // 
            this.chkSCLO.Location = new Point(15, 20);
            this.chkSCLO.Size = new Size(110, 20);
            this.chkSCLO.Text = "海鼎系统接口";
            // 
            // chkDatabase
            // 
            this.chkDatabase.Location = new Point(130, 20);
            this.chkDatabase.Size = new Size(120, 20);
            this.chkDatabase.Text = "商场数据库接口";
            // 
            // chkFile
            // 
            this.chkFile.Location = new Point(255, 20);
            this.chkFile.Size = new Size(110, 20);
            this.chkFile.Text = "商场文件接口";
            // 
            // groupInter
            // 
            this.groupInter.Controls.AddRange(new Control[] { this.chkSCLO, this.chkDatabase, this.chkFile });
            this.groupInter.Location = new Point(15, 45);
            this.groupInter.Size = new Size(375, 50);
            this.groupInter.Text = "商场接口";
            // 
            // listResult
            // 
            this.listResult.HorizontalScrollbar = true;
            this.listResult.Location = new Point(15, 105);
            this.listResult.Size = new Size(375, 160);
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new Point(15, 272);
            this.labelInfo.Size = new Size(375, 36);
            this.labelInfo.Text = "选择日期后按“上传”，把这段日期已付款的小票发给商场。";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new Point(220, 315);
            this.btnUpload.Size = new Size(80, 26);
            this.btnUpload.Text = "上传(&U)";
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(310, 315);
            this.btnClose.Size = new Size(80, 26);
            this.btnClose.Text = "关闭(&C)";
            // 
            // PosDataToShangChang
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(405, 355);
            this.Controls.AddRange(new Control[] { this.labelBegin, this.dtpBegin, this.labelEnd, this.dtpEnd,
                this.groupInter, this.listResult, this.labelInfo, this.btnUpload, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "上传商场数据";
            this.Load += new EventHandler(this.PosDataToShangChang_Load);
            this.groupInter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 一张已付款小票及其明细、付款，按冲红时的规则算出各接口要的数
        /// </summary>
        private class ShangChangBill
        {
            public readonly string RefNo;
            public readonly DateTime OpDate;
            public readonly DataTable Details;
            public readonly DataTable Payments;

            public ShangChangBill(DataRow saled)
            {
                this.RefNo = Convert.ToString(saled["ref_no"]);
                DateTime opDate;
                // op_date is parsed with invariant culture, then post_date; if neither parses, the
                // current time is used.
                if (!DateTime.TryParse(Convert.ToString(saled["op_date"]), CultureInfo.InvariantCulture, DateTimeStyles.None, out opDate)
                    && !DateTime.TryParse(Convert.ToString(saled["post_date"]), CultureInfo.InvariantCulture, DateTimeStyles.None, out opDate))
                {
                    opDate = DateTime.Now;
                }
                this.OpDate = opDate;
                this.Details = new td_saled_dtBL().GetRetailData(this.RefNo).Tables["td_saled_dt"];
                this.Payments = new td_saled_dt1BL().GetPayWay(this.RefNo).Tables["td_saled_dt1"];
            }

            public static double Num(object value)
            {
                return value == null || value == DBNull.Value || Convert.ToString(value).Length == 0 ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// 明细金额减整单折扣之和
            /// </summary>
            public double NetAmount()
            {
                // Sums amount minus TicketDisc over all lines, including the zero-price lines that
                // SendSCLO skips.
                double net = 0;
                foreach (DataRow dr in this.Details.Rows)
                {
                    net += Num(dr["amount"]) - Num(dr["TicketDisc"]);
                }
                return net;
            }

            /// <summary>
            /// dalritia的PayAmt, Cash, Card, Other, Coupon, DisAmt：付款方式1为现金，2、3为卡，5为购物券，其他（含非数字的）为其他
            /// </summary>
            public double[] DalritiaSums()
            {
                double disAmt = 0, cash = 0, card = 0, other = 0, coupon = 0;
                foreach (DataRow dr in this.Details.Rows)
                {
                    // The discount per line is list value minus amount plus receipt discount.
                    // Example: price 100, qty 2, amount 180, TicketDisc 10 gives 200 − 180 + 10 =
                    // 30, and NetAmount gets 170.
                    disAmt += Num(dr["price"]) * Num(dr["qty"]) - Num(dr["amount"]) + Num(dr["TicketDisc"]);
                }
                foreach (DataRow dr in this.Payments.Rows)
                {
                    int payway;
                    double payAmt = Num(dr["paynum"]);
                    // A non-numeric payway becomes 0 and so counts as other; for example 1 goes to
                    // cash, 3 to card, 5 to coupon and 4 to other.
                    if (!int.TryParse(Convert.ToString(dr["payway"]), out payway)) payway = 0;
                    if (payway == 1) cash += payAmt;
                    else if (payway == 2 || payway == 3) card += payAmt;
                    else if (payway == 5) coupon += payAmt;
                    else other += payAmt;
                }
                // PayAmt is the detail net, not the payment total, so it can differ from cash +
                // card + other + coupon.
                return new double[] { NetAmount(), cash, card, other, coupon, disAmt };
            }

            /// <summary>
            /// 商场文件的一行：门店 日期 时间 POS号 单号后9位 金额
            /// </summary>
            public string FileRow()
            {
                // Keeps the last 9 characters, for example 0012345678901 becomes 345678901;
                // shorter numbers pass through unchanged.
                string refNo = this.RefNo.Length > 9 ? this.RefNo.Substring(this.RefNo.Length - 9) : this.RefNo;
                // Fields are space-separated with invariant formatting, so the amount always uses
                // a dot as its decimal separator, and the time is HHmm.
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", XmlAppConfig.StoreNo,
                    this.OpDate.ToString("yyyyMMdd"), this.OpDate.ToString("HHmm"), XmlAppConfig.PosNo, refNo, NetAmount());
            }
        }
    }
}
