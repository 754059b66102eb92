/*
 * Lets the user edit the mall interface settings in a property grid and writes them to the
 * application settings on save. A private MallOptions object is the grid's selected object, and
 * its properties start from the current XmlAppConfig values. Edits change only that object until
 * the save button writes each property back under its own key and closes. Cancel closes without
 * writing, so the stored settings stay as they were.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.WinFacade.WFForms
{
    /// <summary>
    /// 选项：商场接口的设置，保存到应用设置文件
    /// </summary>
    public class OptionForm : Form
    {
        private PropertyGrid gridOption;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Each form instance gets a fresh copy of the settings, which the grid edits directly.
        /// </summary>
        private MallOptions options = new MallOptions();

        public OptionForm()
        {
            InitializeComponent();
            this.gridOption.SelectedObject = this.options;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All eight values are written, changed or not, before the form closes.
            XmlAppConfig.SaveValue("IsUserInter", this.options.IsUserInter);
            XmlAppConfig.SaveValue("IsUserInterSCLO", this.options.IsUserInterSCLO);
            XmlAppConfig.SaveValue("MallOdbcConnection", this.options.MallOdbcConnection);
            XmlAppConfig.SaveValue("StoreNo", this.options.StoreNo);
            XmlAppConfig.SaveValue("PosNo", this.options.PosNo);
            XmlAppConfig.SaveValue("ClientPath", this.options.ClientPath);
            XmlAppConfig.SaveValue("ServerPath", this.options.ServerPath);
            XmlAppConfig.SaveValue("TransType", this.options.TransType);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 商场接口设置，初值取自应用设置
        /// </summary>
        private class MallOptions
        {
            /// <summary>
            /// DisplayName sets the caption the property grid shows for the row. The codes in these
            /// captions are hints only, since the grid accepts any int for an int property.
            /// </summary>
            [DisplayName("文件接口（1 使用）")]
            public int IsUserInter { get; set; } = XmlAppConfig.IsUserInter;

            [DisplayName("商场系统接口（1 海鼎，2 MySQL）")]
            public int IsUserInterSCLO { get; set; } = XmlAppConfig.IsUserInterSCLO;

            [DisplayName("商场数据库ODBC连接串")]
            public string MallOdbcConnection { get; set; } = XmlAppConfig.MallOdbcConnection;

            [DisplayName("商场店号")]
            public string StoreNo { get; set; } = XmlAppConfig.StoreNo;

            [DisplayName("商场收银机号")]
            public string PosNo { get; set; } = XmlAppConfig.PosNo;

            [DisplayName("接口文件目录")]
            public string ClientPath { get; set; } = XmlAppConfig.ClientPath;

            [DisplayName("接口文件上传目录")]
            public string ServerPath { get; set; } = XmlAppConfig.ServerPath;

            /// <summary>
            /// TransType is a string, so the code is typed as text; per its caption, any value
            /// other than 1 means FTP.
            /// </summary>
            [DisplayName("上传方式（1 共享目录，其他 FTP）")]
            public string TransType { get; set; } = XmlAppConfig.TransType;
        }

        private void InitializeComponent()
        {
            this.gridOption = new PropertyGrid();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // gridOption
            // 
            this.gridOption.HelpVisible = false;
            this.gridOption.Location = new Point(12, 12);
            this.gridOption.Size = new Size(436, 240);
            this.gridOption.ToolbarVisible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(140, 265);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(235, 265);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // OptionForm
            // 
            this.ClientSize = new Size(460, 305);
            this.Controls.AddRange(new Control[] { this.gridOption, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选项";
            this.ResumeLayout(false);
        }
    }
}
