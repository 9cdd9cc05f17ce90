/*
 * Builds URLs and runs HTTP requests with HttpWebRequest. SendToUrl is the shared path used by
 * DeleteFromUrl and the JSON helpers. It sets the method and headers, lets the request filter
 * adjust the request, writes any body, and returns the response as UTF-8 text. GetResponseStatus
 * only reports a status code, turning exceptions into one through GetStatus.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace EldaNix.Extensions {
    public static class UrlExtensions {

        public static string AppendPath(this string url, string path) {
            // A slash is added only when url lacks one, so "a/" with "b" gives "a/b", while "a"
            // with "/b" gives "a//b".
            return url.EndsWith("/") ? url + path : url + "/" + path;
        }

        public static HttpStatusCode GetResponseStatus(this string url) {
            try {
                var request = (HttpWebRequest)HttpWebRequest.Create(url);
                using (var response = (HttpWebResponse)request.GetResponse()) {
                    return response.StatusCode;
                }
            }catch(Exception e) {
                // Non-HTTP failures come back as 0 and HTTP error statuses as their code. The
                // error response is disposed either way.
                var status = e.GetStatus();
                (e as WebException)?.Response?.Dispose();
                return status;
            }
        }

        public static string DeleteFromUrl(this string url, string accept, Action<HttpWebRequest> requestFilter = null, Action<HttpWebResponse> responseFilter = null) {
            return url.SendToUrl("DELETE", String.Empty, accept, String.Empty, requestFilter, responseFilter);
        }
        public static string SendToUrl(this string url, string method, string contentType, string accept, string body, Action<HttpWebRequest> requestFilter = null, Action<HttpWebResponse> responseFilter = null) {

            var httpReq = (HttpWebRequest)WebRequest.Create(url);
            httpReq.Method = method;
            if (!string.IsNullOrEmpty(contentType)) {
                httpReq.ContentType = contentType;
            }
            if (!string.IsNullOrEmpty(accept)) {
                httpReq.Accept = accept;
            }

            // The filter runs before the body is written, because headers cannot change once the
            // request stream is open.
            requestFilter?.Invoke(httpReq);

            if (!string.IsNullOrEmpty(body)) {
                using (Stream stream = httpReq.GetRequestStream()) {
                    using (var writer = new StreamWriter(stream)) {
                        writer.Write(body);
                    }
                }
            }

            // Every failure, HTTP error statuses included, is thrown to the caller, so it is never
            // taken for an empty body; an error status's response is released first.
            try {
                using (var response = httpReq.GetResponse()) {
                    using (var stream = response.GetResponseStream()) {
                        if (stream != null) {
                            using (var br = new StreamReader(stream, Encoding.UTF8)) {
                                // The response filter runs before the body is read, and only when
                                // a response stream exists.
                                responseFilter?.Invoke((HttpWebResponse)response);
                                return br.ReadToEnd();
                            }
                        }
                    }
                }
            } catch (WebException e) {
                e.Response?.Dispose();
                throw;
            }

            return string.Empty;
        }

        public static bool IsErrorResponse(this HttpWebResponse response) {
            int code = (int)response.StatusCode;
            // Counts both 4xx and 5xx, unlike Is400.
            return code >= 400;
        }
    }
}
