/*
 * A contract for a loadable module: one parameterless Load method with no return value.
 */
namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 功能模块：程序加载模块所在程序集时调用Load
    /// </summary>
    public interface ISingleModule
    {
        void Load();
    }
}
