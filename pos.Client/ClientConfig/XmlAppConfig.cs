/*
 * Holds the application settings from AppConfig.xml as static fields. These cover the head-office
 * server address, store identity, online flag, client type, mall-interface options and the folders
 * and method for interface files. LoadXmlConfig reads every field from the file and supplies
 * defaults for missing elements. The single-value methods re-read or write one setting through
 * XmlConfigFile. SaveValue writes one setting and then reloads all of them, so the fields match
 * the file afterwards. LoadXmlConfig must run before code that reads these fields, because they
 * otherwise keep their type defaults: null, false or 0.
 */
using System;
using System.Xml;

namespace pos.ClientConfig
{
    /// <summary>
    /// 应用设置（AppConfig.xml）：总部服务地址、门店、联网状态、商场接口等
    /// </summary>
    public static class XmlAppConfig
    {
        public const string ConfigFileName = "AppConfig.xml";

        /// <summary>
        /// Same program folder as XmlConfigFile uses, always ending with a directory separator.
        /// </summary>
        public static string MainExePath
        {
            get { return XmlConfigFile.MainExePath; }
        }

        /// <summary>
        /// 总部应用服务器地址，以“/”结尾
        /// </summary>
        public static string ServerURL;
        /// <summary>
        /// Read from the StoreId element; empty when the element is missing.
        /// </summary>
        public static string StoreId;
        /// <summary>
        /// 本机当前是否在线
        /// </summary>
        public static bool PcOnlineNow;
        /// <summary>
        /// 启动时显示门店注册界面
        /// </summary>
        public static bool ShowSerialForm;
        /// <summary>
        /// 客户类型（ClientType的名称）
        /// </summary>
        public static string ClientType;
        /// <summary>
        /// 商场文件接口：1 使用
        /// </summary>
        public static int IsUserInter;
        /// <summary>
        /// 商场系统接口：1 海鼎接口，2 MySQL接口
        /// </summary>
        public static int IsUserInterSCLO;
        /// <summary>
        /// 海鼎商场系统主机地址，以“/”结尾
        /// </summary>
        public static string SCLOServerURL;
        /// <summary>
        /// 商场数据库的ODBC连接串
        /// </summary>
        public static string MallOdbcConnection;
        /// <summary>
        /// Read with bool.Parse; False when missing.
        /// </summary>
        public static bool InitPayTypeSCLO;
        /// <summary>
        /// StoreNo and PosNo are read as plain strings; empty when missing.
        /// </summary>
        public static string StoreNo;
        public static string PosNo;
        /// <summary>
        /// 商场接口文件的本地目录
        /// </summary>
        public static string ClientPath;
        /// <summary>
        /// 商场接口文件的上传目录
        /// </summary>
        public static string ServerPath;
        /// <summary>
        /// 上传方式：1 共享目录复制，其他 FTP
        /// </summary>
        public static string TransType;

        /// <summary>
        /// 读取设置文件；文件不存在或格式错误时返回false
        /// </summary>
        public static bool LoadXmlConfig()
        {
            // Fields are assigned one by one. If a parse fails partway, the fields before it hold
            // new values, the rest keep their old ones, and the method returns false.
            try
            {
                XmlDocument doc = XmlConfigFile.Load(ConfigFileName);
                ServerURL = XmlConfigFile.Get(doc, "ServerURL", "");
                StoreId = XmlConfigFile.Get(doc, "StoreId", "");
                PcOnlineNow = bool.Parse(XmlConfigFile.Get(doc, "PcOnlineNow", "False"));
                ShowSerialForm = bool.Parse(XmlConfigFile.Get(doc, "ShowSerialForm", "False"));
                ClientType = XmlConfigFile.Get(doc, "ClientType", "");
                IsUserInter = int.Parse(XmlConfigFile.Get(doc, "IsUserInter", "0"));
                IsUserInterSCLO = int.Parse(XmlConfigFile.Get(doc, "IsUserInterSCLO", "0"));
                SCLOServerURL = XmlConfigFile.Get(doc, "SCLOServerURL", "");
                MallOdbcConnection = XmlConfigFile.Get(doc, "MallOdbcConnection", "");
                InitPayTypeSCLO = bool.Parse(XmlConfigFile.Get(doc, "InitPayTypeSCLO", "False"));
                StoreNo = XmlConfigFile.Get(doc, "StoreNo", "");
                PosNo = XmlConfigFile.Get(doc, "PosNo", "");
                ClientPath = XmlConfigFile.Get(doc, "ClientPath", "");
                ServerPath = XmlConfigFile.Get(doc, "ServerPath", "");
                // TransType defaults to "1", the shared-folder copy, when missing.
                TransType = XmlConfigFile.Get(doc, "TransType", "1");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 重新读取服务地址
        /// </summary>
        public static void LoadServerURL()
        {
            // Unlike LoadXmlConfig, this does not catch errors, so a missing or malformed file
            // throws.
            ServerURL = XmlConfigFile.Get(XmlConfigFile.Load(ConfigFileName), "ServerURL", "");
        }

        /// <summary>
        /// 重新读取门店编号
        /// </summary>
        public static void LoadStoreId()
        {
            StoreId = XmlConfigFile.Get(XmlConfigFile.Load(ConfigFileName), "StoreId", "");
        }

        /// <summary>
        /// 保存当前联网状态
        /// </summary>
        public static void LoadPcOnline()
        {
            // Despite its name, this writes the in-memory PcOnlineNow value to the file.
            XmlConfigFile.Set(ConfigFileName, "PcOnlineNow", PcOnlineNow);
        }

        /// <summary>
        /// 保存一项设置并更新内存中的值
        /// </summary>
        public static void SaveValue(string name, object value)
        {
            // Convert.ToString writes a bool as True or False, which bool.Parse reads back.
            XmlConfigFile.Set(ConfigFileName, name, value);
            // This reload's true/false result is not checked.
            LoadXmlConfig();
        }
    }
}
