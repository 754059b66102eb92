/*
 * Checks whether this PC is online by requesting the head-office transfer service, and returns
 * false instead of throwing on any failure.
 */
using System;
using System.Net;
using pos.ClientConfig;

namespace pos.WinFacade
{
    public static class CheckOnlineHelper
    {
        /// <summary>
        /// 访问总部传输服务，应答成功即为在线
        /// </summary>
        public static bool CheckInterNet()
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(XmlAppConfig.ServerURL + "TSysTransPWS.asmx");
                req.Timeout = 5000;
                using (HttpWebResponse rsp = (HttpWebResponse)req.GetResponse())
                {
                    // GetResponse throws on timeouts and error statuses, and the catch turns those
                    // into false.
                    return (int)rsp.StatusCode >= 200 && (int)rsp.StatusCode < 300;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
