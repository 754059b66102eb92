/*
 * Loads a module assembly by file name from the application base directory. A missing file yields
 * null, which callers must check before use.
 */
using System;
using System.IO;
using System.Reflection;

namespace EldaLor.ModuleServiceFramework
{
    public static class DllModuleHelper
    {
        /// <summary>
        /// 加载程序目录下的模块程序集；文件不存在时返回null
        /// </summary>
        public static Assembly GetAssemblyByName(string fileName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(path)) return null;
            return Assembly.LoadFrom(path);
        }
    }
}
