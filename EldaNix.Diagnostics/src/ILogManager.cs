/*
 * Declares the two calls for logging a formatted message or an exception.
 */
using System;

namespace EldaNix.Diagnostics
{
    public interface ILogManager
    {
        void LogMessage(string message, params object[] param);
        void LogException(Exception exception);
    }
}
