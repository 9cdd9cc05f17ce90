/*
 * Gives IcsApi one argument type, carrying an exception and user state, for locator and login
 * failures.
 */
using System;
using EldaNix.Integration.ICS.OT.Api.Locator;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class IcsApiInitializationErrorArg : LocatorErrorArgs
    {
        public IcsApiInitializationErrorArg(Exception error, object userState)
            : base(error, userState)
        {
        }
    }
}
