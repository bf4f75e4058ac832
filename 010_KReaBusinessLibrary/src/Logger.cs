/*
 * Holds one process-wide ILogger that any code can assign and read through Instance, which stays
 * null until something assigns it.
 */
using KReaBusinessLibrary.Actions;

namespace KReaBusinessLibrary
{
    public static class Logger
    {
        public static ILogger Instance { get; set; }
    }
}
