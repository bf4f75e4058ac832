/*
 * Handles exceptions at a log level, with silent, throw and noisy mode switches.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface IExceptionManager
    {
        bool SilentMode { get; set; }

        bool ThrowMode { get; set; }

        bool NoisyMode { get; set; }

        void ManageException(Exception e, LogLevel level);
    }
}
