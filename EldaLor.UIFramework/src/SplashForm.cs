/*
 * Startup splash form that gets a license and a database list from a server before the application
 * continues. When shown, it reads the host and license port from the database config, connects a
 * ClientConnection and sends LICENSEREQ. The rest of the exchange is driven by events from that
 * connection: LicenseOK stores three license counts and sends GETDBLIST, and RspDbListReceived
 * copies the database lists into CommonGlobal and closes the form with OK. A failed connect or
 * send, or a rejection, shows the server settings panel, where the OK button saves the settings
 * and reruns the startup steps. On closing, the connection is handed to ShareValues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Blink.SocketLibrary;
using EldaLor.CommonConfig;
using EldaLor.SystemConfig;
using EldaLor.UtilityLibrary;

namespace EldaLor.UIFramework
{
    public class SplashForm : Form
    {
        private ClientConnection clientConnection1;
        private MyButton buttonExit;
        private MyGroupBox myGroupBox1;
        private MyButton buttonOK;
        private ServerConfigControl serverConfigControl1;
        private Label textMsg;
        private System.ComponentModel.IContainer components = null;

        public SplashForm()
        {
            InitializeComponent();
            if (DesignMode) return;
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            myGroupBox1.Visible = false;
            buttonOK.Visible = false;
            // Clears the designer placeholder text "textMsg" before anything real is shown.
            ShowMsg("");
        }

        private void SplashForm_Shown(object sender, EventArgs e)
        {
            this.ShowMsg("正在读取配置...");
            MyDatabaseConfigSection config = MyConfigSetting.GetDbConfig();
            clientConnection1.Host = config.Host;
            clientConnection1.Port = config.LicensePort;
            clientConnection1.Visible = false;

            var uc=UrlSettingFacade.GetCustomConfig();
            GlobalVariables.ServerPath = uc.UrlPath;

            ShowMsg("正在连接服务器" + clientConnection1.Host + ":"
                + clientConnection1.Port.ToString() + "...");
            // Repaints the status label before the connection attempt starts.
            Application.DoEvents();

            try
            {
                // If connecting throws, the catch shows the settings panel and returns, so
                // LICENSEREQ is never sent over a dead connection.
                clientConnection1.Active = true;
                ShowMsg("已连接服务器，正在发送License请求...");
            }
            catch
            {
                ShowMsg("无法连接服务器：" + clientConnection1.Host + ":"
                    + clientConnection1.Port.ToString() + ".\n请配置或联系管理员.");
                myGroupBox1.Visible = true;
                buttonOK.Visible = true;
                // On a modal form, setting DialogResult to None keeps the form open for the user
                // to retry.
                DialogResult = DialogResult.None;
                return;
            }
            try
            {
                //发送license请求
                clientConnection1.WriteTokens("LICENSEREQ");
                ShowMsg("License请求已发送，正在等待服务器响应......");

            }
            catch
            {
                ShowMsg("获取License信息失败.\n请配置或联系管理员.");
                myGroupBox1.Visible = true;
                buttonOK.Visible = true;
                DialogResult = DialogResult.None;

            }


        }

        private void clientConnection1_RspDbListReceived(object sender, CommonObjectEventArgs e)
        {
            this.ShowMsg("收到服务器响应，正在解析......");
            // A payload of any other type is ignored, and the form stays open waiting.
            if (e.ObjectValue is InterDbList)
            {
                InterDbList tempList = (InterDbList)e.ObjectValue;
                CommonGlobal.DbNames = tempList.Names;
                CommonGlobal.DbStrings = tempList.Dbs;
                CommonGlobal.DbTimeouts = tempList.Timeouts;

                System.Threading.Thread.Sleep(10);
                this.ShowMsg("解析响应完成......");
                System.Threading.Thread.Sleep(10);
                // Setting DialogResult to OK is what the caller of ShowDialog sees as a successful
                // startup.
                DialogResult = DialogResult.OK;
                this.Close();

            }
        }
        //退出
        private void buttonExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        private void ShowMsg(string text)
        {
            textMsg.Text = text.Trim();
            // Handlers run on the UI thread, so this pumps messages and each status update shows
            // at once.
            Application.DoEvents();
        }

        private void SplashForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Unhooked so a later database list response on the shared connection no longer
            // reaches this closed form.
            clientConnection1.RspDbListReceived -= new EventHandler<CommonObjectEventArgs>(clientConnection1_RspDbListReceived);

            ShareValues.Connection = clientConnection1;
            // Removing it from Controls means disposing the form does not dispose the connection
            // now held in ShareValues.
            this.Controls.Remove(clientConnection1);

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            buttonOK.Visible = false;
            myGroupBox1.Visible = false;
            Application.DoEvents();
            // Saved before rerunning SplashForm_Shown, which reads the config again through
            // MyConfigSetting.GetDbConfig.
            serverConfigControl1.SaveConfig();
            //重新显示界面，并连接数据库账套服务器
            SplashForm_Shown(sender, e);
        }

        private void clientConnection1_LicenseOK(object sender, LicenseRspEventArgs e)
        {


            //处理License响应
            try
            {
                int licPOSCount = 0;
                int licDMSCount = 0;
                int licSMPCount = 0;
                // Entries map by position. For example, ["5","2"] gives POS 5, DMS 2 and SMP 0. A
                // non-numeric entry stops parsing at that point, so the counts after it stay 0.
                if (e.AdditioanlInfo != null)
                {
                    try
                    {
                        if (e.AdditioanlInfo.Count >= 1)
                        {
                            licPOSCount = Convert.ToInt32(e.AdditioanlInfo[0]);
                        }
                        if (e.AdditioanlInfo.Count >= 2)
                        {
                            licDMSCount = Convert.ToInt32(e.AdditioanlInfo[1]);
                        }

                        if (e.AdditioanlInfo.Count >= 3)
                        {
                            licSMPCount = Convert.ToInt32(e.AdditioanlInfo[2]);
                        }

                    }
                    catch { }
                }
                CommonGlobal.LicensePOSCount = licPOSCount;
                CommonGlobal.LicenseDMSCount = licDMSCount;
                CommonGlobal.LicenseSMPCount = licSMPCount;

                ShowMsg("成功获取License.");
                ShowMsg("正在发送账套请求......");
                // The reply arrives later as RspDbListReceived, which finishes startup.
                clientConnection1.WriteTokens("GETDBLIST");
                ShowMsg("账套请求已发送，正在等待服务器响应......");
            }
            catch
            {
                ShowMsg("获取服务器账套信息失败.请配置或联系管理员");
                myGroupBox1.Visible = true;
                buttonOK.Visible = true;
                DialogResult = DialogResult.None;

            }
        }

        private void clientConnection1_LicenseReject(object sender, LicenseRspEventArgs e)
        {
            ShowMsg("License请求被拒绝.");
            // The server is told EXIT before the connection is deactivated. Exit is made visible
            // so the user can quit instead of reconfiguring.
            clientConnection1.WriteTokens("EXIT");
            System.Threading.Thread.Sleep(10);
            clientConnection1.Active = false;
            ShowMsg(e.Msg);
            myGroupBox1.Visible = true;
            buttonOK.Visible = true;
            buttonExit.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the three connection events and the Load, Shown and FormClosing handlers.
        /// CancelButton is buttonExit, so pressing Esc runs the same path as Exit.
        /// </summary>
        private void InitializeComponent()
        {
            this.clientConnection1 = new ClientConnection();
            this.buttonExit = new MyButton();
            this.myGroupBox1 = new MyGroupBox();
            this.serverConfigControl1 = new ServerConfigControl();
            this.buttonOK = new MyButton();
            this.textMsg = new Label();
            this.myGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientConnection1
            // 
            this.clientConnection1.Active = false;
            this.clientConnection1.BackColor = System.Drawing.Color.Red;
            this.clientConnection1.Host = "localhost";
            this.clientConnection1.Location = new System.Drawing.Point(638, 204);
            this.clientConnection1.Name = "clientConnection1";
            this.clientConnection1.Port = 10800;
            this.clientConnection1.Size = new System.Drawing.Size(45, 24);
            this.clientConnection1.SubjectName = null;
            this.clientConnection1.TabIndex = 1;
            this.clientConnection1.ThisUser = null;
            this.clientConnection1.Visible = false;
            this.clientConnection1.LicenseReject += new EventHandler<LicenseRspEventArgs>(this.clientConnection1_LicenseReject);
            this.clientConnection1.RspDbListReceived += new EventHandler<CommonObjectEventArgs>(this.clientConnection1_RspDbListReceived);
            this.clientConnection1.LicenseOK += new EventHandler<LicenseRspEventArgs>(this.clientConnection1_LicenseOK);
            // 
            // buttonExit
            // 
            this.buttonExit.DialogResult = DialogResult.Cancel;
            this.buttonExit.Location = new System.Drawing.Point(264, 60);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 23);
            this.buttonExit.TabIndex = 2;
            this.buttonExit.Text = "退出(&X)";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new EventHandler(this.buttonExit_Click);
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.myGroupBox1.Controls.Add(this.serverConfigControl1);
            this.myGroupBox1.Controls.Add(this.buttonOK);
            this.myGroupBox1.Controls.Add(this.buttonExit);
            this.myGroupBox1.Location = new System.Drawing.Point(333, 282);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Size = new System.Drawing.Size(353, 94);
            this.myGroupBox1.TabIndex = 3;
            this.myGroupBox1.TabStop = false;
            this.myGroupBox1.Text = "配置服务器和端口";
            // 
            // serverConfigControl1
            // 
            this.serverConfigControl1.Location = new System.Drawing.Point(6, 20);
            this.serverConfigControl1.Name = "serverConfigControl1";
            this.serverConfigControl1.Port = 0;
            this.serverConfigControl1.Server = "";
            this.serverConfigControl1.Size = new System.Drawing.Size(233, 63);
            this.serverConfigControl1.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(264, 20);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // textMsg
            // 
            this.textMsg.AutoSize = true;
            this.textMsg.BackColor = System.Drawing.Color.Transparent;
            this.textMsg.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textMsg.ForeColor = System.Drawing.Color.Gold;
            this.textMsg.Location = new System.Drawing.Point(235, 219);
            this.textMsg.Name = "textMsg";
            this.textMsg.Size = new System.Drawing.Size(86, 19);
            this.textMsg.TabIndex = 6;
            this.textMsg.Text = "textMsg";
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = IconResource.splash_bms;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(688, 377);
            this.Controls.Add(this.textMsg);
            this.Controls.Add(this.myGroupBox1);
            this.Controls.Add(this.clientConnection1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "正在获取License";
            this.Shown += new EventHandler(this.SplashForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.SplashForm_FormClosing);
            this.Load += new EventHandler(this.SplashForm_Load);
            this.myGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
