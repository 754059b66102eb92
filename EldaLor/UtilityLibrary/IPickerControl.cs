/*
 * Any picker control exposes its PickerAppearance through one settable property.
 */
namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 选择器控件
    /// </summary>
    public interface IPickerControl
    {
        PickerAppearance Appearance { get; set; }
    }
}
