/*
 * Opens an encrypted Access database read-only through OLE DB as soon as an instance is built,
 * then lets callers run SQL text and read column values with fallbacks for DBNull. The database
 * file is picked by scanning a configured folder for matching file names. Queries use the one
 * connection opened in the constructor, so they only work until Close is called. After Close the
 * connection field is null.
 */
using System.Data.OleDb;
using System.IO;
using System.Linq;
// ReSharper disable PossibleNullReferenceException

namespace KReaBusinessLibrary.Assistants.Paroi
{
    /// <summary>
    /// Access DataBase Connection Manager
    /// </summary>
    public class AccessDataBaseManager
    {
        /// <summary>
        /// Shared by every ExecuteQuery call; opened in the constructor and set to null by Close.
        /// </summary>
        private OleDbConnection conn;

        ///<summary>
        /// Default Constructor
        ///</summary>
        public AccessDataBaseManager()
        {
            // The data source is the path returned by GetDataBaseFilePath, which is empty when no
            // file matched; Mode=Read keeps the file read-only.
            conn = new OleDbConnection(string.Format(
                    @"Provider=Microsoft.ACE.OLEDB.12.0;" +
                    "Data Source={0};Mode=Read;" +
                    "Persist Security Info=False;" +
                    "Jet OLEDB:Database Password=<DATABASE_PASSWORD>;" +
                    "Jet OLEDB:Encrypt Database=True",
                GetDataBaseFilePath()));

            conn.Open();
        }

        ///<summary>
        /// Executer une requête
        ///</summary>
        public OleDbDataReader ExecuteQuery(string query)
        {
            var cmd = new OleDbCommand(query, conn);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Fermer la connection
        /// </summary>
        public void Close()
        {
            // Close can be called more than once: a later call finds null and returns at once.
            if (conn == null)
            {
                return;
            }
            if (conn.State != System.Data.ConnectionState.Closed)
            {
                conn.Close();
            }
            conn = null;
        }

        ///<summary>
        /// Obtenir un integer
        ///</summary>
        public int GetInt(OleDbDataReader reader, string col)
        {
            // DBNull maps to -1, so callers cannot tell a stored -1 from a missing value.
            if (reader[col] != System.DBNull.Value)
            {
                return System.Convert.ToInt32(reader[col]);
            }
            return -1;
        }

        ///<summary>
        /// Obtenir un double
        ///</summary>
        public double GetDouble(OleDbDataReader reader, string col)
        {
            // DBNull maps to NaN; callers must test it with double.IsNaN, since NaN never compares
            // equal to itself.
            if (reader[col] != System.DBNull.Value)
            {
                return System.Convert.ToDouble(reader[col]);
            }
            return double.NaN;
        }

        ///<summary>
        /// Obtenir un text
        ///</summary>
        public string GetString(OleDbDataReader reader, string col)
        {
            if (reader[col] != System.DBNull.Value)
            {
                return System.Convert.ToString(reader[col]);
            }
            return string.Empty;
        }

        /// <summary>
        /// Get the name path of the Access DataBase file to use
        /// </summary>
        private string GetDataBaseFilePath()
        {
            // A name qualifies if it is longer than six characters, starts with "AMDATA" and ends
            // with "MDB", both in any case. For example, "AmData_2.mdb" qualifies. Full paths are
            // sorted in descending order, so the greatest name wins.
            var files = from file in Directory.GetFiles(Configuration.GetFolderPath(Configuration.EnumFileType.PilesDataBaseFile))
                        where Path.GetFileName(file.Trim()).Length > 6 && Path.GetFileName(file.Trim()).Substring(0, 6).ToUpperInvariant() == "AMDATA"
                        && Path.GetFileName(file.Trim()).Substring(Path.GetFileName(file.Trim()).Length - 3, 3).ToUpper() == "MDB"
                        orderby file descending
                        select file;

            if (files.Count() > 0)
            {
                return files.First();
            }
            return string.Empty;
        }


    }
}
