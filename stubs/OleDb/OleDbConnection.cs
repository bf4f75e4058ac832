// Stand-in for System.Data.OleDb.OleDbConnection (MS Access through OLE DB), which has no engine off
// Windows. Compiled as source into the parts that read the Access database when they are not built on
// Windows; it opens an SQLite database through Mono.Data.Sqlite instead.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Connection to the database named by the "Data Source" key of the connection string. When that
    /// path is an SQL script (.sql), the SQLite database built from the script is opened; it is built
    /// once, beside the script or else in the temp folder, and again whenever the script is newer.
    /// The other keys (Provider, Mode, Jet OLEDB:...) are ignored.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private SqliteConnection _connection;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return _connection == null ? ConnectionState.Closed : _connection.State; }
        }

        internal SqliteConnection SqliteConnection
        {
            get { return _connection; }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            string source = GetDataSource(ConnectionString);
            if (string.IsNullOrEmpty(source) || !File.Exists(source))
            {
                throw new OleDbException("Could not find file '" + source + "'.");
            }
            string databasePath = string.Equals(Path.GetExtension(source), ".sql", StringComparison.OrdinalIgnoreCase)
                ? SqlScriptDatabase.GetDatabasePath(source)
                : source;
            AccessFunctions.Register();
            _connection = new SqliteConnection("Data Source=" + databasePath + ";Version=3;FailIfMissing=True");
            _connection.Open();
        }

        public void Close()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Value of the "Data Source" key, without quotes; null when the key is absent.
        /// </summary>
        private static string GetDataSource(string connectionString)
        {
            if (connectionString == null)
            {
                return null;
            }
            foreach (string part in connectionString.Split(';'))
            {
                int equal = part.IndexOf('=');
                if (equal <= 0)
                {
                    continue;
                }
                if (string.Equals(part.Substring(0, equal).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(equal + 1).Trim().Trim('"', '\'');
                }
            }
            return null;
        }
    }
}
