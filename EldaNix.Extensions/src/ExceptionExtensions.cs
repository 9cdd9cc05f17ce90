using System;
using System.Net;

namespace EldaNix.Extensions {
    public static class ExceptionExtensions {

        public static HttpStatusCode GetStatus(this Exception exc) {
            // Anything other than a WebException reports no status (0), so callers can tell "no HTTP
            // status" from a real 200.
            if (!(exc is WebException webExc)) return default(HttpStatusCode);

            return webExc.GetStatus();
        }

        public static HttpStatusCode GetStatus(this WebException exc) {
            if (!(exc?.Response is HttpWebResponse errorResponse)) return default(HttpStatusCode);

            return errorResponse.StatusCode;
        }

        public static bool Is400(this Exception ex) {
            // A non-HTTP failure maps to 0, so it never counts as a 4xx.
            int code = (int)ex.GetStatus();
            return (code >= 400 && code < 500);
        }
    }
}
