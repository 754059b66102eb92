/*
 * Loads and saves the front-end colour scheme. LoadData reads FormColor.xml from the program
 * folder into a FormColorData; if the file is missing, the table is empty. LoadColorContent turns
 * that data into a new FormColorCfg. It matches each property by name and keeps the default for
 * any colour without a row. SaveData does the reverse, writing one row per property and
 * overwriting the file. The two static FormColorCfg fields let the on-screen colours and an edited
 * copy be held separately.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace pos.ClientConfig
{
    /// <summary>
    /// 前台颜色设置：从程序目录下的FormColor.xml读取，ColorCfgForShow用于显示，ColorCfgForEdit用于颜色设置界面
    /// </summary>
    public static class MyColorHelper
    {
        public const string ColorFileName = "FormColor.xml";

        /// <summary>
        /// Colour set used for display.
        /// </summary>
        public static FormColorCfg ColorCfgForShow = new FormColorCfg();

        /// <summary>
        /// Separate colour set for editing, so edits do not change the displayed colours until they
        /// are copied over.
        /// </summary>
        public static FormColorCfg ColorCfgForEdit = new FormColorCfg();

        /// <summary>
        /// 读取颜色文件；文件不存在时为空，各颜色取默认值
        /// </summary>
        public static FormColorData LoadData()
        {
            FormColorData data = new FormColorData();
            string file = XmlConfigFile.MainExePath + ColorFileName;
            if (File.Exists(file))
            {
                data.ReadXml(file);
            }
            return data;
        }

        /// <summary>
        /// 用文件内容生成一套颜色
        /// </summary>
        public static void LoadColorContent(ref FormColorCfg cfg, FormColorData data)
        {
            // The ref parameter receives a fresh object, so the caller's variable is replaced
            // rather than modified, and defaults fill any missing entries.
            cfg = new FormColorCfg();
            foreach (PropertyInfo p in typeof(FormColorCfg).GetProperties())
            {
                DataRow row = data.FormColor.Rows.Find(p.Name);
                if (null != row)
                {
                    // The stored int is an ARGB value; for example, Color.White is stored as -1
                    // (all bits set).
                    p.SetValue(cfg, Color.FromArgb((int)row["ColorValue"]), null);
                }
            }
        }

        /// <summary>
        /// 把一套颜色写入颜色文件
        /// </summary>
        public static void SaveData(FormColorCfg cfg)
        {
            FormColorData data = new FormColorData();
            foreach (PropertyInfo p in typeof(FormColorCfg).GetProperties())
            {
                // Every property gets one row, in column order: name, then ARGB value.
                data.FormColor.Rows.Add(p.Name, ((Color)p.GetValue(cfg, null)).ToArgb());
            }
            data.WriteXml(XmlConfigFile.MainExePath + ColorFileName);
        }
    }
}
