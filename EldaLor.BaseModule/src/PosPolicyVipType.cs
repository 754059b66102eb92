/*
 * Byte-backed VIP scope choices 1 to 3; zero is not a member.
 */
namespace EldaLor.BaseModule
{
    public enum PosPolicyVipType : byte
    {
        All = 1,
        VipOnly = 2,
        NoneVip = 3
    }
}
