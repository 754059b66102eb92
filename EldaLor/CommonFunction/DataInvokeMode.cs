/*
 * SharedInvoke.GetInvokeType maps the first three values to DataEntityProxy and every other value
 * to WebInvokeProxy.
 */
namespace EldaLor.CommonFunction
{
    /// <summary>
    /// 数据访问方式：DataEntity、Local、BusinessLogicLayer 直接访问总部数据库（两层）；
    /// Web、RemoteWebService、RemotingMode、RemotingNoDB 经应用服务器（DataInvokePWS.asmx）访问
    /// </summary>
    public enum DataInvokeMode
    {
        DataEntity,
        Local,
        BusinessLogicLayer,
        Web,
        RemoteWebService,
        RemotingMode,
        RemotingNoDB
    }
}
