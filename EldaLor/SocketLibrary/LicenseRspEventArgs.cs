/*
 * Event data for a license reply: the tokens after the command, under AdditioanlInfo, and Msg,
 * which ClientConnection sets to the first of them.
 */
using System;
using System.Collections.Generic;

namespace Blink.SocketLibrary
{
    /// <summary>
    /// License应答：附加信息（许可的POS、DMS、SMP数量）与说明
    /// </summary>
    public class LicenseRspEventArgs : EventArgs
    {
        public LicenseRspEventArgs(List<string> info, string msg)
        {
            AdditioanlInfo = info;
            Msg = msg;
        }

        public List<string> AdditioanlInfo { get; private set; }

        public string Msg { get; private set; }
    }
}
