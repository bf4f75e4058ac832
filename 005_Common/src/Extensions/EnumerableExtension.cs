using System;
using System.Collections.Generic;

namespace Common.Extensions
{
    public static class EnumerableExtension
    {
        /// <summary>
        /// One item a line, as shown in error and warning texts.
        /// </summary>
        public static string ToMultiLineString(this IEnumerable<string> lines)
        {
            return string.Join(Environment.NewLine, lines);
        }
    }
}
