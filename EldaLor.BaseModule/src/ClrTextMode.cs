/*
 * Text modes; ClrIdName is 3, the bitwise union of the other two.
 */
namespace EldaLor.BaseModule
{
    public enum ClrTextMode 
    {
        ClrId = 1,
        ClrName = 2,
        ClrIdName = 3
    }
}
