/*
 * Opens the executable's configuration file lazily and hands out its databaseConfig section; edits
 * to that section object persist only when SaveConfig writes the shared Configuration back.
 */
using System.Configuration;

namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 框架配置：读取程序配置文件中的账套设置节 databaseConfig
    /// </summary>
    public static class MyConfigSetting
    {
        public const string DBSECTION = "databaseConfig";

        private static Configuration config;

        public static void InitConfig()
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        public static MyDatabaseConfigSection GetDbConfig()
        {
            if (null == config) InitConfig();
            MyDatabaseConfigSection section = config.GetSection(DBSECTION) as MyDatabaseConfigSection;
            if (null == section)
            {
                section = new MyDatabaseConfigSection();
                // A missing section is created with its defaults and registered, so the next
                // SaveConfig writes it into the file.
                config.Sections.Add(DBSECTION, section);
            }
            return section;
        }

        /// <summary>
        /// 把修改后的设置写回程序配置文件
        /// </summary>
        public static void SaveConfig()
        {
            // config is set only by InitConfig or GetDbConfig, so one of them must run first.
            config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
