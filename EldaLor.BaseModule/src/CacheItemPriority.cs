/*
 * Cache priorities with power-of-two values 1, 2 and 4; none is zero.
 */
namespace EldaLor.BaseModule
{
    public enum CacheItemPriority
    {
        Low = 1,
        Normal = 2,
        High = 4
    }
}
