/*
 * Opens the default mail handler for an address, adding the "mailto:" scheme when missing and
 * tracing any failure.
 */
using System;
using System.Diagnostics;

namespace EldaNix.Operator.UnifiedDirectoryExtension
{
    public class EmailManager
    {
        public void StartEmail(string email)
        {
            try
            {
                // The prefix check is case-sensitive, so "MAILTO:x" gets a second prefix.
                Process.Start(email.StartsWith("mailto:") ? email : "mailto:" + email);  
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error: ");
                Trace.WriteLine(ex);
            }
        }
    }
}
