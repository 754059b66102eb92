/*
 * Holds the automatic-transfer program's three interval settings, in minutes, as static fields.
 * LoadXmlConfig reads them from PelvoriaConfig.xml, defaulting to 5, 1 and 30 for missing
 * elements. SaveXmlConfig writes the current values back, and OptionForm calls it after the user
 * changes them.
 */
using System;
using System.Xml;

namespace pos.ClientConfig
{
    /// <summary>
    /// 自动传输程序的设置（PelvoriaConfig.xml）：上传、网络检测、下载的间隔分钟数
    /// </summary>
    public static class XmlPelvoriaConfig
    {
        public const string ConfigFileName = "PelvoriaConfig.xml";

        public static int TransInterval;
        public static int NetInterval;
        public static int DownInterval;

        /// <summary>
        /// Returns false when the file is missing or a value is not an integer. Intervals parsed
        /// before the failure keep their new values.
        /// </summary>
        public static bool LoadXmlConfig()
        {
            try
            {
                XmlDocument doc = XmlConfigFile.Load(ConfigFileName);
                TransInterval = int.Parse(XmlConfigFile.Get(doc, "TransInterval", "5"));
                NetInterval = int.Parse(XmlConfigFile.Get(doc, "NetInterval", "1"));
                // No lower bound is applied here, so 0 or a negative number from the file is kept
                // as it is.
                DownInterval = int.Parse(XmlConfigFile.Get(doc, "DownInterval", "30"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Three separate Set calls, each loading and saving the file, which must already exist.
        /// </summary>
        public static void SaveXmlConfig()
        {
            XmlConfigFile.Set(ConfigFileName, "TransInterval", TransInterval);
            XmlConfigFile.Set(ConfigFileName, "NetInterval", NetInterval);
            XmlConfigFile.Set(ConfigFileName, "DownInterval", DownInterval);
        }
    }
}
