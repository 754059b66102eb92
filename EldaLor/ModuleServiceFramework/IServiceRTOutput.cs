/*
 * Exposes the output window as a plain object, plus a method that shows it.
 */
namespace EldaLor.ModuleServiceFramework
{
    /// <summary>
    /// 运行输出窗口服务
    /// </summary>
    public interface IServiceRTOutput
    {
        object OutputForm { get; }

        void ShowOutputForm();
    }
}
