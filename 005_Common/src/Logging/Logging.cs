/*
 * A static facade over one NLog logger named "Default". Each method forwards its message at the
 * matching level, so which messages are written depends on the NLog configuration for that name.
 */
using NLog;

namespace Common.Logging
{
    public static class Logging
    {
        static Logger logger = LogManager.GetLogger("Default");

        public static void Trace(string message)
        {
            logger.Trace(message);
        }
        
        public static void Debug(string message)
        {
            logger.Debug(message);
        }

        public static void Info(string message)
        {
            logger.Info(message);
        }
        
        public static void Error(string message)
        {
            logger.Error(message);
        }
        
        public static void Fatal(string message)
        {
            logger.Fatal(message);
        }
    }
}
