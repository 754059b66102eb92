namespace EldaLor.BaseModule
{
    /// <summary>
    /// 实现本接口的窗体对象应具有操作消息的属性和方法
    /// </summary>
    public interface IMessageOperator
    {
        /// <summary>
        /// 实现具体发送消息的方法
        /// </summary>
        bool SendMessage(BlinkMessaegObject msgobj);
    }
}
