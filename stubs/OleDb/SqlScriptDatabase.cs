// Part of the stand-in for System.Data.OleDb (MS Access through OLE DB) over SQLite: the database
// shipped as an SQL script is built into an SQLite file that the connection opens.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class SqlScriptDatabase
    {
        private static readonly object Lock = new object();

        /// <summary>
        /// Path of the SQLite database built from the script: "script.sql.sqlite" beside it, or in the
        /// temp folder when the script's folder cannot be written (a faulty script fails in both).
        /// Built when missing or older than the script.
        /// </summary>
        public static string GetDatabasePath(string scriptPath)
        {
            scriptPath = Path.GetFullPath(scriptPath);
            lock (Lock)
            {
                string besideScript = scriptPath + ".sqlite";
                if (IsUpToDate(besideScript, scriptPath))
                {
                    return besideScript;
                }
                string inTemp = Path.Combine(Path.GetTempPath(), "OleDbSqlite", Hash(scriptPath) + ".sqlite");
                if (IsUpToDate(inTemp, scriptPath))
                {
                    return inTemp;
                }
                try
                {
                    Build(scriptPath, besideScript);
                    return besideScript;
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException || ex is SqliteException)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(inTemp));
                    Build(scriptPath, inTemp);
                    return inTemp;
                }
            }
        }

        private static bool IsUpToDate(string databasePath, string scriptPath)
        {
            return File.Exists(databasePath) && File.GetLastWriteTimeUtc(databasePath) >= File.GetLastWriteTimeUtc(scriptPath);
        }

        /// <summary>
        /// Runs the script on a new database file, then puts it in place of the old one.
        /// </summary>
        private static void Build(string scriptPath, string databasePath)
        {
            string script = File.ReadAllText(scriptPath);
            string buildPath = databasePath + "." + Guid.NewGuid().ToString("N") + ".tmp";
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + buildPath + ";Version=3"))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = script;
                        command.ExecuteNonQuery();
                        transaction.Commit();
                    }
                }
                if (File.Exists(databasePath))
                {
                    File.Delete(databasePath);
                }
                File.Move(buildPath, databasePath);
            }
            finally
            {
                if (File.Exists(buildPath))
                {
                    File.Delete(buildPath);
                }
            }
        }

        private static string Hash(string text)
        {
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
