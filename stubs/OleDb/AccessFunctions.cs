// Part of the stand-in for System.Data.OleDb (MS Access through OLE DB) over SQLite: the Access
// functions that the queries call (Val, IIf, IsNull), registered as SQLite functions.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class AccessFunctions
    {
        private static bool _registered;

        /// <summary>
        /// Registers the functions for the connections opened afterwards; done once.
        /// </summary>
        public static void Register()
        {
            if (_registered)
            {
                return;
            }
            SqliteFunction.RegisterFunction(typeof(ValFunction));
            SqliteFunction.RegisterFunction(typeof(IIfFunction));
            SqliteFunction.RegisterFunction(typeof(IsNullFunction));
            _registered = true;
        }

        /// <summary>
        /// Val(text): the number at the start of the text (spaces ignored), 0 when there is none.
        /// </summary>
        [SqliteFunction(Name = "Val", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal class ValFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                object value = args[0];
                if (value == null || value is DBNull)
                {
                    return DBNull.Value;
                }
                if (value is long || value is double)
                {
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                string text = Convert.ToString(value, CultureInfo.InvariantCulture).Replace(" ", string.Empty);
                int length = 0;
                if (length < text.Length && (text[length] == '-' || text[length] == '+'))
                {
                    length++;
                }
                bool point = false;
                while (length < text.Length && (char.IsDigit(text[length]) || (text[length] == '.' && !point)))
                {
                    point |= text[length] == '.';
                    length++;
                }
                double result;
                return double.TryParse(text.Substring(0, length), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
            }
        }

        /// <summary>
        /// IIf(condition, whenTrue, whenFalse).
        /// </summary>
        [SqliteFunction(Name = "IIf", Arguments = 3, FuncType = FunctionType.Scalar)]
        internal class IIfFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                object condition = args[0];
                bool isTrue = condition != null && !(condition is DBNull) && Convert.ToDouble(condition, CultureInfo.InvariantCulture) != 0;
                return isTrue ? args[1] : args[2];
            }
        }

        /// <summary>
        /// IsNull(value): true (-1, as in Access) when the value is null, else false (0).
        /// </summary>
        [SqliteFunction(Name = "IsNull", Arguments = 1, FuncType = FunctionType.Scalar)]
        internal class IsNullFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] == null || args[0] is DBNull ? -1L : 0L;
            }
        }
    }
}
