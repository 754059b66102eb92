/*
 * Defines the module's cache items. Each class sets Key from its CACHEKEY constant, calls
 * Add2Pairs with its own type in the constructor, and builds the cached value in its Refresh
 * override. Most Refresh overrides create an empty typed data set and fill one to three of its
 * tables through SharedConvert.ConvertDataSet, passing the table name, the data set and the result
 * of a SharedInvoke data-entity query. MyOrgTreeCache returns an OrganizationTree, MyVDefSkuCache
 * a bare DataTable, and MyTDefPayWayCache the service result unchanged. Style and SKU data come in
 * pairs split by IsValid 1 and 0, and MyRoleCache depends on the current user.
 */
using System;
using EldaLor.DataInvokeTool;
using EldaLor.CommonFunction;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// Holds every TAdmUser and TDefEmp row in one MyUserData, loaded by two separate calls on the
    /// ITUser service.
    /// </summary>
    public class MyUserCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyUserCache";

        public MyUserCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyUserData md = new MyUserData();
            SharedConvert.ConvertDataSet(md.TAdmUser.TableName, md, SharedInvoke.GetInvokeType<ITUser>
                (DataInvokeMode.DataEntity).GetDataAll_TAdmUser());

            SharedConvert.ConvertDataSet(md.TDefEmp.TableName, md, SharedInvoke.GetInvokeType<ITUser>
                (DataInvokeMode.DataEntity).GetDataAll_TDefEmp());
            return md;
        }
    }

    /// <summary>
    /// Holds the full TBillUserSet and TSysBillIdGen tables in one MyBillSetData.
    /// </summary>
    public class MyBillSetCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyBillSetCache";

        public MyBillSetCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyBillSetData md = new MyBillSetData();
            SharedConvert.ConvertDataSet(md.TBillUserSet.TableName, md, SharedInvoke.GetInvokeType<ITBillUserSet>
                (DataInvokeMode.DataEntity).GetDataAll_TBillUserSet());

            SharedConvert.ConvertDataSet(md.TSysBillIdGen.TableName, md, SharedInvoke.GetInvokeType<ITBillUserSet>
                (DataInvokeMode.DataEntity).GetDataAll_TSysBillIdGen());
            return md;
        }
    }


    /// <summary>
    /// Holds only styles with IsValid = 1; MyTDefStyleOutDateCache uses the same query shape for
    /// IsValid = 0.
    /// </summary>
    public class MyTDefStyleCache : DataSetCacheItem
    {
        /// <summary>
        /// The key string differs from the class name, so lookups must go through this constant
        /// rather than a name built from the class.
        /// </summary>
        public const string CACHEKEY = "MyStyleSkuCache";

        public MyTDefStyleCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyStyleData md = new MyStyleData();
            string sql = "select * from TDefStyle where IsValid = 1";

            SharedConvert.ConvertDataSet(md.TDefStyle.TableName, md, SharedInvoke.GetInvokeType<ITDefStyle>
                (DataInvokeMode.DataEntity).GetDataBySql_TDefStyle(sql));

            return md;
        }
    }

    /// <summary>
    /// Holds only SKUs whose style is valid, in the TDefSku table of a MyStyleData; the style
    /// tables of that data set stay unfilled.
    /// </summary>
    public class MyTDefSkuCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyTDefSkuCache";

        public MyTDefSkuCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyStyleData md = new MyStyleData();
            // The join keeps a SKU only when its Style matches a TDefStyle row with IsValid = 1. A
            // SKU whose style has no TDefStyle row lands in neither this cache nor
            // MyTDefSkuOutDateCache.
            string sql = "select a.* from TDefSku a,TDefStyle b where a.Style = b.Style and b.IsValid = 1";

            SharedConvert.ConvertDataSet(md.TDefSku.TableName, md, SharedInvoke.GetInvokeType<ITDefStyle>
                (DataInvokeMode.DataEntity).GetDataBySql_TDefSku(sql));

            return md;
        }
    }


    /// <summary>
    /// Complements MyTDefStyleCache by holding styles with IsValid = 0 in the same MyStyleData
    /// table.
    /// </summary>
    public class MyTDefStyleOutDateCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyTDefStyleOutDateCache";

        public MyTDefStyleOutDateCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyStyleData md = new MyStyleData();
            string sql = "select * from TDefStyle where IsValid = 0";

            SharedConvert.ConvertDataSet(md.TDefStyle.TableName, md, SharedInvoke.GetInvokeType<ITDefStyle>
                (DataInvokeMode.DataEntity).GetDataBySql_TDefStyle(sql));

            return md;
        }
    }

    public class MyTDefSkuOutDateCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyTDefSkuOutDateCache";

        public MyTDefSkuOutDateCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyStyleData md = new MyStyleData();
            // Same join as MyTDefSkuCache with IsValid = 0, so the two SKU caches split SKUs by
            // their style's IsValid. A style whose IsValid is neither 0 nor 1 puts its SKUs in
            // neither cache.
            string sql = "select a.* from TDefSku a,TDefStyle b where a.Style = b.Style and b.IsValid = 0";

            SharedConvert.ConvertDataSet(md.TDefSku.TableName, md, SharedInvoke.GetInvokeType<ITDefStyle>
                (DataInvokeMode.DataEntity).GetDataBySql_TDefSku(sql));

            return md;
        }
    }

    /// <summary>
    /// Fills the size, size group and size view tables from three ITDefSize calls.
    /// </summary>
    public class MySizeCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MySizeCache";

        public MySizeCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MySizeData md = new MySizeData();
            SharedConvert.ConvertDataSet(md.TDefSize.TableName, md, SharedInvoke.GetInvokeType<ITDefSize>
                (DataInvokeMode.DataEntity).GetDataAll_TDefSize());

            SharedConvert.ConvertDataSet(md.TDefSizeGroup.TableName, md, SharedInvoke.GetInvokeType<ITDefSize>
                (DataInvokeMode.DataEntity).GetDataAll_TDefSizeGroup());
            SharedConvert.ConvertDataSet(md.TDefSizeView.TableName, md, SharedInvoke.GetInvokeType<ITDefSize>
                (DataInvokeMode.DataEntity).GetDataAll_TDefSizeView());
            return md;
        }
    }

    /// <summary>
    /// Fills the colour, colour group and colour view tables from three ITDefColor calls.
    /// </summary>
    public class MyColorCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyColorCache";

        public MyColorCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyColorData md = new MyColorData();
            SharedConvert.ConvertDataSet(md.TDefClr.TableName, md, SharedInvoke.GetInvokeType<ITDefColor>
                (DataInvokeMode.DataEntity).GetDataAll_TDefClr());

            SharedConvert.ConvertDataSet(md.TDefClrGroup.TableName, md, SharedInvoke.GetInvokeType<ITDefColor>
                (DataInvokeMode.DataEntity).GetDataAll_TDefClrGroup());
            SharedConvert.ConvertDataSet(md.TDefClrView.TableName, md, SharedInvoke.GetInvokeType<ITDefColor>
                (DataInvokeMode.DataEntity).GetDataAll_TDefClrView());
            return md;
        }
    }


    /// <summary>
    /// Fills TDefAttrib and TDefAttribDef from two ITDefAttrib calls.
    /// </summary>
    public class MyAttribCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyAttribCache";

        public MyAttribCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyAttribData md = new MyAttribData();
            SharedConvert.ConvertDataSet(md.TDefAttrib.TableName, md, SharedInvoke.GetInvokeType<ITDefAttrib>
                (DataInvokeMode.DataEntity).GetDataAll_TDefAttrib());

            SharedConvert.ConvertDataSet(md.TDefAttribDef.TableName, md, SharedInvoke.GetInvokeType<ITDefAttrib>
                (DataInvokeMode.DataEntity).GetDataAll_TDefAttribDef());
            return md;
        }
    }


    public class MyRoleCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyRoleCache";

        public MyRoleCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            // Built for the user in CommonGlobal.UserId at the time of refresh; a null id becomes
            // an empty literal, and quotes are doubled so ab'c is sent as ab''c. distinct
            // collapses repeats when the join pairs the same privilege row with more than one
            // matching user-role row.
            string sql = "select distinct a.* from tsysrolepri a,tsysroleuser b  where a.roleid = b.roleid and b.userid = '" + (CommonConfig.CommonGlobal.UserId ?? "").Replace("'", "''") + "' ";
            MyRoleData md = new MyRoleData();
            SharedConvert.ConvertDataSet(md.TSysRolePri.TableName, md, SharedInvoke.GetInvokeType<IRole>
                (DataInvokeMode.DataEntity).GetDataBySql_TSysRolePri(sql));
            return md;
        }
    }


    public class MySysDirCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MySysDirCache";

        public MySysDirCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MySysDirData md = new MySysDirData();
            // Loads every TSysDir row of all subsystems plus TSysSystemInfo, whereas
            // MenuTreeHelper queries TSysDir anew for each tree.
            SharedConvert.ConvertDataSet(md.TSysDir.TableName, md, SharedInvoke.GetInvokeType<ITSysDir>
                (DataInvokeMode.DataEntity).GetDataAll_TSysDir());

            SharedConvert.ConvertDataSet(md.TSysSystemInfo.TableName, md, SharedInvoke.GetInvokeType<ITSysDir>
               (DataInvokeMode.DataEntity).GetDataAll_TSysSystemInfo());
            return md;
        }
    }

    /// <summary>
    /// Holds the whole TSysParm table.
    /// </summary>
    public class MySysParameterCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MySysParameterCache";

        public MySysParameterCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MySysParameterData md = new MySysParameterData();
            SharedConvert.ConvertDataSet(md.TSysParm.TableName, md, SharedInvoke.GetInvokeType<ISysParameter>
                (DataInvokeMode.DataEntity).GetDataAll_TSysParm());
            return md;
        }
    }
    /// <summary>
    /// Fills TDefProvide and TAccProvide from two ITDefProvide calls.
    /// </summary>
    public class MyProvideCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyProvideCache";

        public MyProvideCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyProvideData md = new MyProvideData();
            SharedConvert.ConvertDataSet(md.TDefProvide.TableName, md, SharedInvoke.GetInvokeType<ITDefProvide>
                (DataInvokeMode.DataEntity).GetDataAll_TDefProvide());

            SharedConvert.ConvertDataSet(md.TAccProvide.TableName, md, SharedInvoke.GetInvokeType<ITDefProvide>
                (DataInvokeMode.DataEntity).GetDataAll_TAccProvide());

            return md;
        }
    }

    /// <summary>
    /// Fills TDefFactory and TAccFactory from two ITDefFactory calls.
    /// </summary>
    public class MyFactoryCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyFactoryCache";

        public MyFactoryCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MyFactoryData md = new MyFactoryData();
            SharedConvert.ConvertDataSet(md.TDefFactory.TableName, md, SharedInvoke.GetInvokeType<ITDefFactory>
                (DataInvokeMode.DataEntity).GetDataAll_TDefFactory());

            SharedConvert.ConvertDataSet(md.TAccFactory.TableName, md, SharedInvoke.GetInvokeType<ITDefFactory>
                (DataInvokeMode.DataEntity).GetDataAll_TAccFactory());
            return md;
        }
    }


    /// <summary>
    /// Derives from CacheItem, not DataSetCacheItem, and its value is an OrganizationTree rather
    /// than a data set.
    /// </summary>
    public class MyOrgTreeCache : CacheItem
    {
        public const string CACHEKEY = "MyOrgTreeCache";

        public MyOrgTreeCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            OrganizationTree org = new OrganizationTree();
            // Four initialisation calls run in this order on a fresh tree before it is returned.
            org.InitUserBuyer();
            org.InitUserStore();
            org.InitUserPri();
            org.InitUserTree();
            return org;
        }

    }

    /// <summary>
    /// 提供所有仓库数据集
    /// </summary>
    public class MyStoreAllCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyStoreAllCache";

        public MyStoreAllCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            // Loads every TDefStore row, with no filter.
            MyStoreData md = new MyStoreData();
            SharedConvert.ConvertDataSet(md.TDefStore.TableName, md, SharedInvoke.GetInvokeType<ITDefStore>
                (DataInvokeMode.DataEntity).GetDataAll_TDefStore());
            return md;
        }

    }

    /// <summary>
    /// Fills TSysReportList and TSysReportFormats from two ISysReport calls.
    /// </summary>
    public class MySysReportCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MySysReportCache";

        public MySysReportCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            MySysReportData md = new MySysReportData();

            SharedConvert.ConvertDataSet(md.TSysReportList.TableName, md, SharedInvoke.GetInvokeType<ISysReport>
                (DataInvokeMode.DataEntity).GetDataAll_TSysReportList());
            SharedConvert.ConvertDataSet(md.TSysReportFormats.TableName, md, SharedInvoke.GetInvokeType<ISysReport>
                (DataInvokeMode.DataEntity).GetDataAll_TSysReportFormats());
            return md;
        }
    }

    /// <summary>
    /// Derives from DataTableCacheItem and caches one DataTable read from VDefSkuName.
    /// </summary>
    public class MyVDefSkuCache : DataTableCacheItem
    {
        public const string CACHEKEY = "MyVDefSkuCache";

        public MyVDefSkuCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            // The result table is named tmp so it can be picked out of the returned DataSet. The
            // method returns null when ExecuteDataSet returns null, and the DataSet table indexer
            // gives null when no table has that name.
            DataSet ds = SharedInvoke.GetInvokeType<ISQLHelper>(DataInvokeMode.DataEntity).ExecuteDataSet("select * from VDefSkuName", "tmp");

            if (null != ds)
            {
                return ds.Tables["tmp"];
            }
            return null;
        }

    }


    public class MyTDefPayWayCache : DataSetCacheItem
    {
        public const string CACHEKEY = "MyTDefPayWayCache";

        public MyTDefPayWayCache()
        {
            this.Key = CACHEKEY;
            this.Add2Pairs(this.GetType());
        }

        protected override object Refresh()
        {
            // Returns whatever GetDataAll_TDefPayWay gives, with no SharedConvert step and no
            // typed data set created here.
            return SharedInvoke.GetInvokeType<IBillRetail>
                   (DataInvokeMode.DataEntity).GetDataAll_TDefPayWay();
        }

    }
}
