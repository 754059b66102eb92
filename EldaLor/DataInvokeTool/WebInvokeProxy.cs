/*
 * Client-side remoting proxy turning each data-interface call into a SOAP request to
 * DataInvokePWS.asmx, sending interface and method names, string arguments and at most one
 * DataSet. DataInvokeService is the SOAP client it uses, and the server's reply is converted back
 * to the method's declared return type.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web.Services;
using System.Web.Services.Protocols;
using EldaLor.SystemConfig;

namespace EldaLor.DataInvokeTool
{
    /// <summary>
    /// 经应用服务器调用数据接口：每个调用以接口名、方法名和参数发给服务DataInvokePWS.asmx，由服务器上的直接实现执行
    /// </summary>
    public class WebInvokeProxy : RealProxy
    {
        private readonly Type itf;

        public WebInvokeProxy(Type itf)
            : base(itf)
        {
            this.itf = itf;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            try
            {
                MethodInfo method = (MethodInfo)call.MethodBase;
                string[] args = new string[call.ArgCount];
                DataSet data = null;
                for (int i = 0; i < call.ArgCount; i++)
                {
                    // Only the last DataSet argument is sent and its slot in args stays null;
                    // every other argument travels as its Convert.ToString text.
                    if (call.Args[i] is DataSet) data = (DataSet)call.Args[i];
                    else args[i] = Convert.ToString(call.Args[i]);
                }
                DataInvokeService service = new DataInvokeService();
                object ret;
                if (typeof(DataSet).IsAssignableFrom(method.ReturnType))
                {
                    // itf.Name is the short interface name, for example IMyOlySku.
                    DataSet result = service.InvokeDataSet(itf.Name, method.Name, args, data);
                    DataSet typed = (DataSet)Activator.CreateInstance(method.ReturnType);
                    // Merging into a new instance of the declared type turns the server's result
                    // into the typed data set callers expect, adding any columns the typed set
                    // lacks.
                    typed.Merge(result, false, MissingSchemaAction.Add);
                    ret = typed;
                }
                else
                {
                    // The server's string is converted to the declared type, so a reply of True
                    // becomes bool true for SaveData_OnlySku.
                    ret = Convert.ChangeType(service.InvokeValue(itf.Name, method.Name, args, data), method.ReturnType);
                }
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }
    }

    /// <summary>
    /// 应用服务器上的数据接口服务
    /// </summary>
    [WebServiceBinding(Name = "DataInvokePWSSoap", Namespace = DataInvokeService.ServiceNamespace)]
    public class DataInvokeService : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://tempuri.org/";

        public DataInvokeService()
        {
            // ServerPath is used directly as a prefix, so it must end with a slash.
            this.Url = GlobalVariables.ServerPath + "DataInvokePWS.asmx";
        }

        [SoapDocumentMethod(ServiceNamespace + "InvokeDataSet")]
        public DataSet InvokeDataSet(string interfaceName, string methodName, string[] args, DataSet data)
        {
            return (DataSet)this.Invoke("InvokeDataSet", new object[] { interfaceName, methodName, args, data })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "InvokeValue")]
        public string InvokeValue(string interfaceName, string methodName, string[] args, DataSet data)
        {
            return (string)this.Invoke("InvokeValue", new object[] { interfaceName, methodName, args, data })[0];
        }
    }
}
