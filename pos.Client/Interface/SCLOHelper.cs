/*
 * Sends sale data to the mall system as HTTP form posts. Each public method names a remote method
 * and passes name/value pairs to Send. Send encodes the pairs and posts them to
 * XmlAppConfig.SCLOServerURL with the method name appended directly. A trimmed reply of exactly
 * "OK" is success. Any other reply, an HTTP error, a timeout or another exception sets LastError
 * to "method: reason", is logged and returns true. LastError is static, so it holds the outcome of
 * the latest call from any caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using pos.ClientConfig;

namespace Interface
{
    /// <summary>
    /// 海鼎商场系统接口（XmlAppConfig.IsUserInterSCLO == 1）：付款方式、零售商品、零售付款、零售完成。
    /// 每个调用以HTTP POST发到商场系统主机（设置SCLOServerURL加方法名），参数按表单编码（UTF-8，数字用不变区域格式），
    /// 主机答“OK”为成功。各方法出错时返回true，成功时返回false。
    /// </summary>
    public static class SCLOHelper
    {
        /// <summary>
        /// 等待主机答复的毫秒数
        /// </summary>
        public const int TIMEOUT = 10000;

        /// <summary>
        /// 最近一次出错的原因
        /// </summary>
        public static string LastError { get; private set; }

        /// <summary>
        /// 同步付款方式基础资料
        /// </summary>
        public static bool SendPaymentType(string payway, string describ)
        {
            return Send("SendPaymentType", "payway", payway, "describ", describ);
        }

        /// <summary>
        /// 零售商品：一行明细。netAmount为行金额减去整单折扣分摊
        /// </summary>
        public static bool SendRetail(string refNo, string sku, double qty, double fprice, double netAmount, int flag)
        {
            // Numbers go through Number and flag through the invariant culture, so the decimal
            // point is always '.', whatever the PC's regional settings.
            return Send("SendRetail", "refNo", refNo, "sku", sku, "qty", Number(qty), "fprice", Number(fprice),
                "netAmount", Number(netAmount), "flag", flag.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 零售付款：一行付款
        /// </summary>
        public static bool SendPayment(string refNo, string payway, string memo, double paynum)
        {
            return Send("SendPayment", "refNo", refNo, "payway", payway, "memo", memo, "paynum", Number(paynum));
        }

        /// <summary>
        /// 零售完成：time为“yyyy-MM-dd HH:mm:ss”
        /// </summary>
        public static bool SendFinish(string refNo, string time, string memo)
        {
            return Send("SendFinish", "refNo", refNo, "time", time, "memo", memo);
        }

        private static string Number(double value)
        {
            // "R" keeps enough digits to round-trip the double, so 12.5 is sent as "12.5" and 0.1
            // as "0.1", not as a long expansion.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 发送一个调用；出错返回true
        /// </summary>
        private static bool Send(string method, params string[] nameValues)
        {
            try
            {
                StringBuilder form = new StringBuilder();
                // Arguments are read in pairs: name, then value. An odd count makes nameValues[i +
                // 1] throw, which ends up as a failed call through the general catch.
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    if (form.Length > 0) form.Append('&');
                    // Names and values are percent-encoded as UTF-8, so "a b&c" becomes
                    // "a%20b%26c". A null value is sent as an empty string.
                    form.Append(Uri.EscapeDataString(nameValues[i])).Append('=')
                        .Append(Uri.EscapeDataString(nameValues[i + 1] ?? ""));
                }
                byte[] body = Encoding.UTF8.GetBytes(form.ToString());

                // The setting is used as a plain prefix, so it must already end with whatever
                // separator the host expects before the method name.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(XmlAppConfig.SCLOServerURL + method);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                request.ContentLength = body.Length;
                request.Timeout = TIMEOUT;
                request.ReadWriteTimeout = TIMEOUT;
                // Keep-alive is off and no proxy is used, so each call opens its own direct
                // connection.
                request.KeepAlive = false;
                request.Proxy = null;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                string answer;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // Surrounding whitespace and line breaks are trimmed, so "OK\r\n" still counts
                    // as success.
                    answer = reader.ReadToEnd().Trim();
                }
                // The comparison is exact and case-sensitive, so "ok" is treated as an error
                // reply.
                if (answer == "OK")
                {
                    // Success clears LastError, so a stale reason never survives a later good
                    // call.
                    LastError = null;
                    return false;
                }
                LastError = string.Format("{0}: {1}", method, answer);
            }
            catch (WebException ex)
            {
                string answer = null;
                // An HTTP error status arrives as a WebException that may still carry the host's
                // reply. That reply text becomes the reason, and when it is empty the exception
                // message is used instead.
                if (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        answer = reader.ReadToEnd().Trim();
                    }
                    // The error response is closed explicitly so its connection is released.
                    ex.Response.Close();
                }
                LastError = string.Format("{0}: {1}", method, string.IsNullOrEmpty(answer) ? ex.Message : answer);
            }
            catch (Exception ex)
            {
                LastError = string.Format("{0}: {1}", method, ex.Message);
            }
            // Logging is guarded, so a logging failure cannot turn the result into an exception or
            // into success.
            try { ClientLogManager.WriteError(new Exception("海鼎接口出错 " + LastError)); } catch { }
            return true;
        }
    }
}
