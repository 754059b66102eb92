/*
 * Runs the program's MDI window: it docks a navigation form, opens a start desktop and a
 * client-specific front form as documents, and fills the status strip with login details. The
 * navigation, desktop and viewer objects are built lazily by their properties, which rebuild them
 * when missing, so handlers can read them at any time. The output and navigation-tree services
 * exist only after Load has called InitServices. Modules reach the dock panel, menu, status text
 * and progress bar through IMainApplication, and all service calls forward to one
 * ServiceContainer. Menu items and picture buttons open dialogs, start helper programs beside the
 * executable, or call the viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EldaLor.BaseModule;
using static EldaLor.BaseModule.SharedData;
using EldaLor.CommonConfig;
using EldaLor.DataInvokeTool;
using EldaLor.ModuleItfs;
using EldaLor.ModuleServiceFramework;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using WeifenLuo.WinFormsUI.Docking;
using Blink.SocketLibrary;
using pos.Win32UICommon;
using pos.Win32Print.PrintForms;
using pos.Win32UIOnOperate;
using pos.ClientLogic;
using pos.WinFacade;
using pos.WinFacade.WFForms;
using pos.WinFacade.posForms;
using System.Data.SqlClient;
using pos.ClientConfig;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// Main MDI window. It hosts the dock panel, exposes its menu, status bar and progress bar to
    /// modules through IMainApplication, and passes service registration to a ServiceContainer.
    /// </summary>
    public class MainForm : Form, ILanguage, IMainApplication, IServiceContainer, IServiceProvider
    {
        /// <summary>
        /// Backing field for navfrm. Reading it directly skips the disposed check, so other code
        /// goes through the property.
        /// </summary>
        NavMenuForm _navfrm = null;
        /// <summary>
        /// Returns the navigation form, creating a new one on first use or after the old one was
        /// disposed. Two reads separated by a close can therefore give different instances, so a
        /// reference kept across a close may point at a dead form.
        /// </summary>
        public NavMenuForm navfrm
        {
            get
            {
                if (_navfrm == null || _navfrm.IsDisposed)
                {
                    _navfrm = new NavMenuForm();
					// DockPanel reads a portion above 1 as pixels. This pins the left dock at 200
					// pixels, in place of the designer's 0.2 share of the width. It runs only when
					// a new navigation form is created.
					this.dockPanel1.DockLeftPortion = 200;
                }
                return _navfrm;
            }
            // Any value may be stored, including null or a disposed form. The next read of navfrm
            // then builds a fresh one and widens the left dock again.
            set
            {
                _navfrm = value;
            }
        }
        /// <summary>
        /// Backing field for deskfrm, read through the property for the same reason as _navfrm.
        /// </summary>
        StartDesktopForm _deskfrm = null;
        /// <summary>
        /// Same lazy pattern as navfrm: a null or disposed desktop is replaced on the next read.
        /// Unlike navfrm, creating it leaves the dock panel sizes untouched.
        /// </summary>
        public StartDesktopForm deskfrm
        {
            get
            {
                if (_deskfrm == null || _deskfrm.IsDisposed)
                {
                    _deskfrm = new StartDesktopForm();
                }
                return _deskfrm;
            }
            set
            {
                _deskfrm = value;
            }
        }

        /// <summary>
        /// Filled on the first read of FrmViewer or by RegisterFormViewer. Unlike the two forms, it
        /// is never checked for disposal, so once set it stays until replaced.
        /// </summary>
        MainFormDefautViewer _FrmViewer;
        public MainFormDefautViewer FrmViewer
        {
            get
            {
               
                if (null == _FrmViewer)
                {
                    // Registering goes through the setter, so the field is non-null before
                    // RegisterFormViewer reads FrmViewer.MFrm. If the setter is bypassed, the
                    // getter and RegisterFormViewer call each other forever.
                    this.RegisterFormViewer(new MainFormDefautViewer());
                }
                return _FrmViewer;
            }
            set
            {
                _FrmViewer = value;
            }
        }

        /// <summary>
        /// Lets a caller swap in another viewer. MFrm is pointed back at this form so the viewer's
        /// Event_ handlers can act on the main window. The store must come first, because the next
        /// line reads the viewer back through the property.
        /// </summary>
        public void RegisterFormViewer(MainFormDefautViewer inputViewer)
        {
            this.FrmViewer = inputViewer;
            this.FrmViewer.MFrm = this;
        }
        /// <summary>
        /// Set in Load only when ShareValues holds a connection. While it is null, no disconnect
        /// message can appear.
        /// </summary>
        ClientConnection _connection;
        CheckOnlineTimerObject coto = null;
        public Form p2pfrm = null;
        /// <summary>
        /// One container for every service added through this form. The AddService, RemoveService
        /// and GetService members all forward to it, so lookups made before Load runs InitServices
        /// find nothing.
        /// </summary>
        ServiceContainer serviceContainer = new ServiceContainer();
        /// <summary>
        /// Captured once, when the form is built. The cash drawer handler refreshes it after a
        /// saved change.
        /// </summary>
        bool isopenauto = CustomConfig.MyMonneyBoxOpenAuto;
        
        /// <summary>
        /// InitializeComponent must run first, since the dock panel and picture boxes it creates
        /// are used on the following lines. In design mode the docking style and the picture images
        /// are left as the designer set them.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            base.IsMdiContainer = true;
            if (this.DesignMode) return;          
            // Documents become tabs inside the dock panel rather than free MDI windows, which is
            // why the Window menu hides its layout items.
            this.dockPanel1.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingMdi;
            // Each picture button gets a pair of images from the icon resources, Img1 and Img2.
            // When each one is shown is up to TTPictureBox.
            picCanShu.Img1 = IconResource.a1;
            picCanShu.Img2 = IconResource.a11;
            picChuanShu.Img1 = IconResource.a2;
            picChuanShu.Img2 = IconResource.a22;
            picYuanCheng.Img1 = IconResource.a3;
            picYuanCheng.Img2 = IconResource.a33;
            picUpdate.Img1 = IconResource.a4;
            picUpdate.Img2 = IconResource.a44;
            picMenu.Img1 = IconResource.a5;
            picMenu.Img2 = IconResource.a55;
            picDesktop.Img1 = IconResource.a6;
            picDesktop.Img2 = IconResource.a66;
            picClose.Img1 = IconResource.a7;
            picClose.Img2 = IconResource.a77;
        }

        /// <summary>
        /// Fills the navigation form and sets this window as its MDI parent. It always returns
        /// true.
        /// </summary>
        public bool PrepareData()
        {
            // Reading navfrm here creates the navigation form if needed, so this can run before
            // Load. Its data is prepared before MdiParentForm is set.
            this.navfrm.PrepareData();
			this.navfrm.MdiParentForm = this;
            return true;
        }
		
        /// <summary>
        /// Runs once when the form first loads. The order is status labels, connection hook, docked
        /// forms, services, progress bar, optional modules, online checker and, last, the front
        /// form. The front form is therefore the last document shown.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The owner is hidden rather than closed and stays alive behind the main window.
            if (null != this.Owner)
            {
                this.Owner.Hide();
            }
            // Trim removes padding from the account set name before display.
            statusLabelDbName.Text = "账套：" + CommonGlobal.CurrentDbName.Trim();
            // ToLongTimeString gives only the time of day, so the label shows the login time
            // without a date.
            statusLabelDate.Text = "登陆时间：" + DateTime.Now.ToLongTimeString();
            // The user is shown as [id]name. For example, id 001 with name Admin gives
            // "[001]Admin".
            statusLabelUser.Text = "操作用户：[" + CommonGlobal.UserId + "]" + CommonGlobal.UserName;
            statusLabelClient.Text = "客户:" + CommonGlobal.ClientName;
            this.Text = "POS管理系统";
            if (ShareValues.Connection != null)
            {
                _connection = ShareValues.Connection;
                // Adding the connection to Controls makes the form its parent, so it is disposed
                // along with the form.
                this.Controls.Add(_connection);
                // The handler only shows a message. Nothing here reopens the connection or stops
                // the rest of the application.
                _connection.Disconnected += new EventHandler<EventArgs>(connection_Disconnected);
            }

            // The navigation form is docked left before the desktop is shown as a document, so the
            // desktop opens in the remaining space.
            FormHelper.MyShowForm(this, navfrm, DockState.DockLeft);
            FormHelper.MyShowForm(this, deskfrm);
            // The output service is registered only here. Until Load reaches this line, GetService
            // returns null for IServiceRTOutput and the View menu skips the output check.
            this.InitServices();
            this.statusProgressBar.Visible = true;
            this.statusProgressBar.Minimum = 0;
            // The designer leaves the bar at 68, so it is reset to empty before any work reports
            // progress.
            this.statusProgressBar.Value = 0;
            // Both message panels keep their designer X position and are pinned 30 pixels from the
            // top. The text panel then starts hidden.
            this.myPanelShowMsg.Location = new Point(this.myPanelShowMsg.Location.X, 30);
            this.myPanelShowText.Location = new Point(this.myPanelShowText.Location.X, 30);
            this.myPanelShowText.Visible = false;
            MySysParameterData.TSysParmRow smsRow;
            try
            {
                // A typed FindBy method returns null when no row has that key, so a missing
                // parameter skips the module loading without an exception.
                smsRow = DataTSysParameter.TSysParm.FindByParmId("D0130");
                // Convert.ToBoolean accepts only "True" or "False" in any case. A value such as
                // "1" throws FormatException, which the empty catch swallows, so startup goes on
                // without the two modules.
                if (smsRow != null &&Convert.ToBoolean(smsRow.ParmValue))
                { 
                    // Assemblies are named by file only. A failure while loading them is swallowed
                    // by the same catch as a bad parameter value.
                    DllModuleHelper.GetAssemblyByName("EldaLor.OthersManageModule.dll");
                    DllModuleHelper.GetAssemblyByName("EldaLor.SmsUIModule.dll");
                }
            }
            catch { }
			
            this.menuNetStatus.Visible = false;
            // The online checker exists only for subsystems 8 and 32. Elsewhere coto stays null
            // and the net-status menu stays hidden, which is why menuNetRefresh checks coto first.
            if (CommonGlobal.CurrentSubSystem == ENumSubSystemCode.EK_ZAZN_POS || CommonGlobal.CurrentSubSystem == 32)
            {
                this.menuNetStatus.Visible = true;
                this.coto = new CheckOnlineTimerObject();
                this.coto.StartTimer(true);
                // The online icon is set once here from the checker's state. After that, the
                // Refresh item under the net-status menu updates it on demand.
                this.picOnLine.Image = this.coto.GetOnLineImage();
            }

            // The client type decides which front form opens as the first document. Only PosCaiji
            // gets pos.WinFacade.MainForm. Every other type gets MainFormCommon.
            if (GlobalVars.CurrentClient == ClientType.PosCaiji)
            {
                pos.WinFacade.MainForm frm = new pos.WinFacade.MainForm();
                FormHelper.MyShowForm(this, frm);
            }
            else
            {
                pos.WinFacade.MainFormCommon frm = new pos.WinFacade.MainFormCommon();
                FormHelper.MyShowForm(this, frm);
			} 
        }
        private void toolbarLabelOnOff_DoubleClick(object sender, EventArgs e)
        {
        }
        private void menuNetRefresh_Click(object sender, System.EventArgs e)
        {
            if (this.coto != null)
            {
                // The new result is stored and the config reloaded before the image is taken, so
                // the icon shows this check and not the previous state.
                XmlAppConfig.PcOnlineNow = CheckOnlineHelper.CheckInterNet();
                XmlAppConfig.LoadPcOnline();
				this.picOnLine.Image = coto.GetOnLineImage();
			}
        }
        /// <summary>
        /// Has the same effect as ShowStatusText. It writes to the spring label at the left end of
        /// the status strip.
        /// </summary>
        public void ShowMsgText(string text)
        {
            statusLabelMsg.Text = text;
        }
        public void ShowMsgText(string text, double secs)
        {
        }

        /// <summary>
        /// Wired in Load only when a shared connection exists. The message box blocks until the
        /// user closes it.
        /// </summary>
        private void connection_Disconnected(object sender, EventArgs e)
        {
            MessageBox.Show("License服务器已停止。");
        }
        /// <summary>
        /// Application.Exit closes every other open form, including the hidden owner, and ends the
        /// message loop. Any exception from that is ignored.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch
            {
            }
        }
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No cancels the close. Otherwise FormClosed exits the whole application,
            // not just this window.
            if (MsgBoxHelper.ShowInformation("确定退出系统？", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Setting this replaces only the field that the other members read. The control collection
        /// and the designer's event hooks stay on the original panel.
        /// </summary>
        public DockPanel MyDockPanel
        {
            get { return dockPanel1; }
            set { dockPanel1 = value; }
        }
        /// <summary>
        /// Server connection settings are handled by the viewer, which FrmViewer creates on first
        /// use.
        /// </summary>
        private void systemMenuConnection_Click(object sender, EventArgs e)
        {
            FrmViewer.Event_ServerConfig();
        }
        private void menuSystemRefresh_Click(object sender, System.EventArgs e)
        {
            // The second button, No, is the default, so pressing Enter leaves the cache as it is.
            if (MessageBox.Show("确定刷新全部缓存数据？", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                SharedCacheData.RefreshAll();
            }
        }
        private void menuSystemPassword_Click(object sender, System.EventArgs e)
        {
            // Subsystem 1 may change the password offline. Every other subsystem must reach the
            // internet first, so the change stays in step with head office data.
            if (CommonGlobal.CurrentSubSystem != CommonSubSystem.MS && !CheckOnlineHelper.CheckInterNet())
            {
                MessageBox.Show("为保持与总部数据一致，当前修改密码要求在线，请联网后再试。");
                return;
            }
            // Shown modeless with this form as owner, so it stays above the main window and closes
            // with it.
            UserPasswordForm frm = new UserPasswordForm();
            frm.Owner = this;
            frm.Show();
        }
        private void menuSystemExit_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, so the exit confirmation applies to this menu item too.
            this.Close();
            Application.Exit();
        }
        /// <summary>
        /// Each check mark is synced to the real state just before the menu opens, since panes can
        /// be hidden or closed elsewhere.
        /// </summary>
        private void viewMenu_DropDownOpening(object sender, System.EventArgs e)
        {
            this.menuViewStatusBar.Checked = this.statusStrip1.Visible;
            this.menuViewOnTop.Checked = this.TopMost;
            // Reading navfrm or deskfrm here creates a new instance if the old one was disposed.
            // Opening the menu can therefore replace a closed form.
            this.menuViewNavTree.Checked = this.navfrm.Visible;
            this.menuViewMyDesktop.Checked = this.deskfrm.Visible;

            EldaLor.ModuleServiceFramework.IServiceRTOutput outputService = (this.GetService(typeof(EldaLor.ModuleServiceFramework.IServiceRTOutput)) as EldaLor.ModuleServiceFramework.IServiceRTOutput);
            if (null != outputService)
            {
                // The explicit cast to Form throws InvalidCastException if the service's
                // OutputForm is not a Form.
                this.menuViewOutput.Checked = ((Form)outputService.OutputForm).Visible;
            }
        }
        private void menuViewToolBar_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// The item has CheckOnClick, but its check mark is reset from the strip's real visibility
        /// each time the View menu opens.
        /// </summary>
        private void menuViewStatusBar_Click(object sender, System.EventArgs e)
        {
            this.statusStrip1.Visible = !this.statusStrip1.Visible;
        }
        private void menuViewNavTree_Click(object sender, System.EventArgs e)
        {
            // Hide keeps the instance. Showing again through navfrm creates a new one if the old
            // form was disposed.
            if (this.navfrm.Visible)
            {
                this.navfrm.Hide();
            }
            else
            {
                FormHelper.MyShowForm(this, this.navfrm, DockState.DockLeft);
            }
        }
        /// <summary>
        /// The View menu shows the new state the next time it opens.
        /// </summary>
        private void menuViewOnTop_Click(object sender, System.EventArgs e)
        {
            this.TopMost = !this.TopMost;
        }
        private void menuViewMyDesktop_Click(object sender, System.EventArgs e)
        {
            if (!this.deskfrm.Visible)
            {
                FormHelper.MyShowForm(this, this.deskfrm);
            }
            // Activate runs even when the desktop is already visible, so the command also brings
            // it to the front.
            this.deskfrm.Activate();
        }
        private void menuHelpAbout_Click(object sender, System.EventArgs e)
        {
            FrmViewer.Event_AboutFormShow();
        }
        private void cascadeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // MDI layout commands apply only to SystemMdi. With the DockingMdi style set in the
            // constructor, these handlers return at once.
            if (dockPanel1.DocumentStyle != DocumentStyle.SystemMdi)
                return;
            LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
        }
        private void tileVerticalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (dockPanel1.DocumentStyle != DocumentStyle.SystemMdi)
                return;
            LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
        }
        private void tileHorizontalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (dockPanel1.DocumentStyle != DocumentStyle.SystemMdi)
                return;
            LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
        }
        private void arrangeIconsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (dockPanel1.DocumentStyle != DocumentStyle.SystemMdi)
                return;
            LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons);
        }
        private void menuWindowClose_Click(object sender, System.EventArgs e)
        {
            // Only a DockFormBase child without IsAlwaysShow is closed. Any other active child is
            // left alone.
            if (this.ActiveMdiChild is DockFormBase)
            {
                DockFormBase frm = (DockFormBase)this.ActiveMdiChild;
                if (!frm.IsAlwaysShow)
                {
                    frm.Close();
                }
            }

        }
        /// <summary>
        /// MdiChildren returns a fresh array, so closing forms inside the loop is allowed. Children
        /// that are not DockFormBase are always closed. DockFormBase children flagged IsAlwaysShow
        /// stay open.
        /// </summary>
        private void closeAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            foreach (Form frm in this.MdiChildren)
            {
                if (frm is DockFormBase)
                {
                    DockFormBase frmTemp = (DockFormBase)frm;
                    if (!frmTemp.IsAlwaysShow)
                    {
                        frmTemp.Close();
                    }
                }
                else
                {
                    frm.Close();
                }
            }
        }
        private void windowsMenu_DropDownOpening(object sender, System.EventArgs e)
        {
            // The layout items are hidden whenever they would do nothing, matching the early
            // returns in their handlers.
            bool enabled = dockPanel1.DocumentStyle == DocumentStyle.SystemMdi;
            this.menuWindowCascade.Visible = enabled;
            this.menuWindowArrangeIcons.Visible = enabled;
            this.menuWindowTileHorizontal.Visible = enabled;
            this.menuWindowTileVertical.Visible = enabled;
        }
        /// <summary>
        /// Shown modeless with this form as owner. Each click opens another OptionForm, even if one
        /// is already open.
        /// </summary>
        private void menuToolOption_Click(object sender, System.EventArgs e)
        {
            OptionForm frm = new OptionForm();
            frm.Owner = this;
            frm.Show();
        }
        private void menuToolLanguage_DropDownOpening(object sender, System.EventArgs e)
        {

        }
        private void menuToolLangChs_Click(object sender, System.EventArgs e)
        {

        }
        private void menuToolLangEng_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// DockPanel is skipped so reapplying resources does not reset the docked layout. Only
        /// direct child controls are updated, so controls inside panel1 and the menu items keep
        /// their current text. The form is maximised afterwards because "$this" resources may
        /// restore the designer size.
        /// </summary>
        public void ApplyLanguageResource()
        {
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());
            resources.ApplyResources(this, "$this");
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is DockPanel)
                {
                    continue;
                }
                // Resources are looked up by the control's Name, so a control renamed in code
                // loses its localized values here.
                resources.ApplyResources(ctrl, ctrl.Name);
            }
            this.WindowState = FormWindowState.Maximized;
        }
        private void toolbarRefresh_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Update handling sits with the viewer. The picture button tagged "4" reaches this handler
        /// too.
        /// </summary>
        private void menuSystemUpdate_Click(object sender, EventArgs e)
        {
            this.FrmViewer.Event_StartUpdate();
        }

        /// <summary>
        /// The peer form is started through the viewer, which FrmViewer creates on first use.
        /// </summary>
        private void menuChatStart_Click(object sender, EventArgs e)
        {
            FrmViewer.Event_StartP2PForm();
        }

        private void dockPanel1_ActivePaneChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shown modally without an owner argument, so the main window waits until it closes.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            UrlConfigForm frm = new UrlConfigForm();
            frm.ShowDialog();
        }
        private void dockPanel1_ActiveContentChanged(object sender, EventArgs e)
        {
        }

        private void dockPanel1_ActiveDocumentChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The View menu's check mark for the output form is updated the next time that menu opens.
        /// </summary>
        private void menuViewOutput_Click(object sender, EventArgs e)
        {
            EldaLor.ModuleServiceFramework.IServiceRTOutput outputService = (this.GetService(typeof(EldaLor.ModuleServiceFramework.IServiceRTOutput)) as EldaLor.ModuleServiceFramework.IServiceRTOutput);
            if (null != outputService)
            {
                outputService.ShowOutputForm();
            }
        }

        /// <summary>
        /// Repaints the dock panel once after the first display, when all forms docked in Load are
        /// in place.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.dockPanel1.Refresh();
        }

        #region 主窗口状态栏等的内容
        /// <summary>
        /// Called from Load only. Both implementations receive this form in their constructors, and
        /// a second call would try to add the same types again.
        /// </summary>
        private void InitServices()
        {
            AddService(typeof(EldaLor.ModuleServiceFramework.IServiceRTOutput), new ImpRTOutputService(this));
            AddService(typeof(IServiceNavTree), new ImpNavTreeService(this));
        }
        public DockPanel MainPanel
        {
            get
            {
                return this.dockPanel1;
            }
        }
        /// <summary>
        /// The top menus carry MergeIndex values 0, 2, 3, 4 and 5. ToolStripManager uses these when
        /// another strip is merged into this one.
        /// </summary>
        public MenuStrip MainMenuTop
        {
            get
            {
                return this.mainMenu;
            }
        }
        /// <summary>
        /// There is no separate toolbar, so callers always get null and must check for it.
        /// </summary>
        public ToolStrip MainToolBarTop
        {
            get { return null; }
        }
        public Form ParentMainForm
        {
            get { return this; }
        }
        /// <summary>
        /// Writes to the same label as ShowMsgText(string), so the later call of the two wins.
        /// </summary>
        public void ShowStatusText(string text)
        {
            statusLabelMsg.Text = text;

        }
        public void SetProgressBarCurrValue(int value)
        {
            // ProgressBar throws ArgumentOutOfRangeException when the value is outside
            // Minimum..Maximum. Callers must set the range first.
            this.statusProgressBar.Value = value;

        }
        /// <summary>
        /// Maximum is set before Minimum. Moving the range down, for example from 200..300 to
        /// 0..50, then never asks for a Minimum above the current Maximum. Value must still lie
        /// inside the new range before SetProgressBarCurrValue is called.
        /// </summary>
        public void SetProgressBarValue(int minValue, int maxValue)
        {
            this.statusProgressBar.Maximum = maxValue;
            this.statusProgressBar.Minimum = minValue;

        }
        #endregion
        #region IService 成员

        /// <summary>
        /// ServiceContainer throws ArgumentException when a type is added twice, and GetService
        /// returns null for a type never added.
        /// </summary>
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            this.serviceContainer.AddService(serviceType, callback, promote);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            this.serviceContainer.AddService(serviceType, callback);
        }

        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            this.serviceContainer.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService(Type serviceType, object serviceInstance)
        {
            this.serviceContainer.AddService(serviceType, serviceInstance);
        }

        public void RemoveService(Type serviceType, bool promote)
        {
            this.serviceContainer.RemoveService(serviceType, promote);
        }

        public void RemoveService(Type serviceType)
        {
            this.serviceContainer.RemoveService(serviceType);
        }

        /// <summary>
        /// This also serves IServiceProvider, so code holding this form as a provider sees the same
        /// services registered by InitServices.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return this.serviceContainer.GetService(serviceType);
        }
        #endregion

        #region  设计代码

        private void myLabelMsgClick_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opened modally with this form as owner.
        /// </summary>
        private void StylePictureSet_Click(object sender, EventArgs e)
        {
            StylePictureExportForm frm = new StylePictureExportForm();
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void menuSystemSet_Click(object sender, EventArgs e)
        {
            // The settings form opens only if PwdTest reports a pass. Closing the check without
            // passing ends here.
            PwdTest pt = new PwdTest();
            // ShowDialog blocks until the check closes, and only then is Passvar read.
            pt.ShowDialog(this);
            if (!pt.Passvar) 
            {
                return; 
            }
            PosVarsForm varForm = new PosVarsForm();
            varForm.ShowDialog(this);
        }

        private void menuSystemPrintSet_Click(object sender, EventArgs e)
        {
            // Printer settings open modally with no owner argument.
            PrinterSetupForm PrinterSetForm = new PrinterSetupForm();
            PrinterSetForm.ShowDialog();
        }

        private void toolStripStylePhoto_Click(object sender, EventArgs e)
        {
            // Toggles the picture box. Values and style are set only when it is being shown, and
            // focus returns to the main window either way.
            MainFormState.IsShowPicBox = !MainFormState.IsShowPicBox;
            if (MainFormState.IsShowPicBox)
            {
                this.SetCurSkuValue();
                MainFormState.MySkuPicForm.SetPicFormStyle("");
            }
            this.Focus();
        }
        private void SetCurSkuValue()
        {
        }
        private void toolStripDbAccess_Click(object sender, EventArgs e)
        {
            // Opened modally with this form as owner. The main window takes no input until the
            // dialog closes.
            CompactAccessForm compactForm = new CompactAccessForm();
            compactForm.ShowDialog(this);
        }

        private void toolStripMoneyBox_Click(object sender, EventArgs e)
        {
            // The dialog starts from the cached flag, not from a fresh read of the config.
            MoneyBoxOpenAutoForm frmOpenAuto = new MoneyBoxOpenAutoForm(isopenauto);
            if (frmOpenAuto.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog saves the setting elsewhere. The config is reloaded and the cached
                // flag re-read so the next opening of the dialog starts from the saved value.
                CustomConfig.InitConfig();// 如果保存了现金抽屉的设置，则重新加载一下
                isopenauto = CustomConfig.MyMonneyBoxOpenAuto;
            }
        }

        /// <summary>
        /// Opened modally with this form as owner.
        /// </summary>
        private void toolStripPrintMemo_Click(object sender, EventArgs e)
        {
            PrintMemoEditForm frm = new PrintMemoEditForm();
            frm.ShowDialog(this);
        }

        private void toolbarTrans_Click(object sender, EventArgs e)
        {
            // The path is built from the startup folder, not the working directory, so the tool
            // must sit beside this executable.
            string exeFile = Path.Combine(Application.StartupPath, "PosTransfer.exe");
            //如果文件存在，那么执行一下数据同步导入导出程序
            if (System.IO.File.Exists(exeFile))
            {
                // Started as a separate process. This form neither waits for it nor watches for it
                // to exit.
                System.Diagnostics.Process.Start(exeFile);
            }
            else
            {
                MessageBox.Show(string.Format("自动传输程序不存在！"), "温馨提示");
            }

        }
        
        /// <summary>
        /// Same pattern as toolbarTrans_Click, with a different executable in the startup folder
        /// and a different message when it is missing.
        /// </summary>
        private void toolbarYuanHelp_Click(object sender, EventArgs e)
        {
            string exeFile = Path.Combine(Application.StartupPath, "TeamViewer.exe");
            if (System.IO.File.Exists(exeFile))
            {
                System.Diagnostics.Process.Start(exeFile);
            }
            else
            {
                MessageBox.Show(string.Format("远程协助程序不存在！"), "温馨提示");
            }
        }

        private void toolStripPosColor_Click(object sender, EventArgs e)
        {
            // Colour settings sit behind the same password check as system settings.
            PwdTest pt = new PwdTest();
            pt.ShowDialog(this);
            if (!pt.Passvar)
            {
                return;
            }
            MainColorCfgForm pcf = new MainColorCfgForm();
            pcf.ShowDialog(this);
        }

        /// <summary>
        /// 定时任务处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Fetches messages for the current user id from the message web service, opens the info
        /// form when any rows come back, then refreshes the unpaid-sale count.
        /// </summary>
        private void AutoCheckInfo()
        {
            DataSet tempDs = null;
            pos.WinWSProxy.ProxyTDefMsg webService = new pos.WinWSProxy.ProxyTDefMsg();
            try
            {
                // Any failure from the message service counts as no data, and the method returns
                // without touching the status bar.
                tempDs = webService.GetByReceiver(pos.Win32UICommon.GlobalVars.UserId.ToString());
            }
            catch
            {
                tempDs = null;
            }
            if (tempDs == null || tempDs.Tables["TDefMsg"] == null)
                return;
            // DoEvents lets pending window messages run between the service call and the form
            // work. Other handlers of this form may run at this point.
            Application.DoEvents();
            if (tempDs.Tables["TDefMsg"].Rows.Count > 0)
            {
                // At most one info form is open at a time. A second check while it is showing
                // opens nothing new.
                if (!AutoCheckInfoForm.IsInfoFormShow)
                {
                    // Shown modeless and owned by this form, so it stays above the main window.
                    AutoCheckInfoForm frm = new AutoCheckInfoForm();
                    frm.Owner = this;
                    frm.Show();
                }
            }
            Application.DoEvents();
            // Reached whenever the service returned a TDefMsg table, whether or not it held any
            // rows.
            this.ShowSbpText();
        }
        //显示StatusBarPanel中的内容
        private void ShowSbpText()
        {
            // The sale logic is asked for hung-up sales and passed the current date and time.
            td_saledBL saled = new td_saledBL();
            DataSet tempds = saled.GetHangUpData(DateTime.Now);
            // A null dataset or missing td_saled table shows a count of 0. Otherwise the label
            // shows the row count, for example 3 hung-up sales show as 3.
            if (tempds == null || tempds.Tables["td_saled"] == null)
                sbpNoPayCount.Text = "未付款笔数：0";
            else
                sbpNoPayCount.Text = "未付款笔数：" + tempds.Tables["td_saled"].Rows.Count.ToString();
        }
        #endregion

        #region 图片改动代码

        /// <summary>
        /// Dispatches on the button's Tag string, so each Tag set in the designer must match a
        /// case. A Tag with no case does nothing. The handlers are called with null sender and
        /// args, so none of them may read either. The sender must be a PictureBox, or reading Tag
        /// throws NullReferenceException.
        /// </summary>
        private void picCanShu_Click(object sender, EventArgs e)
        {
            switch (Convert.ToString((sender as PictureBox).Tag))
            {
                case "1":
                    this.menuSystemSet_Click(null, null);
                    break;
                case "2":
                    this.toolbarTrans_Click(null, null);//传输工具
                    break;
                case "3":
                    this.toolbarYuanHelp_Click(null, null);//远程支持
                    break;
                case "4":
                    this.menuSystemUpdate_Click(null, null);//版本更新
                    break;
                case "5":
                    this.menuViewNavTree_Click(null, null);//系统菜单
                    break;
                // Tag "6" is picDesktop. picClose carries "7" and closes the active window through
                // the Window menu handler.
                case "6":
                    this.menuViewMyDesktop_Click(null, null);//首页
                    break;
                case "7":
                    this.menuWindowClose_Click(null, null);//返回
                    break;
            }
        }


        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent never assigns this, so Dispose only ever reaches base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelUser;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelDate;
        private System.Windows.Forms.ToolStripProgressBar statusProgressBar;
        /// <summary>
        /// Protected so derived forms can write to it. Spring makes it take up the spare width of
        /// the strip.
        /// </summary>
        protected System.Windows.Forms.ToolStripStatusLabel statusLabelMsg;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelDbName;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelClient;
        private System.Windows.Forms.Panel myPanelShowMsg;
        private System.Windows.Forms.Panel myPanelShowText;
        /// <summary>
        /// The interval of 600000 ms is ten minutes. SynchronizingObject is this form, so Elapsed
        /// is raised on the UI thread and may touch controls directly.
        /// </summary>
        public System.Timers.Timer timer1;
        /// <summary>
        /// Holds the unpaid count written by ShowSbpText.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel sbpNoPayCount;
        /// <summary>
        /// Picture buttons inside panel1. Each one's Tag picks the action in picCanShu_Click.
        /// </summary>
        private TTPictureBox picCanShu;
        private TTPictureBox picMenu;
        private TTPictureBox picUpdate;
        private TTPictureBox picYuanCheng;
        private TTPictureBox picChuanShu;
        protected System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem systemMenu;
        private System.Windows.Forms.ToolStripMenuItem menuSystemSet;
        private System.Windows.Forms.ToolStripMenuItem menuSystemPrintSet;
        private System.Windows.Forms.ToolStripMenuItem systemMenuConnection;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripStylePhoto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripDbAccess;
        private System.Windows.Forms.ToolStripMenuItem toolStripPosColor;
        private System.Windows.Forms.ToolStripMenuItem toolStripMoneyBox;
        private System.Windows.Forms.ToolStripMenuItem toolStripPrintMemo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem StylePictureSet;
        private System.Windows.Forms.ToolStripMenuItem menuSystemPassword;
        private System.Windows.Forms.ToolStripMenuItem menuSystemRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menuSystemExit;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem menuViewToolBar;
        private System.Windows.Forms.ToolStripMenuItem menuViewStatusBar;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuViewMyDesktop;
        private System.Windows.Forms.ToolStripMenuItem menuViewNavTree;
        private System.Windows.Forms.ToolStripMenuItem menuViewOutput;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuViewOnTop;
        private System.Windows.Forms.ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolStripMenuItem menuToolOption;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem menuToolLanguage;
        private System.Windows.Forms.ToolStripMenuItem menuToolLangChs;
        private System.Windows.Forms.ToolStripMenuItem menuToolLangEng;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem menuWindowCascade;
        private System.Windows.Forms.ToolStripMenuItem menuWindowTileVertical;
        private System.Windows.Forms.ToolStripMenuItem menuWindowTileHorizontal;
        private System.Windows.Forms.ToolStripMenuItem menuWindowArrangeIcons;
        private System.Windows.Forms.ToolStripMenuItem menuWindowClose;
        private System.Windows.Forms.ToolStripMenuItem menuWindowCloseAll;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem menuHelpContents;
        private System.Windows.Forms.ToolStripMenuItem menuHelpIndex;
        private System.Windows.Forms.ToolStripMenuItem menuHelpSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem menuChat;
        private System.Windows.Forms.ToolStripMenuItem menuChatStart;
        private System.Windows.Forms.ToolStripMenuItem menuNetStatus;
        private System.Windows.Forms.ToolStripMenuItem menuNetRefresh;
        private System.Windows.Forms.Panel panel1;
        private TTPictureBox picClose;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel1;
        private TTPictureBox picDesktop;
        /// <summary>
        /// Its image comes from Load and menuNetRefresh, not from the image pairs set in the
        /// constructor.
        /// </summary>
        private TTPictureBox picOnLine;

        /// <summary>
        /// disposing is true for an explicit Dispose and false from a finalizer. Managed components
        /// are released only in the first case, before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies localized resources by control name, wires the handlers
        /// and adds the top-level controls. Layout stays suspended throughout, so it is worked out
        /// once at the end. The timer is enabled here, so its Elapsed handler starts firing every
        /// ten minutes from construction on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.myPanelShowMsg = new System.Windows.Forms.Panel();
            this.myPanelShowText = new System.Windows.Forms.Panel();
            this.timer1 = new System.Timers.Timer();
            this.dockPanel1 = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.systemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSystemSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSystemPrintSet = new System.Windows.Forms.ToolStripMenuItem();
            this.systemMenuConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStylePhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDbAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPosColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMoneyBox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPrintMemo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.StylePictureSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSystemPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSystemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSystemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuViewMyDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewNavTree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuViewOnTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolLangChs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolLangEng = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowTileVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowArrangeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChatStart = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNetStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNetRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picOnLine = new TTPictureBox();
            this.picDesktop = new TTPictureBox();
            this.picClose = new TTPictureBox();
            this.picUpdate = new TTPictureBox();
            this.picChuanShu = new TTPictureBox();
            this.picCanShu = new TTPictureBox();
            this.picMenu = new TTPictureBox();
            this.picYuanCheng = new TTPictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabelMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabelClient = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelDbName = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelDate = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbpNoPayCount = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
            this.mainMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picOnLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDesktop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChuanShu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCanShu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picYuanCheng)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myPanelShowMsg
            // 
            resources.ApplyResources(this.myPanelShowMsg, "myPanelShowMsg");
            this.myPanelShowMsg.Name = "myPanelShowMsg";
            // 
            // myPanelShowText
            // 
            resources.ApplyResources(this.myPanelShowText, "myPanelShowText");
            this.myPanelShowText.Name = "myPanelShowText";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 600000D;
            this.timer1.SynchronizingObject = this;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
            // 
            // dockPanel1
            // 
            this.dockPanel1.ActiveAutoHideContent = null;
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.DockLeftPortion = 0.2D;
            this.dockPanel1.DockRightPortion = 0.2D;
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.ActiveContentChanged += new System.EventHandler(this.dockPanel1_ActiveContentChanged);
            this.dockPanel1.ActiveDocumentChanged += new System.EventHandler(this.dockPanel1_ActiveDocumentChanged);
            this.dockPanel1.ActivePaneChanged += new System.EventHandler(this.dockPanel1_ActivePaneChanged);
            // 
            // mainMenu
            // 
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemMenu,
            this.viewMenu,
            this.toolsMenu,
            this.windowsMenu,
            this.helpMenu,
            this.menuChat,
            this.menuNetStatus});
            this.mainMenu.MdiWindowListItem = this.windowsMenu;
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolbarRefresh_ItemClicked);
            // 
            // systemMenu
            // 
            this.systemMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSystemSet,
            this.menuSystemPrintSet,
            this.systemMenuConnection,
            this.toolStripMenuItem2,
            this.toolStripSeparator2,
            this.toolStripStylePhoto,
            this.toolStripSeparator5,
            this.toolStripDbAccess,
            this.toolStripPosColor,
            this.toolStripMoneyBox,
            this.toolStripPrintMemo,
            this.toolStripSeparator9,
            this.StylePictureSet,
            this.menuSystemPassword,
            this.menuSystemRefresh,
            this.toolStripSeparator7,
            this.menuSystemExit});
            this.systemMenu.MergeIndex = 0;
            this.systemMenu.Name = "systemMenu";
            resources.ApplyResources(this.systemMenu, "systemMenu");
            // 
            // menuSystemSet
            // 
            this.menuSystemSet.Name = "menuSystemSet";
            resources.ApplyResources(this.menuSystemSet, "menuSystemSet");
            this.menuSystemSet.Click += new System.EventHandler(this.menuSystemSet_Click);
            // 
            // menuSystemPrintSet
            // 
            this.menuSystemPrintSet.Name = "menuSystemPrintSet";
            resources.ApplyResources(this.menuSystemPrintSet, "menuSystemPrintSet");
            this.menuSystemPrintSet.Click += new System.EventHandler(this.menuSystemPrintSet_Click);
            // 
            // systemMenuConnection
            // 
            this.systemMenuConnection.Name = "systemMenuConnection";
            resources.ApplyResources(this.systemMenuConnection, "systemMenuConnection");
            this.systemMenuConnection.Click += new System.EventHandler(this.systemMenuConnection_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripStylePhoto
            // 
            this.toolStripStylePhoto.Name = "toolStripStylePhoto";
            resources.ApplyResources(this.toolStripStylePhoto, "toolStripStylePhoto");
            this.toolStripStylePhoto.Click += new System.EventHandler(this.toolStripStylePhoto_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripDbAccess
            // 
            this.toolStripDbAccess.Name = "toolStripDbAccess";
            resources.ApplyResources(this.toolStripDbAccess, "toolStripDbAccess");
            this.toolStripDbAccess.Click += new System.EventHandler(this.toolStripDbAccess_Click);
            // 
            // toolStripPosColor
            // 
            this.toolStripPosColor.Name = "toolStripPosColor";
            resources.ApplyResources(this.toolStripPosColor, "toolStripPosColor");
            this.toolStripPosColor.Click += new System.EventHandler(this.toolStripPosColor_Click);
            // 
            // toolStripMoneyBox
            // 
            this.toolStripMoneyBox.Name = "toolStripMoneyBox";
            resources.ApplyResources(this.toolStripMoneyBox, "toolStripMoneyBox");
            this.toolStripMoneyBox.Click += new System.EventHandler(this.toolStripMoneyBox_Click);
            // 
            // toolStripPrintMemo
            // 
            this.toolStripPrintMemo.Name = "toolStripPrintMemo";
            resources.ApplyResources(this.toolStripPrintMemo, "toolStripPrintMemo");
            this.toolStripPrintMemo.Click += new System.EventHandler(this.toolStripPrintMemo_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // StylePictureSet
            // 
            this.StylePictureSet.Name = "StylePictureSet";
            resources.ApplyResources(this.StylePictureSet, "StylePictureSet");
            this.StylePictureSet.Click += new System.EventHandler(this.StylePictureSet_Click);
            // 
            // menuSystemPassword
            // 
            this.menuSystemPassword.Name = "menuSystemPassword";
            resources.ApplyResources(this.menuSystemPassword, "menuSystemPassword");
            this.menuSystemPassword.Click += new System.EventHandler(this.menuSystemPassword_Click);
            // 
            // menuSystemRefresh
            // 
            this.menuSystemRefresh.Name = "menuSystemRefresh";
            resources.ApplyResources(this.menuSystemRefresh, "menuSystemRefresh");
            this.menuSystemRefresh.Click += new System.EventHandler(this.menuSystemRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // menuSystemExit
            // 
            this.menuSystemExit.Name = "menuSystemExit";
            resources.ApplyResources(this.menuSystemExit, "menuSystemExit");
            this.menuSystemExit.Click += new System.EventHandler(this.menuSystemExit_Click);
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewToolBar,
            this.menuViewStatusBar,
            this.toolStripMenuItem1,
            this.menuViewMyDesktop,
            this.menuViewNavTree,
            this.menuViewOutput,
            this.toolStripSeparator1,
            this.menuViewOnTop});
            this.viewMenu.MergeIndex = 2;
            this.viewMenu.Name = "viewMenu";
            resources.ApplyResources(this.viewMenu, "viewMenu");
            this.viewMenu.DropDownOpening += new System.EventHandler(this.viewMenu_DropDownOpening);
            // 
            // menuViewToolBar
            // 
            this.menuViewToolBar.Checked = true;
            this.menuViewToolBar.CheckOnClick = true;
            this.menuViewToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuViewToolBar.Name = "menuViewToolBar";
            resources.ApplyResources(this.menuViewToolBar, "menuViewToolBar");
            this.menuViewToolBar.Click += new System.EventHandler(this.menuViewToolBar_Click);
            // 
            // menuViewStatusBar
            // 
            this.menuViewStatusBar.Checked = true;
            this.menuViewStatusBar.CheckOnClick = true;
            this.menuViewStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuViewStatusBar.Name = "menuViewStatusBar";
            resources.ApplyResources(this.menuViewStatusBar, "menuViewStatusBar");
            this.menuViewStatusBar.Click += new System.EventHandler(this.menuViewStatusBar_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuViewMyDesktop
            // 
            this.menuViewMyDesktop.Name = "menuViewMyDesktop";
            resources.ApplyResources(this.menuViewMyDesktop, "menuViewMyDesktop");
            this.menuViewMyDesktop.Click += new System.EventHandler(this.menuViewMyDesktop_Click);
            // 
            // menuViewNavTree
            // 
            this.menuViewNavTree.Name = "menuViewNavTree";
            resources.ApplyResources(this.menuViewNavTree, "menuViewNavTree");
            this.menuViewNavTree.Click += new System.EventHandler(this.menuViewNavTree_Click);
            // 
            // menuViewOutput
            // 
            this.menuViewOutput.Name = "menuViewOutput";
            resources.ApplyResources(this.menuViewOutput, "menuViewOutput");
            this.menuViewOutput.Click += new System.EventHandler(this.menuViewOutput_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuViewOnTop
            // 
            this.menuViewOnTop.Name = "menuViewOnTop";
            resources.ApplyResources(this.menuViewOnTop, "menuViewOnTop");
            this.menuViewOnTop.Click += new System.EventHandler(this.menuViewOnTop_Click);
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolOption,
            this.toolStripMenuItem4,
            this.menuToolLanguage});
            this.toolsMenu.MergeIndex = 3;
            this.toolsMenu.Name = "toolsMenu";
            resources.ApplyResources(this.toolsMenu, "toolsMenu");
            // 
            // menuToolOption
            // 
            this.menuToolOption.Name = "menuToolOption";
            resources.ApplyResources(this.menuToolOption, "menuToolOption");
            this.menuToolOption.Click += new System.EventHandler(this.menuToolOption_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // menuToolLanguage
            // 
            this.menuToolLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolLangChs,
            this.menuToolLangEng});
            this.menuToolLanguage.Name = "menuToolLanguage";
            resources.ApplyResources(this.menuToolLanguage, "menuToolLanguage");
            this.menuToolLanguage.DropDownOpening += new System.EventHandler(this.menuToolLanguage_DropDownOpening);
            // 
            // menuToolLangChs
            // 
            this.menuToolLangChs.Name = "menuToolLangChs";
            resources.ApplyResources(this.menuToolLangChs, "menuToolLangChs");
            this.menuToolLangChs.Click += new System.EventHandler(this.menuToolLangChs_Click);
            // 
            // menuToolLangEng
            // 
            this.menuToolLangEng.Name = "menuToolLangEng";
            resources.ApplyResources(this.menuToolLangEng, "menuToolLangEng");
            this.menuToolLangEng.Click += new System.EventHandler(this.menuToolLangEng_Click);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWindowCascade,
            this.menuWindowTileVertical,
            this.menuWindowTileHorizontal,
            this.menuWindowArrangeIcons,
            this.menuWindowClose,
            this.menuWindowCloseAll});
            this.windowsMenu.MergeIndex = 4;
            this.windowsMenu.Name = "windowsMenu";
            resources.ApplyResources(this.windowsMenu, "windowsMenu");
            this.windowsMenu.DropDownOpening += new System.EventHandler(this.windowsMenu_DropDownOpening);
            // 
            // menuWindowCascade
            // 
            this.menuWindowCascade.Name = "menuWindowCascade";
            resources.ApplyResources(this.menuWindowCascade, "menuWindowCascade");
            this.menuWindowCascade.Click += new System.EventHandler(this.cascadeToolStripMenuItem_Click);
            // 
            // menuWindowTileVertical
            // 
            this.menuWindowTileVertical.Name = "menuWindowTileVertical";
            resources.ApplyResources(this.menuWindowTileVertical, "menuWindowTileVertical");
            this.menuWindowTileVertical.Click += new System.EventHandler(this.tileVerticalToolStripMenuItem_Click);
            // 
            // menuWindowTileHorizontal
            // 
            this.menuWindowTileHorizontal.Name = "menuWindowTileHorizontal";
            resources.ApplyResources(this.menuWindowTileHorizontal, "menuWindowTileHorizontal");
            this.menuWindowTileHorizontal.Click += new System.EventHandler(this.tileHorizontalToolStripMenuItem_Click);
            // 
            // menuWindowArrangeIcons
            // 
            this.menuWindowArrangeIcons.Name = "menuWindowArrangeIcons";
            resources.ApplyResources(this.menuWindowArrangeIcons, "menuWindowArrangeIcons");
            this.menuWindowArrangeIcons.Click += new System.EventHandler(this.arrangeIconsToolStripMenuItem_Click);
            // 
            // menuWindowClose
            // 
            this.menuWindowClose.Name = "menuWindowClose";
            resources.ApplyResources(this.menuWindowClose, "menuWindowClose");
            this.menuWindowClose.Click += new System.EventHandler(this.menuWindowClose_Click);
            // 
            // menuWindowCloseAll
            // 
            this.menuWindowCloseAll.Name = "menuWindowCloseAll";
            resources.ApplyResources(this.menuWindowCloseAll, "menuWindowCloseAll");
            this.menuWindowCloseAll.Click += new System.EventHandler(this.closeAllToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpContents,
            this.menuHelpIndex,
            this.menuHelpSearch,
            this.toolStripSeparator8,
            this.menuHelpAbout});
            this.helpMenu.MergeIndex = 5;
            this.helpMenu.Name = "helpMenu";
            resources.ApplyResources(this.helpMenu, "helpMenu");
            // 
            // menuHelpContents
            // 
            this.menuHelpContents.Name = "menuHelpContents";
            resources.ApplyResources(this.menuHelpContents, "menuHelpContents");
            // 
            // menuHelpIndex
            // 
            resources.ApplyResources(this.menuHelpIndex, "menuHelpIndex");
            this.menuHelpIndex.Name = "menuHelpIndex";
            // 
            // menuHelpSearch
            // 
            resources.ApplyResources(this.menuHelpSearch, "menuHelpSearch");
            this.menuHelpSearch.Name = "menuHelpSearch";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Name = "menuHelpAbout";
            resources.ApplyResources(this.menuHelpAbout, "menuHelpAbout");
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // menuChat
            // 
            this.menuChat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuChatStart});
            this.menuChat.Name = "menuChat";
            resources.ApplyResources(this.menuChat, "menuChat");
            // 
            // menuChatStart
            // 
            this.menuChatStart.Name = "menuChatStart";
            resources.ApplyResources(this.menuChatStart, "menuChatStart");
            this.menuChatStart.Click += new System.EventHandler(this.menuChatStart_Click);
            // 
            // menuNetStatus
            // 
            this.menuNetStatus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNetRefresh});
            this.menuNetStatus.Name = "menuNetStatus";
            resources.ApplyResources(this.menuNetStatus, "menuNetStatus");
            // 
            // menuNetRefresh
            // 
            this.menuNetRefresh.Name = "menuNetRefresh";
            resources.ApplyResources(this.menuNetRefresh, "menuNetRefresh");
            this.menuNetRefresh.Click += new System.EventHandler(this.menuNetRefresh_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.picOnLine);
            this.panel1.Controls.Add(this.picDesktop);
            this.panel1.Controls.Add(this.picClose);
            this.panel1.Controls.Add(this.picUpdate);
            this.panel1.Controls.Add(this.picChuanShu);
            this.panel1.Controls.Add(this.picCanShu);
            this.panel1.Controls.Add(this.picMenu);
            this.panel1.Controls.Add(this.picYuanCheng);
            this.panel1.Name = "panel1";
            // 
            // picOnLine
            // 
            this.picOnLine.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.picOnLine, "picOnLine");
            this.picOnLine.Name = "picOnLine";
            this.picOnLine.TabStop = false;
            this.picOnLine.Tag = "7";
            // 
            // picDesktop
            // 
            this.picDesktop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.picDesktop, "picDesktop");
            this.picDesktop.Name = "picDesktop";
            this.picDesktop.TabStop = false;
            this.picDesktop.Tag = "6";
            this.picDesktop.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picClose
            // 
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.Image = IconResource.a7;
            resources.ApplyResources(this.picClose, "picClose");
            this.picClose.Name = "picClose";
            this.picClose.TabStop = false;
            this.picClose.Tag = "7";
            this.picClose.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picUpdate
            // 
            this.picUpdate.BackColor = System.Drawing.Color.Transparent;
            this.picUpdate.Image = IconResource.a4;
            resources.ApplyResources(this.picUpdate, "picUpdate");
            this.picUpdate.Name = "picUpdate";
            this.picUpdate.TabStop = false;
            this.picUpdate.Tag = "4";
            this.picUpdate.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picChuanShu
            // 
            this.picChuanShu.BackColor = System.Drawing.Color.Transparent;
            this.picChuanShu.Image = IconResource.a2;
            resources.ApplyResources(this.picChuanShu, "picChuanShu");
            this.picChuanShu.Name = "picChuanShu";
            this.picChuanShu.TabStop = false;
            this.picChuanShu.Tag = "2";
            this.picChuanShu.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picCanShu
            // 
            this.picCanShu.BackColor = System.Drawing.Color.Transparent;
            this.picCanShu.Image = IconResource.a1;
            resources.ApplyResources(this.picCanShu, "picCanShu");
            this.picCanShu.Name = "picCanShu";
            this.picCanShu.TabStop = false;
            this.picCanShu.Tag = "1";
            this.picCanShu.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picMenu
            // 
            this.picMenu.BackColor = System.Drawing.Color.Transparent;
            this.picMenu.Image = IconResource.a5;
            resources.ApplyResources(this.picMenu, "picMenu");
            this.picMenu.Name = "picMenu";
            this.picMenu.TabStop = false;
            this.picMenu.Tag = "5";
            this.picMenu.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // picYuanCheng
            // 
            this.picYuanCheng.BackColor = System.Drawing.Color.Transparent;
            this.picYuanCheng.Image = IconResource.a3;
            resources.ApplyResources(this.picYuanCheng, "picYuanCheng");
            this.picYuanCheng.Name = "picYuanCheng";
            this.picYuanCheng.TabStop = false;
            this.picYuanCheng.Tag = "3";
            this.picYuanCheng.Click += new System.EventHandler(this.picCanShu_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelMsg,
            this.statusProgressBar,
            this.statusLabelClient,
            this.statusLabelDbName,
            this.statusLabelUser,
            this.statusLabelDate,
            this.sbpNoPayCount});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusLabelMsg
            // 
            this.statusLabelMsg.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.statusLabelMsg, "statusLabelMsg");
            this.statusLabelMsg.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.statusLabelMsg.Name = "statusLabelMsg";
            this.statusLabelMsg.Spring = true;
            // 
            // statusProgressBar
            // 
            this.statusProgressBar.BackColor = System.Drawing.Color.FromArgb(168, 208, 197);
            this.statusProgressBar.Name = "statusProgressBar";
            resources.ApplyResources(this.statusProgressBar, "statusProgressBar");
            this.statusProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.statusProgressBar.Value = 68;
            // 
            // statusLabelClient
            // 
            this.statusLabelClient.BackColor = System.Drawing.Color.Transparent;
            this.statusLabelClient.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusLabelClient.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.statusLabelClient.Name = "statusLabelClient";
            resources.ApplyResources(this.statusLabelClient, "statusLabelClient");
            // 
            // statusLabelDbName
            // 
            this.statusLabelDbName.BackColor = System.Drawing.Color.Transparent;
            this.statusLabelDbName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusLabelDbName.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.statusLabelDbName.Name = "statusLabelDbName";
            resources.ApplyResources(this.statusLabelDbName, "statusLabelDbName");
            // 
            // statusLabelUser
            // 
            this.statusLabelUser.BackColor = System.Drawing.Color.Transparent;
            this.statusLabelUser.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusLabelUser.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.statusLabelUser.Name = "statusLabelUser";
            resources.ApplyResources(this.statusLabelUser, "statusLabelUser");
            // 
            // statusLabelDate
            // 
            this.statusLabelDate.BackColor = System.Drawing.Color.Transparent;
            this.statusLabelDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusLabelDate.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.statusLabelDate.Name = "statusLabelDate";
            resources.ApplyResources(this.statusLabelDate, "statusLabelDate");
            // 
            // sbpNoPayCount
            // 
            this.sbpNoPayCount.BackColor = System.Drawing.Color.Transparent;
            this.sbpNoPayCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.sbpNoPayCount.ForeColor = System.Drawing.Color.FromArgb(74, 162, 157);
            this.sbpNoPayCount.Name = "sbpNoPayCount";
            resources.ApplyResources(this.sbpNoPayCount, "sbpNoPayCount");
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.mainMenu);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.myPanelShowText);
            this.Controls.Add(this.myPanelShowMsg);
            this.Controls.Add(this.statusStrip1);
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picOnLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDesktop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picChuanShu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCanShu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picYuanCheng)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
   
}
