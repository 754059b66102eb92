/*
 * Edits four POS settings: the register number, the starting receipt serial number, and two flags
 * for uniform prices and stocktaking. The constructor copies these from XmlPosConfig into the
 * controls. Save trims the two text fields, assigns all four values back to XmlPosConfig, writes
 * the file with SaveXmlConfig and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.WinFacade.posForms
{
    /// <summary>
    /// POS参数设置：收银机号、小票起始流水号、统一价格、盘点，保存到POS设置文件
    /// </summary>
    public class PosVarsForm : Form
    {
        private Label labelPosNo;
        private TextBox txtPosNo;
        private Label labelPrefix;
        private TextBox txtPrefixNo;
        private CheckBox chkUnitedPrice;
        private CheckBox chkPandStore;
        private Button btnOk;
        private Button btnCancel;

        public PosVarsForm()
        {
            InitializeComponent();
            this.txtPosNo.Text = XmlPosConfig.POSNo;
            this.txtPrefixNo.Text = XmlPosConfig.RetailPrefixNo;
            this.chkUnitedPrice.Checked = XmlPosConfig.IsUnitedPrice;
            this.chkPandStore.Checked = XmlPosConfig.PandStoreCharge;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Trimmed text is stored without further checks, so an empty box saves an empty value.
            XmlPosConfig.POSNo = this.txtPosNo.Text.Trim();
            XmlPosConfig.RetailPrefixNo = this.txtPrefixNo.Text.Trim();
            XmlPosConfig.IsUnitedPrice = this.chkUnitedPrice.Checked;
            XmlPosConfig.PandStoreCharge = this.chkPandStore.Checked;
            // The file is written only after all four assignments, so it receives the whole set
            // together.
            XmlPosConfig.SaveXmlConfig();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelPosNo = new Label();
            this.txtPosNo = new TextBox();
            this.labelPrefix = new Label();
            this.txtPrefixNo = new TextBox();
            this.chkUnitedPrice = new CheckBox();
            this.chkPandStore = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPosNo
            // 
            this.labelPosNo.Location = new Point(20, 23);
            this.labelPosNo.Size = new Size(100, 22);
            this.labelPosNo.Text = "收银机号：";
            // 
            // txtPosNo
            // 
            this.txtPosNo.Location = new Point(125, 20);
            this.txtPosNo.Size = new Size(150, 22);
            // 
            // labelPrefix
            // 
            this.labelPrefix.Location = new Point(20, 58);
            this.labelPrefix.Size = new Size(100, 22);
            this.labelPrefix.Text = "小票起始流水号：";
            // 
            // txtPrefixNo
            // 
            this.txtPrefixNo.Location = new Point(125, 55);
            this.txtPrefixNo.Size = new Size(150, 22);
            // 
            // chkUnitedPrice
            // 
            this.chkUnitedPrice.Location = new Point(20, 90);
            this.chkUnitedPrice.Size = new Size(250, 22);
            this.chkUnitedPrice.Text = "各店统一价格";
            // 
            // chkPandStore
            // 
            this.chkPandStore.Location = new Point(20, 118);
            this.chkPandStore.Size = new Size(250, 22);
            this.chkPandStore.Text = "门店盘点中";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(80, 155);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(170, 155);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // PosVarsForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(300, 195);
            this.Controls.AddRange(new Control[] { this.labelPosNo, this.txtPosNo, this.labelPrefix, this.txtPrefixNo, this.chkUnitedPrice, this.chkPandStore, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "系统参数设置";
            this.ResumeLayout(false);
        }
    }
}
