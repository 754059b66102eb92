/*
 * Wraps the sale-return web service. Each method passes its arguments to
 * SoapHttpClientProtocol.Invoke as an object array in the remote operation's parameter order, then
 * casts element zero of the returned array to its result type. The operation name given to Invoke
 * has to match the one in the method's SoapDocumentMethod attribute. Transport and server faults
 * surface as exceptions from Invoke, while the bool results carry the server's own answer.
 * UserStore creates a fresh instance for each store lookup.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pos.WinWSProxy
{
    /// <summary>
    /// 批发业务服务 TBusSalePWS.asmx：销售退货单
    /// </summary>
    [WebServiceBinding(Name = "TBusSalePWSSoap", Namespace = WSConstants.ServiceNamespace)]
    public class ProxyTBusSale : ProxyBase
    {
        /// <summary>
        /// Binds this proxy to TBusSalePWS.asmx under the configured server address.
        /// </summary>
        public ProxyTBusSale()
            : base("TBusSalePWS.asmx")
        {
        }

        /// <summary>
        /// 按SQL取退货单主表，表TBusSalRet
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetRetDataBySql")]
        public DataSet GetRetDataBySql(string sql)
        {
            // The SQL text is forwarded to the server verbatim.
            return (DataSet)this.Invoke("GetRetDataBySql", new object[] { sql })[0];
        }

        /// <summary>
        /// 按SQL取退货单明细，表TBusSalRetDt
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetRetDtDataBySql")]
        public DataSet GetRetDtDataBySql(string sql)
        {
            return (DataSet)this.Invoke("GetRetDtDataBySql", new object[] { sql })[0];
        }

        /// <summary>
        /// 退货类型，表VDefSaleRetType
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetVDefSalRetType")]
        public DataSet GetVDefSalRetType(int flag)
        {
            return (DataSet)this.Invoke("GetVDefSalRetType", new object[] { flag })[0];
        }

        /// <summary>
        /// 门店的新退货单号
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetSalRetNewMasterId")]
        public string GetSalRetNewMasterId(string storeId)
        {
            return (string)this.Invoke("GetSalRetNewMasterId", new object[] { storeId })[0];
        }

        /// <summary>
        /// 按行状态保存退货单主表和明细
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "SaveSalRetData")]
        public bool SaveSalRetData(DataSet mainData, DataSet dtData)
        {
            // Row states travel with both DataSets, so calling AcceptChanges beforehand would mark
            // every row Unchanged.
            return (bool)this.Invoke("SaveSalRetData", new object[] { mainData, dtData })[0];
        }

        /// <summary>
        /// 退货单能否记账：未审核时返回false；审核后单据又被修改时info为说明
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "CheckIfCanRet")]
        public bool CheckIfCanRet(string billId, ref string info)
        {
            // info is sent too because the operation declares it as a ref parameter; Invoke
            // returns the return value at index zero followed by the ref and out values in order.
            object[] results = this.Invoke("CheckIfCanRet", new object[] { billId, info });
            // info is copied back before returning, so the caller gets the server's explanation
            // even when the result is false.
            info = (string)results[1];
            return (bool)results[0];
        }

        /// <summary>
        /// 退货单记账
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "ChargeSalRet")]
        public bool ChargeSalRet(string billId, string userId)
        {
            return (bool)this.Invoke("ChargeSalRet", new object[] { billId, userId })[0];
        }

        /// <summary>
        /// 按经销商价格取条码资料，表TDefSku：Sku、Style、StyleName、Clr、Size、Price、DPrice、MyRetPrice
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetSkuByBuyer")]
        public DataSet GetSkuByBuyer(string sku, string buyerId)
        {
            // Prices in the returned rows depend on buyerId, so the same sku can come back with
            // different prices for different buyers.
            return (DataSet)this.Invoke("GetSkuByBuyer", new object[] { sku, buyerId })[0];
        }

        /// <summary>
        /// 用户有权限的门店，表FGetStoreByUser：Store、StoreName
        /// </summary>
        [SoapDocumentMethod(WSConstants.ServiceNamespace + "GetStoreByUser")]
        public DataSet GetStoreByUser(string userId)
        {
            // UserStore.GetDataByCon calls this with GlobalVars.UserId, so the stores follow the
            // logged-in operator's rights.
            return (DataSet)this.Invoke("GetStoreByUser", new object[] { userId })[0];
        }
    }
}
