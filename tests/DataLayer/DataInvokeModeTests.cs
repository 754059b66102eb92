using System;
using System.Data;
using System.Linq;
using EldaLor.CommonFunction;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using EldaLor.ServerDataModels;
using Xunit;

namespace Program.Tests.DataLayer
{
    /// <summary>
    /// SharedInvoke's data modes: the direct ones read the head-office database, the remote ones reach it through the
    /// head-office server stand-in.
    /// </summary>
    [Collection("Servers")]
    public class DataInvokeModeTests
    {
        private readonly Servers servers;

        public DataInvokeModeTests(Servers servers)
        {
            this.servers = servers;
            servers.UseSettings();
        }

        private static string[] Stores(DataInvokeMode mode)
        {
            MyStoreData data = SharedInvoke.GetInvokeType<ITDefStore>(mode).GetDataBySql_TDefStore("select * from TDefStore where Closed = 0");
            return data.TDefStore.Rows.Cast<MyStoreData.TDefStoreRow>().Select(r => r.Store).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void RemoteModesGoThroughTheServerAndDirectModesToTheDatabase()
        {
            Assert.Equal(new[] { "S01", "S02" }, Stores(DataInvokeMode.Local));
            // The POS's own database folder is empty now: only the server still reaches the data.
            TestDb.UseDataDirectory(servers.DataDir + "none/");
            foreach (DataInvokeMode mode in new[] { DataInvokeMode.Web, DataInvokeMode.RemoteWebService, DataInvokeMode.RemotingMode, DataInvokeMode.RemotingNoDB })
            {
                Assert.Equal(new[] { "S01", "S02" }, Stores(mode));
            }
            Assert.True(SharedInvoke.GetInvokeType<ISQLHelper>(DataInvokeMode.Web).ExecuteNonQuery("update TDefStore set Closed = 0 where Store = 'S02'"));
            Assert.ThrowsAny<Exception>(() => Stores(DataInvokeMode.DataEntity));
        }
    }
}
