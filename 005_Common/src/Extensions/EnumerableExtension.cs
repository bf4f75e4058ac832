using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// Smallest selected value, NaN values skipped; double.MaxValue when none is left.
        /// </summary>
        public static double NoNaNMin<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            return source.Select(selector).Where(value => !double.IsNaN(value)).DefaultIfEmpty(double.MaxValue).Min();
        }

        /// <summary>
        /// Largest selected value, NaN values skipped; double.MinValue when none is left.
        /// </summary>
        public static double NoNaNMax<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            return source.Select(selector).Where(value => !double.IsNaN(value)).DefaultIfEmpty(double.MinValue).Max();
        }
    }
}
