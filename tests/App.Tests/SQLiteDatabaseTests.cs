/*
 * Tests that constructing SQLiteDatabase creates a single database file under the folder named by
 * LOCALAPPDATA, holding the RecordUUID and Setting tables. The test then checks that settings,
 * language and history colours, and device UUID records are written and read back. It points
 * LOCALAPPDATA at a fresh temporary folder and restores it afterwards, so the test never touches
 * the real profile.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using DSCreatorDuo.Database;
using Newtonsoft.Json.Linq;
using Xunit;

namespace App.Tests
{
    public class SQLiteDatabaseTests
    {
        [Fact]
        public void SettingsAndDeviceRecordsAreStored()
        {
            // LOCALAPPDATA ends with a separator, so the database folder lands inside the
            // temporary folder whatever separator the code joins with.
            string localAppData = Path.Combine(Path.GetTempPath(), "AppTests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // The folder must exist before the constructor runs, and before Directory.GetFiles,
            // which throws on a missing directory.
            Directory.CreateDirectory(localAppData);
            // This may be null; setting null back in the finally block removes the variable again.
            string saved = Environment.GetEnvironmentVariable("LOCALAPPDATA");
            Environment.SetEnvironmentVariable("LOCALAPPDATA", localAppData);
            try
            {
                SQLiteDatabase database = new SQLiteDatabase();

                // The search covers subfolders because the file can sit below the root, and
                // Assert.Single requires exactly one match.
                string[] files = Directory.GetFiles(localAppData, "DSCreatorDatabase.db", SearchOption.AllDirectories);
                Assert.Single(files);
                // TableNames sorts by name, so the expected array is alphabetical and lists no
                // other table.
                Assert.Equal(new[] { "RecordUUID", "Setting" }, TableNames(files[0]));

                database.AddSettings("client-1", "en", "", "", "", "");
                JObject settings = database.SearchSettingTable();
                Assert.Equal("client-1", settings["UUID"].ToString());
                Assert.Equal("en", settings["languagecode"].ToString());

                database.UpdateLanguageCode("ja");
                // Only the first two colour slots are checked; the last two are passed as empty
                // strings.
                database.UpdateHistoryColors("#FFFFFF_#1967FF", "#000000_#FFFF00", "", "");
                settings = database.SearchSettingTable();
                Assert.Equal("ja", settings["languagecode"].ToString());
                Assert.Equal("#FFFFFF_#1967FF", settings["historycolor1"].ToString());
                Assert.Equal("#000000_#FFFF00", settings["historycolor2"].ToString());

                database.InsertUUID("device-7");
                Assert.Equal("device-7", database.SearchUUID("device-7"));
                // A UUID that was never stored comes back as an empty string, not null.
                Assert.Equal("", database.SearchUUID("device-never-stored"));

                // A second start finds the existing file and keeps what was stored.
                Assert.Equal("ja", new SQLiteDatabase().SearchSettingTable()["languagecode"].ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOCALAPPDATA", saved);
                // Pooled connections keep the database file open, so they are released before the
                // folder is deleted.
                SQLiteConnection.ClearAllPools();
                Directory.Delete(localAppData, true);
            }
        }

        /// <summary>
        /// Opens its own connection to the file and reads table names from sqlite_master in name
        /// order, without going through SQLiteDatabase.
        /// </summary>
        private static string[] TableNames(string databasePath)
        {
            List<string> names = new List<string>();
            using (SQLiteConnection connection = new SQLiteConnection("Data source=" + databasePath))
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name";
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
            }
            return names.ToArray();
        }
    }
}
