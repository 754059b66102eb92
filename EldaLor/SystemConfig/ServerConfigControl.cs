/*
 * A user control for editing the license server host and port. OnLoad copies both from the
 * database config section, the two properties map them to the text box and the numeric box, and
 * SaveConfig writes them back into that section and saves the configuration.
 */
using System.Drawing;
using System.Windows.Forms;
using EldaLor.CommonConfig;

namespace EldaLor.SystemConfig
{
    /// <summary>
    /// License服务器地址与端口的设置，保存到程序配置文件的账套设置节
    /// </summary>
    public class ServerConfigControl : UserControl
    {
        private Label labelServer;
        private TextBox txtServer;
        private Label labelPort;
        private NumericUpDown nudPort;

        public ServerConfigControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示时读取当前设置（所在窗口的设计器代码在构造之后才给属性赋初值）
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // Values assigned to Server or Port before the control loads are overwritten here by
            // the stored settings.
            base.OnLoad(e);
            MyDatabaseConfigSection config = MyConfigSetting.GetDbConfig();
            this.Server = config.Host;
            this.Port = config.LicensePort;
        }

        public string Server
        {
            // Surrounding spaces are trimmed, so SaveConfig stores the trimmed host, which may be
            // empty.
            get { return this.txtServer.Text.Trim(); }
            set { this.txtServer.Text = value; }
        }

        public int Port
        {
            get { return (int)this.nudPort.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for values outside 0 to 65535,
            // including a stored port outside that range.
            set { this.nudPort.Value = value; }
        }

        public void SaveConfig()
        {
            // Writes into the section object GetDbConfig returns, then saves it.
            MyDatabaseConfigSection config = MyConfigSetting.GetDbConfig();
            config.Host = this.Server;
            config.LicensePort = this.Port;
            MyConfigSetting.SaveConfig();
        }

        private void InitializeComponent()
        {
            this.labelServer = new Label();
            this.txtServer = new TextBox();
            this.labelPort = new Label();
            this.nudPort = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            this.labelServer.Location = new Point(5, 8);
            this.labelServer.Size = new Size(55, 22);
            this.labelServer.Text = "服务器：";
            // 
            // txtServer
            // 
            this.txtServer.Location = new Point(62, 5);
            this.txtServer.Size = new Size(165, 22);
            // 
            // labelPort
            // 
            this.labelPort.Location = new Point(5, 38);
            this.labelPort.Size = new Size(55, 22);
            this.labelPort.Text = "端口：";
            // 
            // nudPort
            // 
            this.nudPort.Location = new Point(62, 35);
            this.nudPort.Maximum = 65535;
            this.nudPort.Size = new Size(70, 22);
            // 
            // ServerConfigControl
            // 
            this.Controls.AddRange(new Control[] { this.labelServer, this.txtServer, this.labelPort, this.nudPort });
            this.Size = new Size(233, 63);
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
