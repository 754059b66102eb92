namespace pos.Win32UICommon
{
    /// <summary>
    /// 条件的连接与比较方式
    /// </summary>
    public enum ConSel
    {
        AND,
        OR,
        EqualTo
    }
}
