/*
 * Shows the size of the local database file, runs the database engine's compact command when
 * asked, then shows the size again. The constructor reads the file size once, labelled as the size
 * before compaction. The click handler runs the command through OleDbHelp and then rereads the
 * file length, labelled as the size after compaction. If the command throws, a warning with the
 * exception message is shown instead and the label is not updated.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using pos.ClientDataAccess;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 压缩门店本地数据库，回收删除数据后留下的空间
    /// </summary>
    public class CompactAccessForm : Form
    {
        /// <summary>
        /// 数据库引擎的压缩命令
        /// </summary>
        public const string COMPACTSQL = "vacuum";

        private Label labelInfo;
        private Button btnCompact;
        private Button btnClose;

        public CompactAccessForm()
        {
            InitializeComponent();
            this.ShowSize("压缩前");
        }

        private void ShowSize(string title)
        {
            string file = OleDbHelp.DatabaseFile;
            // The size is in whole kilobytes by integer division, so a 5,000-byte file shows as 4
            // KB (5000 / 1024 = 4).
            this.labelInfo.Text = "数据库：" + file + "\r\n\r\n" + title + "大小：" + (new FileInfo(file).Length / 1024) + " KB";
        }

        private void btnCompact_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                OleDbHelp.ExecuteNonQuery(CommandType.Text, COMPACTSQL);
                // The size is reread only after the command returns, so the label keeps the old
                // size when the command throws.
                this.ShowSize("压缩后");
                MsgBoxHelper.ShowInformation("数据库压缩完成！");
            }
            catch (Exception ex)
            {
                MsgBoxHelper.ShowWarning("数据库压缩失败：" + ex.Message);
            }
            finally
            {
                // This runs on both success and failure, so the wait cursor never stays on.
                this.Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.labelInfo = new Label();
            this.btnCompact = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new Point(20, 15);
            this.labelInfo.Size = new Size(380, 70);
            // 
            // btnCompact
            // 
            this.btnCompact.Location = new Point(120, 95);
            this.btnCompact.Size = new Size(80, 26);
            this.btnCompact.Text = "压缩(&O)";
            this.btnCompact.Click += new EventHandler(this.btnCompact_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(215, 95);
            this.btnClose.Size = new Size(80, 26);
            this.btnClose.Text = "关闭(&C)";
            // 
            // CompactAccessForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(420, 135);
            this.Controls.AddRange(new Control[] { this.labelInfo, this.btnCompact, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "压缩数据库";
            this.ResumeLayout(false);
        }
    }
}
