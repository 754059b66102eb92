/*
 * A DataSet with one typed key-value table, TSysParm, where each ParmId maps to one ParmValue and
 * FindByParmId fetches a parameter by id.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 系统参数
    /// </summary>
    public class MySysParameterData : DataSet
    {
        public MySysParameterData()
        {
            DataSetName = "MySysParameterData";
            Tables.Add(new TSysParmDataTable());
        }

        public TSysParmDataTable TSysParm { get { return (TSysParmDataTable)Tables["TSysParm"]; } }

        public class TSysParmDataTable : TypedDataTable<TSysParmRow>
        {
            /// <summary>
            /// Keyed on ParmId alone, so each id holds exactly one value.
            /// </summary>
            public TSysParmDataTable()
                : base("TSysParm", "ParmId", "ParmId", "ParmValue")
            {
            }

            /// <summary>
            /// ParmValue is untyped and read as a string, so numeric or flag settings must be
            /// parsed by the caller.
            /// </summary>
            public TSysParmRow FindByParmId(string parmId) { return FindByKey(parmId); }
        }

        public class TSysParmRow : TypedDataRow
        {
            public TSysParmRow(DataRowBuilder rb) : base(rb) { }

            public string ParmId { get { return Get<string>("ParmId"); } set { this["ParmId"] = value; } }
            public string ParmValue { get { return Get<string>("ParmValue"); } set { this["ParmValue"] = value; } }
        }
    }
}
