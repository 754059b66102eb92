namespace EldaLor.BaseModule
{
    /// <summary>
    /// Numbering starts at 1; a default value of 0 matches no mode.
    /// </summary>
    public enum SkuInputMode
    {
        SkuScan = 1,    //款色扫描
        StyleMatrix = 2,//款号矩阵
        StyleFilter = 3, //款色过滤
        StyleClrSize = 4 //款色码矩阵
    }
}
