/*
 * Byte-backed VIP use setting where No is zero, the default value.
 */
namespace EldaLor.BaseModule
{
    public enum PosPolicyVipUse : byte 
    {
        No = 0,
        VipPrev = 1,
        VipNext = 2
    }
}
