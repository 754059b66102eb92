/*
 * Shows a modal dialog that collects the settings for copying an existing bill into a new one
 * through a custom property grid, and returns them in a BillCopyObject. On load the form fills the
 * grid with the source bill id, bill date, quantity ratio and copy direction. It then raises
 * PropertyStoreAdding so subscribers can add more items, for example through the static
 * AddPropertyStore, AddPropertyProvide and AddPropertyFactory helpers. When OK is pressed it
 * raises PropertyCheckValue so handlers can veto the values, then writes the grid values into the
 * object returned by CopyValue, which the caller reads once the dialog returns. The remaining
 * static helpers filter the cached supplier and partner lists by the current user's privilege
 * rows, and turn codes into "[code]name" display texts.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;

using EldaLor.CommonConfig;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public class BillCopyShowForm : Form
    {
        /// <summary>
        /// Display texts of the two direction choices. buttonOK_Click maps DirectionSame to
        /// QtyDirection 1 and any other text to -1, so editing either text changes that mapping.
        /// </summary>
        private const string DirectionSame = "与源单同向";
        private const string DirectionDiff = "与源单逆向";

        /// <summary>
        /// The result object handed out by CopyValue. It is not reassigned in this class, so a
        /// caller holding it sees the values written by buttonOK_Click.
        /// </summary>
        private BillCopyObject _bco = new BillCopyObject();
        /// <summary>
        /// Backing delegate for PropertyStoreAdding; it stays null until a handler subscribes, and
        /// the raise method checks for that.
        /// </summary>
        private EventHandler<PropertyExEventArgs> _propertyStoreAdding;//添加更多属性时触发

        /// <summary>
        /// 要复制的单据编号
        /// </summary>
        public const String OrigBillId = "OrigBillId";
        /// <summary>
        /// 单据日期
        /// </summary>
        public const String BillDate = "BillDate";
        /// <summary>
        /// 数量比例
        /// </summary>
        public const String QtyRate = "QtyRate";
        /// <summary>
        /// 复制方向
        /// </summary>
        public const String QtyDirection = "QtyDirection";
        /// <summary>
        /// 发货店仓
        /// </summary>
        public const String OrigStore = "OrigStore";
        /// <summary>
        /// 收货店仓
        /// </summary>
        public const String DestStore = "DestStore";

        /// <summary>
        /// Backing delegate for PropertyCheckValue, raised from buttonOK_Click before any grid
        /// value is read.
        /// </summary>
        private EventHandler<CheckCancelEventArgs> _propertyCheckValue;//添加属性时检查

        private MyButton buttonOK;
        private MyButton buttonCancel;
        private MyPropertyGridEx myPropertyGridEx1;
        private System.ComponentModel.IContainer components = null;

        public BillCopyShowForm()
        {
            InitializeComponent();

            // Grid setup is skipped when the form is hosted in the designer.
            if (DesignMode) return;

            myPropertyGridEx1.Item.Clear();
            // Turns on the custom item list, so the grid shows the items that InitProperty and
            // PropertyStoreAdding handlers add to Item.
            myPropertyGridEx1.ShowCustomProperties = true;
        }

        /// <summary>
        /// 获取要设置条件的信息
        /// </summary>
        public virtual BillCopyObject CopyValue
        {
            get
            {
                // Returns the same _bco instance on every call. InitProperty copies it for
                // handlers, and buttonOK_Click writes results into it.
                return _bco;
            }
        }

        /// <summary>
        /// 添加者的属性
        /// </summary>
        public class BillCopyObject
        {
            //下面这些主要是为了界面显示
            public string FormBillId = "";
            public string FormOrigStore = "";
            public string FormDestStore = "";
            public string FormBillType = "";

            //复制是的属性
            public DateTime BillDate = DateTime.Today;
            /// <summary>
            /// Quantity multiplier for the new bill. buttonOK_Click stores the grid value here
            /// after Convert.ToInt32.
            /// </summary>
            public int QtyRate = 1;
            /// <summary>
            /// 1 when the new bill keeps the source bill's direction and -1 when it is reversed, as
            /// set from the QtyDirection choice in buttonOK_Click.
            /// </summary>
            public int QtyDirection = 1;
            /// <summary>
            /// Store codes without display names; buttonOK_Click reduces a "[code]name" grid value
            /// to its code before storing it here.
            /// </summary>
            public string OrigStore = "";
            public string DestStore = "";

            public BillCopyObject()
            {
            }

            /// <summary>
            /// 生成一个相同属性的对象
            /// </summary>
            /// <returns></returns>
            public virtual BillCopyObject MyCopy()
            {
                // Copies all nine fields one by one. InitProperty passes this copy to
                // PropertyStoreAdding handlers, so changes they make to it do not reach _bco. A
                // field added to the class must also be copied here, or copies will carry its
                // default.
                BillCopyObject ret = new BillCopyObject();
                ret.FormBillId = this.FormBillId;
                ret.FormOrigStore = this.FormOrigStore;
                ret.FormDestStore = this.FormDestStore;
                ret.FormBillType = this.FormBillType;
                ret.BillDate = this.BillDate;
                ret.QtyRate = this.QtyRate;
                ret.QtyDirection = this.QtyDirection;
                ret.OrigStore = this.OrigStore;
                ret.DestStore = this.DestStore;

                return ret;
            }

            private static string GetResultString(BillCopyObject bco)
            {
                return string.Empty;
            }

            private static BillCopyObject ParseResultString(string inputstr)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the grid items and then redraws the grid. Because this runs on the form's Load
        /// event, PropertyStoreAdding handlers must be attached before the dialog is shown.
        /// </summary>
        private void BillCopyShowForm_Load(object sender, EventArgs e)
        {
            InitProperty();
            DoRefresh();
        }

        /// <summary>
        /// 添加添加者的基础属性
        /// </summary>
        private void InitProperty()
        {
            // Clearing first means loading again never leaves duplicate items from an earlier run.
            myPropertyGridEx1.Item.Clear();

            // Shows CopyValue.FormBillId under the source-bill category; the first argument is the
            // key that later lookups such as Item[BillDate] use.
            myPropertyGridEx1.Item.Add(OrigBillId, "源单据号", CopyValue.FormBillId, true,
                "1.源单信息", "要复制的源单据编号", true);

            //显示日期
            myPropertyGridEx1.Item.Add(BillDate, "单据日期", DateTime.Today, false,
                "2.新单信息", "要生成的新单据的单据日期", true);

            // The ratio starts at 1 in the grid; buttonOK_Click reads it back with
            // Convert.ToInt32.
            myPropertyGridEx1.Item.Add(QtyRate, "数量比例", 1, false,
                "2.新单信息", "要生成的新单据的数量倍数", true);

            // Add returns the new item's index, kept in n so the choice list can be attached to
            // that same item.
            int n = myPropertyGridEx1.Item.Add(QtyDirection, "复制方向", DirectionSame, false,
                "2.新单信息", "要生成的新单据的收货店仓", true);

            // Restricts the direction to the two texts that buttonOK_Click recognises.
            myPropertyGridEx1.Item[n].Choices = new CustomChoices(new string[] { DirectionSame, DirectionDiff });

            //设置所有更多属性
            PropertyExEventArgs e = new PropertyExEventArgs(this.myPropertyGridEx1);
            // Handlers receive the grid plus a MyCopy snapshot, so they can add their own items,
            // for example with AddPropertyStore, without touching _bco.
            e.CopyValue = CopyValue.MyCopy();
            RaiseEvent_PropertyStoreAdding(e);
        }

        private void DoRefresh()
        {
            myPropertyGridEx1.Refresh();
        }

        /// <summary>
        /// 添加店铺条件
        /// </summary>
        /// <param name="inputGrid">目标表格</param>
        /// <param name="key">属性键</param>
        /// <param name="text">属性显示文字</param>
        /// <param name="storevalue">默认值</param>
        /// <param name="description">属性说明</param>
        public static void AddPropertyStore(MyPropertyGridEx inputGrid, string key, string text, string storevalue, string description, UserStoreRelation storeRelation, UserStoreDataPri storePri)
        {
            //或使用 ==null
            if (inputGrid.Item[key] == null)
            {
                // Runs only when no item already uses this key: a second call with the same key
                // keeps the first item and adds nothing.
                CustomProperty p = new CustomProperty();
                p.Key = key;
                p.Name = text;
                p.Value = storevalue;
                p.DefaultValue = p.Value;
                p.IsReadOnly = false;
                // Puts the item in the same "2.新单信息" category as the date, ratio and direction
                // items.
                p.Category = "2.新单信息";
                p.Description = description;
                p.Visible = true;

                StorePriProcessor processor = new StorePriProcessor();
                processor.StoreRelation = storeRelation;
                processor.StorePri = storePri;
                // Both settings are assigned before DoRefresh(true), and StoreData is read only
                // after it, so the editor receives data built with these settings.
                processor.DoRefresh(true);

                StorePropertyEditor ed = new StorePropertyEditor();
                ed.IsShowFull = false;
                ed.SetData(processor.StoreData);

                // Attaches the store picker to this item. When the key is OrigStore or DestStore,
                // buttonOK_Click later reads the chosen value and strips it to the code.
                p.CustomEditor = ed;

                inputGrid.Item.Add(p);
            }
        }

        /// <summary>
        /// Same pattern as AddPropertyStore, but the editor lists suppliers from GetProvidePri,
        /// which keeps only rows the current user has privilege rows for. An existing key is left
        /// untouched.
        /// </summary>
        public static void AddPropertyProvide(MyPropertyGridEx inputGrid, string key, string text, string providevalue, string description)
        {
            if (inputGrid.Item[key] == null)
            {
                CustomProperty p = new CustomProperty();
                p.Key = key;
                p.Name = text;
                p.Value = providevalue;
                p.DefaultValue = p.Value;
                p.IsReadOnly = false;
                p.Category = "2.新单信息";
                p.Description = description;
                p.Visible = true;

                MyProvideData provideData = GetProvidePri();

                ProvidePropertyEditor ed = new ProvidePropertyEditor();
                ed.IsShowFull = false;
                ed.SetData(provideData);

                p.CustomEditor = ed;

                inputGrid.Item.Add(p);
            }
        }

        /// <summary>
        /// Same pattern as AddPropertyProvide, but the editor lists partners from GetFactoryPri.
        /// </summary>
        public static void AddPropertyFactory(MyPropertyGridEx inputGrid, string key, string text, string factoryvalue, string description)
        {
            if (inputGrid.Item[key] == null)
            {
                CustomProperty p = new CustomProperty();
                p.Key = key;
                p.Name = text;
                p.Value = factoryvalue;
                p.DefaultValue = p.Value;
                p.IsReadOnly = false;
                p.Category = "2.新单信息";
                p.Description = description;
                p.Visible = true;

                MyFactoryData factoryData = GetFactoryPri();

                FactoryPropertyEditor ed = new FactoryPropertyEditor();
                ed.IsShowFull = false;
                ed.SetData(factoryData);

                p.CustomEditor = ed;

                inputGrid.Item.Add(p);
            }
        }

        /// <summary>
        /// 获取供应商权限数据
        /// </summary>
        /// <returns></returns>
        public static MyProvideData GetProvidePri()
        {
            //供应商数据
            MyProvideData provideData = SharedCacheData.GetValue<MyProvideData>("MyProvideCache").Copy() as MyProvideData;
            //组织树
            OrganizationTree orgTree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");

            // Without the organisation tree or its privilege data, no row is filtered out and the
            // whole cached supplier list is returned.
            if (orgTree != null)
            {
                //权限数据
                MyUserPriData userPriData = orgTree.UserPriData.Copy() as MyUserPriData;

                if (userPriData != null)
                {
                    // Walks backwards because Delete on a row that was added but never accepted
                    // removes it from the table at once. In a forward loop, that would shift the
                    // indexes of the rows still to be checked.
                    for (int i = provideData.TDefProvide.Count - 1; i >= 0; i--)
                    {
                        // Rows already marked deleted are skipped, since reading their current
                        // values, as the lookup below does, would throw.
                        if (provideData.TDefProvide[i].RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // Looks up the privilege row keyed by the current user id, privilege type
                        // "P003" and this supplier id; a supplier with no such row is deleted.
                        MyUserPriData.TSysUserDataPriRow row = userPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId, "P003", provideData.TDefProvide[i].ProvideId);
                        if (row == null)
                        {
                            provideData.TDefProvide[i].Delete();
                        }
                    }
                }
            }

            // AcceptChanges drops rows marked deleted from the table before it reaches an editor.
            // It runs even when no filtering took place.
            provideData.TDefProvide.AcceptChanges();

            return provideData;
        }

        /// <summary>
        /// 获取往来单位权限数据
        /// </summary>
        /// <returns></returns>
        public static MyFactoryData GetFactoryPri()
        {
            //往来单位数据
            MyFactoryData factoryData = SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache").Copy() as MyFactoryData;
            //组织树
            OrganizationTree orgTree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");

            // Same filtering as GetProvidePri, but for partner rows, using privilege type "P004"
            // and FactoryId.
            if (orgTree != null)
            {
                //权限数据
                MyUserPriData userPriData = orgTree.UserPriData.Copy() as MyUserPriData;

                if (userPriData != null)
                {
                    // Backward walk for the same reason as in GetProvidePri: deleting an
                    // unaccepted row removes it immediately.
                    for (int i = factoryData.TDefFactory.Count - 1; i >= 0; i--)
                    {
                        if (factoryData.TDefFactory[i].RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        MyUserPriData.TSysUserDataPriRow row = userPriData.TSysUserDataPri.FindByUserIdPriTypeDataId(CommonGlobal.UserId, "P004", factoryData.TDefFactory[i].FactoryId);
                        if (row == null)
                        {
                            factoryData.TDefFactory[i].Delete();
                        }
                    }
                }
            }
            // Commits the deletions so filtered-out partners vanish from the returned table.
            factoryData.TDefFactory.AcceptChanges();
            return factoryData;
        }

        /// <summary>
        /// 获取显示的店仓名称
        /// 将Axxx变为[Axxx]店仓名称
        /// </summary>
        /// <param name="store"></param>
        /// <returns></returns>
        public static string GetStoreName(string store)
        {
            // The trimmed code is both the lookup key and the fallback result.
            string storeName = store.Trim();
            MyStoreData storeData = SharedCacheData.GetValue<MyStoreData>("MyStoreAllCache");

            if (storeData != null)
            {
                // Example: " A001 " with a cached row named Main gives "[A001]Main". A code
                // missing from the cache, or a missing cache, gives just "A001".
                MyStoreData.TDefStoreRow row = storeData.TDefStore.FindByStore(storeName);
                if (row != null)
                {
                    storeName = "[" + storeName + "]" + row.StoreName;
                }

            }
            return storeName;
        }

        /// <summary>
        /// 获取显示的供应商名称
        /// </summary>
        /// <param name="provide"></param>
        /// <returns></returns>
        public static string GetProvideName(string provide)
        {
            // Same "[code]name" formatting as GetStoreName, looked up in the supplier cache
            // without privilege filtering.
            string provideName = provide.Trim();
            MyProvideData provideData = SharedCacheData.GetValue<MyProvideData>("MyProvideCache");

            if (provideData != null)
            {
                MyProvideData.TDefProvideRow row = provideData.TDefProvide.FindByProvideId(provideName);
                if (row != null)
                {
                    provideName = "[" + provideName + "]" + row.ProvideName;
                }
            }
            return provideName;
        }

        /// <summary>
        /// 获取显示的往来单位名称
        /// </summary>
        /// <param name="factory"></param>
        /// <returns></returns>
        public static string GetFactoryName(string factory)
        {
            // Same "[code]name" formatting as GetStoreName, looked up in the partner cache.
            string factoryName = factory.Trim();
            MyFactoryData factoryData = SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache");

            if (factoryData != null)
            {
                MyFactoryData.TDefFactoryRow row = factoryData.TDefFactory.FindByFactoryId(factoryName);
                if (row != null)
                {
                    factoryName = "[" + factoryName + "]" + row.FactoryName;
                }
            }
            return factoryName;
        }

        /// <summary>
        /// Add and remove are Synchronized, so they lock on the form instance and concurrent
        /// subscriptions cannot overwrite each other's delegate update.
        /// </summary>
        public event EventHandler<PropertyExEventArgs> PropertyStoreAdding
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _propertyStoreAdding += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _propertyStoreAdding -= value;
            }
        }

        private void RaiseEvent_PropertyStoreAdding(PropertyExEventArgs pe)
        {
            if (null != _propertyStoreAdding)
            {
                // From a non-UI thread, Invoke runs the handlers on the form's thread and waits
                // for them, so handlers can work with the grid directly.
                if (this.InvokeRequired)
                {
                    this.Invoke(_propertyStoreAdding, new object[] { this, pe });
                }
                else
                {
                    _propertyStoreAdding(this, pe);
                }
            }
        }

        /// <summary>
        /// Raised when OK is pressed. A handler sets Cancel to keep the dialog open and may set
        /// Text to explain why.
        /// </summary>
        public event EventHandler<CheckCancelEventArgs> PropertyCheckValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _propertyCheckValue += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _propertyCheckValue -= value;
            }
        }

        private void RaiseEvent_PropertyCheckValue(CheckCancelEventArgs ce)
        {
            if (null != _propertyCheckValue)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(_propertyCheckValue, new object[] { this, ce });
                }
                else
                {
                    _propertyCheckValue(this, ce);
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Setting Cancel before Close makes the dialog report Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Starts uncancelled; only a PropertyCheckValue handler can set Cancel.
            CheckCancelEventArgs ce = new CheckCancelEventArgs(false);
            ce.GridEx = myPropertyGridEx1;

            RaiseEvent_PropertyCheckValue(ce);

            if (ce.Cancel)
            {
                // An empty Text cancels silently, without a message box.
                if (ce.Text.Length > 0)
                {
                    MsgBoxHelper.ShowInformation(ce.Text);
                }

                // None keeps the modal dialog open so the user can correct the values; CopyValue
                // is left as it was.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                //处理完成
                if (null != CopyValue)
                {
                    // Runs only when handlers have added both store items. It compares the
                    // displayed texts before the codes are extracted, so two identical values are
                    // refused.
                    if (myPropertyGridEx1.Item[OrigStore] != null && myPropertyGridEx1.Item[DestStore] != null)
                    {
                        if (Convert.ToString(myPropertyGridEx1.Item[OrigStore].Value) == Convert.ToString(myPropertyGridEx1.Item[DestStore].Value))
                        {
                            MessageBox.Show("发货方和收货方不能相同", "系统提示");
                            // Returns before anything is written to CopyValue or DialogResult.
                            return;
                        }
                    }

                    //一些默认值要设置
                    CopyValue.BillDate = Convert.ToDateTime(myPropertyGridEx1.Item[BillDate].Value);
                    CopyValue.QtyRate = Convert.ToInt32(myPropertyGridEx1.Item[QtyRate].Value);
                    string qtyDir = Convert.ToString(myPropertyGridEx1.Item[QtyDirection].Value);
                    // Only the exact DirectionSame text yields 1; every other value yields -1.
                    CopyValue.QtyDirection = (qtyDir == DirectionSame ? 1 : -1);

                    string strStore;
                    string[] items;
                    char[] splitchar;
                    //源头
                    if (myPropertyGridEx1.Item[OrigStore] != null)
                    {
                        strStore = Convert.ToString(myPropertyGridEx1.Item[OrigStore].Value);
                        if (strStore.Contains("[") == true)
                        {
                            // Example: "[A001]Main" splits on '[' and ']' into "", "A001" and
                            // "Main", so items[1] gives the code "A001". A value without "[" is
                            // stored unchanged.
                            items = strStore.Split(splitchar = new char[] { '[', ']' });
                            if (items.Length > 1)
                            {
                                strStore = items[1];
                            }
                        }

                        CopyValue.OrigStore = strStore;
                    }

                    //目标
                    if (myPropertyGridEx1.Item[DestStore] != null)
                    {
                        // Same code extraction for the receiving store as for the sending store
                        // above.
                        strStore = Convert.ToString(myPropertyGridEx1.Item[DestStore].Value);
                        if (strStore.Contains("[") == true)
                        {
                            items = strStore.Split(splitchar = new char[] { '[', ']' });
                            if (items.Length > 1)
                            {
                                strStore = items[1];
                            }
                        }

                        CopyValue.DestStore = strStore;
                    }
                }

                // Setting OK closes the modal dialog; the caller then reads CopyValue.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Disposes the designer's component container together with the form.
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
        /// Designer layout. The grid is anchored on all sides so it grows with the form, both
        /// buttons stay at the bottom right, and buttonCancel is the CancelButton, so Esc closes
        /// the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOK = new MyButton();
            this.buttonCancel = new MyButton();
            this.myPropertyGridEx1 = new MyPropertyGridEx();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(63, 347);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定(&O)";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(241, 347);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // myPropertyGridEx1
            // 
            this.myPropertyGridEx1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            // 
            // 
            // 
            this.myPropertyGridEx1.DocCommentDescription.AutoEllipsis = true;
            this.myPropertyGridEx1.DocCommentDescription.Cursor = Cursors.Default;
            this.myPropertyGridEx1.DocCommentDescription.Location = new System.Drawing.Point(3, 19);
            this.myPropertyGridEx1.DocCommentDescription.Name = "";
            this.myPropertyGridEx1.DocCommentDescription.Size = new System.Drawing.Size(383, 36);
            this.myPropertyGridEx1.DocCommentDescription.TabIndex = 1;
            this.myPropertyGridEx1.DocCommentImage = null;
            // 
            // 
            // 
            this.myPropertyGridEx1.DocCommentTitle.Cursor = Cursors.Default;
            this.myPropertyGridEx1.DocCommentTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.myPropertyGridEx1.DocCommentTitle.Location = new System.Drawing.Point(3, 3);
            this.myPropertyGridEx1.DocCommentTitle.Name = "";
            this.myPropertyGridEx1.DocCommentTitle.Size = new System.Drawing.Size(383, 16);
            this.myPropertyGridEx1.DocCommentTitle.TabIndex = 0;
            this.myPropertyGridEx1.DocCommentTitle.UseMnemonic = false;
            this.myPropertyGridEx1.Location = new System.Drawing.Point(7, 2);
            this.myPropertyGridEx1.Name = "myPropertyGridEx1";
            this.myPropertyGridEx1.Size = new System.Drawing.Size(389, 330);
            this.myPropertyGridEx1.TabIndex = 5;
            // 
            // 
            // 
            this.myPropertyGridEx1.ToolStrip.AccessibleName = "工具栏";
            this.myPropertyGridEx1.ToolStrip.AccessibleRole = AccessibleRole.ToolBar;
            this.myPropertyGridEx1.ToolStrip.AllowMerge = false;
            this.myPropertyGridEx1.ToolStrip.AutoSize = false;
            this.myPropertyGridEx1.ToolStrip.CanOverflow = false;
            this.myPropertyGridEx1.ToolStrip.Dock = DockStyle.None;
            this.myPropertyGridEx1.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.myPropertyGridEx1.ToolStrip.Location = new System.Drawing.Point(0, 1);
            this.myPropertyGridEx1.ToolStrip.Name = "";
            this.myPropertyGridEx1.ToolStrip.Padding = new Padding(2, 0, 1, 0);
            this.myPropertyGridEx1.ToolStrip.Size = new System.Drawing.Size(389, 25);
            this.myPropertyGridEx1.ToolStrip.TabIndex = 1;
            this.myPropertyGridEx1.ToolStrip.TabStop = true;
            this.myPropertyGridEx1.ToolStrip.Text = "PropertyGridToolBar";
            // 
            // BillCopyShowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(401, 390);
            this.Controls.Add(this.myPropertyGridEx1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "BillCopyShowForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置复制条件";
            this.Load += new EventHandler(this.BillCopyShowForm_Load);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Event data for PropertyStoreAdding: the grid that receives new items and a copy of the
    /// form's BillCopyObject.
    /// </summary>
    public class PropertyExEventArgs : EventArgs
    {
        private MyPropertyGridEx _grid = null;
        private BillCopyShowForm.BillCopyObject _bco = null;

        public PropertyExEventArgs()
        {
        }

        /// <param name="inputGrid"></param>
        public PropertyExEventArgs(MyPropertyGridEx inputGrid) : this()
        {
            _grid = inputGrid;

        }

        /// <summary>
        /// 属性grid
        /// </summary>
        public MyPropertyGridEx GridEx
        {
            get { return _grid; }
            set { _grid = value; }
        }

        public BillCopyShowForm.BillCopyObject CopyValue
        {
            get { return _bco; }
            set { _bco = value; }
        }
    }

    /// <summary>
    /// Event data for PropertyCheckValue. Cancel, inherited from CancelEventArgs, stops the OK, and
    /// Text is the message shown when it does.
    /// </summary>
    public class CheckCancelEventArgs : CancelEventArgs
    {
        private MyPropertyGridEx _grid = null;
        /// <summary>
        /// Starts empty, which buttonOK_Click treats as having no message to show.
        /// </summary>
        private string _text = string.Empty;

        public CheckCancelEventArgs()
        {
        }

        /// <param name="cancel"></param>
        public CheckCancelEventArgs(bool cancel)
            : base(cancel)
        {
        }

        /// <summary>
        /// 属性grid
        /// </summary>
        public MyPropertyGridEx GridEx
        {
            get { return _grid; }
            set { _grid = value; }
        }

        /// <summary>
        /// 提示文本
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
