/*
 * Fans a message out to every registered IMessageOperator. The parameter overloads pack their
 * arguments into a BlinkMessaegObject and then call the object overload, which calls each operator
 * in registration order. The operator list and the default send type are static, so registrations
 * are shared process-wide and last until UnRegisterOperator removes them.
 */
using System;
using System.Collections.Generic;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 闪动路由操作对象
    /// </summary>
    public class BlinkMessaegObject
    {
        public BlinkMessageSendType Sendtype = BlinkMessageSendType.InternalMessage;
        public BlinkMessageReceiverType Recvtype = BlinkMessageReceiverType.Emp;

        public decimal Messageid = 0;
        public string Title = string.Empty;
        public string Content = string.Empty;
        public string Sender = string.Empty;
        public DateTime SendTime = DateTime.Now;

        /// <summary>
        /// Recipient identifiers; an empty list makes SendMessage return false before any operator
        /// runs.
        /// </summary>
        public List<string> Receiver = new List<string>();
    }

    /// <summary>
    /// BlinkMessageManger
    /// </summary>
    public class BlinkMessageManger
    {
        #region UnitMethod
        /// <summary>
        /// Registered operators in registration order, shared by all callers; RegisterOperator
        /// keeps the list free of duplicates.
        /// </summary>
        private static List<IMessageOperator> listop = new List<IMessageOperator>();
        private static BlinkMessageSendType initSendType = BlinkMessageSendType.InternalMessage;

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="msgobj"></param>
        /// <returns></returns>
        public static bool SendMessage(BlinkMessaegObject msgobj)
        {
            // Both guards return false rather than throwing: with no recipients or no operators,
            // nothing is sent.
            if (msgobj.Receiver.Count == 0) return false;
            if (listop.Count == 0) return false;

            for (int i = 0; i < listop.Count; i++)
            {
                IMessageOperator imo = listop[i];
                if (null == imo) continue;
                // Fail fast: operators before this one have already sent, later ones are skipped,
                // and the caller only sees false.
                if (!imo.SendMessage(msgobj)) return false;
            }

            return true;
        }

        /// <summary>
        /// 发送消息方法，指定信息发送类型
        /// </summary>
        /// <param name="sendtype"></param>
        /// <param name="recvtpe"></param>
        /// <param name="messageid"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="sender"></param>
        /// <param name="sendtime"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public static bool SendMessage(BlinkMessageSendType sendtype, BlinkMessageReceiverType recvtpe,decimal messageid,
                                            string title,string content, string sender, DateTime sendtime, List<string> receiver)
        {
            BlinkMessaegObject it = new BlinkMessaegObject();
            it.Sendtype = sendtype;
            it.Recvtype = recvtpe;

            it.Messageid = messageid;
            it.Title = title;
            it.Content = content;
            it.Sender = sender;
            it.SendTime = sendtime;
            // The object holds the caller's list itself, not a copy, so operators see that same
            // instance.
            it.Receiver = receiver;

            return SendMessage(it);
        }

        /// <summary>
        /// 根据已保存的信息发送类型，发送消息
        /// </summary>
        /// <param name="recvtpe"></param>
        /// <param name="messageid"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="sender"></param>
        /// <param name="sendtime"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public static bool SendMessage(BlinkMessageReceiverType recvtpe, decimal messageid,
                                           string title, string content, string sender, DateTime sendtime, List<string> receiver)
        {
            return SendMessage(initSendType,recvtpe,messageid,title,content,sender,sendtime,receiver);
        }

        /// <summary>
        /// 注册消息响应处理对象
        /// </summary>
        /// <param name="imo"></param>
        public static void RegisterOperator(IMessageOperator imo)
        {
            // Contains uses the operator's Equals, so registering the same instance twice leaves
            // one entry, called once per send.
            if (listop.Contains(imo)) return;
            listop.Add(imo);
        }

        public static void UnRegisterOperator(IMessageOperator imo)
        {
            // Removing an operator that was never registered does nothing.
            if (listop.Contains(imo))
            {
                listop.Remove(imo);
            }
        }
        #endregion
    }
}
