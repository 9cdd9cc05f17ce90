/*
 * Dictionary from service name to endpoint URL, with accessors for the REST API and four ICS
 * services; each accessor returns null when its key is missing.
 */
using System.Collections.Generic;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class IcsUrls : Dictionary<string, string>
    {
        /// <summary>
        /// Lookups use the default case-sensitive ordinal string comparer, so a key must match
        /// exactly.
        /// </summary>
        public string RestApi
        {
            get
            {
                string value;
                return TryGetValue("RestApi", out value) ? value : null;
            }
        }

        public string FrameworkUrl
        {
            get
            {
                string value;
                return TryGetValue("IcsApiFramework", out value) ? value : null;
            }
        }

        public string ContactProfileUrl
        {
            get
            {
                string value;
                return TryGetValue("IcsContactProfile", out value) ? value : null;
            }
        }

        public string PresenceUrl
        {
            get
            {
                string value;
                return TryGetValue("IcsPresence", out value) ? value : null;
            }
        }

        public string NotifierUrl
        {
            get
            {
                string value;
                return TryGetValue("IcsNotifier", out value) ? value : null;
            }
        }
    }
}
