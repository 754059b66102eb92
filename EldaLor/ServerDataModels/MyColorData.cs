using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 颜色与颜色组
    /// </summary>
    public class MyColorData : DataSet
    {
        public MyColorData()
        {
            DataSetName = "MyColorData";
            Tables.Add(new TDefClrDataTable());
            Tables.Add("TDefClrGroup");
        }

        public TDefClrDataTable TDefClr { get { return (TDefClrDataTable)Tables["TDefClr"]; } }

        public DataTable TDefClrGroup { get { return Tables["TDefClrGroup"]; } }

        public class TDefClrDataTable : TypedDataTable<TypedDataRow>
        {
            public TDefClrDataTable()
                : base("TDefClr", "ClrGId,Clr", "ClrGId", "Clr", "ClrName")
            {
            }

            public DataColumn ClrColumn { get { return Columns["Clr"]; } }
            public DataColumn ClrNameColumn { get { return Columns["ClrName"]; } }
        }
    }
}
