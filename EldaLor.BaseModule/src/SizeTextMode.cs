/*
 * Size text modes; SizeIdName is 3, numerically SizeId plus SizeName.
 */
namespace EldaLor.BaseModule
{
    public enum SizeTextMode
    {
        SizeId = 1,
        SizeName = 2,
        SizeIdName = 3
    }

}
