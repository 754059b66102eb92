/*
 * Three-way choice where Both is zero, the default value.
 */
namespace EldaLor.BaseModule
{
    public enum BillStatusValueSelection
    {
        Both=0,
        Yes=1,
        No=2
    }
}
