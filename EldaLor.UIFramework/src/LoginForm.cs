/*
 * A login dialog that adds a database selector to the base login. On load it registers the
 * database-list command handler, then runs the splash dialog that obtains the license and the
 * database list. If the splash is cancelled, the login is cancelled too. The selected index picks
 * both the connection string from DbStrings and the name from DbNames, so those lists must stay
 * parallel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.UtilityLibrary;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 框架默认登录：先由启动画面向License服务器取得License和账套列表，
    /// 成功后按所选账套核对用户和密码
    /// </summary>
    public class LoginForm : LoginFormBase
    {
        private Label labelDbName;
        private ComboBox cmbDbName;

        public LoginForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 账套应答的处理类在连接打开之前登记
            ClientCmdDbListProcess.RegCmd();
            using (SplashForm splash = new SplashForm())
            {
                if (splash.ShowDialog() != DialogResult.OK)
                {
                    // Setting DialogResult on a modal form closes it with that result.
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            this.ShowDbNames();
        }

        /// <summary>
        /// 列出启动画面取得的账套，预选配置中的账套
        /// </summary>
        private void ShowDbNames()
        {
            this.cmbDbName.Items.AddRange(CommonGlobal.DbNames.ToArray());
            int index = CommonGlobal.DbNames.IndexOf(MyConfigSetting.GetDbConfig().DbName);
            // If the configured name is at index 2, entry 2 is selected. An unknown name with a
            // non-empty list selects entry 0, and an empty list leaves -1.
            this.cmbDbName.SelectedIndex = index >= 0 || this.cmbDbName.Items.Count == 0 ? index : 0;
        }

        /// <summary>
        /// 在所选账套的数据库中核对用户和密码
        /// </summary>
        protected override string CheckLogin(string userId, string password)
        {
            int index = this.cmbDbName.SelectedIndex;
            // Returns a message when no database is listed or none is chosen.
            if (index < 0)
            {
                return "请选择账套！";
            }
            // The connection is switched before the base check so the user is verified in the
            // chosen database. It stays switched when the check fails.
            DirectDbHelper.UseConnectionString(CommonGlobal.DbStrings[index]);
            string msg = base.CheckLogin(userId, password);
            // An empty message means success, and only then is the current database name recorded.
            if (msg.Length == 0)
            {
                CommonGlobal.CurrentDbName = CommonGlobal.DbNames[index];
            }
            return msg;
        }

        /// <summary>
        /// btnOk and btnCancel come from the base form and are only moved here.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDbName = new Label();
            this.cmbDbName = new ComboBox();
            this.SuspendLayout();
            // 
            // labelDbName
            // 
            this.labelDbName.Location = new Point(25, 133);
            this.labelDbName.Size = new Size(70, 22);
            this.labelDbName.Text = "账    套：";
            // 
            // cmbDbName
            // 
            this.cmbDbName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDbName.Location = new Point(100, 130);
            this.cmbDbName.Size = new Size(160, 22);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(65, 170);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(155, 170);
            // 
            // LoginForm
            // 
            this.ClientSize = new Size(295, 215);
            this.Controls.AddRange(new Control[] { this.labelDbName, this.cmbDbName });
            this.ResumeLayout(false);
        }
    }
}
