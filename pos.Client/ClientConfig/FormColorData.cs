/*
 * A DataSet built in code with one table, FormColor, keyed on ColorName and holding colour values
 * as ARGB integers.
 */
using System.Data;

namespace pos.ClientConfig
{
    /// <summary>
    /// 颜色设置文件的内容：表FormColor，每行一个颜色（名称，ARGB值）
    /// </summary>
    public class FormColorData : DataSet
    {
        public FormColorData()
        {
            DataSetName = "FormColorData";
            DataTable table = Tables.Add("FormColor");
            table.Columns.Add("ColorName", typeof(string));
            table.Columns.Add("ColorValue", typeof(int));
            // The primary key lets MyColorHelper look rows up with Rows.Find, and it makes adding
            // the same name twice throw.
            table.PrimaryKey = new DataColumn[] { table.Columns["ColorName"] };
        }

        public DataTable FormColor
        {
            get { return Tables["FormColor"]; }
        }
    }
}
