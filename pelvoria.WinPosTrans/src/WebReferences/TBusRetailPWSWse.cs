/*
 * Client proxy for the retail web service. Each method calls Invoke with the SOAP method name and
 * its arguments, then casts the first element of the returned array, which holds the call's return
 * value. The base class comes from WSE 3.0. A failed call or a SOAP fault surfaces as an exception
 * from Invoke.
 */
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using pos.ServerDataModel;

namespace pelvoria.WinPosTrans.TBusRetailWS
{
    /// <summary>
    /// 零售业务服务 TBusRetailPWS.asmx 的代理（地址由调用方设置）
    /// </summary>
    [WebServiceBinding(Name = "TBusRetailPWSSoap", Namespace = "http://tempuri.org/")]
    public class TBusRetailPWSWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        /// <summary>
        /// 门店的新零售单号
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetRetialNewId")]
        public string GetRetialNewId(string storeId)
        {
            // Invoke returns the response values as an object array, and element 0 is the method's
            // return value.
            return (string)this.Invoke("GetRetialNewId", new object[] { storeId })[0];
        }

        /// <summary>
        /// 按SQL取零售单主表，表TBusRetail；withDetail时另有其明细表TBusRetailDt
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetRetailDataBySql")]
        public DataSet GetRetailDataBySql(string sql, bool withDetail)
        {
            // Passes the caller's SQL text straight to the service.
            return (DataSet)this.Invoke("GetRetailDataBySql", new object[] { sql, withDetail })[0];
        }

        /// <summary>
        /// 已上传未记账的零售单记账
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/InvokeAfterTransfer")]
        public bool InvokeAfterTransfer(string masterId)
        {
            // Element 0 is the service's boolean result.
            return (bool)this.Invoke("InvokeAfterTransfer", new object[] { masterId })[0];
        }

        /// <summary>
        /// 保存一张零售单（主表、明细、付款、购物券、营业员）并记账
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/SaveDataAllNew2")]
        public bool SaveDataAllNew2(TBusRetailData master, TBusRetailData details, TBusRetailData payments,
            TBusRetailData vouchers, TBusRetailData users)
        {
            // The argument order must match the service's parameter order: master, details,
            // payments, vouchers, users.
            return (bool)this.Invoke("SaveDataAllNew2", new object[] { master, details, payments, vouchers, users })[0];
        }
    }
}
