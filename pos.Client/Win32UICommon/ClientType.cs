/*
 * Client kinds held in GlobalVars.CurrentClient; values follow declaration order from zero.
 */
namespace pos.Win32UICommon
{
    /// <summary>
    /// 客户类型：决定前台首页与部分业务规则
    /// </summary>
    public enum ClientType
    {
        PosCaiji,
        pos老鹰,
        Pelronor,
        Belbetor,
        RENVEVEX,
        PelroNix
    }
}
