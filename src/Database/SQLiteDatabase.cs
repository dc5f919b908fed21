/*
 * Keeps the app's settings and a list of recorded UUIDs in a local SQLite file. The constructor
 * finds or creates that file in a folder under the local application data directory. After that,
 * each query or update method opens the single shared connection, runs its SQL and closes the
 * connection again before returning. The Setting table is used as one row: reads return the last
 * row read, and updates change every row. RecordUUID holds any number of UUID strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace DSCreatorDuo.Database
{
    public class SQLiteDatabase
    {
        /// <summary>
        /// Created by initDatabase or CreateDatabaseTable and left closed between calls; each
        /// method opens and closes it itself.
        /// </summary>
        private SQLiteConnection mSQLiteConnection;
        /// <summary>
        /// Each method replaces this with a fresh command at its start, so parameters added by one
        /// call never carry into the next.
        /// </summary>
        private SQLiteCommand mSQLiteCommand;

        /// <summary>
        /// Passed through Environment.ExpandEnvironmentVariables, so the %LOCALAPPDATA% token
        /// becomes the user's local application data path at run time.
        /// </summary>
        private readonly string projectFilePath = @"%LOCALAPPDATA%\Fabrikam";
        /// <summary>
        /// Matched exactly against the file names in the folder, and also used as the name of a
        /// newly created file.
        /// </summary>
        private readonly string DBFileName = "DSCreatorDatabase.db";

        public SQLiteDatabase()
        {
            initDatabase();
        }

        /// <summary>
        /// Must set mSQLiteConnection before any other method runs. An existing file gets a
        /// connection string pointing to it; otherwise CreateDatabaseTable makes the file and its
        /// tables.
        /// </summary>
        private void initDatabase()
        {
            string databasePath = "";

            var folderPath = Environment.ExpandEnvironmentVariables(projectFilePath);
            Console.WriteLine("folderPath = {0}", folderPath);

            // Created on first run so that the scan and file creation below have a folder to work
            // in.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            DirectoryInfo directory = new DirectoryInfo(folderPath);

            // Only *.db files are scanned. The loop stops at the first one whose name equals
            // DBFileName, and other .db files are ignored.
            foreach (FileInfo file in directory.GetFiles("*.db"))
            {
                Console.WriteLine(file.FullName);

                var configContents = File.ReadAllText(file.FullName);

                // string.Equals(string) is an ordinal, case-sensitive comparison.
                if (file.Name.Equals(DBFileName))
                {
                    databasePath = file.FullName;
                    break;
                }
            }

            // An empty path means no file matched, for example on first run or when the folder
            // holds only other .db files.
            if (databasePath.Equals(""))
            {
                CreateDatabaseTable(folderPath);
            }
            else
            {
                Console.WriteLine("Found DB Record : {0}", directory);

                // The connection is only constructed here, not opened.
                mSQLiteConnection = new SQLiteConnection("Data source=" + databasePath);
            }
        }

        /// <summary>
        /// Makes an empty file named DBFileName in the folder and creates both tables, leaving
        /// mSQLiteConnection closed but pointing to the new file. Every column is declared TEXT, so
        /// SQLite stores the millisecond count from AddSettings as text.
        /// </summary>
        public void CreateDatabaseTable(string folderPath)
        {
            var databasePath = Path.Combine(folderPath, DBFileName);

            // SQLiteConnection.CreateFile writes a new empty database file at this path.
            SQLiteConnection.CreateFile(databasePath);

            mSQLiteConnection = new SQLiteConnection("Data source=" + databasePath);
            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            mSQLiteCommand.CommandText = "CREATE TABLE IF NOT EXISTS Setting (UUID Text, historycolor1 Text, historycolor2 Text, historycolor3 Text, historycolor4 TEXT, languagecode TEXT, time_display TEXT)";
            mSQLiteCommand.ExecuteNonQuery();
            mSQLiteCommand.CommandText = "CREATE TABLE IF NOT EXISTS RecordUUID (UUID Text)";
            mSQLiteCommand.ExecuteNonQuery();
            mSQLiteConnection.Close();
        }

        /// <summary>
        /// Has the same effect as DeleteDatabase and only delegates to it.
        /// </summary>
        public void CleanDatabase()
        {
            DeleteDatabase();
        }

        /// <summary>
        /// Empties both tables inside one transaction. If a DELETE throws before Commit, disposing
        /// the transaction rolls both back. The file and table definitions remain, so later inserts
        /// still work.
        /// </summary>
        public void DeleteDatabase()
        {
            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            using (SQLiteTransaction transaction = mSQLiteConnection.BeginTransaction())
            {
                // Binds the command to this transaction so that both DELETEs belong to it.
                mSQLiteCommand.Transaction = transaction;

                mSQLiteCommand.CommandText = "DELETE FROM Setting";
                mSQLiteCommand.ExecuteNonQuery();

                mSQLiteCommand.CommandText = "DELETE FROM RecordUUID";
                mSQLiteCommand.ExecuteNonQuery();

                transaction.Commit();
            }
            mSQLiteConnection.Close();
        }

        /// <summary>
        /// Reads every Setting row but keeps only the last one, as a JObject with one string
        /// property per column, and returns null when the table is empty. Values go through
        /// ToString, so a NULL column becomes an empty string.
        /// </summary>
        public JObject SearchSettingTable()
        {
            Console.WriteLine("SQLITE searchSettingTable");
            JObject resultItems = null;

            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            mSQLiteCommand.CommandText = "SELECT * FROM Setting";

            SQLiteDataReader reader = mSQLiteCommand.ExecuteReader();

            while (reader.Read())
            {
                var uuid = reader["UUID"].ToString();
                var languageCode = reader["languagecode"].ToString();
                var color1 = reader["historycolor1"].ToString();
                var color2 = reader["historycolor2"].ToString();
                var color3 = reader["historycolor3"].ToString();
                var color4 = reader["historycolor4"].ToString();
                var timeDisplay = reader["time_display"].ToString();

                JObject jsonInside = new JObject();
                jsonInside.Add(new JProperty("UUID", uuid));
                jsonInside.Add(new JProperty("languagecode", languageCode));
                jsonInside.Add(new JProperty("historycolor1", color1));
                jsonInside.Add(new JProperty("historycolor2", color2));
                jsonInside.Add(new JProperty("historycolor3", color3));
                jsonInside.Add(new JProperty("historycolor4", color4));
                jsonInside.Add(new JProperty("time_display", timeDisplay));

                // Each row overwrites the previous result, so with two rows only the second one
                // read is returned.
                resultItems = jsonInside;

                Console.WriteLine("result = {0}", resultItems.ToString());
            }
            reader.Close();
            mSQLiteConnection.Close();
            return resultItems;
        }

        /// <summary>
        /// There is no WHERE clause, so every Setting row gets the same four colours. On an empty
        /// table nothing changes and no row is added; a row must first be made by AddSettings.
        /// </summary>
        public void UpdateHistoryColors(string color1, string color2, string color3, string color4)
        {
            Console.WriteLine("SQLITE UpdateHistoryColors");
            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            using (SQLiteTransaction transaction = mSQLiteConnection.BeginTransaction())
            {
                mSQLiteCommand.Transaction = transaction;
                // The values are bound as parameters rather than pasted into the SQL, so text
                // containing quotes is stored as given.
                mSQLiteCommand.CommandText = "UPDATE Setting set historycolor1=@color1, historycolor2=@color2, historycolor3=@color3, historycolor4=@color4";
                Console.WriteLine("mSQLiteCommand.CommandText: {0}", mSQLiteCommand.CommandText);

                mSQLiteCommand.Parameters.AddWithValue("@color1", color1);
                mSQLiteCommand.Parameters.AddWithValue("@color2", color2);
                mSQLiteCommand.Parameters.AddWithValue("@color3", color3);
                mSQLiteCommand.Parameters.AddWithValue("@color4", color4);

                mSQLiteCommand.ExecuteNonQuery();

                transaction.Commit();
            }
            mSQLiteConnection.Close();
        }

        /// <summary>
        /// Like UpdateHistoryColors, this changes languagecode in every Setting row and adds no row
        /// when the table is empty.
        /// </summary>
        public void UpdateLanguageCode(string LanguageCode)
        {
            Console.WriteLine("SQLITE UpdateLanguageCode");
            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            using (SQLiteTransaction transaction = mSQLiteConnection.BeginTransaction())
            {
                mSQLiteCommand.Transaction = transaction;
                mSQLiteCommand.CommandText = "UPDATE Setting set languagecode=@LanguageCode";
                Console.WriteLine("mSQLiteCommand.CommandText: {0}", mSQLiteCommand.CommandText);

                mSQLiteCommand.Parameters.AddWithValue("@LanguageCode", LanguageCode);

                mSQLiteCommand.ExecuteNonQuery();

                transaction.Commit();
            }
            mSQLiteConnection.Close();
        }

        /// <summary>
        /// Inserts one new Setting row and stamps time_display with the current UTC time in
        /// milliseconds since the Unix epoch. Nothing prevents a second row, and SearchSettingTable
        /// then returns whichever row it reads last.
        /// </summary>
        public void AddSettings(string uuid, string LanguageCode, string color1, string color2, string color3, string color4)
        {
            // Example: 2.25 seconds after the epoch gives TotalMilliseconds 2250.0, which the cast
            // turns into 2250; any fraction of a millisecond is dropped.
            long timestamp = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            // Any exception from the insert is caught and dropped, so the method returns normally
            // and the Close below still runs. Disposing the uncommitted transaction rolls the
            // insert back.
            try
            {
                using (SQLiteTransaction transaction = mSQLiteConnection.BeginTransaction())
                {
                    mSQLiteCommand.Transaction = transaction;
                    mSQLiteCommand.CommandText = "INSERT INTO Setting(UUID,languagecode, historycolor1, historycolor2, historycolor3, historycolor4, time_display) VALUES(@UUID, @LanguageCode, @color1, @color2, @color3, @color4, @timestamp)";

                    mSQLiteCommand.Parameters.AddWithValue("@UUID", uuid);
                    mSQLiteCommand.Parameters.AddWithValue("@LanguageCode", LanguageCode);
                    mSQLiteCommand.Parameters.AddWithValue("@color1", color1);
                    mSQLiteCommand.Parameters.AddWithValue("@color2", color2);
                    mSQLiteCommand.Parameters.AddWithValue("@color3", color3);
                    mSQLiteCommand.Parameters.AddWithValue("@color4", color4);
                    mSQLiteCommand.Parameters.AddWithValue("@timestamp", timestamp);

                    Console.WriteLine("mSQLiteCommand.CommandText: {0}", mSQLiteCommand.CommandText);

                    mSQLiteCommand.ExecuteNonQuery();

                    transaction.Commit();
                }
            }
            catch (Exception)
            {
            }
            mSQLiteConnection.Close();
        }

        /// <summary>
        /// Returns every UUID in RecordUUID in the order the reader yields them, or an empty list
        /// (not null) when the table has no rows. Duplicates appear as many times as they were
        /// inserted.
        /// </summary>
        public List<string> SearchUUIDTable()
        {
            Console.WriteLine("SQLITE SearchUUIDTable");
            List<string> resultItems = new List<string>();

            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            mSQLiteCommand.CommandText = "SELECT * FROM RecordUUID";

            SQLiteDataReader reader = mSQLiteCommand.ExecuteReader();

            while (reader.Read())
            {
                var uuid = reader["UUID"].ToString();
                Console.WriteLine("uuid = {0}", uuid);

                resultItems.Add(uuid);
            }
            reader.Close();
            mSQLiteConnection.Close();
            Console.WriteLine("SQLITE searchHistory resultItems.Count: {0}", resultItems.Count().ToString());

            return resultItems;
        }

        /// <summary>
        /// Returns the given UUID if a matching row exists, or string.Empty if not, so callers test
        /// the result for emptiness. With duplicate rows the loop just reads the same value again.
        /// </summary>
        public string SearchUUID(string uuid)
        {
            Console.WriteLine("SQLITE SearchUUID");
            string resultString = string.Empty;

            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            mSQLiteCommand.CommandText = "SELECT * FROM RecordUUID WHERE UUID=@uuid;";
            mSQLiteCommand.Parameters.AddWithValue("@uuid", uuid);

            SQLiteDataReader reader = mSQLiteCommand.ExecuteReader();

            while (reader.Read())
            {
                resultString = reader["UUID"].ToString();
            }

            reader.Close();
            mSQLiteConnection.Close();

            return resultString;
        }

        /// <summary>
        /// Appends one row to RecordUUID. The table has no uniqueness rule, so two calls with the
        /// same value store two rows; SearchUUID can be used first to check.
        /// </summary>
        public void InsertUUID(string uuid)
        {
            Console.WriteLine("SQLITE insertUUID");

            mSQLiteConnection.Open();
            mSQLiteCommand = mSQLiteConnection.CreateCommand();
            using (SQLiteTransaction transaction = mSQLiteConnection.BeginTransaction())
            {
                mSQLiteCommand.Transaction = transaction;
                string sqlString = "";
                try
                {
                    sqlString += "(@uuid);";
                }
                catch (Exception e)
                {
                    Console.WriteLine("insertUUID e: {0}", e);
                    mSQLiteConnection.Close();
                    return;
                }

                // The resulting SQL is INSERT INTO RecordUUID (UUID) VALUES (@uuid); with the
                // value bound as a parameter.
                mSQLiteCommand.CommandText = "INSERT INTO RecordUUID (UUID) VALUES " + sqlString;
                mSQLiteCommand.Parameters.AddWithValue("@uuid", uuid);

                mSQLiteCommand.ExecuteNonQuery();
                transaction.Commit();
            }
            mSQLiteConnection.Close();
        }
    }
}
