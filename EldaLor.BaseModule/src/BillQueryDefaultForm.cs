/*
 * Builds a WinForms query dialog whose property grid holds condition items (date range, bill
 * status, store, provider, factory, VIP type), each a CustomQueryProperty bound to one column, and
 * turns the user's picks into an SQL WHERE clause. Callers add items through the Add* methods
 * after construction, and each of these adds its key at most once. StoreChooseStyle is read when a
 * store, provider or factory item is added, and it decides between a fixed choice list and a
 * custom editor panel filled with the rows the current user is permitted to see. GetSqlCondition
 * gathers fragments from GetConditionList. Each per-type builder there calls MakeItemValue on its
 * matching items to fill Operation and ColValue, then joins them behind " where (1=1) ". Provider
 * and factory rows come from shared cache data filtered against the user's privilege rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;

namespace EldaLor.BaseModule
{
    public partial class BillQueryDefaultForm : Form
    {
        /// <summary>
        /// Starts with an empty grid, so only the items that callers add through the Add* methods
        /// afterwards take part in the query.
        /// </summary>
        public BillQueryDefaultForm()
        {
            InitializeComponent();

            // When the designer hosts the form, the grid is left as the designer built it and the
            // custom property setup below is skipped.
            if (this.DesignMode) return;

            // Clearing here makes every later Add* call see a missing key, so each item gets added
            // on its first call.
            this.myPropertyGridEx1.Item.Clear();
 
            this.myPropertyGridEx1.ShowCustomProperties = true;
        }

        /// <summary>
        /// Refreshing on Load makes the grid show the items that were added between construction
        /// and the form being shown.
        /// </summary>
        private void BillQueryFormBase_Load(object sender, EventArgs e)
        {
            DoRefresh();
        }

        /// <summary>
        /// Public so that a caller that adds or removes items after the form is loaded can redraw
        /// the grid.
        /// </summary>
        public void DoRefresh()
        {
            this.myPropertyGridEx1.Refresh();
        }

        /// <summary>
        /// Exposes the grid so that callers can read or add items beyond the ones the Add* methods
        /// create.
        /// </summary>
        public MyPropertyGridEx QryPropertyGridEx
        {
            get { return myPropertyGridEx1; }
        }
        /// <summary>
        /// Read only at the moment AddStore, AddProvide or AddFactory runs. Set it before those
        /// calls, because changing it later does not rebuild the items that already exist.
        /// </summary>
        QueryStoreChooseStyle _chooseStyle = QueryStoreChooseStyle.DropDownPanel;

        public QueryStoreChooseStyle StoreChooseStyle
        {
            get { return _chooseStyle; }
            set { _chooseStyle = value; }
        }

        /// <summary>
        /// Day offset added to today for the default start date in AddDate_Begin. For example, -30
        /// puts the start 30 days before today, and a positive value would put it in the future.
        /// </summary>
        int _startDay = BillHelper.DefaultBillDay;

        public int InitStartDay
        {
            get { return _startDay; }
            set { _startDay = value; }
        }

        /// <summary>
        /// Grid keys for the built-in items. The Add* methods check these keys to avoid adding the
        /// same item twice, and GetCondition_Status looks up C_Abolished directly.
        /// </summary>
        public const string C_DateBegin = "DateBegin";
        public const string C_DateEnd = "DateEnd";
        public const string C_Abolished = "Abolished";
        public const string C_Checked = "Checked";
        public const string C_Charged = "Charged";
        public const string C_Accepted = "Accepted";
        public const string C_BillEnded = "BillEnded";
        public const string C_OrigStore = "OrigStore";
        public const string C_DestStore = "DestStore";
        public const string C_OnlyStore = "OnlyStore";
        public const string C_Store = "Store";
        public const string C_Factory = "Factory";
        public const string C_Provide = "Provide";
      //加入vip类型查询start
        public const string C_VipType = "VipType";
        /// <summary>
        /// Shared with GetCondition_VipType, which hands this dictionary to each VIP type item so
        /// that MakeItemValue can map the chosen display name back to its integer key.
        /// </summary>
        public Dictionary<int,string> vipTypeList=new Dictionary<int,string>();
        public const string AllVIPTYPE = "[$ALL]所有VIP类型";
        //加入vip类型查询end
        public static string[] arrayStatus = new string[] { "所有", "是", "否" };
    

        /// <summary>
        /// These "all" texts must match the strings that CustomQueryProperty.MakeItemValue compares
        /// against, or picking "all" is no longer recognised.
        /// </summary>
        public const string ALLSTORETEXT = "[$ALL]所有店仓";
        public const string ALLFACTORYTEXT = "[$ALL]所有工厂";
        public const string ALLPROVIDETEXT = "[$ALL]所有供应商";

        /// <summary>
        /// 加入vip类型查询
        /// </summary>
        public void AddVipType(BillQueryItemType itemType, string colName, Dictionary<int,string> typedicary)
        {
            // If a VIP type item already exists, the call does nothing, and vipTypeList keeps the
            // dictionary from the first call.
            if (this.myPropertyGridEx1.Item[C_VipType] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_VipType;
                cqp.Name = "VIP类型";
                // The dictionary is stored by reference, so changes the caller makes to it later
                // also affect how the chosen names are mapped back to keys.
                vipTypeList = typedicary;
                // The choices are the "all" entry followed by the dictionary values in enumeration
                // order. The default value is the "all" entry at index 0, which MakeItemValue
                // turns into "<> ''".
                List<string> vipstr = new List<string>();
                vipstr.Add(AllVIPTYPE);
                foreach (KeyValuePair<int, string> kvp in typedicary)
                {
                    vipstr.Add(kvp.Value);
                }
                cqp.Value = vipstr[0];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.VIP类型";
                cqp.Description = "根据VIP类型查询VIP信息";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(vipstr.ToArray());
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// The start date is fixed from DateTime.Today when the item is added, not when the query
        /// runs. With "&gt;=" and the quoted short date from MakeItemValue, it yields " and col
        /// &gt;= 'date'".
        /// </summary>
        public void AddDate_Begin(BillQueryItemType itemType, string colName)
        {
            if (this.myPropertyGridEx1.Item[C_DateBegin] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_DateBegin;
                cqp.Name = "起始日期";
                cqp.Value = DateTime.Today.AddDays(InitStartDay);
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "1.日期范围";
                cqp.Description = "设置起始日期，系统默认范围为最近一个月";
                cqp.Visible = true;
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Operation = ">=";
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// Pairs with AddDate_Begin. With "&lt;=" it yields " and col &lt;= 'date'" using today's
        /// date as it was when the item was added.
        /// </summary>
        public void AddDate_End(BillQueryItemType itemType, string colName)
        {
            if (this.myPropertyGridEx1.Item[C_DateEnd] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_DateEnd;
                cqp.Name = "截止日期";
                cqp.Value =  DateTime.Today;
                cqp.DefaultValue = cqp.Value;       
                cqp.IsReadOnly = false; ;
                cqp.Category = "1.日期范围";
                cqp.Description = "设置截至日期";
                cqp.Visible = true;
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Operation = "<=";
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// These five overloads default to BillStatusValueSelection.Both, the "所有" entry, which
        /// adds no status clause until the user picks "是" or "否".
        /// </summary>
        public void AddBillStatus_Abolish(BillQueryItemType itemType, string colName)
        {
            AddBillStatus_Abolish(itemType, colName, BillStatusValueSelection.Both);
        }
        public void AddBillStatus_Check(BillQueryItemType itemType, string colName)
        {
            AddBillStatus_Check(itemType, colName, BillStatusValueSelection.Both);
        }
        public void AddBillStatus_Charge(BillQueryItemType itemType, string colName)
        {
            AddBillStatus_Charge(itemType, colName, BillStatusValueSelection.Both);
        }
        public void AddBillStatus_Accept(BillQueryItemType itemType, string colName)
        {
            AddBillStatus_Accept(itemType, colName, BillStatusValueSelection.Both);
        }
        public void AddBillStatus_BillEnd(BillQueryItemType itemType, string colName)
        {
            AddBillStatus_BillEnd(itemType, colName, BillStatusValueSelection.Both);
        }
        /// <summary>
        /// The abolished item has no Tag. GetCondition_Status handles it apart from the other
        /// status items by comparing its column against the Abolished enum value.
        /// </summary>
        public void AddBillStatus_Abolish(BillQueryItemType itemType, string colName, BillStatusValueSelection defaultValue)
        {
            if (this.myPropertyGridEx1.Item[C_Abolished] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Abolished;
                cqp.Name = "作废状态";
                // The selection enum is cast to an index into arrayStatus. This works only while
                // its values stay within the array's three entries, and MakeItemValue reads the
                // same indexes.
                cqp.Value = arrayStatus[(int)defaultValue];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.单据状态";
                cqp.Description = "根据单据状态查询单据";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(arrayStatus);
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }

        /// <summary>
        /// Tag holds the BillStatusEnum stage this item stands for. GetCondition_Status converts it
        /// to an int and uses it as the bound when the user answers yes or no.
        /// </summary>
        public void AddBillStatus_Check(BillQueryItemType itemType, string colName, BillStatusValueSelection defaultValue)
        {
            if (this.myPropertyGridEx1.Item[C_Checked] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Checked;
                cqp.Name = "审核状态";
                cqp.Value = arrayStatus[(int)defaultValue];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.单据状态";
                cqp.Description = "根据单据状态查询单据";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(arrayStatus);
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Tag = BillStatusEnum.Checked;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        public void AddBillStatus_Charge(BillQueryItemType itemType, string colName, BillStatusValueSelection defaultValue)
        {
            if (this.myPropertyGridEx1.Item[C_Charged] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Charged;
                cqp.Name = "记账状态";
                cqp.Value = arrayStatus[(int)defaultValue];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.单据状态";
                cqp.Description = "根据单据状态查询单据";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(arrayStatus);
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Tag = BillStatusEnum.OutCharged;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        public void AddBillStatus_Accept(BillQueryItemType itemType, string colName, BillStatusValueSelection defaultValue)
        {
            if (this.myPropertyGridEx1.Item[C_Accepted] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Accepted;
                cqp.Name = "验收状态";
                cqp.Value = arrayStatus[(int)defaultValue];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.单据状态";
                cqp.Description = "根据单据状态查询单据";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(arrayStatus);
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Tag = BillStatusEnum.InAccepted;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        public void AddBillStatus_BillEnd(BillQueryItemType itemType, string colName, BillStatusValueSelection defaultValue)
        {
            if (this.myPropertyGridEx1.Item[C_BillEnded] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_BillEnded;
                cqp.Name = "结案状态";
                cqp.Value = arrayStatus[(int)defaultValue];
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "2.单据状态";
                cqp.Description = "根据单据状态查询单据";
                cqp.Visible = true;
                cqp.Choices = new CustomChoices(arrayStatus);
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                cqp.Tag = BillStatusEnum.BillEnded;
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// The three store wrappers differ only in key, label and description. Because their keys
        /// differ, all three can be on the grid at once, each with its own column.
        /// </summary>
        public void AddStore_Orig(
            UserStoreRelation storeRelation, UserStoreDataPri storePri, string colName)
        {
            AddStore(C_OrigStore, "发货店仓"
                , "设置发货店铺或仓库，只包括有权限的店铺仓库。如果看不到制定店仓，请确认是否有权限"
                , storeRelation, storePri, BillQueryItemType.Store, colName);
        }
        public void AddStore_Dest(
            UserStoreRelation storeRelation, UserStoreDataPri storePri, string colName)
        {
            AddStore(C_DestStore, "收货店仓"
                , "设置收货店铺或仓库，只包括有权限的店铺仓库。如果看不到制定店仓，请确认是否有权限"
                , storeRelation, storePri, BillQueryItemType.Store, colName);
        }
        public void AddStore_Only(
            UserStoreRelation storeRelation, UserStoreDataPri storePri, string colName)
        {
            AddStore(C_OnlyStore, "店仓"
                , "设置店铺或仓库，只包括有权限的店铺仓库。如果看不到制定店仓，请确认是否有权限"
                , storeRelation, storePri, BillQueryItemType.Store, colName);
        }
        /// <summary>
        /// A shared builder for store items. The initial value is the "all" text, and the item's
        /// choices or editor depend on StoreChooseStyle at the time of this call.
        /// </summary>
        public void AddStore(string key, string text, string description
            , UserStoreRelation storeRelation, UserStoreDataPri storePri
            , BillQueryItemType itemType, string colName)
        {
            // If the key already exists, the call does nothing. The style, relation and privilege
            // passed on a second call are not used.
            if (this.myPropertyGridEx1.Item[key] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = key;
                cqp.Name = text;
                cqp.Value = ALLSTORETEXT;
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "3.店仓信息";
                cqp.Description = description;
                cqp.Visible = true;
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                // In list mode, the choices are "all" plus the StoreList entries. MakeItemValue
                // later takes the code between the first '[' and ']' of a picked entry.
                if (this.StoreChooseStyle == QueryStoreChooseStyle.DropDownList)
                {
                    StorePriProcessor storePriOper = new StorePriProcessor();
                    storePriOper.StoreRelation = storeRelation;
                    storePriOper.StorePri = storePri;
                    storePriOper.DoRefresh(true);
                    List<string> list = new List<string>();
                    list.Add(ALLSTORETEXT);
                    list.AddRange(storePriOper.StoreList);
                    cqp.Choices = new CustomChoices(list.ToArray());
                }
                // In panel mode, the item gets a StorePropertyEditor holding StoreData. When "all"
                // is picked, MakeItemValue builds its "in (...)" list from that editor's rows.
                if (StoreChooseStyle == QueryStoreChooseStyle.DropDownPanel)
                {
                    StorePriProcessor storePriOper = new StorePriProcessor();
                    storePriOper.StoreRelation = storeRelation;
                    storePriOper.StorePri = storePri;
                    storePriOper.DoRefresh(true);
                    StorePropertyEditor editor = new StorePropertyEditor();
                    editor.SetData(storePriOper.StoreData);
                    cqp.CustomEditor = editor;
                }
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// The provider rows are fetched and filtered by privilege before either style is applied,
        /// so both the list and the panel show only permitted providers.
        /// </summary>
        public void AddProvide(BillQueryItemType itemType, string colName)
        {
            if (this.myPropertyGridEx1.Item[C_Provide] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Provide;
                cqp.Name = "供应商";
                cqp.Value = ALLPROVIDETEXT;
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "4.供应商信息";
                cqp.Description = "设置供应商条件，只显示有权限的供应商。";
                cqp.Visible = true;
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                MyProvideData provideData = this.GetProvidePri();
                if (this.StoreChooseStyle == QueryStoreChooseStyle.DropDownList)
                {
                    List<string> list = new List<string>();
                    list.Add(ALLPROVIDETEXT);
                    // After AcceptChanges in GetProvidePri, Rows holds only the kept rows. Each
                    // becomes "[ProvideId]ProvideName", the form that MakeItemValue splits back
                    // into the id.
                    for(int i=0;i<provideData.TDefProvide.Rows.Count;i++)
                    {
                        list.Add("[" + provideData.TDefProvide[i].ProvideId + "]"
                            + provideData.TDefProvide[i].ProvideName);
                    }
                    cqp.Choices = new CustomChoices(list.ToArray());
                }
                if (StoreChooseStyle == QueryStoreChooseStyle.DropDownPanel)
                {
                    ProvidePropertyEditor editor = new ProvidePropertyEditor();
                    editor.SetData(provideData);
                    cqp.CustomEditor = editor;
                }
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// Works the same way as AddProvide, using factory rows, the factory "all" text and a
        /// FactoryPropertyEditor in panel mode.
        /// </summary>
        public void AddFactory(BillQueryItemType itemType,string colName)
        {
            if (this.myPropertyGridEx1.Item[C_Factory] == null)
            {
                CustomQueryProperty cqp = new CustomQueryProperty();
                cqp.Key = C_Factory;
                cqp.Name = "工厂";
                cqp.Value = ALLFACTORYTEXT;
                cqp.DefaultValue = cqp.Value;
                cqp.IsReadOnly = false; ;
                cqp.Category = "工厂信息";
                cqp.Description = "设置工厂条件，只显示有权限的工厂。";
                cqp.Visible = true;
                cqp.ItemType = itemType;
                cqp.ColName = colName;
                MyFactoryData factoryData = this.GetFactoryPri();
                if (this.StoreChooseStyle == QueryStoreChooseStyle.DropDownList)
                {
                    List<string> list = new List<string>();
                    list.Add(ALLFACTORYTEXT);
                    for (int i = 0; i < factoryData.TDefFactory.Rows.Count; i++)
                    {
                        list.Add("[" + factoryData.TDefFactory[i].FactoryId + "]"
                            + factoryData.TDefFactory[i].FactoryName);
                    }
                    cqp.Choices = new CustomChoices(list.ToArray());
                }
                if (StoreChooseStyle == QueryStoreChooseStyle.DropDownPanel)
                {
                    FactoryPropertyEditor editor = new FactoryPropertyEditor();
                    editor.SetData(factoryData);
                    cqp.CustomEditor = editor;
                }
                this.myPropertyGridEx1.Item.Add(cqp);
            }
        }
        /// <summary>
        /// Returns the cached provider data reduced to the rows for which the current user has a
        /// "P003" privilege row. If the org tree or its privilege data is missing, it returns every
        /// cached row unfiltered.
        /// </summary>
        public MyProvideData GetProvidePri()
        {
            MyProvideData data = SharedCacheData.GetValue<MyProvideData>
                    ("MyProvideCache").Copy() as MyProvideData;

            OrganizationTree orgTree = SharedCacheData.GetValue<OrganizationTree>
                ("MyOrgTreeCache");

            if (null != orgTree)
            {
                MyUserPriData priData = orgTree.UserPriData.Copy() as MyUserPriData;

                if (null != priData)
                {
                    // Walks backwards because Delete on a row in Added state removes it from the
                    // collection at once. A forward loop would then skip the row after it.
                    for (int i = data.TDefProvide.Count - 1; i >= 0; i--)
                    {
                        // Reading fields of a row already marked Deleted throws in ADO.NET, so
                        // such rows are skipped.
                        if (data.TDefProvide[i].RowState == DataRowState.Deleted)
                            continue;
                        // The lookup uses the current user id, the privilege type and the row's
                        // id. If no matching privilege row is found, the row is deleted.
                        MyUserPriData.TSysUserDataPriRow priRow = priData.TSysUserDataPri.FindByUserIdPriTypeDataId
                            (CommonConfig.CommonGlobal.UserId, "P003"
                             , data.TDefProvide[i].ProvideId);
                        if (null == priRow)
                        {
                            data.TDefProvide[i].Delete();
                        }
                    }
                }
            }
            // Commits the deletions, so the rows marked Deleted are removed. Callers then see only
            // the permitted rows through Count and the indexer.
            data.TDefProvide.AcceptChanges();

            return data;
        }
        /// <summary>
        /// Works the same way as GetProvidePri, using factory data and privilege type "P004".
        /// </summary>
        public MyFactoryData GetFactoryPri()
        {
            MyFactoryData data = SharedCacheData.GetValue<MyFactoryData>
                    ("MyFactoryCache").Copy() as MyFactoryData;

            OrganizationTree orgTree = SharedCacheData.GetValue<OrganizationTree>
                ("MyOrgTreeCache");

            if (null != orgTree)
            {
                MyUserPriData priData = orgTree.UserPriData.Copy() as MyUserPriData;

                if (null != priData)
                {
                    for (int i = data.TDefFactory.Count - 1; i >= 0; i--)
                    {
                        if (data.TDefFactory[i].RowState == DataRowState.Deleted)
                            continue;
                        MyUserPriData.TSysUserDataPriRow priRow = priData.TSysUserDataPri.FindByUserIdPriTypeDataId
                            (CommonConfig.CommonGlobal.UserId, "P004"
                             , data.TDefFactory[i].FactoryId);
                        if (null == priRow)
                        {
                            data.TDefFactory[i].Delete();
                        }
                    }
                }
            }
            data.TDefFactory.AcceptChanges();

            return data;
        }

        /// <summary>
        /// Removing a key that is not present does nothing. After removal, the matching Add* method
        /// can add the item again.
        /// </summary>
        public void RemoveKey(string key)
        {
            CustomProperty cp = this.myPropertyGridEx1.Item[key];
            if (null == cp) return;
            this.myPropertyGridEx1.Item.RemoveKey(key);
        }

        /// <summary>
        /// Setting DialogResult on a form shown modally closes it, and the caller reads the result.
        /// Cancel means the conditions should not be used.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Each non-empty fragment already starts with " and ". For example, a date range alone
        /// gives " where (1=1)  and d &gt;= '…' and d &lt;= '…'".
        /// </summary>
        public string GetSqlCondition()
        {
            List<string> conditionList = this.GetConditionList();
            string strCondition = "";
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (conditionList[i].Length > 0)
                {
                    strCondition += conditionList[i];
                }
            }
            // "(1=1)" lets every fragment, even the first, begin with " and ". When no item is on
            // the grid, the result is simply " where (1=1) ".
            strCondition = " where (1=1) " + strCondition;
            return strCondition;
        }
        /// <summary>
        /// 生成条件集合
        /// </summary>
        /// <returns></returns>
        protected virtual List<string> GetConditionList()
        {
            // The order here sets the order of the clauses in the SQL. Derived forms can override
            // this method to add or drop fragments.
            List<string> conditionList = new List<string>();
            conditionList.Add(GetCondition_String());
            conditionList.Add(GetCondition_Date());
            conditionList.Add(GetCondition_Status());
            conditionList.Add(GetCondition_Store());
            conditionList.Add(GetCondition_Buyer());
            conditionList.Add(GetCondition_Provide());
            conditionList.Add(GetCondition_Factory());
            conditionList.Add(GetCondition_VipType());
            return conditionList;
        }

        /// <summary>
        /// Appends one " and col op value" for each String-type item, with the value quoted and its
        /// single quotes doubled by MakeItemValue.
        /// </summary>
        private string GetCondition_String()
        {
            string strCondition = string.Empty;
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery=item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.String) continue;
                // MakeItemValue must run before Operation and ColValue are read, since it rewrites
                // both from the current Value.
                itemQuery.MakeItemValue();
                strCondition += " and " + itemQuery.ColName + " "
                    + itemQuery.Operation + " " + itemQuery.ColValue;
            }
            return strCondition;
        }
        /// <summary>
        /// Each Date-type item adds its own comparison, so a begin item and an end item together
        /// form a range on their columns.
        /// </summary>
        private string GetCondition_Date()
        {
            string strCondition=string.Empty;
            for(int i=0;i<this.myPropertyGridEx1.Item.Count;i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery=item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.Date) continue;
                itemQuery.MakeItemValue();
                strCondition+=" and "+itemQuery.ColName+" "
                    +itemQuery.Operation+" "+itemQuery.ColValue;
            }
            return strCondition;
        }
        /// <summary>
        /// Folds all status items into at most three comparisons on a single column. Abolished
        /// gives a bound against the Abolished value. Every "yes" raises a lower bound (&gt;=), and
        /// every "no" lowers an upper bound (&lt;).
        /// </summary>
        private string GetCondition_Status()
        {
            string strCondition=string.Empty;
            List<int> listBegin=new List<int>();
            List<int> listEnd=new List<int>();
            string strAbolishedCondition=string.Empty;
            //0 所有,1 是,2 否
            CustomProperty itemStatus = this.myPropertyGridEx1.Item[C_Abolished];
            // The abolished item is read by key and may have any ItemType. The "1" and "0" checks
            // below expect the BillStatus mapping in MakeItemValue, which turns yes into "1" and
            // no into "0".
            if ((null != itemStatus)
                && (itemStatus is CustomQueryProperty))
            {
                CustomQueryProperty itemQuery = itemStatus as CustomQueryProperty;
                itemQuery.MakeItemValue();
                // This column is the default. Any later status item that is not left on "all"
                // replaces it with its own ColName.
                strCondition = itemQuery.ColName;
                int val = (int)BillStatusEnum.Abolished;
                // Yes gives "col <= 'Abolished'" and no gives "col > 'Abolished'". Leaving it on
                // "all" produces no abolished clause.
                if (itemQuery.ColValue == "1")
                    strAbolishedCondition = " and " + strCondition + " <='"
                        + val.ToString() + "' ";
                if (itemQuery.ColValue == "0")
                    strAbolishedCondition = " and " + strCondition + " >'"
                        + val.ToString() + "' ";
            }
            // The status items are assumed to share one column, since only the last one's ColName
            // is kept in strCondition for the bounds below.
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty itemProperty = this.myPropertyGridEx1.Item[i];
                if (itemProperty.Key == C_Abolished) continue;
                if (!(itemProperty is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery = itemProperty as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.BillStatus) continue;
                itemQuery.MakeItemValue();
                // An empty Operation means MakeItemValue saw the "all" entry, so the item adds no
                // bound and does not change the column name.
                if (itemQuery.Operation.Length == 0) continue;
                //1 是
                if (itemQuery.ColValue=="1")
                {
                    // Only a Tag that is a defined BillStatusEnum value contributes a bound. The
                    // abolished item, which has no Tag, has already been skipped above.
                    if (Enum.IsDefined(typeof(BillStatusEnum), itemQuery.Tag))
                    {
                        int val = Convert.ToInt32((BillStatusEnum)(itemQuery.Tag));
                        listBegin.Add(val);
                    }
                }
                //0 否
                if (itemQuery.ColValue == "0")
                {
                    if (Enum.IsDefined(typeof(BillStatusEnum), itemQuery.Tag))
                    {
                        int val=Convert.ToInt32((BillStatusEnum)(itemQuery.Tag));
                        listEnd.Add(val);
                    }
                }

                strCondition = itemQuery.ColName;
            }

            // For example, if two "yes" items carry tags worth 20 and 30 and one "no" item carries
            // 50, the result is " and col >='30'  and col <'50' " after any abolished clause.
            StringBuilder strBuild = new StringBuilder();
            strBuild.Append(strAbolishedCondition);
            if (listBegin.Count > 0)
            {
                // The highest "yes" stage wins, because a bill past it has also passed the lower
                // stages.
                int valBegin=GetMax(listBegin);
                strBuild.Append(" and " + strCondition + " >='"
                    + valBegin.ToString() + "' ");
            }
            if (listEnd.Count > 0)
            {
                // The lowest "no" stage wins, so the bill must stay below every stage the user
                // excluded.
                int valEnd=GetMin(listEnd);
                strBuild.Append(" and " + strCondition + " <'"
                    +valEnd.ToString() + "' ");
            }
            return strBuild.ToString();
        }

        /// <summary>
        /// On an empty list this returns int.MinValue, and GetMin returns int.MaxValue.
        /// GetCondition_Status calls them only when the list has entries.
        /// </summary>
        private int GetMax(List<int> list)
        {
            int maxValue=int.MinValue;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] > maxValue)
                {
                    maxValue = list[i];
                }
            }
            return maxValue;
        }
        private int GetMin(List<int> list)
        {
            int minValue=int.MaxValue;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] < minValue)
                {
                    minValue = list[i];
                }
            }
            return minValue;
        }

        /// <summary>
        /// Each store item gives "= 'code'" for a picked entry, or "in ('A','B')" for "all" in
        /// panel mode, following its own column and operator.
        /// </summary>
        private string GetCondition_Store()
        {
            string strCondition = string.Empty;
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery = item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.Store) continue;
                itemQuery.MakeItemValue();
                strCondition += " and " + itemQuery.ColName + " "
                    + itemQuery.Operation + " " + itemQuery.ColValue+" ";
            }
            return strCondition;
        }
        /// <summary>
        /// Buyer items are never turned into a clause, so this fragment is always empty.
        /// </summary>
        private string GetCondition_Buyer()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gives "= 'id'" or an "in" list of ids from the provider editor, one clause per
        /// Provide-type item.
        /// </summary>
        private string GetCondition_Provide()
        {
            string strCondition = string.Empty;
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery = item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.Provide) continue;
                itemQuery.MakeItemValue();
                strCondition += " and " + itemQuery.ColName + " "
                    + itemQuery.Operation + " " + itemQuery.ColValue + " ";
            }
            return strCondition;
        }
        private string GetCondition_Factory()
        {
            string strCondition = string.Empty;
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery = item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.Factory) continue;
                itemQuery.MakeItemValue();
                strCondition += " and " + itemQuery.ColName + " "
                    + itemQuery.Operation + " " + itemQuery.ColValue + " ";
            }
            return strCondition;
        }
        /// <summary>
        /// VIP type items give "&lt;&gt; ''" for "all" or "= key" for a picked name.
        /// </summary>
        private string GetCondition_VipType()
        {
            string strCondition = string.Empty;
            for (int i = 0; i < this.myPropertyGridEx1.Item.Count; i++)
            {
                CustomProperty item = this.myPropertyGridEx1.Item[i];
                if (!(item is CustomQueryProperty)) continue;
                CustomQueryProperty itemQuery = item as CustomQueryProperty;
                if (itemQuery.ItemType != BillQueryItemType.VipType) continue;
                // Supplies the dictionary each time before mapping, since the item itself was
                // built with an empty one.
                itemQuery.dics = vipTypeList;
                itemQuery.MakeItemValue();
                strCondition += " and " + itemQuery.ColName + " "
                    + itemQuery.Operation + " " + itemQuery.ColValue+ " ";
            }
            return strCondition;
        }
    }
}
