/*
 * Logs messages at a LogLevel, optionally with an exception, plus action entries tagged by parent.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface ILogger
    {
        void Log(LogLevel iMyLogLevel, string iStrMessage);
        void Log(LogLevel iMyLogLevel, string iStrMessage, Exception iEException);
        void LogAction(string parent, string message);
    }
}
