using System;
using System.Net;

namespace EldaNix.Extensions {
    public static class ExceptionExtensions {

        public static HttpStatusCode GetStatus(this Exception exc) {
            // Anything other than a WebException reports OK, so callers cannot tell "no HTTP
            // status" from a real 200.
            if (!(exc is WebException webExc)) return HttpStatusCode.OK;

            return webExc.GetStatus();
        }

        public static HttpStatusCode GetStatus(this WebException exc) {
            if (!(exc?.Response is HttpWebResponse errorResponse)) return HttpStatusCode.OK;

            return errorResponse.StatusCode;
        }

        public static bool Is400(this Exception ex) {
            // A non-HTTP failure maps to 200, so it never counts as a 4xx.
            int code = (int)ex.GetStatus();
            return (code >= 400 && code < 500);
        }
    }
}
