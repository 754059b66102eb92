/*
 * A DataSet of the menu directory table TSysDir, keyed by DirId, and the subsystem table
 * TSysSystemInfo, keyed by an int SubSys; ITSysDir returns this type. A directory row's SubSys
 * value, converted to int, can be passed to FindBySubSys to reach the subsystem name.
 */
using System.Data;

namespace EldaLor.ServerDataModels
{
    /// <summary>
    /// 系统目录（菜单）与子系统信息
    /// </summary>
    public class MySysDirData : DataSet
    {
        public MySysDirData()
        {
            DataSetName = "MySysDirData";
            Tables.Add(new TSysDirDataTable());
            Tables.Add(new TSysSystemInfoDataTable());
        }

        public TSysDirDataTable TSysDir { get { return (TSysDirDataTable)Tables["TSysDir"]; } }

        public TSysSystemInfoDataTable TSysSystemInfo { get { return (TSysSystemInfoDataTable)Tables["TSysSystemInfo"]; } }

        public class TSysDirDataTable : TypedDataTable<TSysDirRow>
        {
            /// <summary>
            /// DirLevel, ShowOrder, SubSys and IsNode are each followed by typeof(int); DirId,
            /// DirName, ParentDir and ShowIco carry no type. No relation is declared on ParentDir.
            /// </summary>
            public TSysDirDataTable()
                : base("TSysDir", "DirId", "DirId", "DirName", "ParentDir", "DirLevel", typeof(int), "ShowOrder", typeof(int), "ShowIco", "SubSys", typeof(int), "IsNode", typeof(int))
            {
            }

            public DataColumn DirIdColumn { get { return Columns["DirId"]; } }
            public DataColumn DirLevelColumn { get { return Columns["DirLevel"]; } }
            /// <summary>
            /// DirLevel and ShowOrder have column accessors but no row properties; as int columns
            /// they sort numerically, with 2 before 10.
            /// </summary>
            public DataColumn ShowOrderColumn { get { return Columns["ShowOrder"]; } }
        }

        public class TSysDirRow : TypedDataRow
        {
            public TSysDirRow(DataRowBuilder rb) : base(rb) { }

            public string DirId { get { return Get<string>("DirId"); } set { this["DirId"] = value; } }
            public string DirName { get { return Get<string>("DirName"); } set { this["DirName"] = value; } }
            public string ParentDir { get { return Get<string>("ParentDir"); } set { this["ParentDir"] = value; } }
            /// <summary>
            /// SubSys, DirLevel, ShowOrder and IsNode are not exposed on the row and are read as
            /// row["SubSys"] and so on.
            /// </summary>
            public string ShowIco { get { return Get<string>("ShowIco"); } set { this["ShowIco"] = value; } }
        }

        public class TSysSystemInfoDataTable : TypedDataTable<TSysSystemInfoRow>
        {
            /// <summary>
            /// SubSys is typed int here, as in TSysDir, so a directory row's value converts
            /// straight to this key.
            /// </summary>
            public TSysSystemInfoDataTable()
                : base("TSysSystemInfo", "SubSys", "SubSys", typeof(int), "SysName")
            {
            }

            /// <summary>
            /// Unlike the string-keyed finders elsewhere, this one takes an int key.
            /// </summary>
            public TSysSystemInfoRow FindBySubSys(int subSys) { return FindByKey(subSys); }
        }

        public class TSysSystemInfoRow : TypedDataRow
        {
            public TSysSystemInfoRow(DataRowBuilder rb) : base(rb) { }

            public int SubSys { get { return Get<int>("SubSys"); } set { this["SubSys"] = value; } }
            public string SysName { get { return Get<string>("SysName"); } set { this["SysName"] = value; } }
        }
    }
}
