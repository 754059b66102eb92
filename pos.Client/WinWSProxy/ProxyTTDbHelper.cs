/*
 * SOAP proxy that sends raw SQL text to the server through Invoke. It returns either a DataSet or
 * an affected-row count, taken from the first reply element.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 通用SQL服务 TTDbHelperPWS.asmx
    /// </summary>
    [WebServiceBinding(Name = "TTDbHelperPWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTTDbHelper : ProxyBase
    {
        public ProxyTTDbHelper()
            : base("TTDbHelperPWS.asmx")
        {
        }

        [SoapDocumentMethod(WSConstants.ServiceNamespace + "ExecuteDataSet")]
        public DataSet ExecuteDataSet(string sql)
        {
            // The SQL string is passed unchanged; the server decides how it runs and which tables
            // come back.
            return (DataSet)this.Invoke("ExecuteDataSet", new object[] { sql })[0];
        }

        /// <summary>
        /// 执行SQL（可为多条语句），返回影响的行数
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "ExecuteNonQuery")]
        public int ExecuteNonQuery(string sql)
        {
            return (int)this.Invoke("ExecuteNonQuery", new object[] { sql })[0];
        }
    }
}
