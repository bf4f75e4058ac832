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
        /// Position of the first item that matches, -1 when none does (List.FindIndex for any
        /// list, such as an ObservableCollection).
        /// </summary>
        public static int FindIndex<T>(this IList<T> source, Predicate<T> match)
        {
            for (int i = 0; i < source.Count; i++)
            {
                if (match(source[i]))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The first item of each key, in the order met.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var keys = new HashSet<TKey>();
            return source.Where(x => keys.Add(keySelector(x)));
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
