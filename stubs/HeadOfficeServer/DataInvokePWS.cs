// Stand-in for the head-office application server's side of the EldaLor remote data modes (Web, RemoteWebService,
// RemotingMode): one generic service DataInvokePWS.asmx that runs a method of an EldaLor.ItfLogicEntity interface by
// its direct implementation (EldaLor.DataInvokeTool.DataEntity) on the head-office database.
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Web.Services;
using EldaLor.DataInvokeTool;

namespace HeadOfficeServer
{
    [WebService(Namespace = ServiceNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class DataInvokePWS : HeadOfficeService
    {
        /// <summary>
        /// Runs interfaceName.methodName and returns its data set (copied into a plain DataSet).
        /// </summary>
        [WebMethod]
        public DataSet InvokeDataSet(string interfaceName, string methodName, string[] args, DataSet data)
        {
            DataSet result = Run(interfaceName, methodName, args, data) as DataSet;
            if (result == null) return null;
            DataSet plain = new DataSet(result.DataSetName);
            plain.Merge(result);
            return plain;
        }

        /// <summary>
        /// Runs interfaceName.methodName and returns its value as text (null for none).
        /// </summary>
        [WebMethod]
        public string InvokeValue(string interfaceName, string methodName, string[] args, DataSet data)
        {
            return Convert.ToString(Run(interfaceName, methodName, args, data), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The method of the interface EldaLor.ItfLogicEntity.interfaceName whose parameters the arguments fill: the
        /// strings in order (converted to the parameter's type), a DataSet parameter takes data. args holds either one
        /// entry per parameter (a DataSet's entry unused) or entries for the other parameters only.
        /// </summary>
        private static object Run(string interfaceName, string methodName, string[] args, DataSet data)
        {
            Type itf = typeof(DataEntity).Assembly.GetType("EldaLor.ItfLogicEntity." + interfaceName);
            if (itf == null || !itf.IsInterface) throw new ArgumentException("未知的数据接口：" + interfaceName);
            args = args ?? new string[0];
            foreach (MethodInfo method in itf.GetMethods())
            {
                if (method.Name != methodName) continue;
                ParameterInfo[] ps = method.GetParameters();
                bool positional = args.Length == ps.Length, fits = true;
                object[] values = new object[ps.Length];
                int next = 0;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    Type type = ps[i].ParameterType;
                    if (typeof(DataSet).IsAssignableFrom(type))
                    {
                        values[i] = data == null || type == typeof(DataSet) ? data : Typed(type, data);
                        if (positional) next++;
                    }
                    else if (next < args.Length)
                    {
                        string a = args[next++];
                        values[i] = a == null || type == typeof(string) ? a
                            : Convert.ChangeType(a, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        fits = false;
                    }
                }
                if (fits && next == args.Length) return DataEntity.Invoke(method, values);
            }
            throw new MissingMethodException(interfaceName, methodName);
        }

        private static DataSet Typed(Type type, DataSet data)
        {
            DataSet typed = (DataSet)Activator.CreateInstance(type);
            typed.Merge(data, false, MissingSchemaAction.Add);
            return typed;
        }
    }
}
