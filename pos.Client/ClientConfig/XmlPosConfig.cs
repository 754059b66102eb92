/*
 * Holds the POS settings from PosConfig.xml as static fields. These are the till number, the
 * starting serial number for local receipts, the uniform-price and stocktake flags, and the
 * receipt printer name and memo. LoadXmlConfig reads all of them, with empty or False defaults for
 * missing elements. It returns false when the file is missing or a flag is not True or False. The
 * two Load-named single-flag methods actually save the current flag to the file. SaveXmlConfig
 * writes the four string settings and then calls those two methods, so one save means six separate
 * reads and writes of the file. As with the other settings classes, the file must already exist
 * before any save.
 */
using System;
using System.Xml;

namespace pos.ClientConfig
{
    /// <summary>
    /// POS设置（PosConfig.xml）：收银机号、小票起始流水号、统一价格、盘点、小票打印机与备注
    /// </summary>
    public static class XmlPosConfig
    {
        public const string ConfigFileName = "PosConfig.xml";

        /// <summary>
        /// Same folder as XmlConfigFile, with a trailing separator.
        /// </summary>
        public static string MainExePath
        {
            get { return XmlConfigFile.MainExePath; }
        }

        /// <summary>
        /// Till number from the POSNo element; empty when it is missing.
        /// </summary>
        public static string POSNo;
        /// <summary>
        /// 本地小票的起始流水号，其位数即流水号的位数
        /// </summary>
        public static string RetailPrefixNo;
        /// <summary>
        /// 各店统一价格
        /// </summary>
        public static bool IsUnitedPrice;
        /// <summary>
        /// 门店盘点中
        /// </summary>
        public static bool PandStoreCharge;
        /// <summary>
        /// 小票打印机名称
        /// </summary>
        public static string RetailPrintName;
        /// <summary>
        /// 小票备注
        /// </summary>
        public static string PrintMemo;

        /// <summary>
        /// Any failure returns false. Fields assigned before the failing parse keep their new
        /// values.
        /// </summary>
        public static bool LoadXmlConfig()
        {
            try
            {
                XmlDocument doc = XmlConfigFile.Load(ConfigFileName);
                POSNo = XmlConfigFile.Get(doc, "POSNo", "");
                RetailPrefixNo = XmlConfigFile.Get(doc, "RetailPrefixNo", "");
                // A value such as "yes" makes bool.Parse throw; the catch below turns that into
                // false.
                IsUnitedPrice = bool.Parse(XmlConfigFile.Get(doc, "IsUnitedPrice", "False"));
                PandStoreCharge = bool.Parse(XmlConfigFile.Get(doc, "PandStoreCharge", "False"));
                RetailPrintName = XmlConfigFile.Get(doc, "RetailPrintName", "");
                PrintMemo = XmlConfigFile.Get(doc, "PrintMemo", "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存统一价格设置
        /// </summary>
        public static void LoadUnitedPrice()
        {
            // Writes the in-memory flag, not a value read from the file.
            XmlConfigFile.Set(ConfigFileName, "IsUnitedPrice", IsUnitedPrice);
        }

        /// <summary>
        /// 保存盘点设置
        /// </summary>
        public static void LoadPandStoreCharge()
        {
            XmlConfigFile.Set(ConfigFileName, "PandStoreCharge", PandStoreCharge);
        }

        /// <summary>
        /// 保存全部设置
        /// </summary>
        public static void SaveXmlConfig()
        {
            XmlConfigFile.Set(ConfigFileName, "POSNo", POSNo);
            XmlConfigFile.Set(ConfigFileName, "RetailPrefixNo", RetailPrefixNo);
            XmlConfigFile.Set(ConfigFileName, "RetailPrintName", RetailPrintName);
            XmlConfigFile.Set(ConfigFileName, "PrintMemo", PrintMemo);
            // The two flags are saved through the single-flag methods.
            LoadUnitedPrice();
            LoadPandStoreCharge();
        }
    }
}
