/*
 * Formats an int for display, treating int.MaxValue as "no value" and returning defaultValue,
 * which is empty by default, in its place.
 */
namespace Common.Extensions
{
    public static class IntExtension
    {
        public static string FromInt(this int i, string defaultValue = "")
        {
            if (int.MaxValue == i)
                return defaultValue;

            return i.ToString();
        }
    }
}
