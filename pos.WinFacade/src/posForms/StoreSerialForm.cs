/*
 * Registers the store and till number of this machine. On load it fills the store box with
 * "[code]name" entries from the local store table and shows the saved store and till values. On
 * confirm it reduces a picked entry to its code, requires both values and writes them to the
 * application and POS settings, clearing ShowSerialForm, before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonFunction;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using pos.ClientConfig;

namespace pos.WinFacade.posForms
{
    /// <summary>
    /// 门店注册：登记本机所属门店和收银机号，保存到设置文件，以后启动进入登录
    /// </summary>
    public class StoreSerialForm : Form
    {
        private Label labelStore;
        private ComboBox cmbStore;
        private Label labelPosNo;
        private TextBox txtPosNo;
        private Button btnOk;
        private Button btnCancel;

        public StoreSerialForm()
        {
            InitializeComponent();
        }

        private void StoreSerialForm_Load(object sender, EventArgs e)
        {
            try
            {
                MyStoreData data = SharedInvoke.GetInvokeType<ITDefStore>(DataInvokeMode.Local).GetDataAll_TDefStore();
                foreach (MyStoreData.TDefStoreRow row in data.TDefStore.Rows)
                {
                    this.cmbStore.Items.Add("[" + row.Store + "]" + row.StoreName);
                }
            }
            catch (Exception ex)
            {
                MsgBoxHelper.ShowWarning("读取总部门店资料失败，请直接输入门店编号。\r\n" + ex.Message);
            }
            // Set after the list is filled, so the box shows the saved store code as plain text,
            // and that code need not match any entry.
            this.cmbStore.Text = XmlAppConfig.StoreId;
            this.txtPosNo.Text = XmlPosConfig.POSNo;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // 选中的项为“[编号]名称”，直接输入的为编号
            string store = this.cmbStore.Text.Trim();
            if (store.StartsWith("[") && store.IndexOf(']') > 0)
            {
                // For "[001]Main", IndexOf(']') is 4 and Substring(1, 3) gives "001". For "[]" the
                // code becomes empty, and the check below rejects it.
                store = store.Substring(1, store.IndexOf(']') - 1);
            }
            if (store.Length == 0 || this.txtPosNo.Text.Trim().Length == 0)
            {
                MsgBoxHelper.ShowWarning("请输入门店和收银机号！");
                return;
            }
            XmlAppConfig.SaveValue("StoreId", store);
            XmlAppConfig.SaveValue("ShowSerialForm", false);
            XmlPosConfig.POSNo = this.txtPosNo.Text.Trim();
            XmlPosConfig.SaveXmlConfig();
            MsgBoxHelper.ShowInformation("门店注册成功，请重新启动系统。");
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelStore = new Label();
            this.cmbStore = new ComboBox();
            this.labelPosNo = new Label();
            this.txtPosNo = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelStore
            // 
            this.labelStore.Location = new Point(20, 23);
            this.labelStore.Size = new Size(80, 22);
            this.labelStore.Text = "所属门店：";
            // 
            // cmbStore
            // 
            this.cmbStore.Location = new Point(105, 20);
            this.cmbStore.Size = new Size(200, 22);
            // 
            // labelPosNo
            // 
            this.labelPosNo.Location = new Point(20, 58);
            this.labelPosNo.Size = new Size(80, 22);
            this.labelPosNo.Text = "收银机号：";
            // 
            // txtPosNo
            // 
            this.txtPosNo.Location = new Point(105, 55);
            this.txtPosNo.Size = new Size(200, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(85, 95);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "注册(&O)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(175, 95);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "退出(&X)";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // StoreSerialForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(330, 140);
            this.Controls.AddRange(new Control[] { this.labelStore, this.cmbStore, this.labelPosNo, this.txtPosNo, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "门店注册";
            this.Load += new EventHandler(this.StoreSerialForm_Load);
            this.ResumeLayout(false);
        }
    }
}
