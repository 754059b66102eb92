/*
 * Picker data kinds with non-contiguous values: single items below 20, multi-SKU kinds in the 20s
 * and total kinds in the 30s.
 */
namespace EldaLor.BaseModule
{
    public enum PolicyPickerDataType
    {
        None = 0,
        Style = 1,
        Sku = 4,
        Attrib = 5,
        AllStyle = 8,
        VipCardNo = 10,
        VipType = 11,
        VipGender = 12,
        VipBirthday = 13,
        MultiSkuQty = 20,
        MultiSkuAmount = 21,
        TotalSkuQty = 31,
        TotalSkuAmount = 32,
        TotalNoDiscount = 33
    }
}
