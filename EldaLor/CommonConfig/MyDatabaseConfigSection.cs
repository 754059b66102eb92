/*
 * Typed view of the databaseConfig element: each property reads and writes one attribute through
 * the base indexer, and an absent attribute yields its DefaultValue.
 */
using System.Configuration;

namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 程序配置文件中的账套设置：License服务器地址与端口、账套名称
    /// </summary>
    public class MyDatabaseConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("host", DefaultValue = "localhost")]
        public string Host
        {
            get { return (string)this["host"]; }
            set { this["host"] = value; }
        }

        [ConfigurationProperty("licensePort", DefaultValue = 10800)]
        public int LicensePort
        {
            get { return (int)this["licensePort"]; }
            set { this["licensePort"] = value; }
        }

        /// <summary>
        /// UserLogin.Login copies this value into CommonGlobal.CurrentDbName.
        /// </summary>
        [ConfigurationProperty("dbName", DefaultValue = "")]
        public string DbName
        {
            get { return (string)this["dbName"]; }
            set { this["dbName"] = value; }
        }
    }
}
