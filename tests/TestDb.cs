using System;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.IO;
using EldaLor.DatabaseLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Test databases and settings: the databases are built from the shipped schema files in a new temporary folder,
    /// which the settings' |DataDirectory| then points at; the settings files are the shipped ones, copied beside the
    /// test assembly where the programs look for them.
    /// </summary>
    public static class TestDb
    {
        /// <summary>
        /// Mono's web-services configuration, on its first use, puts a web configuration system in place, which in the
        /// test host (no entry assembly) finds no application settings: it is made to do so once here, before any
        /// proxy call, and the test assembly's configuration is put back.
        /// </summary>
        static TestDb()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object testConfig = system.GetValue(null);
            System.Web.Services.Configuration.WebServicesSection.Current.ToString();
            system.SetValue(null, testConfig);
        }

        public static string BaseDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/"; }
        }

        public static string CreateHeadOffice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            UseDataDirectory(dir);
            File.WriteAllBytes(dir + "headoffice.db", new byte[0]);
            DirectDbHelper.ExecuteNonQuery(File.ReadAllText(BaseDir + "headoffice.sql"), CommandType.Text);
            return dir;
        }

        /// <summary>
        /// A head-office and a store database in a new data folder, fresh copies of the shipped settings files and no run log.
        /// </summary>
        public static string CreateAll()
        {
            string dir = CreateHeadOffice();
            File.WriteAllBytes(dir + "store.db", new byte[0]);
            pos.ClientDataAccess.OleDbHelp.Db.ExecuteNonQuery(File.ReadAllText(BaseDir + "store.sql"), CommandType.Text);
            foreach (string file in new[] { "AppConfig.xml", "PosConfig.xml" })
            {
                File.Copy(BaseDir + "shipped/" + file, BaseDir + file, true);
            }
            File.Delete(BaseDir + "CustomConfig.xml");
            File.Delete(BaseDir + "FormColor.xml");
            // The output window shows the whole run log.
            File.Delete(EldaLor.LogLibrary.LogManager.LogFile);
            return dir;
        }

        public static void UseDataDirectory(string dir)
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }
    }
}
