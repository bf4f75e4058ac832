// Stand-in for System.Data.OleDb.OleDbException (MS Access through OLE DB), raised by the SQLite
// replacement of the OleDb classes when the database cannot be opened or a command fails.
using System;

namespace System.Data.OleDb
{
    /// <summary>
    /// Error of the database or of a command.
    /// </summary>
    public class OleDbException : Exception
    {
        public OleDbException(string message) : base(message)
        {
        }

        public OleDbException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
