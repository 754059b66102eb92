/*
 * Builds a transparent proxy for interface T: the direct database modes use DataEntityProxy, every
 * other mode goes through WebInvokeProxy.
 */
using EldaLor.CommonFunction;

namespace EldaLor.DataInvokeTool
{
    /// <summary>
    /// 按访问方式取得数据接口的实现
    /// </summary>
    public static class SharedInvoke
    {
        public static T GetInvokeType<T>(DataInvokeMode mode)
        {
            switch (mode)
            {
                case DataInvokeMode.DataEntity:
                case DataInvokeMode.Local:
                case DataInvokeMode.BusinessLogicLayer:
                    // The cast works because the RealProxy was built for typeof(T).
                    return (T)new DataEntityProxy(typeof(T)).GetTransparentProxy();
                default:
                    return (T)new WebInvokeProxy(typeof(T)).GetTransparentProxy();
            }
        }
    }
}
