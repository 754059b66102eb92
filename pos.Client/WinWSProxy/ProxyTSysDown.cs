/*
 * SOAP proxy for the download service. Each method passes its arguments to the base class's Invoke
 * under the matching operation name and casts the first returned element to the declared type.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 基础资料下载服务 TSysDownPWS.asmx
    /// </summary>
    [WebServiceBinding(Name = "TSysDownPWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTSysDown : ProxyBase
    {
        public ProxyTSysDown()
            : base("TSysDownPWS.asmx")
        {
        }

        /// <summary>
        /// 总部数据库当前的行版本
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetRowVers")]
        public long GetRowVers()
        {
            // Invoke returns the reply values as an array. Element 0 is the single return value,
            // unboxed here to long.
            return (long)this.Invoke("GetRowVers", new object[0])[0];
        }

        /// <summary>
        /// 一个总部表中门店要下载的行，列名为门店表的列名；带行版本的表只取版本在fromVers之后、toVers及以前的行
        /// （toVers为0时取全部）
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetDownData")]
        public DataSet GetDownData(string tableName, string storeId, long fromVers, long toVers)
        {
            return (DataSet)this.Invoke("GetDownData", new object[] { tableName, storeId, fromVers, toVers })[0];
        }
    }
}
