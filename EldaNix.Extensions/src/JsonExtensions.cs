/*
 * Converts values to and from JSON with Newtonsoft.Json, and fetches or posts JSON over HTTP by
 * passing it to SendToUrl with JSON content-type and accept headers. Serialization errors reach
 * the caller, while deserialization errors are swallowed.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace EldaNix.Extensions {
    public static class JsonExtensions {

        public static string ToJson<T>(this T obj)
        {
            // Any serialization failure is traced and rethrown to the caller.
            try {
                return JsonConvert.SerializeObject(obj);
            } catch(System.Exception e) {
                Trace.WriteLine(e);
                throw;
            }
        }

        public static T FromJson<T>(this string json)
        {
            try {
                return JsonConvert.DeserializeObject<T>(json);
            } catch(System.Exception e)
            {
                Trace.WriteLine(e);
                // A failed parse is traced and yields default(T), which is null for reference
                // types and 0 for int. Callers cannot tell this apart from JSON that really held
                // that value.
                return default(T);
            }
        }

        public static string GetJsonFromUrl(this string url, System.Action<System.Net.HttpWebRequest> requestFilter = null, System.Action<System.Net.HttpWebResponse> responseFilter = null)
        {
            // An empty body makes SendToUrl skip opening the request stream.
            return url.SendToUrl("GET", "application/json", "application/json", string.Empty, requestFilter, responseFilter);
        }

        public static string PostJsonToUrl(this string url, object data, System.Action<System.Net.HttpWebRequest> requestFilter = null, System.Action<System.Net.HttpWebResponse> responseFilter = null)
        {
            // If serialization fails, the exception propagates and no POST is sent.
            return url.SendToUrl("POST", "application/json", "application/json", data.ToJson(), requestFilter, responseFilter);
        }
    }
}
