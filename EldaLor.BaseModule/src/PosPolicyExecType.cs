/*
 * Byte-backed execution kinds numbered 1 to 4; zero is not defined.
 */
namespace EldaLor.BaseModule
{
    public enum PosPolicyExecType : byte 
    {
        Dazhe = 1,
        Tejia = 2,
        Youhui = 3,
        Zengsong = 4
    }
}
