/*
 * Message send channels; neither is zero, so a default value matches none.
 */
namespace EldaLor.BaseModule
{
    public enum BlinkMessageSendType
    {
        InternalMessage = 1, //系统内部消息
        ShortMessage = 2 //手机短信
    }
}
