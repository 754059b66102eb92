/*
 * Keeps a client's data in step with a server from the system tray. Records are uploaded on one
 * timer and tables are downloaded on another. A third timer probes the server and starts or stops
 * the other two to match what it finds. Every probe goes through CheckInterNet, and the timed and
 * start paths write the shared static XmlAppConfig.PcOnlineNow, calling LoadPcOnline, only when
 * the result changes. The transfers run on the TransSingle singleton, whose counters are read
 * after AfterTrans to build the status text. A named mutex taken in the constructor stops a second
 * copy, and Load sets every timer interval before it starts the services.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using pos.ClientConfig;
using pos.ClientTransfer;

namespace pelvoria.WinPosTrans
{
	/// <summary>
	/// Tray form that runs three timed services: a server probe (netTimer), a sales upload
	/// (fsTimer) and a table download (downTimer). The IsNetRun, IsTransRun and IsDownRun flags in
	/// _formstate drive the buttons, the menu and whether a tick does any work. Every timer has
	/// SynchronizingObject set to this form, so Elapsed handlers run on the UI thread and may touch
	/// controls directly.
	/// </summary>
	public class TransForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NotifyIcon myNI;
		private System.Windows.Forms.ContextMenu menuNI;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem niTransStart;
		private System.Windows.Forms.MenuItem niTransStop;
		private System.Windows.Forms.MenuItem niNetStart;
		private System.Windows.Forms.MenuItem niNetStop;
		private System.Windows.Forms.MenuItem niOpenMain;
		private System.Windows.Forms.MenuItem niOption;
		private System.Windows.Forms.MenuItem niExit;
		private System.Windows.Forms.MenuItem niAbout;
		private System.Windows.Forms.GroupBox gbtrans;
		private System.Windows.Forms.GroupBox gbnet;
		private System.Windows.Forms.Button btnTransStart;
		private System.Windows.Forms.Button btnTransStop;
		private System.Windows.Forms.Button btnNetStart;
		private System.Windows.Forms.Button btnNetStop;

		private System.Timers.Timer fsTimer;//用于时钟控制
		private System.Timers.Timer netTimer;//用于时钟控制
		private System.Windows.Forms.MenuItem niOperateUpLoad;
		private System.Windows.Forms.MenuItem niOperateDown;
		private System.Windows.Forms.Label lblUpText;
		private System.Windows.Forms.Label lblDownText;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnDownStart;
		private System.Windows.Forms.Button btnDownStop;
		private System.Timers.Timer downTimer;//用于时钟控制
		private System.Windows.Forms.MenuItem niDownStart;
		private System.Windows.Forms.MenuItem niDownStop;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Button btnHideFrm;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shown by both start handlers and both manual runs when the probe fails. Timer ticks
		/// never show it; they stop their service quietly instead.
		/// </summary>
		private const string CANNOT_CONNECT_MSG = "无法连接服务器.\n可能是网络不通或配置错误.";
		/// <summary>
		/// Holding the Mutex in a field keeps the named mutex owned for as long as the form lives.
		/// </summary>
		private System.Threading.Mutex instanceMutex;
		/// <summary>
		/// Filled by the Mutex constructor's out parameter. It is true only when this process
		/// created the named mutex and so owns it from the start.
		/// </summary>
		private bool mutex_created;
		/// <summary>
		/// Set to true only on the path where another process already holds the mutex.
		/// </summary>
		public bool app_exit = false;
		//Ws Object
		private pelvoria.WinPosTrans.TBusRetailWS.TBusRetailPWSWse myupws = new pelvoria.WinPosTrans.TBusRetailWS.TBusRetailPWSWse();
		//BL Object
		private pos.ClientLogic.td_saledBL mymain = new pos.ClientLogic.td_saledBL();
		private pos.ClientLogic.td_saled_dtBL mydt = new pos.ClientLogic.td_saled_dtBL();
        /// <summary>
        /// Set at the end of Load and cleared by the first Activated event. Between those two
        /// points the form hides itself instead of staying on screen.
        /// </summary>
        private bool _ispageload = false;
		public TransForm()
		{

			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			//检查应用程序实例
			this.instanceMutex = new System.Threading.Mutex(true, "BMSPosTrans", out this.mutex_created);
			// Another process already owns the named mutex, so this instance closes at once.
			// _formstate is only created past this point, so only the first instance gets it.
			if (mutex_created == false)
			{
				this.app_exit = true;
				this.instanceMutex.WaitOne(0, false);
				this.Close();
				Application.Exit();
				return;
			}
			// Every Set*State method, the popup handler and each timer tick dereference
			// _formstate, so this must run before Load. A second instance returns above and never
			// reaches here.
			this._formstate = new MainFormState();
			this.myNI.Icon = this._formstate.StopIcon;
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing the container also disposes the tray icon, since it was created with that
			// container, so the icon leaves the tray with the form.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.myNI = new System.Windows.Forms.NotifyIcon(this.components);
			this.menuNI = new System.Windows.Forms.ContextMenu();
			this.niOperateDown = new System.Windows.Forms.MenuItem();
			this.niOperateUpLoad = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.niDownStart = new System.Windows.Forms.MenuItem();
			this.niDownStop = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.niTransStart = new System.Windows.Forms.MenuItem();
			this.niTransStop = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.niNetStart = new System.Windows.Forms.MenuItem();
			this.niNetStop = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.niOpenMain = new System.Windows.Forms.MenuItem();
			this.niOption = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.niExit = new System.Windows.Forms.MenuItem();
			this.niAbout = new System.Windows.Forms.MenuItem();
			this.fsTimer = new System.Timers.Timer();
			this.btnTransStart = new System.Windows.Forms.Button();
			this.btnTransStop = new System.Windows.Forms.Button();
			this.btnNetStart = new System.Windows.Forms.Button();
			this.btnNetStop = new System.Windows.Forms.Button();
			this.gbtrans = new System.Windows.Forms.GroupBox();
			this.gbnet = new System.Windows.Forms.GroupBox();
			this.btnHideFrm = new System.Windows.Forms.Button();
			this.netTimer = new System.Timers.Timer();
			this.lblUpText = new System.Windows.Forms.Label();
			this.lblDownText = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDownStop = new System.Windows.Forms.Button();
			this.btnDownStart = new System.Windows.Forms.Button();
			this.downTimer = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.fsTimer)).BeginInit();
			this.gbtrans.SuspendLayout();
			this.gbnet.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.netTimer)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.downTimer)).BeginInit();
			
			this.SuspendLayout();
			// 
			// myNI
			// 
			this.myNI.ContextMenu = this.menuNI;
			this.myNI.Text = "BMS自动传输服务";
			this.myNI.Visible = true;
			this.myNI.DoubleClick += new System.EventHandler(this.myNI_DoubleClick);
			// 
			// menuNI
			// 
			this.menuNI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.niOperateDown,
                                                                                   this.niOperateUpLoad,
                                                                                   this.menuItem2,
                                                                                   this.niDownStart,
                                                                                   this.niDownStop,
                                                                                   this.menuItem4,
                                                                                   this.niTransStart,
                                                                                   this.niTransStop,
                                                                                   this.menuItem5,
                                                                                   this.niNetStart,
                                                                                   this.niNetStop,
                                                                                   this.menuItem8,
                                                                                   this.niOpenMain,
                                                                                   this.niOption,
                                                                                   this.menuItem11,
                                                                                   this.niExit,
                                                                                   this.niAbout});
			this.menuNI.Popup += new System.EventHandler(this.menuNI_Popup);
			// 
			// niOperateDown
			// 
			this.niOperateDown.Index = 0;
			this.niOperateDown.Text = "手工下载(&D)";
			this.niOperateDown.Click += new System.EventHandler(this.niOperateDown_Click);
			// 
			// niOperateUpLoad
			// 
			this.niOperateUpLoad.Index = 1;
			this.niOperateUpLoad.Text = "手工上传(&U)";
			this.niOperateUpLoad.Click += new System.EventHandler(this.niOperate_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "-";
			// 
			// niDownStart
			// 
			this.niDownStart.Index = 3;
			this.niDownStart.Text = "启动下载服务";
			this.niDownStart.Click += new System.EventHandler(this.niDownStart_Click);
			// 
			// niDownStop
			// 
			this.niDownStop.Index = 4;
			this.niDownStop.Text = "停止下载服务";
			this.niDownStop.Click += new System.EventHandler(this.niDownStop_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "-";
			// 
			// niTransStart
			// 
			this.niTransStart.Index = 6;
			this.niTransStart.Text = "启动上传服务";
			this.niTransStart.Click += new System.EventHandler(this.niTransStart_Click);
			// 
			// niTransStop
			// 
			this.niTransStop.Index = 7;
			this.niTransStop.Text = "停止上传服务";
			this.niTransStop.Click += new System.EventHandler(this.niTransStop_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 8;
			this.menuItem5.Text = "-";
			// 
			// niNetStart
			// 
			this.niNetStart.Index = 9;
			this.niNetStart.Text = "启动网络探测";
			this.niNetStart.Click += new System.EventHandler(this.niNetStart_Click);
			// 
			// niNetStop
			// 
			this.niNetStop.Index = 10;
			this.niNetStop.Text = "停止网络探测";
			this.niNetStop.Click += new System.EventHandler(this.niNetStop_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 11;
			this.menuItem8.Text = "-";
			// 
			// niOpenMain
			// 
			this.niOpenMain.Index = 12;
			this.niOpenMain.Text = "打开窗口(&S)";
			this.niOpenMain.Click += new System.EventHandler(this.niOpenMain_Click);
			// 
			// niOption
			// 
			this.niOption.Index = 13;
			this.niOption.Text = "选项(&O)";
			this.niOption.Click += new System.EventHandler(this.niOption_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 14;
			this.menuItem11.Text = "-";
			// 
			// niExit
			// 
			this.niExit.Index = 15;
			this.niExit.Text = "退出(&E)";
			this.niExit.Click += new System.EventHandler(this.niExit_Click);
			// 
			// niAbout
			// 
			this.niAbout.Index = 16;
			this.niAbout.Text = "关于(&A)";
			this.niAbout.Click += new System.EventHandler(this.niAbout_Click);
			// 
			// fsTimer
			// 
			this.fsTimer.SynchronizingObject = this;
			this.fsTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.fsTimer_Elapsed);
			// 
			// btnTransStart
			// 
			this.btnTransStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnTransStart.Location = new System.Drawing.Point(43, 41);
			this.btnTransStart.Name = "btnTransStart";
			this.btnTransStart.Size = new System.Drawing.Size(100, 30);
			this.btnTransStart.TabIndex = 0;
			this.btnTransStart.Text = "启动";
			this.btnTransStart.Click += new System.EventHandler(this.btnTransStart_Click);
			// 
			// btnTransStop
			// 
			this.btnTransStop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnTransStop.Location = new System.Drawing.Point(43, 93);
			this.btnTransStop.Name = "btnTransStop";
			this.btnTransStop.Size = new System.Drawing.Size(100, 29);
			this.btnTransStop.TabIndex = 1;
			this.btnTransStop.Text = "停止";
			this.btnTransStop.Click += new System.EventHandler(this.btnTransStop_Click);
			// 
			// btnNetStart
			// 
			this.btnNetStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNetStart.Location = new System.Drawing.Point(43, 41);
			this.btnNetStart.Name = "btnNetStart";
			this.btnNetStart.Size = new System.Drawing.Size(100, 30);
			this.btnNetStart.TabIndex = 2;
			this.btnNetStart.Text = "启动";
			this.btnNetStart.Click += new System.EventHandler(this.btnNetStart_Click);
			// 
			// btnNetStop
			// 
			this.btnNetStop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNetStop.Location = new System.Drawing.Point(43, 93);
			this.btnNetStop.Name = "btnNetStop";
			this.btnNetStop.Size = new System.Drawing.Size(100, 29);
			this.btnNetStop.TabIndex = 3;
			this.btnNetStop.Text = "停止";
			this.btnNetStop.Click += new System.EventHandler(this.btnNetStop_Click);
			// 
			// gbtrans
			// 
			this.gbtrans.Controls.Add(this.btnTransStart);
			this.gbtrans.Controls.Add(this.btnTransStop);
			this.gbtrans.Location = new System.Drawing.Point(267, 21);
			this.gbtrans.Name = "gbtrans";
			this.gbtrans.Size = new System.Drawing.Size(181, 144);
			this.gbtrans.TabIndex = 4;
			this.gbtrans.TabStop = false;
			this.gbtrans.Text = "数据上传服务";
			// 
			// gbnet
			// 
			this.gbnet.Controls.Add(this.btnNetStart);
			this.gbnet.Controls.Add(this.btnNetStop);
			this.gbnet.Location = new System.Drawing.Point(43, 21);
			this.gbnet.Name = "gbnet";
			this.gbnet.Size = new System.Drawing.Size(181, 144);
			this.gbnet.TabIndex = 5;
			this.gbnet.TabStop = false;
			this.gbnet.Text = "网络检测服务";
			// 
			// btnHideFrm
			// 
			this.btnHideFrm.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnHideFrm.Location = new System.Drawing.Point(587, 216);
			this.btnHideFrm.Name = "btnHideFrm";
			this.btnHideFrm.Size = new System.Drawing.Size(96, 30);
			this.btnHideFrm.TabIndex = 6;
			this.btnHideFrm.Text = "隐藏窗口";
			this.btnHideFrm.Click += new System.EventHandler(this.btnHideFrm_Click);
			// 
			// netTimer
			// 
			this.netTimer.SynchronizingObject = this;
			this.netTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.netTimer_Elapsed);
			// 
			// lblUpText
			// 
			this.lblUpText.Location = new System.Drawing.Point(43, 175);
			this.lblUpText.Name = "lblUpText";
			this.lblUpText.Size = new System.Drawing.Size(522, 29);
			this.lblUpText.TabIndex = 7;
			// 
			// lblDownText
			// 
			this.lblDownText.Location = new System.Drawing.Point(43, 216);
			this.lblDownText.Name = "lblDownText";
			this.lblDownText.Size = new System.Drawing.Size(522, 30);
			this.lblDownText.TabIndex = 8;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnDownStop);
			this.groupBox1.Controls.Add(this.btnDownStart);
			this.groupBox1.Location = new System.Drawing.Point(491, 21);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 144);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "数据下载服务";
			// 
			// btnDownStop
			// 
			this.btnDownStop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDownStop.Location = new System.Drawing.Point(43, 93);
			this.btnDownStop.Name = "btnDownStop";
			this.btnDownStop.Size = new System.Drawing.Size(100, 29);
			this.btnDownStop.TabIndex = 1;
			this.btnDownStop.Text = "停止";
			this.btnDownStop.Click += new System.EventHandler(this.btnDownStop_Click);
			// 
			// btnDownStart
			// 
			this.btnDownStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDownStart.Location = new System.Drawing.Point(43, 41);
			this.btnDownStart.Name = "btnDownStart";
			this.btnDownStart.Size = new System.Drawing.Size(100, 30);
			this.btnDownStart.TabIndex = 0;
			this.btnDownStart.Text = "启动";
			this.btnDownStart.Click += new System.EventHandler(this.btnDownStart_Click);
			// 
			// downTimer
			// 
			this.downTimer.SynchronizingObject = this;
			this.downTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.downTimer_Elapsed);
			// 
			// TransForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 18);
			this.ClientSize = new System.Drawing.Size(723, 290);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblDownText);
			this.Controls.Add(this.lblUpText);
			this.Controls.Add(this.btnHideFrm);
			this.Controls.Add(this.gbnet);
			this.Controls.Add(this.gbtrans);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "TransForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "服务";
			this.Load += new System.EventHandler(this.TransForm_Load);
			this.Closed += new System.EventHandler(this.TransForm_Closed);
			this.Activated += new System.EventHandler(this.TransForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TransForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.fsTimer)).EndInit();
			this.gbtrans.ResumeLayout(false);
			this.gbnet.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.netTimer)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.downTimer)).EndInit();
			
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Nothing here sets e.Cancel, so every Close request goes through to Closed.
		/// </summary>
		private void TransForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		#region 隐藏退出程序
		/// <summary>
		/// This only hides the form. The timers keep running and the tray icon stays.
		/// </summary>
		private void btnHideFrm_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		private void niExit_Click(object sender, System.EventArgs e)
		{
			// Close raises Closed, whose handler already calls Application.Exit. The call here
			// ends the message loop directly as well.
			this.Close();
			Application.Exit();
		}
		#endregion

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
		}

		#region 打开主窗口
		private void niOpenMain_Click(object sender, System.EventArgs e)
		{
			// Restores a minimized window before showing it. Activate then raises Activated, but
			// _ispageload was cleared on the first activation, so the form stays visible.
			this.WindowState = FormWindowState.Normal;
			this.Show();
			this.Activate();
		}
		#endregion

		/// <summary>
		/// Any exception counts as unreachable, including an HTTP error status, since GetResponse
		/// throws for those. The request uses the default timeout and blocks the UI thread while it
		/// waits.
		/// </summary>
		private bool CheckInterNet()
		{
			//判断是否连接服务器
            XmlAppConfig.LoadServerURL();
			try
			{
				System.Net.HttpWebRequest myreq;
				// ServerURL is joined to the service file name with no separator added, so the
				// configured URL must already end with one. The probe targets the transfer
				// service, not the retail service that Load points myupws at.
				myreq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(XmlAppConfig.ServerURL + "TSysTransPWS.asmx");
				// A plain GET. Any success status counts as reachable, whatever the body holds.
				System.Net.HttpWebResponse hwr = (System.Net.HttpWebResponse)myreq.GetResponse();
				// Closing the response gives the connection back. Otherwise later probes to the
				// same host can stall.
				hwr.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}

		#region 窗体设计
		#region 窗体加载
		private void TransForm_Load(object sender, System.EventArgs e)
		{
			// Uses whatever XmlAppConfig.ServerURL holds at this moment. The LoadServerURL calls
			// made later by the probes do not change this URL.
			this.myupws.Url = XmlAppConfig.ServerURL + "TBusRetailPWS.asmx";
			this.myupws.SetPolicy(new pos.ClientTransfer.ZipPolicyClient());
			//设置按钮初始状态
			this.SetNiIconState();
			// These run before the services start, so the buttons first reflect the flags as
			// MainFormState created them. The start handlers below then update them again.
			this.SetTransButtonState();
			this.SetNetButtonState();
			this.SetDownButtonState();
			//初始化定时器
			this.fsTimer.Enabled = false;
			// Settings are in minutes. For example, 5 becomes 300000 ms. A setting of 0 or less
			// makes the Interval setter throw.
			this.fsTimer.Interval = (XmlPelvoriaConfig.TransInterval * 60 * 1000);
			// The timers stay disabled while their intervals change. With SynchronizingObject set,
			// no tick can run before Load returns.
			this.netTimer.Enabled = false;
			this.netTimer.Interval = (XmlPelvoriaConfig.NetInterval * 60 * 1000);
			this.downTimer.Enabled = false;
			this.downTimer.Interval = (XmlPelvoriaConfig.DownInterval * 60 * 1000);
			//自动开始服务
			this.btnNetStart_Click(sender, e);
			// Upload and download each probe the server on their own. When offline at startup,
			// each therefore shows the offline message and stays stopped. Network probing, already
			// started, keeps running and restarts them once the server answers.
			this.btnTransStart_Click(sender, e);
			this.btnDownStart_Click(sender, e);
			// The first Activated event hides the form, so the program starts in the tray.
			this._ispageload = true;
			//移除关闭窗体按钮	
			int hMenu = CommonFunctions.GetSystemMenu(this.Handle.ToInt32(), 0);
			CommonFunctions.RemoveMenu(hMenu, 6, 1024);
		}
		#endregion
		#region 图标状态
		private void SetNiIconState()
		{
			// Only the upload flag picks the icon. Download and probe states never change it.
			this.myNI.Icon = (this._formstate.IsTransRun ? this._formstate.StartIcon : this._formstate.StopIcon);
		}
		#endregion
		#region 数据上传
		#region 按钮和菜单状态
		private void SetTransButtonState()
		{
			// Start and Stop are always the inverse of each other, so only one of them can be
			// clicked at a time.
			this.btnTransStart.Enabled = !this._formstate.IsTransRun;
			this.btnTransStop.Enabled = this._formstate.IsTransRun;
		}
		#endregion

		#region 启动和停止上传
		private void btnTransStart_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The URL is reloaded here, and again inside CheckInterNet, so an address changed in
			// the configuration takes effect on the next start.
			pos.ClientConfig.XmlAppConfig.LoadServerURL();
			bool wasOnline = XmlAppConfig.PcOnlineNow;
			bool isOnline = this.CheckInterNet();
			// PcOnlineNow is written, and LoadPcOnline called, only when the probe result differs
			// from the stored value. Comparing the two strings is the same as comparing the two
			// bools.
			if (isOnline.ToString() != wasOnline.ToString())
			{
				XmlAppConfig.PcOnlineNow = isOnline;
				XmlAppConfig.LoadPcOnline();
			}
			if (XmlAppConfig.PcOnlineNow == false)
			{
				MessageBox.Show(CANNOT_CONNECT_MSG);
				// The cursor is reset on the offline exit as well as at the end, so a failed start
				// does not leave the wait cursor showing.
				this.Cursor = Cursors.Default;
				return;
			}

			// Enabling starts a fresh countdown. The first upload therefore happens one
			// TransInterval after this, not at once. For example, with 5 minutes, the first upload
			// runs 5 minutes after the click.
			this.fsTimer.Enabled = true;
			// StartTrans always returns true, so the upload service is marked running once the
			// probe succeeds.
			this._formstate.IsTransRun = this.StartTrans();
			this.SetTransButtonState();
			this.Cursor = Cursors.Default;
		}
		private void btnTransStop_Click(object sender, System.EventArgs e)
		{
			// The timer stops before the flag is cleared. Because ticks run on this thread, no
			// tick can fall between the two steps.
			this.fsTimer.Enabled = false;
			// StopTrans always returns true, so IsTransRun becomes false.
			this._formstate.IsTransRun = !this.StopTrans();
			this.SetTransButtonState();
			// Both labels are cleared, not just the upload one.
			this.lblDownText.Text = string.Empty;
			this.lblUpText.Text = string.Empty;
		}
		#endregion
		#endregion

		#region 网络状态
		#region 按钮和菜单状态
		private void SetNetButtonState()
		{
			this.btnNetStart.Enabled = !this._formstate.IsNetRun;
			this.btnNetStop.Enabled = this._formstate.IsNetRun;
		}
		#endregion

		#region 启动和停止网络探测
		private void btnNetStart_Click(object sender, System.EventArgs e)
		{
			// No probe happens here. The first check runs one NetInterval later, and the start and
			// stop handlers never show a message.
			this.netTimer.Enabled = true;
			this._formstate.IsNetRun = true;
			this.SetNetButtonState();
		}

		private void btnNetStop_Click(object sender, System.EventArgs e)
		{
			this.netTimer.Enabled = false;
			this._formstate.IsNetRun = false;
			this.SetNetButtonState();
		}
		#endregion
		#endregion

		#region 启动和停止
		private bool StartTrans()
		{
			// Sets the icon straight away, the same result SetNiIconState gives once IsTransRun is
			// true.
			this.myNI.Icon = this._formstate.StartIcon;
			return true;
		}

		private bool StopTrans()
		{
			this.myNI.Icon = this._formstate.StopIcon;
			return true;
		}
		#endregion

		#region 托盘按钮状态
		#region 网络检测启动和停止
		private void niNetStart_Click(object sender, System.EventArgs e)
		{
			// Each tray item only forwards to its button handler, so timers, flags and button
			// states change along a single path.
			this.btnNetStart_Click(sender, e);
		}

		private void niNetStop_Click(object sender, System.EventArgs e)
		{
			this.btnNetStop_Click(sender, e);
		}
		#endregion

		#region 数据上传启动和停止
		private void niTransStart_Click(object sender, System.EventArgs e)
		{
			this.btnTransStart_Click(sender, e);
		}

		private void niTransStop_Click(object sender, System.EventArgs e)
		{
			this.btnTransStop_Click(sender, e);
		}
		#endregion

		#region 弹出菜单的状态
		private void menuNI_Popup(object sender, System.EventArgs e)
		{
			// Recomputed on every popup, because timer ticks change the flags without touching the
			// menu.
			this.niNetStart.Enabled = !this._formstate.IsNetRun;
			this.niNetStop.Enabled = this._formstate.IsNetRun;

			this.niTransStart.Enabled = !this._formstate.IsTransRun;
			this.niTransStop.Enabled = this._formstate.IsTransRun;

			this.niDownStart.Enabled = !this._formstate.IsDownRun;
			this.niDownStop.Enabled = this._formstate.IsDownRun;

			// Manual upload and download are offered only while both timed services are stopped,
			// so a manual run never overlaps a timed one.
			this.niOperateUpLoad.Enabled = this.niTransStart.Enabled && this.niDownStart.Enabled;
			// The download item follows the upload item's state, so both manual actions are
			// enabled or disabled together.
			this.niOperateDown.Enabled = this.niOperateUpLoad.Enabled;
		}
		#endregion

		#region 双击图标
		private void myNI_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking the tray icon does the same as the Open Window menu item.
			this.niOpenMain_Click(sender, e);
		}
		#endregion
		#endregion

		#endregion

		#region 时钟
		private void fsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Both labels are cleared on every tick, even when the service is not running.
			this.lblUpText.Text = string.Empty;
			this.lblDownText.Text = string.Empty;
			// The flag is checked again here so that a tick queued before the service stopped does
			// no work.
			if (this._formstate.IsTransRun)
			{
				bool wasOnline = XmlAppConfig.PcOnlineNow;
				bool isOnline = this.CheckInterNet();
				// Same change-only update of PcOnlineNow used by the start handlers and the probe
				// tick.
				if (isOnline.ToString() != wasOnline.ToString())
				{
					XmlAppConfig.PcOnlineNow = isOnline;
					XmlAppConfig.LoadPcOnline();
				}
				if (XmlAppConfig.PcOnlineNow == false)
				{
					// Going offline stops the upload service and its timer. Only the next netTimer
					// tick restarts it.
					this.btnTransStop_Click(sender, e);
					return;
				}

				// The upload runs on the UI thread, so the form and the tray menu do not respond
				// until it returns.
				TransSingle.GetSingleObj().UploadData();//上传数据

				TransSingle.AfterTrans();
				// The counters are read after AfterTrans. For example, a total of 12 and a success
				// count of 10 give a label reading 12 uploaded and 10 succeeded.
				this.lblUpText.Text = ("本次上传" + TransSingle.UpLoadTotal.ToString() + "条，成功" + TransSingle.UpLoadSuccess.ToString() + "条");
				
			}
		}

		private void netTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// While this tick is still running, the flag is false, so the guard below also skips
			// overlapping ticks.
			if (this._formstate.IsNetRun)
			{
				// Clearing the flag makes any tick that arrives while this one is still running
				// skip its work. That can happen while the start handlers below show a MessageBox
				// and pump messages. The flag is set again at the end.
				this._formstate.IsNetRun = false;
                                // This probe's result decides both services below, so a single
                                // network check covers upload and download.
                                bool wasOnline = XmlAppConfig.PcOnlineNow;
                                bool isOnline = this.CheckInterNet();
                                if (isOnline.ToString() != wasOnline.ToString())
                                {
                                        XmlAppConfig.PcOnlineNow = isOnline;
                                        XmlAppConfig.LoadPcOnline();
                                }
                                // When the server is reachable, stopped services restart. When it
                                // is not, running ones stop. This is the only code path that
                                // brings a service back after a timer tick stopped it for being
                                // offline.
                                if (XmlAppConfig.PcOnlineNow == true)
                                {
                                        if (!this._formstate.IsTransRun)
                                                this.btnTransStart_Click(sender, e);
                                        if (!this._formstate.IsDownRun)
                                                this.btnDownStart_Click(sender, e);
                                }
                                else
                                {
                                        if (this._formstate.IsTransRun)
                                                this.btnTransStop_Click(sender, e);
                                        if (this._formstate.IsDownRun)
                                                this.btnDownStop_Click(sender, e);
                                }

				

				// IsNetRun is set back to true even when a Stop click happened during the tick.
				// SetNetButtonState is not called, so the buttons keep their earlier state.
				this._formstate.IsNetRun = true;
			}
		}

		private void fsWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
		}
		#region 手工上传
		private void niOperate_Click(object sender, System.EventArgs e)
		{
			// Both labels are cleared before the run so that stale timed results do not sit beside
			// the message box.
			this.Cursor = Cursors.WaitCursor;
			this.lblDownText.Text = string.Empty;
			this.lblUpText.Text = string.Empty;
			// Manual runs probe the server but never change PcOnlineNow.
			if (this.CheckInterNet() == false)
			{
				MessageBox.Show(CANNOT_CONNECT_MSG);
				this.Cursor = Cursors.Default;
				return;
			}
			// The same singleton and counters as the timed upload. The popup only allows this
			// while both timed services are stopped.
			TransSingle.GetSingleObj().UploadData();
			TransSingle.AfterTrans();
			// The counts go to a modal message box instead of the label, and the wait cursor stays
			// until it is dismissed.
			MessageBox.Show("共上传" + TransSingle.UpLoadTotal.ToString() + "条单据，其中" + TransSingle.UpLoadSuccess.ToString()+"条成功.");
			this.Cursor = Cursors.Default;
                        return;
		}
		#endregion

		#endregion

		private void niAbout_Click(object sender, System.EventArgs e)
		{
			// Modal with this form as owner, so the tray menu and the timers wait until it closes.
			AboutForm niform = new AboutForm();
			niform.ShowDialog(this);
		}

		private void niOption_Click(object sender, System.EventArgs e)
		{
			OptionForm niform = new OptionForm();
			// The timers are stopped and restarted with the new intervals, which also resets their
			// countdowns. After that the whole program closes anyway.
			if (niform.ShowDialog(this) == DialogResult.OK && niform.IsValid)
			{
				//停止所有服务
				niform.Close();
				this.netTimer.Enabled = false;
				this.netTimer.Interval = (XmlPelvoriaConfig.NetInterval * 60 * 1000);
				// A service restarts only when its flag shows it was running before the options
				// changed.
				if (this._formstate.IsNetRun)
				{
					// Restarting the probe only re-enables its timer and never probes at once.
					this.btnNetStart_Click(sender, e);
				}

			
				this.fsTimer.Enabled = false;
				this.fsTimer.Interval = (XmlPelvoriaConfig.TransInterval * 60 * 1000);
				if (this._formstate.IsTransRun)
				{
					// This start probes the server again and may show the offline message.
					this.btnTransStart_Click(sender, e);
				}

				this.downTimer.Enabled = false;
				this.downTimer.Interval = (XmlPelvoriaConfig.DownInterval * 60 * 1000);
				if (this._formstate.IsDownRun)
				{
					// This start probes the server again and may show the offline message, just
					// like the upload restart above.
					this.btnDownStart_Click(sender, e);
				}

				// Whatever the restarts above did, the program exits once this message is
				// acknowledged.
				MessageBox.Show(this, "更改时间选项，系统建议重启服务程序。按“确定”系统将关闭。\n请手工重新启动POS服务程序!",
					"提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.Close();
				Application.Exit();
			}
		}

        /// <summary>
        /// Mirrors the manual upload but calls MyDownData and reports table counts. It also probes
        /// without writing PcOnlineNow.
        /// </summary>
        private void niOperateDown_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.lblDownText.Text = string.Empty;
            this.lblUpText.Text = string.Empty;
            if (this.CheckInterNet() == false)
            {
                MessageBox.Show(CANNOT_CONNECT_MSG);
                this.Cursor = Cursors.Default;
                return;
            }
            TransSingle.GetSingleObj().MyDownData();
            TransSingle.AfterTrans();
            // For example, a total of 8 and a success count of 7 give a message reporting 8 tables
            // downloaded and 7 succeeded.
            MessageBox.Show("共下载" + TransSingle.DownTotal.ToString() + "个表，其中" + TransSingle.DownSuccess.ToString() + "个成功.");
            this.Cursor = Cursors.Default;

            return;
        }

        #region 数据下载
        #region 按钮和菜单状态
        private void SetDownButtonState()
        {
            this.btnDownStart.Enabled = !this._formstate.IsDownRun;
            this.btnDownStop.Enabled = this._formstate.IsDownRun;
        }
        #endregion

        #region 启动和停止下载
        private void btnDownStart_Click(object sender, System.EventArgs e)
        {
            // Same probe-and-refuse sequence as the upload start. Unlike that handler, it sets
            // IsDownRun directly and never touches the icon.
            this.Cursor = Cursors.WaitCursor;
            pos.ClientConfig.XmlAppConfig.LoadServerURL();
            bool wasOnline = XmlAppConfig.PcOnlineNow;
            bool isOnline = this.CheckInterNet();
            if (isOnline.ToString() != wasOnline.ToString())
            {
                XmlAppConfig.PcOnlineNow = isOnline;
                XmlAppConfig.LoadPcOnline();
            }
            if (XmlAppConfig.PcOnlineNow == false)
            {
                MessageBox.Show(CANNOT_CONNECT_MSG);
                this.Cursor = Cursors.Default;
                return;
            }

            // As with the upload timer, enabling starts a fresh countdown, so the first download
            // runs one DownInterval from now.
            this.downTimer.Enabled = true;
            this._formstate.IsDownRun = true;
            this.SetDownButtonState();
            this.Cursor = Cursors.Default;
        }
        private void btnDownStop_Click(object sender, System.EventArgs e)
        {
            this.downTimer.Enabled = false;
            this._formstate.IsDownRun = false;
            this.SetDownButtonState();
            // Both labels are cleared here too, the same as on the upload stop.
            this.lblDownText.Text = string.Empty;
            this.lblUpText.Text = string.Empty;
        }
        #endregion
        #endregion

        private void downTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The labels are cleared before the flag is checked, so even a tick that skips its
            // work empties them.
            this.lblUpText.Text = string.Empty;
            this.lblDownText.Text = string.Empty;
            if (this._formstate.IsDownRun)
            {
                bool wasOnline = XmlAppConfig.PcOnlineNow;
                bool isOnline = this.CheckInterNet();
                if (isOnline.ToString() != wasOnline.ToString())
                {
                    XmlAppConfig.PcOnlineNow = isOnline;
                    XmlAppConfig.LoadPcOnline();
                }
                // When offline, the download stops before MyDownData is reached, so no transfer is
                // attempted without a reachable server.
                if (XmlAppConfig.PcOnlineNow == false)
                {
                    // Going offline stops the download service and its timer. Only the next
                    // netTimer tick restarts it.
                    this.btnDownStop_Click(sender, e);
                    return;
                }

                // Blocks the UI thread for the whole download, as the timed upload does.
                TransSingle.GetSingleObj().MyDownData();//下载数据

                TransSingle.AfterTrans();
                // DownTotal and DownSuccess count tables, not records. For example, 8 and 7 mean
                // one table failed.
                this.lblDownText.Text = ("本次共下载" + TransSingle.DownTotal.ToString() + "个表，其中" + TransSingle.DownSuccess.ToString() + "个成功.");

            }
        }

        private void niDownStart_Click(object sender, System.EventArgs e)
        {
            // Forwards to the button handler, so the probe and the offline message behave the same
            // from the tray.
            this.btnDownStart_Click(sender, e);
        }

        private void niDownStop_Click(object sender, System.EventArgs e)
        {
            this.btnDownStop_Click(sender, e);
        }
		#region FormState object
		/// <summary>
		/// Stays null in a second instance, which closes before the constructor assigns it.
		/// </summary>
		private MainFormState _formstate = null;
		#endregion

        private void TransForm_Closed(object sender, System.EventArgs e)
        {
            // Closing the form must also end the message loop, because the tray icon would
            // otherwise keep the process alive.
            Application.Exit();
        }

        private void TransForm_Activated(object sender, System.EventArgs e)
        {
            // This runs only once, on the first activation after Load. Later activations leave the
            // form visible.
            if (this._ispageload == true)
            {
                // Hiding on the first activation leaves only the tray icon, since ShowInTaskbar is
                // false.
                this.Hide();
                this._ispageload = false;
            }
        }
	}
}
