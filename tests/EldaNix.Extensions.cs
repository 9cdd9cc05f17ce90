using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EldaNix.Extensions;
using Xunit;

namespace EldaNix.Tests
{
    public class ExtensionsTests
    {
        public class Echo
        {
            public string Method { get; set; }
            public string ContentType { get; set; }
            public string Accept { get; set; }
            public string Body { get; set; }
        }

        // A loopback web server: /missing gives 404, anything else echoes the request as JSON.
        private static HttpListener StartServer(out string baseUrl)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            var http = new HttpListener();
            http.Prefixes.Add(baseUrl);
            http.Start();
            new Thread(() =>
            {
                try
                {
                    while (http.IsListening)
                    {
                        HttpListenerContext context = http.GetContext();
                        string body;
                        using (var reader = new StreamReader(context.Request.InputStream))
                            body = reader.ReadToEnd();
                        byte[] answer = Encoding.UTF8.GetBytes(new Echo
                        {
                            Method = context.Request.HttpMethod,
                            ContentType = context.Request.ContentType,
                            Accept = string.Join(",", context.Request.AcceptTypes ?? new string[0]),
                            Body = body
                        }.ToJson());
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                        context.Response.Close();
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();
            return http;
        }

        [Fact]
        public void JsonConvertsBothWays()
        {
            string json = new Echo { Method = "GET", Body = "ä" }.ToJson();
            Assert.Equal("{\"Method\":\"GET\",\"ContentType\":null,\"Accept\":null,\"Body\":\"ä\"}", json);
            Echo back = json.FromJson<Echo>();
            Assert.Equal("GET", back.Method);
            Assert.Equal("ä", back.Body);
            Assert.Null("{not json".FromJson<Echo>());
        }

        // As 013 talks to its web services: JSON GET and POST with request and response filters,
        // DELETE, and the status of a URL.
        [Fact]
        public void UrlExtensionsTalkToWebServer()
        {
            HttpListener http = StartServer(out string baseUrl);
            try
            {
                Assert.Equal(baseUrl + "api/keepalive", baseUrl.AppendPath("api").AppendPath("keepalive"));

                HttpStatusCode status = 0;
                Echo get = baseUrl.AppendPath("users").GetJsonFromUrl(request => request.Timeout = 5000, response => status = response.StatusCode).FromJson<Echo>();
                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Equal("GET", get.Method);
                Assert.Equal("application/json", get.Accept);

                Echo post = baseUrl.AppendPath("session").PostJsonToUrl(new Echo { Body = "login" }, request => request.Timeout = 5000).FromJson<Echo>();
                Assert.Equal("POST", post.Method);
                Assert.Equal("application/json", post.ContentType);
                Assert.Equal("login", post.Body.FromJson<Echo>().Body);

                Assert.Equal("DELETE", baseUrl.AppendPath("connection").DeleteFromUrl("*/*").FromJson<Echo>().Method);

                Assert.Equal(HttpStatusCode.OK, baseUrl.GetResponseStatus());
                Assert.Equal(HttpStatusCode.NotFound, baseUrl.AppendPath("missing").GetResponseStatus());
                // An error status is thrown, not taken for an empty body.
                Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<WebException>(() => baseUrl.AppendPath("missing").GetJsonFromUrl()).GetStatus());
            }
            finally
            {
                http.Close();
            }
        }

        // As 013's locator reads a failed request: the HTTP status of a WebException.
        [Fact]
        public void ExceptionExtensionsGiveHttpStatus()
        {
            HttpListener http = StartServer(out string baseUrl);
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(baseUrl.AppendPath("missing"));
                request.Timeout = 5000;
                WebException failure = Assert.Throws<WebException>(() => request.GetResponse());
                Assert.Equal(HttpStatusCode.NotFound, failure.GetStatus());
                Assert.True(((Exception)failure).Is400());
                Assert.True(((HttpWebResponse)failure.Response).IsErrorResponse());

                Assert.Equal(default(HttpStatusCode), new IOException("no http").GetStatus());
                Assert.False(new IOException("no http").Is400());
            }
            finally
            {
                http.Close();
            }
        }
    }
}
