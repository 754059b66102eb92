/*
 * Shows the head office's messages for the current operator in a read-only grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using pos.Win32UICommon;
using pos.WinWSProxy;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 新消息：总部发给当前操作员的消息
    /// </summary>
    public class AutoCheckInfoForm : Form
    {
        /// <summary>
        /// 消息窗口已显示
        /// </summary>
        public static bool IsInfoFormShow;

        private DataGridView gridMsg;

        public AutoCheckInfoForm()
        {
            InitializeComponent();
        }

        private void AutoCheckInfoForm_Load(object sender, EventArgs e)
        {
            // This static flag is shared by all instances and stays true from Load until
            // FormClosed.
            IsInfoFormShow = true;
            // The receiver is GlobalVars.UserId, which is set at login; the grid binds to the
            // TDefMsg table of the result.
            DataSet ds = new ProxyTDefMsg().GetByReceiver(GlobalVars.UserId);
            this.gridMsg.DataSource = ds.Tables["TDefMsg"];
        }

        private void AutoCheckInfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsInfoFormShow = false;
        }

        private void InitializeComponent()
        {
            this.gridMsg = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridMsg)).BeginInit();
            this.SuspendLayout();
            // 
            // gridMsg
            // 
            this.gridMsg.AllowUserToAddRows = false;
            this.gridMsg.Dock = DockStyle.Fill;
            this.gridMsg.ReadOnly = true;
            // 
            // AutoCheckInfoForm
            // 
            this.ClientSize = new Size(500, 250);
            this.Controls.Add(this.gridMsg);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新消息";
            this.Load += new EventHandler(this.AutoCheckInfoForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.AutoCheckInfoForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.gridMsg)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
