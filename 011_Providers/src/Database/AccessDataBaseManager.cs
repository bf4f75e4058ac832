/*
 * Runs SQL text against an OLE DB data source through one connection, which ExecuteQuery opens on
 * first use and keeps open until Close drops it; the next ExecuteQuery then reconnects.
 * ExecuteNonQuery reuses that connection and never opens one itself, so an earlier ExecuteQuery
 * must have opened it. The Get helpers read one column of the reader's current row and turn a
 * database null into a fixed default.
 */
using System;
using System.Data.OleDb;
using System.Globalization;
using Common.Logging;
using KReaBusinessLibrary;

namespace Providers.Database
{
  public class AccessDataBaseManager
  {
    /// <summary>
    /// Null before the first ExecuteQuery and again after Close; both execute methods share it.
    /// </summary>
    private OleDbConnection conn;
    private string _connectionString;

    public AccessDataBaseManager(string connectionString)
    {
      this._connectionString = connectionString;
    }

    public OleDbDataReader ExecuteQuery(string query)
    {
      if (conn == null)
      {
        try
        {
          this.conn = new OleDbConnection(_connectionString);
          this.conn.Open();
        }
        catch (Exception ex)
        {
          // Dropping the half-built connection makes a later call try to open it again rather than
          // reuse one that failed.
          this.conn?.Dispose();
          this.conn = null;
          Logging.Trace(ex.InnerException?.ToString());
          Logging.Trace(ex.Message);
          Logging.Trace(ex.Source);
          Logging.Trace(ex.StackTrace);
          throw ex;
        }
      }

      // A failed command is traced with its SQL and gives null instead of throwing, so callers
      // must check the reader. Only failures to connect reach the caller as exceptions.
      try
      {
        var cmd = new OleDbCommand(query, this.conn);
        return cmd.ExecuteReader();
      }
      catch (Exception ex)
      {
        Logging.Trace(query);
        Logging.Trace(ex.InnerException?.ToString());
        Logging.Trace(ex.Message);
        Logging.Trace(ex.Source);
        Logging.Trace(ex.StackTrace);
        return null;
      }
    }

    public int ExecuteNonQuery(string query)
    {
      try
      {
        return (new OleDbCommand(query, this.conn)).ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        Logging.Trace(query);
        Logging.Trace(ex.Message);
        Logging.Trace(ex.Source);
        Logging.Trace(ex.StackTrace);
        throw ex;
      }
    }

    public void Close()
    {
      if (conn != null)
      {
        if (conn.State != System.Data.ConnectionState.Closed)
        {
          conn.Close();
        }

        conn = null;
      }
    }

    public int GetInt(OleDbDataReader reader, string col)
    {
      if (reader[col] != System.DBNull.Value)
      {
        return Convert.ToInt32(reader[col]);
      }

      // -1 stands for a null cell, so a stored -1 can't be told apart from null.
      return -1;
    }

    public double GetDouble(OleDbDataReader reader, string col)
    {
      if (reader[col] != System.DBNull.Value)
      {
        double result;
        // The text is parsed with the current culture first and then the invariant one. Under a
        // comma-decimal culture both "1,5" and "1.5" give 1.5. A null cell, or text that neither
        // culture accepts, gives NaN.
        if (Double.TryParse(reader[col].ToString(), System.Globalization.NumberStyles.Float,
                            CultureInfo.CurrentCulture, out result))
          return result;
        if (Double.TryParse(reader[col].ToString(), System.Globalization.NumberStyles.Float,
                            CultureInfo.InvariantCulture, out result))
          return result;
      }
      return Double.NaN;
    }

    public string GetString(OleDbDataReader reader, string col)
    {
      if (reader[col] != System.DBNull.Value)
      {
        return Convert.ToString(reader[col]);
      }

      return string.Empty;
    }

    public bool GetBool(OleDbDataReader reader, string col)
    {
      if (reader[col] != System.DBNull.Value)
      {
        return Convert.ToBoolean(reader[col]);
      }

      return false;
    }
  }
}
