// Stand-in for System.Data.OleDb.OleDbCommand (MS Access through OLE DB): runs the command on the
// SQLite database of the OleDbConnection stand-in, the SQL taken as written, except where SQLite would
// read it otherwise than Access (see AccessSql).
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// An SQL command on an open connection.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand command = CreateCommand();
            try
            {
                return new OleDbDataReader(command.ExecuteReader(), command);
            }
            catch (SqliteException ex)
            {
                command.Dispose();
                throw new OleDbException(ex.Message, ex);
            }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateCommand())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException ex)
                {
                    throw new OleDbException(ex.Message, ex);
                }
            }
        }

        public void Dispose()
        {
        }

        private SqliteCommand CreateCommand()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            var command = Connection.SqliteConnection.CreateCommand();
            command.CommandText = AccessSql.ToSqlite(CommandText);
            return command;
        }
    }
}
