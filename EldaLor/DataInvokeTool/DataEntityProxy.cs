/*
 * Remoting proxy for a data interface that runs each call in-process through DataEntity.Invoke.
 * Exceptions are packed into the ReturnMessage, so the transparent proxy rethrows them to the
 * caller rather than this method throwing.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace EldaLor.DataInvokeTool
{
    /// <summary>
    /// 数据接口的直接实现：每个调用交给DataEntity在总部数据库上执行
    /// </summary>
    public class DataEntityProxy : RealProxy
    {
        public DataEntityProxy(Type itf)
            : base(itf)
        {
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            try
            {
                object ret = DataEntity.Invoke((MethodInfo)call.MethodBase, call.Args);
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }
    }
}
