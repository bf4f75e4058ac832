/*
 * Log severities ordered from Debug at zero up to Error.
 */
namespace KReaBusinessLibrary
{
    public enum LogLevel
    {
        Debug = 0,
        Action,
        Info,
        Warning,
        Error
    }
}
