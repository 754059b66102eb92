/*
 * Selects whether the application reaches the database directly or through an application server.
 */
namespace EldaLor.CommonConfig
{
    /// <summary>
    /// 应用运行方式：两层（直接连数据库）或三层（经应用服务器）
    /// </summary>
    public enum ApplicatonRunMode
    {
        TwoTire,
        ThreeTire
    }
}
