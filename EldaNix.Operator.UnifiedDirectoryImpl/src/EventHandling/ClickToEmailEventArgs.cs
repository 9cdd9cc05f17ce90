/*
 * Event data holding an email address, a first and last name and a SelectTemplate flag, all set
 * once by the constructor and read-only afterwards; no value is checked, so any may be null or
 * empty.
 */
using System;
using EldaNix.Operator.UnifiedDirectory;

namespace EldaNix.Operator.UnifiedDirectoryImpl.EventHandling
{
    public class ClickToEmailEventArgs : EventArgs
    {
        public string Email { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public bool SelectTemplate { get; private set; }

        public ClickToEmailEventArgs(string email, string firstName, string lastName, bool selectTemplate)
        {
            Email = email;
            FirstName = firstName;
            LastName = lastName;
            SelectTemplate = selectTemplate;
        }
    }
}
