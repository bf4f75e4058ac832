using System;

namespace KReaBusinessLibrary
{
    /// <summary>
    /// Process-wide exception handling: hands each exception to the manager a host assigns.
    /// </summary>
    public static class ExceptionManager
    {
        public static IExceptionManager Manager { get; set; }

        /// <summary>
        /// Hands the exception to Manager; with no manager assigned, the exception is thrown again.
        /// </summary>
        public static void ManageException(Exception e, LogLevel level)
        {
            if (Manager == null)
            {
                throw e;
            }
            Manager.ManageException(e, level);
        }
    }
}
