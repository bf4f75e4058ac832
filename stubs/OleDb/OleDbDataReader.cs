// Stand-in for System.Data.OleDb.OleDbDataReader (MS Access through OLE DB): reads the rows of a
// query on the SQLite database, naming the columns as Access does.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Forward-only reader of a query's rows. As with Access, a column whose name appears more than
    /// once in the result (SELECT * over a join) is named "Table.Column"; names are found exactly, then
    /// ignoring case.
    /// </summary>
    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _reader;
        private readonly SqliteCommand _command;
        private readonly string[] _names;

        internal OleDbDataReader(SqliteDataReader reader, SqliteCommand command)
        {
            _reader = reader;
            _command = command;
            _names = GetAccessColumnNames(reader);
        }

        public bool HasRows
        {
            get { return _reader.HasRows; }
        }

        public bool IsClosed
        {
            get { return _reader.IsClosed; }
        }

        public int FieldCount
        {
            get { return _names.Length; }
        }

        public object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public string GetName(int ordinal)
        {
            return _names[ordinal];
        }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < _names.Length; i++)
            {
                if (_names[i] == name)
                {
                    return i;
                }
            }
            for (int i = 0; i < _names.Length; i++)
            {
                if (string.Equals(_names[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            // Columns named alike but for case ("E" and "e") both carry their table's name; an
            // unqualified name then finds the one column whose own name matches it exactly.
            int match = -1;
            for (int i = 0; i < _names.Length; i++)
            {
                if (_reader.GetName(i) == name)
                {
                    if (match >= 0)
                    {
                        throw new IndexOutOfRangeException(name);
                    }
                    match = i;
                }
            }
            if (match >= 0)
            {
                return match;
            }
            throw new IndexOutOfRangeException(name);
        }

        public object GetValue(int ordinal)
        {
            return _reader.GetValue(ordinal);
        }

        public bool IsDBNull(int ordinal)
        {
            return _reader.IsDBNull(ordinal);
        }

        public void Close()
        {
            if (!_reader.IsClosed)
            {
                _reader.Close();
            }
            _command.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        private static string[] GetAccessColumnNames(SqliteDataReader reader)
        {
            var names = new string[reader.FieldCount];
            var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = reader.GetName(i);
                int count;
                counts.TryGetValue(names[i], out count);
                counts[names[i]] = count + 1;
            }
            DataTable schema = null;
            for (int i = 0; i < names.Length; i++)
            {
                if (counts[names[i]] < 2)
                {
                    continue;
                }
                if (schema == null)
                {
                    schema = reader.GetSchemaTable();
                }
                string table = Convert.ToString(schema.Rows[i]["BaseTableName"]);
                if (!string.IsNullOrEmpty(table))
                {
                    names[i] = table + "." + names[i];
                }
            }
            return names;
        }
    }
}
