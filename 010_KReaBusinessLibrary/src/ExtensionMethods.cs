using System;
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Extension methods shared by the library's classes.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Switches a level to a depth, or a depth to a level, about the reference level: calling it
        /// twice gives the first value back. A null or void data is left as it is.
        /// </summary>
        public static void Transpose(this Data data, double refValue)
        {
            if (data.IsNullOrVoid())
            {
                return;
            }
            data.Value = refValue - data.Value;
        }

        /// <summary>
        /// The text preceded by the given number of tabulations.
        /// </summary>
        public static string addTab(this string text, int count)
        {
            return new string('\t', Math.Max(count, 0)) + text;
        }

        /// <summary>
        /// Text of an enumeration value in the current language, under the key "EnumType.Value" of
        /// the Enumerations group.
        /// </summary>
        public static string LocalizedString(this Enum value)
        {
            return Project.Localizer[value.GetType().Name + "." + value, LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// The first item that matches, or the default value when none does.
        /// </summary>
        public static T FindFirst<T>(this IEnumerable<T> items, Predicate<T> match)
        {
            foreach (T item in items)
            {
                if (match(item))
                {
                    return item;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Runs the action on each item.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
