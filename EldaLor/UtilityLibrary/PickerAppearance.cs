namespace EldaLor.UtilityLibrary
{
    /// <summary>
    /// 选择器外观：Default 立体按钮，Flat 平面按钮，TEXT 文本框附加选择按钮（平面边框）
    /// </summary>
    public enum PickerAppearance
    {
        Default,
        Flat,
        TEXT
    }
}
