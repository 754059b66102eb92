/*
 * Column generation modes numbered 0 to 2; FromDS is the zero default.
 */
namespace EldaLor.BaseModule
{
    public enum ColsGenMode
    {
        FromDS=0,
        FromDB=1,
        DS2DB=2
    }
}
