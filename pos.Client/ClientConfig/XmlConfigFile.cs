/*
 * Reads and writes flat XML settings files in the program folder, where each setting is a child
 * element of the root. Get reads from a document that is already loaded. Set reloads the file,
 * changes or adds one element and saves the whole file again, so every Set call is a full read and
 * write. The file must already exist, because Load throws when it does not.
 */
using System;
using System.IO;
using System.Xml;

namespace pos.ClientConfig
{
    /// <summary>
    /// 程序目录下的XML设置文件，格式为 &lt;config&gt;&lt;设置名&gt;值&lt;/设置名&gt;...&lt;/config&gt;
    /// </summary>
    internal static class XmlConfigFile
    {
        public static string MainExePath
        {
            get
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                // Ensures exactly one trailing separator, so "D:\pos" becomes "D:\pos\" and
                // "D:\pos\" stays as it is.
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        public static XmlDocument Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or is not well-formed XML.
            doc.Load(MainExePath + fileName);
            return doc;
        }

        /// <summary>
        /// 取设置值；没有该设置时返回默认值
        /// </summary>
        public static string Get(XmlDocument doc, string name, string defaultValue)
        {
            // The name is used as an XPath expression relative to the root, so only the first
            // matching child element is read.
            XmlNode node = doc.DocumentElement.SelectSingleNode(name);
            // An element that exists but is empty gives "" rather than the default.
            return null == node ? defaultValue : node.InnerText.Trim();
        }

        /// <summary>
        /// 把一项设置写入文件，文件中没有该项时加上
        /// </summary>
        public static void Set(string fileName, string name, object value)
        {
            XmlDocument doc = Load(fileName);
            XmlNode node = doc.DocumentElement.SelectSingleNode(name);
            if (null == node)
            {
                // A setting missing from the file is added as a new child at the end of the root.
                node = doc.DocumentElement.AppendChild(doc.CreateElement(name));
            }
            // Convert.ToString turns a null value into an empty string.
            node.InnerText = Convert.ToString(value);
            doc.Save(MainExePath + fileName);
        }
    }
}
