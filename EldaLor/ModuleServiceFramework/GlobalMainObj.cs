/*
 * A public static field shared by all modules; it is null until assigned.
 */
namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 当前主窗口
    /// </summary>
    public static class GlobalMainObj
    {
        public static IMainApplication MainObj;
    }
}
