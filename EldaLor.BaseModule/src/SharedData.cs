/*
 * Static entry points to shared reference data, each reading a cached object from SharedCacheData
 * under a fixed key. Most properties are a single typed GetValue lookup. DataStore and DataBuyer
 * instead read the organization tree entry and return its store or buyer part. GetSubSystemText
 * looks up the current subsystem number in the system info table and returns its trimmed name. It
 * returns an empty string when anything is missing or an exception occurs. CurrentCompileType is a
 * public static field with a fixed starting value.
 */
using System;
using EldaLor.ServerDataModels;
using EldaLor.CommonConfig;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 共享数据类
    /// </summary>
    /// <remarks>共享数据类</remarks>
    public class SharedData 
    {
        /// <summary>
        /// 当前编译的版本
        /// </summary>
        public static PublicationType CurrentCompileType = PublicationType.Wellatix;

        static SharedData()
        {
        }
        private static void InitAll()
        {
        }

        public static MyUserData DataUser
        {
            // Each access is a new lookup by a fixed key and nothing is kept in SharedData, so a
            // refreshed cache entry shows on the next read.
            get { return SharedCacheData.GetValue<MyUserData>("MyUserCache"); }
        }

        public static MySysReportData DataReport
        {
            get { return SharedCacheData.GetValue<MySysReportData>("MySysReportCache"); }
        }

        public static MyBillSetData DataBillSet
        {
            get { return SharedCacheData.GetValue<MyBillSetData>("MyBillSetCache"); }
        }

        public static MySizeData DataSize
        {
            get { return SharedCacheData.GetValue<MySizeData>("MySizeCache"); }
        }

        public static MyColorData DataClr
        {
            get { return SharedCacheData.GetValue<MyColorData>("MyColorCache"); }
        }

        public static MyAttribData DataAttrib
        {
            get { return SharedCacheData.GetValue<MyAttribData>("MyAttribCache"); }
        }

        public static MyStyleData DataCacheTDefStyle
        {
            // The four style and SKU properties share the MyStyleData type but read four separate
            // cache entries.
            get { return SharedCacheData.GetValue<MyStyleData>("MyStyleSkuCache"); }
        }

        public static MyStyleData DataCacheTDefStyleOutDate
        {
            get { return SharedCacheData.GetValue<MyStyleData>("MyTDefStyleOutDateCache"); }
        }

        public static MyStyleData DataCacheTDefSku
        {
            get { return SharedCacheData.GetValue<MyStyleData>("MyTDefSkuCache"); }
        }

        public static MyStyleData DataCacheTDefSkuOutDate
        {
            get { return SharedCacheData.GetValue<MyStyleData>("MyTDefSkuOutDateCache"); }
        }

        public static MyStoreData DataStore
        {
            get
            {
                // DataStore and DataBuyer both come from the organization tree entry, not from
                // entries of their own.
                OrganizationTree data = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
                // Without the tree, null is returned instead of reading a member of it.
                if (null == data) return null;
                return data.UserStoreData;
            }
        }

        public static MyBuyerData DataBuyer
        {
            get
            {
                OrganizationTree data = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
                if (null == data) return null;
                return data.UserBuyerData;
            }
        }

        public static MyProvideData DataProvide
        {
            get { return SharedCacheData.GetValue<MyProvideData>("MyProvideCache"); }
        }

        public static MyFactoryData DataFactory
        {
            get { return SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache"); }
        }
        /// <summary>
        /// 系统参数获取
        /// </summary>
        public static MySysDirData DataTSysSystemInfo
        {
            get { return SharedCacheData.GetValue<MySysDirData>("MySysDirCache"); }
        }
        /// <summary>
        /// 系统角色数据类
        /// </summary>
        public static MyRoleData DataTSysRolePri
        {
            get { return SharedCacheData.GetValue<MyRoleData>("MyRoleCache"); }
        }
        /// <summary>
        /// 系统参数
        /// </summary>
        public static MySysParameterData DataTSysParameter
        {
            get { return SharedCacheData.GetValue<MySysParameterData>("MySysParameterCache"); }
        }

        /// <summary>
        /// 获取当前子系统的名称
        /// </summary>
        /// <returns>子系统名称，为空表示无</returns>
        public static string GetSubSystemText()
        {
            // The subsystem number is read before the try and used as the lookup key in the system
            // info table.
            int subsys = CommonGlobal.CurrentSubSystem;
            try
            {
                // Each reference to DataTSysSystemInfo is a fresh cache lookup; missing system
                // info gives an empty name.
                if (null == DataTSysSystemInfo) return string.Empty;
                MySysDirData.TSysSystemInfoRow data = DataTSysSystemInfo.TSysSystemInfo.FindBySubSys(subsys);
                // A subsystem with no row also gives an empty name.
                if (null == data) return string.Empty;
                return data.SysName.Trim();
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into an empty name, so callers never see it
                // thrown from here.
                LogHelper.RunLogger(ex.Message, ex);
                return string.Empty;
            }
        }
    }
}
