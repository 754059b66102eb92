/*
 * Keeps name/value settings in an XML file, soft.config, beside the running assembly. The
 * constructor loads the file, or first creates and saves it with a config root and a default
 * WebPath entry. GetValue and SetValue work only on the in-memory document, and changes reach disk
 * when Save is called.
 */
using System.Xml;
using System.IO;
using System.Reflection;

namespace pelvoria.WinPosTrans
{
    /// <summary>
    /// XmlConfigAPI 的摘要说明。
    /// </summary>
    public class XmlConfig
    {
        public XmlConfig()
        {
            doc = new XmlDocument();
            // The new file is saved at once, so later instances load it instead of creating it
            // again.
            if (!File.Exists(this.ConfigFile))
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "no"));
                doc.AppendChild(doc.CreateElement("config"));
                doc.DocumentElement.AppendChild(doc.CreateElement("WebPath")).InnerText = "http://tt.pos-server.example/";
                doc.Save(this.ConfigFile);
            }
            else
            {
                doc.Load(this.ConfigFile);
            }
        }

        #region 属性
        private XmlDocument doc;

        /// <summary>
        /// The path is worked out again on each read, from the executing assembly's folder.
        /// </summary>
        public string ConfigFile
        {
            get
            {
                return Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName, @"soft.config");
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 取得值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetValue(string name)
        {
            // name is appended to an XPath under config, so it must be a valid element path. A
            // missing node reads as an empty string.
            if (doc.SelectSingleNode("//config/" + name) == null)
            {
                return string.Empty;
            }
            else
            {
                return doc.SelectSingleNode("//config/" + name).InnerText;
            }
        }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetValue(string name, string value)
        {
            // A missing element is added under the root. Nothing is written until Save.
            if (doc.SelectSingleNode("//config/" + name) == null)
            {
                doc.DocumentElement.AppendChild(doc.CreateElement(name)).InnerText = value;
            }
            else
            {
                doc.SelectSingleNode("//config/" + name).InnerText = value;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            doc.Save(ConfigFile);
        }
        #endregion
    }
}
