/*
 * Publication targets numbered 0 to 2, with Debug as the zero default.
 */
namespace EldaLor.BaseModule
{
    public enum PublicationType
    {
        Debug = 0,
        Wellatix = 1,
        Zalsanex = 2
    }
}
