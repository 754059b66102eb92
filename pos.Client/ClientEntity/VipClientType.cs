namespace pos.ClientEntity
{
    /// <summary>
    /// VIP卡的管理方式（系统参数P004）
    /// </summary>
    public enum VipClientType : byte
    {
        Common = 0
    }
}
