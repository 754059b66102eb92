/*
 * Hands callers the factory and provider lists from the shared cache, narrowed to the rows the
 * current user holds privilege for. Each getter loads the cached data once and copies it on every
 * read. When the matching mask is not None, the getter clears the copy, queries the user's
 * privilege rows and re-imports only the rows whose stored value shares a bit with the mask.
 */
using System;
using EldaLor.CommonConfig;
using EldaLor.CommonFunction;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using System.Data;

namespace EldaLor.BaseModule
{
    public class UserDataPriProcessor
    {
        private MyFactoryData _factorydata;
        public MyFactoryData FactoryData
        {
            get
            {
                // The cache is read on the first get only; later gets reuse this reference, which
                // the setter can replace.
                if (_factorydata == null)
                {
                    _factorydata = SharedCacheData.GetValue<MyFactoryData>("MyFactoryCache");
                }
                // Each read works on a fresh copy, so clearing and filtering it leaves the cached
                // data intact.
                MyFactoryData dt = _factorydata.Copy() as MyFactoryData;
                if (FactoryPri == UserFactoryDataPri.None)
                    return dt;
                else
                {
                    dt.Clear();
                    // SqlText doubles single quotes, so a user id O'Neil is sent as 'O''Neil'.
                    string sql = "select * from TSysUserDataPri where UserId='" + SqlText(CommonGlobal.UserId) + "' and PriType='" + "P004" + "'";
                    MyUserPriData pridat = SharedInvoke.GetInvokeType<IUserPri>(DataInvokeMode.Local).GetDataBySql_TSysUserDataPri(sql);
                    string Id;
                    long priv;
                    foreach (DataRow dtr in pridat.TSysUserDataPri.Rows)
                    {
                        Id = dtr[pridat.TSysUserDataPri.DataIdColumn.ColumnName].ToString();
                        priv = long.Parse(dtr[pridat.TSysUserDataPri.PriValueColumn.ColumnName].ToString());
                        // A row is kept when its privilege value shares any bit with the mask.
                        // Mask 2 keeps a factory with value 6 and drops one with value 5. The
                        // query runs on every read.
                        if (((int)FactoryPri & priv) > 0)
                        {
                            dt.TDefFactory.ImportRow(_factorydata.TDefFactory.FindByFactoryId(Id));
                        }
                    }
                    return dt;
                }
            }
            set
            {
                _factorydata = value;
            }
        }
        private MyProvideData _providedata;
        public MyProvideData providedata
        {
            get
            {
                if (_providedata == null)
                {
                    _providedata =
                        SharedCacheData.GetValue<MyProvideData>("MyProvideCache");
                }
                MyProvideData dt = _providedata.Copy() as MyProvideData;
                if (ProvidePri == UserProvideDataPri.None)
                    return dt;
                else
                {
                    dt.Clear();
                    string sql = "select * from TSysUserDataPri where UserId='" + SqlText(CommonGlobal.UserId) + "' and PriType='" + "P003" + "'";
                    MyUserPriData pridat = SharedInvoke.GetInvokeType<IUserPri>(DataInvokeMode.Local).GetDataBySql_TSysUserDataPri(sql);
                    string Id;
                    long priv;
                    foreach (DataRow dtr in pridat.TSysUserDataPri.Rows)
                    {
                        Id = dtr[pridat.TSysUserDataPri.DataIdColumn.ColumnName].ToString();
                        priv = long.Parse(dtr[pridat.TSysUserDataPri.PriValueColumn.ColumnName].ToString());
                        // Same bit test as in FactoryData, against ProvidePri.
                        if (((int)ProvidePri & priv) > 0)
                        {
                            dt.TDefProvide.ImportRow(_providedata.TDefProvide.FindByProvideId(Id));
                        }
                    }
                    return dt;
                }
            }
            set
            {
                _providedata = value;
            }
        }
        /// <summary>
        /// The default, None, makes the getters return the unfiltered copy.
        /// </summary>
        public UserFactoryDataPri FactoryPri = UserFactoryDataPri.None;

        public UserProvideDataPri ProvidePri = UserProvideDataPri.None;

        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
