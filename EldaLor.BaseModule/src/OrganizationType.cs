/*
 * Organization kinds with odd values 1, 3 and 5; zero matches none.
 */
namespace EldaLor.BaseModule
{
    /// <summary>
    /// 定义本系统所能识别的几类组织机构
    /// </summary>
    public enum OrganizationType
    {
        Company = 1,
        Buyer = 3,
        Store = 5
    }
}
