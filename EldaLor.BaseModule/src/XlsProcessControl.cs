/*
 * Reads Excel workbooks through the Jet OLE DB provider: LoadSchemaFromFile lists the table names
 * in a file, and LoadSpecifiedSheet fills a DataTable from one of them. Both build the connection
 * string from FirstRowAsColumn and AllColumnAsText at call time, so set those properties first.
 * Errors are swallowed, and a failed read returns null rather than throwing. The static helpers
 * return folders under the application startup path, creating them when missing, and the event
 * argument classes carry a file name, a sheet name or a DataSet.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// Excel导入工具
    /// </summary>
    public partial class XlsProcessControl : UserControl
    {
        #region 事件
        /// <summary>
        /// 文件装载事件
        /// </summary>
        public event EventHandler<FileLoadEventArgs> FileLoad;
        /// <summary>
        /// Sheet变换事件
        /// </summary>
        public event EventHandler<SheetChangeEventArgs> SheetChange;
        /// <summary>
        /// 数据导出事件
        /// 根据需要，数据也可以在主引用程序中实现读取，以获得更多的灵活控制能力
        /// </summary>
        public event EventHandler<DataSetExportEventArgs> DataSetExport;
        #endregion

        #region 变量声明
        /// <summary>
        /// 默认第一行为列名
        /// </summary>
        private bool _firstRowAsColumn = true;
        /// <summary>
        /// 全部列都转化成字符串
        /// </summary>
        private bool _allColumnAsText = false;

        public const string COLSTORE = "店铺编码";
        public const string COLCARDNO = "VIP卡号";
        public const string COLSKU = "条码";
        public const string COLQTY = "数量";
        public const string COLAMOUNT = "金额";
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public XlsProcessControl()
        {
            InitializeComponent();
        }
        #endregion

        #region 界面事件
        private void XlsImportControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
            }
        }
        #endregion

        #region 属性定义
        /// <summary>
        /// 第一行作为列名（文件的一行，非Excel的列）
        /// </summary>
        public bool FirstRowAsColumn
        {
            get
            {
                return _firstRowAsColumn;
            }
            set
            {
                _firstRowAsColumn = value;
            }
        }
        /// <summary>
        /// 将所有字段作为文本格式处理
        /// </summary>
        public bool AllColumnAsText
        {
            get
            {
                return _allColumnAsText;
            }
            set
            {
                _allColumnAsText = value;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获得当前操作的Excel连接字符串
        /// </summary>
        /// <param name="fileName">Excel文件全称</param>
        /// <returns></returns>
        private string GetConnectionString(string fileName)
        {
            // Opens the quoted Extended Properties value, which is closed after HDR and IMEX are
            // appended; with defaults the tail reads Excel 8.0; HDR=Yes; IMEX=0 followed by the
            // closing quote.
            string connectString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + "; Jet OLEDB:Engine Type=5;Extended Properties=\"Excel 8.0;";
            connectString += FirstRowAsColumn ? " HDR=Yes;" : " HDR=No;";//如果第一行不是标题行，需要将属性置为No
            connectString += AllColumnAsText ? " IMEX=1" : " IMEX=0";//其中IMEX=1,导入模式,将所有的列按照文本来处理，防止某些字段如果前面几行都是整数，后面有有字符的问题
            connectString += "\"";
            return connectString;
        }

        /// <summary>
        /// 读取制定Excel制定Sheet数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public DataTable LoadSpecifiedSheet(string fileName, string sheetName)
        {
            using (OleDbConnection connection = new OleDbConnection(GetConnectionString(fileName)))
            {
                DataTable returnData = new DataTable();
                // The sheet name is bracket-quoted with any ] doubled so it stays one identifier,
                // and a null name becomes empty. Example: Sheet1$ gives select * from [Sheet1$].
                string selectsql = "select * from [" + (sheetName ?? "").Replace("]", "]]") + "]";//获取什么数据
                try
                {
                    connection.Open();
                    OleDbCommand cmd = new OleDbCommand(selectsql, connection);

                    OleDbDataAdapter oda = new OleDbDataAdapter();
                    oda.SelectCommand = cmd;
                    oda.Fill(returnData);

                    // The using block closes the connection whether the table is returned or the
                    // catch returns null.
                    return returnData;
                }
                catch
                {
                    // Any failure, from opening the file to reading rows, yields null, so callers
                    // check for null instead of catching.
                    return null;
                }
            }
        }

        /// <summary>
        /// 读取Excel文件架构，张册名列表
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string[] LoadSchemaFromFile(string fileName)
        {
            string[] schemaArray = null;

            using (OleDbConnection connection = new OleDbConnection(GetConnectionString(fileName)))
            {
                try
                {
                    connection.Open();
                    // Each row of the Tables schema describes one table the provider exposes, and
                    // TABLE_NAME is copied in row order.
                    DataTable schemaTable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null });//获取Excel的架构设计（表名）
                    if (schemaTable.Rows.Count > 0)
                    {
                        schemaArray = new string[schemaTable.Rows.Count];
                        int count = 0;

                        foreach (DataRow row in schemaTable.Rows)
                        {
                            schemaArray[count] = row["TABLE_NAME"].ToString();
                            count++;
                        }
                    }
                }
                catch
                {
                }
            }
            // Null both when the file has no tables and when opening or reading fails; callers
            // cannot tell these apart.
            return schemaArray;
        }

        #endregion

        #region 静态方法
        /// <summary>
        /// 获取导入工具临时文件夹
        /// </summary>
        /// <returns></returns>
        public static string GetXlsTemporyDir()
        {
            // Creates the folder when missing so callers can write into it directly;
            // CreateDirectory errors reach the caller.
            string dirPath = System.IO.Path.Combine(Application.StartupPath, "XlsTemp");
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath;
        }

        /// <summary>
        /// 获取导入工具模板文件夹
        /// </summary>
        /// <returns></returns>
        public static string GetXlsTemplateDir()
        {
            // Same pattern as the temporary folder, under a different subfolder name.
            string dirPath = System.IO.Path.Combine(Application.StartupPath, "XlsTplate");
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath;
        }
        #endregion
    }

    #region 事件定义
    /// <summary>
    /// 装载文件事件参数
    /// </summary>
    public class FileLoadEventArgs : EventArgs
    {
        public FileLoadEventArgs(string fileName)
        {
            FileName = fileName;
        }
        /// <summary>
        /// 待装载的文件名
        /// </summary>
        public string FileName;
    }

    /// <summary>
    /// Sheet变换事件
    /// </summary>
    public class SheetChangeEventArgs : EventArgs
    {
        public SheetChangeEventArgs(string sheetName)
        {
            SheetName = sheetName;
        }
        /// <summary>
        /// 当前Sheet名称
        /// </summary>
        public string SheetName;
    }
    /// <summary>
    /// 导出数据事件
    /// </summary>
    public class DataSetExportEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exportedDataSet"></param>
        public DataSetExportEventArgs(DataSet exportedDataSet)
        {
            ExportedDataSet = exportedDataSet;
        }

        /// <summary>
        /// 返回装入的DataSet数据集
        /// </summary>
        public DataSet ExportedDataSet;

    }
    #endregion

}
