/*
 * Keeps the local custom setting for opening the cash drawer automatically. InitConfig resets the
 * setting to false and reads it from CustomConfig.xml only if that file exists. SaveConfig first
 * makes sure the file exists, then writes the value.
 */
using System;
using System.IO;
using System.Xml;

namespace pos.ClientConfig
{
    /// <summary>
    /// 本机自定义设置（CustomConfig.xml，不存在时取默认值）
    /// </summary>
    public static class CustomConfig
    {
        public const string ConfigFileName = "CustomConfig.xml";

        /// <summary>
        /// 收款后自动打开钱箱
        /// </summary>
        public static bool MyMonneyBoxOpenAuto;

        public static void InitConfig()
        {
            MyMonneyBoxOpenAuto = false;
            // With no file, the value stays false.
            if (!File.Exists(XmlConfigFile.MainExePath + ConfigFileName)) return;
            XmlDocument doc = XmlConfigFile.Load(ConfigFileName);
            // Text other than True or False makes bool.Parse throw, and nothing here catches it.
            MyMonneyBoxOpenAuto = bool.Parse(XmlConfigFile.Get(doc, "MoneyBoxOpenAuto", "False"));
        }

        public static void SaveConfig()
        {
            if (!File.Exists(XmlConfigFile.MainExePath + ConfigFileName))
            {
                // XmlConfigFile.Set loads the file and needs a root element, so an empty config
                // element is written first.
                File.WriteAllText(XmlConfigFile.MainExePath + ConfigFileName, "<config />");
            }
            XmlConfigFile.Set(ConfigFileName, "MoneyBoxOpenAuto", MyMonneyBoxOpenAuto);
        }
    }
}
