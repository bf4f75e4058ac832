// Part of the stand-in for System.Data.OleDb (MS Access through OLE DB) over SQLite: the few places
// where SQLite reads the SQL of an Access query otherwise than Access does.
using System;
using System.Text;

namespace System.Data.OleDb
{
    /// <summary>
    /// Adapts Access SQL to SQLite while keeping it as written: a field name written after "Table."
    /// without quotes (Access accepts keywords there, e.g. SheetPiles.Order) is put in brackets, which
    /// SQLite needs for a keyword. String literals and quoted names are left untouched.
    /// </summary>
    internal static class AccessSql
    {
        public static string ToSqlite(string sql)
        {
            if (sql == null)
            {
                return null;
            }
            var result = new StringBuilder(sql.Length + 16);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '`' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int end = sql.IndexOf(close, i + 1);
                    if (end < 0)
                    {
                        end = sql.Length - 1;
                    }
                    result.Append(sql, i, end - i + 1);
                    i = end + 1;
                    continue;
                }
                if (c == '.' && i > 0 && IsNameEnd(sql, i - 1) && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    int start = i + 1;
                    int end = start;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_'))
                    {
                        end++;
                    }
                    result.Append(".[").Append(sql, start, end - start).Append(']');
                    i = end;
                    continue;
                }
                result.Append(c);
                i++;
            }
            return result.ToString();
        }

        /// <summary>
        /// True when the character at index ends a table name (and not a number such as 2.5).
        /// </summary>
        private static bool IsNameEnd(string sql, int index)
        {
            char c = sql[index];
            if (c == ']' || c == '`' || c == '"')
            {
                return true;
            }
            if (!char.IsLetterOrDigit(c) && c != '_')
            {
                return false;
            }
            int start = index;
            while (start > 0 && (char.IsLetterOrDigit(sql[start - 1]) || sql[start - 1] == '_'))
            {
                start--;
            }
            return char.IsLetter(sql[start]) || sql[start] == '_';
        }
    }
}
