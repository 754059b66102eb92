/*
 * VIP card states numbered like TDefVip.valid, plus None at -1.
 */
namespace pos.ClientEntity
{
    /// <summary>
    /// VIP卡状态，与TDefVip.valid的值相同
    /// </summary>
    public enum VipValidState
    {
        None = -1,
        NoChecked = 0,
        Valid = 1,
        NotValid = 2
    }
}
