/*
 * Home pane that lists this store's paid receipts for today with count, quantity and amount
 * totals. It loads on Load and again when the refresh button is pressed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using pos.ClientConfig;
using pos.ClientLogic;
using pos.Win32UICommon;

namespace pos.WinFacade
{
    /// <summary>
    /// 前台首页：本店当天已付款的小票及合计
    /// </summary>
    public class MainFormCommon : DockFormBase
    {
        private Label labelTitle;
        private DataGridView gridSaled;
        private Label labelTotal;
        private Button btnRefresh;

        public MainFormCommon()
        {
            InitializeComponent();
            this.BackColor = MyColorHelper.ColorCfgForShow.MainBackColor;
            this.ForeColor = MyColorHelper.ColorCfgForShow.MainForeColor;
            this.gridSaled.BackgroundColor = MyColorHelper.ColorCfgForShow.GridBackColor;
            this.labelTotal.ForeColor = MyColorHelper.ColorCfgForShow.TotalForeColor;
        }

        private void MainFormCommon_Load(object sender, EventArgs e)
        {
            this.labelTitle.Text = "[" + GlobalVars.StoreId + "]" + GlobalVars.StoreName + "  " + DateTime.Today.ToString("yyyy-MM-dd");
            this.ShowTodayData();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.ShowTodayData();
        }

        /// <summary>
        /// 读取当天的小票并显示笔数、数量和金额合计
        /// </summary>
        private void ShowTodayData()
        {
            // Today is passed as both start and end, so the query covers the current day.
            DataTable table = new td_saledBL().GetDataRefNo(DateTime.Today, DateTime.Today).Tables["td_saled"];
            this.gridSaled.DataSource = table;
            decimal qty = 0, amount = 0;
            // An empty table leaves the count and both totals at zero, and a DBNull in t_qty or
            // t_amount makes Convert.ToDecimal throw.
            foreach (DataRow row in table.Rows)
            {
                qty += Convert.ToDecimal(row["t_qty"]);
                amount += Convert.ToDecimal(row["t_amount"]);
            }
            // The c format uses the current culture's currency symbol.
            this.labelTotal.Text = string.Format("今日小票：{0} 笔    数量：{1}    金额：{2:c}", table.Rows.Count, qty, amount);
        }

        /// <summary>
        /// The fill control is added first because WinForms docks the last-added control first.
        /// That lets the title and total labels claim their edges before the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.gridSaled = new DataGridView();
            this.labelTotal = new Label();
            this.btnRefresh = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridSaled)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.Font = new Font("SimSun", 15F, FontStyle.Bold);
            this.labelTitle.Height = 40;
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gridSaled
            // 
            this.gridSaled.AllowUserToAddRows = false;
            this.gridSaled.Dock = DockStyle.Fill;
            this.gridSaled.ReadOnly = true;
            // 
            // labelTotal
            // 
            this.labelTotal.Dock = DockStyle.Bottom;
            this.labelTotal.Font = new Font("SimSun", 12F, FontStyle.Bold);
            this.labelTotal.Height = 32;
            this.labelTotal.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRefresh.Location = new Point(700, 8);
            this.btnRefresh.Size = new Size(80, 26);
            this.btnRefresh.Text = "刷新(&R)";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // MainFormCommon
            // 
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.gridSaled);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.labelTitle);
            this.Text = "前台首页";
            this.TabText = "前台首页";
            this.Load += new EventHandler(this.MainFormCommon_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSaled)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
