/*
 * Style kinds; AllStyle is 3, numerically the sum of the other two.
 */
namespace EldaLor.BaseModule
{
    public enum StyleType
    {
        NormalStyle = 1,
        YangPinStyle = 2,
        AllStyle = 3
    }
}
