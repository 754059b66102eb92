/*
 * Loads the whole TSysParm table into MySysParameterData by name-based dispatch.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.ItfLogicEntity
{
    /// <summary>
    /// 系统参数
    /// </summary>
    public interface ISysParameter
    {
        MySysParameterData GetDataAll_TSysParm();
    }
}
