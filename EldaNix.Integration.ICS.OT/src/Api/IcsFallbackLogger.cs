/*
 * IIcsLogger that formats messages with string.Format and writes them to Trace prefixed with "ICS
 * - "; the factory uses it for its retry after a failure.
 */
using System;
using System.Diagnostics;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class IcsFallbackLogger : IIcsLogger
    {
        public void Log(string message, params object[] args)
        {
            var formattedString = string.Format(message, args);
            Trace.WriteLine("ICS - " + formattedString);
        }

        public void LogException(string message, Exception exception)
        {
            // The message is also passed through string.Format, and the exception follows on a
            // second line as its ToString text.
            Log(message);
            Log("Exception: {0}", exception);
        }
    }
}
