using System;
using System.Data;
using System.IO;
using EldaLor.DatabaseLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Test databases: each is built from the shipped schema in a new temporary folder, which the settings'
    /// |DataDirectory| then points at.
    /// </summary>
    public static class TestDb
    {
        public static string CreateHeadOffice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            UseDataDirectory(dir);
            File.WriteAllBytes(dir + "headoffice.db", new byte[0]);
            DirectDbHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "headoffice.sql")), CommandType.Text);
            return dir;
        }

        public static void UseDataDirectory(string dir)
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }
    }
}
