/*
 * A one-method contract a window implements so callers can reapply its language resources.
 */
namespace EldaLor.ModuleItfs
{
    /// <summary>
    /// 多语言：按当前界面语言重新应用窗口资源
    /// </summary>
    public interface ILanguage
    {
        void ApplyLanguageResource();
    }
}
