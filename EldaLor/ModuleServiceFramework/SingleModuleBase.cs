/*
 * A base module whose Load logs the name of the assembly holding the runtime type, so each
 * subclass's own assembly is named. Overrides keep that log line only by calling base.Load.
 */
using EldaLor.CommonItfs;

namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 功能模块基类：加载时记录模块所在程序集
    /// </summary>
    public class SingleModuleBase : ISingleModule
    {
        public SingleModuleBase()
        {
        }

        public virtual void Load()
        {
            LogHelper.RunLogger("加载模块：" + GetType().Assembly.GetName().Name);
        }
    }
}
