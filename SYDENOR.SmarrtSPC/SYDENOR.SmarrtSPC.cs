/*
 * Sends JSON requests over HttpWebRequest and reads the replies as text, XML or a raw stream. Each
 * public RestService method checks the URL, then calls the private GetResponse, which builds the
 * request through CreateHttpWebRequest and writes a UTF-8 body for POST and DELETE. Failures
 * inside the public methods are caught and returned as an empty string or null instead of being
 * thrown. Static state is shared across calls: RestService.vnd_seq and user_id become auth headers
 * once either is set. UrlHelper.IsHttps is rewritten by each CreateHttpWebRequest and read right
 * after to choose the TLS setup. JsonService passes straight through to Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Cache;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace SYDENOR.SmarrtSPC
{
    namespace Utilities
    {
        using System;
        using System.Collections.Generic;
        using System.IO;
        using System.Linq;
        using System.Reflection;
        using System.Text;

        public static class UrlHelper
        {
            /// <summary>
            /// Every call to ChangeHttpsUrl overwrites this, so it holds only the scheme of the
            /// most recent URL. CreateHttpWebRequest sets it and reads it back in consecutive
            /// steps.
            /// </summary>
            public static bool IsHttps = false;

            public static string ChangeHttpsUrl(string url, bool isHttps = false)
            {
                IsHttps = isHttps;

                return isHttps ? url.Replace("http://", "https://")
                               : url.Replace("https://", "http://");
            }

            public static string GetHttpString(bool isHttps)
            {
                return (isHttps) ? "https://" : "http://";
            }

            /// <summary>
            /// The resource is looked up in the entry assembly under the "SYDENOR.SmarrtSPC."
            /// prefix. Returns null when no such resource exists.
            /// </summary>
            public static byte[] GetCertResourceStream(string resourceName)
            {
                // The resource name is the prefix plus the argument, so "client.cer" is looked up
                // as "SYDENOR.SmarrtSPC.client.cer".
                using (var sm = Assembly.GetEntryAssembly().GetManifestResourceStream("SYDENOR.SmarrtSPC." + resourceName))
                {
                    if (sm == null)
                    {
                        return null;
                    }

                    // The buffer is sized from the stream length, so a zero-length resource yields
                    // an empty array rather than null.
                    var buffer = new byte[sm.Length];
                    sm.Read(buffer, 0, buffer.Length);

                    return buffer;
                }
            }
        }
    }

    namespace Rest
    {
        using System;
        using System.Collections.Generic;
        using System.IO;
        using System.IO.Compression;
        using System.Linq;
        using System.Net;
        using System.Net.Cache;
        using System.Net.Security;
        using System.Security.Cryptography.X509Certificates;
        using System.Text;
        using System.Xml;

        using SYDENOR.SmarrtSPC.Utilities;

        /// <summary>
        /// A status string and a message string, each a get/set property backed by a private field.
        /// </summary>
        public class Result
        {
            private string _Status;
            public string Status { get { return _Status; } set { _Status = value; } }
            private string _Message;
            public string Message { get { return _Message; } set { _Message = value; } }
        }

        public static class RestService
        {
            /// <summary>
            /// The value -1 together with an empty user_id means no auth headers are sent. Setting
            /// either one makes CreateHttpWebRequest add both headers to every later request.
            /// </summary>
            public static int vnd_seq = -1;
            public static string user_id = string.Empty;

            /// <summary>
            /// Sends postMessage as a UTF-8 body and returns the reply body decoded as UTF-8.
            /// Timeouts and error HTTP statuses throw WebException, which is logged and turned into
            /// an empty string. An empty result can therefore mean failure or a genuinely empty
            /// reply.
            /// </summary>
            public static string PostMessage(string url, string postMessage)
            {
                // Logs the current auth values before every POST.
                Console.WriteLine("{0}----{1}", vnd_seq, user_id);
                if (string.IsNullOrWhiteSpace(url)) { return string.Empty; }

                try
                {
                    using (var resp = GetResponse(url, "POST", postMessage))
                    {
                        if (resp == null) { return string.Empty; }
                        using (var stream = resp.GetResponseStream())
                        {
                            if (stream == null) { return string.Empty; }
                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Logs the timestamp and the full exception text before giving up.
                    Console.WriteLine("[{0}] 서버응답 : {1}", DateTime.Now, ee.ToString());
                    return string.Empty;
                }
            }

            /// <summary>
            /// Works the same way as PostMessage but with the DELETE verb. Exceptions are swallowed
            /// without any logging.
            /// </summary>
            public static string DeleteMessage(string url, string postMessage)
            {
                if (string.IsNullOrWhiteSpace(url)) { return string.Empty; }

                try
                {
                    using (var response = GetResponse(url, "DELETE", postMessage))
                    {
                        if (response == null) { return string.Empty; }
                        using (var stream = response.GetResponseStream())
                        {
                            if (stream == null) { return string.Empty; }

                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }

            /// <summary>
            /// Posts the message and parses the reply as XML. Returns null on a blank URL, a
            /// missing stream, a network error or malformed XML.
            /// </summary>
            public static XmlDocument PostStreamToXmlDocument(string url, string postMessage)
            {
                if (string.IsNullOrWhiteSpace(url)) { return null; }

                try
                {
                    using (var response = GetResponse(url, "POST", postMessage))
                    {
                        // With XmlResolver set to null, the parser does not fetch external DTDs or
                        // entities referenced by the reply.
                        var xmlDocument = new XmlDocument { XmlResolver = null };

                        using (var stream = response.GetResponseStream())
                        {
                            if (stream == null) { return null; }

                            xmlDocument.Load(stream);
                            return xmlDocument;
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Sends any HTTP verb with an empty body. GetResponse writes a body only for POST and
            /// DELETE, so a POST made here goes out with ContentLength 0.
            /// </summary>
            public static string Message(string url, string method)
            {
                if (string.IsNullOrWhiteSpace(url)) { return string.Empty; }

                try
                {
                    using (var resp = GetResponse(url, method, string.Empty))
                    {
                        if (resp == null) { return string.Empty; }
                        Console.WriteLine(((HttpWebResponse)resp).StatusCode);
                        using (var stream = resp.GetResponseStream())
                        {
                            if (stream == null) { return string.Empty; }

                            // The check is exact and ordinal. "application/zip" matches, but
                            // "application/zip; charset=utf-8" falls through and is read as plain
                            // text.
                            if (string.CompareOrdinal(resp.ContentType, "application/zip") == 0)
                            {
                                using (var target = new MemoryStream())
                                {
                                    // The reply is decompressed as a raw Deflate stream, then the
                                    // collected bytes are decoded as UTF-8.
                                    using (var gzip = new DeflateStream(stream, CompressionMode.Decompress))
                                    {
                                        gzip.CopyTo(target);
                                    }
                                    return Encoding.UTF8.GetString(target.ToArray());
                                }
                            }

                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }

            /// <summary>
            /// Returns null on a blank URL or any exception. Otherwise the caller owns the returned
            /// stream.
            /// </summary>
            public static Stream GetStream(string url)
            {
                if (string.IsNullOrWhiteSpace(url)) { return null; }

                try
                {
                    var response = GetResponse(url, "GET", string.Empty);
                    // A zero-length reply is closed and gives Stream.Null instead of null, so callers
                    // can tell "empty" from "failed". Any other length, including unknown (-1),
                    // returns the live response stream, and the caller must dispose it.
                    if (response.ContentLength == 0) { response.Close(); return Stream.Null; }
                    return response.GetResponseStream();
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Exceptions are rethrown, so every public caller must catch them itself; each one
            /// does.
            /// </summary>
            private static WebResponse GetResponse(string url, string method, string postMessage)
            {
                if (string.IsNullOrEmpty(url)) { return null; }

                try
                {
                    var httpWebRequest = CreateHttpWebRequest(url);
                    httpWebRequest.Method = method;
                    // This overrides the "application/json; charset=utf-8" value that
                    // CreateHttpWebRequest sets.
                    httpWebRequest.ContentType = "application/json";

                    if (httpWebRequest == null) { return null; }

                    // Only POST and DELETE carry a body. Other verbs send the request with no
                    // content.
                    if (method == "POST" || method == "DELETE")
                    {
                        var buffer = Encoding.UTF8.GetBytes(postMessage);

                        // ContentLength counts UTF-8 bytes, not characters. For example, "é" is
                        // one character but two bytes, and "{}" gives 2.
                        httpWebRequest.ContentLength = buffer.Length;

                        using (var stream = httpWebRequest.GetRequestStream())
                        {
                            stream.Write(buffer, 0, buffer.Length);
                        }
                    }
                    return httpWebRequest.GetResponse();
                }
                catch (Exception)
                {
                    throw;
                }
            }

            /// <summary>
            /// Follows the same steps as the body-writing branch in GetResponse: encode as UTF-8,
            /// set ContentLength, write the bytes.
            /// </summary>
            private static void SetPostMessage(HttpWebRequest httpWebRequest, string postMessage)
            {
                var buffer = Encoding.UTF8.GetBytes(postMessage);

                httpWebRequest.ContentLength = buffer.Length;

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
            }

            /// <summary>
            /// Builds a request with a 3-second timeout, no caching and optional auth headers.
            /// Returns null if creation throws or the URL is not HTTP.
            /// </summary>
            private static HttpWebRequest CreateHttpWebRequest(string url)
            {
                try
                {
                    // The scheme test ignores case. ChangeHttpsUrl then records the result in
                    // UrlHelper.IsHttps, which is read a few lines below.
                    var isHttps = url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
                    var httpRequest = WebRequest.Create(UrlHelper.ChangeHttpsUrl(url, isHttps)) as HttpWebRequest;

                    if (httpRequest == null)
                    {
                        return null;
                    }
                    if (UrlHelper.IsHttps)
                    {
                        // This ServicePointManager setting is process-wide. Once any HTTPS request
                        // has been built, revocation checks stay off for all later connections.
                        ServicePointManager.CheckCertificateRevocationList = false;
                        // This callback is set on ServicePointManager, so it applies process-wide to
                        // every HTTPS request, not just this one; each request sets the same one
                        // again. It accepts a server certificate only when there are no SSL
                        // policy errors.
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };

                        httpRequest.PreAuthenticate = true;
                        httpRequest.AllowAutoRedirect = true;

                        // The embedded certificate is re-read on every HTTPS request. If the
                        // resource is absent, the request goes out without a client certificate.
                        var buffer = UrlHelper.GetCertResourceStream("client.cer");
                        if (buffer != null)
                        {
                            httpRequest.ClientCertificates.Add(new X509Certificate2(buffer));
                        }
                    }
                    // Timeout is in milliseconds, so 3000 is three seconds. It covers
                    // GetRequestStream and GetResponse, and expiry surfaces as a WebException.
                    httpRequest.Timeout = 3000;
                    httpRequest.ContentType = "application/json; charset=utf-8";
                    httpRequest.SendChunked = false;
                    // NoCacheNoStore sends every request to the server and keeps no cached copy of
                    // the reply.
                    httpRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    
                    // Both headers are sent together even if only one is set. For example, vnd_seq
                    // 12 with an empty user_id sends Auth_Key "12" and an empty Auth_Id.
                    if (vnd_seq != -1 || !string.IsNullOrEmpty(user_id))
                    {
                        httpRequest.Headers.Add("Auth_Key", vnd_seq.ToString());
                        httpRequest.Headers.Add("Auth_Id", user_id);
                    }

                    return httpRequest;
                }
                catch (Exception e)
                {
                    // Any failure while building the request is logged to the console, and null is
                    // returned.
                    Console.WriteLine(e.ToString());

                    return null;
                }
            }
        }

    }

    namespace Json
    {
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using System.Text;

        using Newtonsoft.Json;
        using System.IO;

        using SYDENOR.SmarrtSPC.Utilities;

        /// <summary>
        /// Both methods use Newtonsoft's default settings with no custom converters.
        /// </summary>
        public static class JsonService
        {
            public static string Serialize(object obj)
            {
                return JsonConvert.SerializeObject(obj);
            }

            /// <summary>
            /// Malformed JSON makes Newtonsoft throw rather than return a default value.
            /// </summary>
            public static T Deserialize<T>(string json)
            {
                return JsonConvert.DeserializeObject<T>(json);
            }


        }
    }
}
namespace SYDENOR.SmarrtSPC.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Plain constants. certClientFileName has the same value as the literal resource name that
    /// CreateHttpWebRequest loads.
    /// </summary>
    public static class CertificationHelper
    {
        public const string certPassword = "1";

        public const string certClientFileName = "client.cer";
    }
}
