using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 尺码与尺码组
    /// </summary>
    public class MySizeData : DataSet
    {
        public MySizeData()
        {
            DataSetName = "MySizeData";
            Tables.Add(new TDefSizeDataTable());
            Tables.Add("TDefSizeGroup");
        }

        public TDefSizeDataTable TDefSize { get { return (TDefSizeDataTable)Tables["TDefSize"]; } }

        public DataTable TDefSizeGroup { get { return Tables["TDefSizeGroup"]; } }

        public class TDefSizeDataTable : TypedDataTable<TypedDataRow>
        {
            public TDefSizeDataTable()
                : base("TDefSize", "SizeGId,Size", "SizeGId", "Size", "SizeName", "ShowOrder", typeof(int))
            {
            }

            public DataColumn SizeColumn { get { return Columns["Size"]; } }
            public DataColumn SizeNameColumn { get { return Columns["SizeName"]; } }
        }
    }
}
