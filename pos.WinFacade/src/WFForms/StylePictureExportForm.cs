/*
 * Lists the styles from the cached style table that have a picture file, then copies those
 * pictures into a folder the user types. On load, the list gets only the styles for which
 * SkuPicForm.GetPictureFile returns a path. On export, GetPictureFile is called again for each
 * listed style, the folder is created, and each file is copied under its own file name,
 * overwriting any file of the same name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EldaLor.BaseModule;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 款式图片导出：把有效款式的图片复制到指定目录
    /// </summary>
    public class StylePictureExportForm : Form
    {
        private ListBox listStyle;
        private Label labelPath;
        private TextBox txtPath;
        private Button btnExport;
        private Button btnClose;

        public StylePictureExportForm()
        {
            InitializeComponent();
        }

        private void StylePictureExportForm_Load(object sender, EventArgs e)
        {
            MyStyleData data = SharedData.DataCacheTDefStyle;
            // With no cached style table the list stays empty, and an export then copies nothing.
            if (null == data) return;
            foreach (MyStyleData.TDefStyleRow row in data.TDefStyle.Rows)
            {
                if (null != SkuPicForm.GetPictureFile(row.Style))
                {
                    this.listStyle.Items.Add(row.Style);
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string path = this.txtPath.Text.Trim();
            // Blank or all-space input is rejected before any folder is created.
            if (path.Length == 0)
            {
                MsgBoxHelper.ShowWarning("请输入导出目录！");
                return;
            }
            // CreateDirectory does nothing when the folder exists and also creates any missing
            // parent folders.
            Directory.CreateDirectory(path);
            foreach (string style in this.listStyle.Items)
            {
                string file = SkuPicForm.GetPictureFile(style);
                // If two styles' pictures share a file name, only the last one copied remains in
                // the target folder.
                File.Copy(file, Path.Combine(path, Path.GetFileName(file)), true);
            }
            // The count reported is the number of listed styles.
            MsgBoxHelper.ShowInformation("已导出 " + this.listStyle.Items.Count + " 个款式的图片。");
        }

        private void InitializeComponent()
        {
            this.listStyle = new ListBox();
            this.labelPath = new Label();
            this.txtPath = new TextBox();
            this.btnExport = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // listStyle
            // 
            this.listStyle.Location = new Point(15, 15);
            this.listStyle.Size = new Size(330, 160);
            // 
            // labelPath
            // 
            this.labelPath.Location = new Point(15, 188);
            this.labelPath.Size = new Size(70, 22);
            this.labelPath.Text = "导出目录：";
            // 
            // txtPath
            // 
            this.txtPath.Location = new Point(90, 185);
            this.txtPath.Size = new Size(255, 22);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(100, 222);
            this.btnExport.Size = new Size(75, 26);
            this.btnExport.Text = "导出(&E)";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(190, 222);
            this.btnClose.Size = new Size(75, 26);
            this.btnClose.Text = "关闭(&C)";
            // 
            // StylePictureExportForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(360, 262);
            this.Controls.AddRange(new Control[] { this.listStyle, this.labelPath, this.txtPath, this.btnExport, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "款式图片导出";
            this.Load += new EventHandler(this.StylePictureExportForm_Load);
            this.ResumeLayout(false);
        }
    }
}
