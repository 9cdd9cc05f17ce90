using System.Diagnostics;
using Newtonsoft.Json;

namespace EldaNix.Extensions {
    public static class JsonExtensions {

        public static string ToJson<T>(this T obj)
        {
            // Any serialization failure yields an empty string, which SendToUrl treats as "no
            // body".
            try {
                return JsonConvert.SerializeObject(obj);
            } catch {
                return string.Empty;
            }
        }

        public static T FromJson<T>(this string json)
        {
            // Bad or null JSON is traced and gives default(T) instead of throwing.
            try {
                return JsonConvert.DeserializeObject<T>(json);
            } catch(System.Exception e)
            {
                Trace.WriteLine(e);
                return default(T);
            }
        }

        public static string GetJsonFromUrl(this string url, System.Action<System.Net.HttpWebRequest> requestFilter = null, System.Action<System.Net.HttpWebResponse> responseFilter = null)
        {
            return url.SendToUrl("GET", "application/json", "application/json", string.Empty, requestFilter, responseFilter);
        }

        public static string PostJsonToUrl(this string url, object data, System.Action<System.Net.HttpWebRequest> requestFilter = null, System.Action<System.Net.HttpWebResponse> responseFilter = null)
        {
            // If serialization fails, the POST goes out with no body at all.
            return url.SendToUrl("POST", "application/json", "application/json", data.ToJson(), requestFilter, responseFilter);
        }
    }
}
