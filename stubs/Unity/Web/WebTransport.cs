// Stand-in for the native transport under Unity engine's UnityWebRequest and WWW: sends a request
// at once and blocks until the reply is in (so an operation is done when a coroutine next looks).
// Absolute http(s) addresses that do not name this machine are sent to the local stand-in server
// named by the setting GAME_SERVER_URL (path and query kept); file:// addresses and plain paths
// are read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine.Networking
{
    internal sealed class WebReply
    {
        public long status;
        public string statusText;
        public byte[] body = new byte[0];
        /// <summary>Header names as the server sent them.</summary>
        public List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        /// <summary>Transport failure ("Cannot connect to destination host"), or null.</summary>
        public string transportError;
    }

    internal static class WebTransport
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static string ServerAddress
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                if (string.IsNullOrEmpty(setting))
                    setting = "http://127.0.0.1:5080";
                return setting.TrimEnd('/');
            }
        }

        /// <summary>https://www.baidu.com -> {setting}/, http://quan.suning.com/getSysTime.do -> {setting}/getSysTime.do.</summary>
        public static string Rewrite(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                return url;
            if (uri.Host == "127.0.0.1" || uri.Host == "localhost")
                return url;
            return ServerAddress + uri.PathAndQuery;
        }

        public static WebReply Send(string method, string url, byte[] body, List<KeyValuePair<string, string>> requestHeaders)
        {
            string localPath = LocalPath(url);
            if (localPath != null)
                return ReadFile(localPath);

            WebReply reply = new WebReply();
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), Rewrite(url)))
                {
                    string contentType = "application/octet-stream";
                    foreach (KeyValuePair<string, string> header in requestHeaders)
                    {
                        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            contentType = header.Value;
                        else
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (HttpResponseMessage response = client.Send(request))
                    {
                        reply.status = (long)response.StatusCode;
                        reply.statusText = response.ReasonPhrase;
                        AddHeaders(reply, response.Headers);
                        AddHeaders(reply, response.Content.Headers);
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            response.Content.ReadAsStream().CopyTo(buffer);
                            reply.body = buffer.ToArray();
                        }
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is IOException)
            {
                reply.transportError = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            catch (Exception e) when (e is InvalidOperationException || e is UriFormatException || e is ArgumentException)
            {
                reply.transportError = "Malformed URL";
            }
            return reply;
        }

        private static void AddHeaders(WebReply reply, HttpHeaders headers)
        {
            foreach (KeyValuePair<string, HeaderStringValues> header in headers.NonValidated)
                reply.headers.Add(new KeyValuePair<string, string>(header.Key, header.Value.ToString()));
        }

        /// <summary>The file a file:// address or a plain rooted path names, else null.</summary>
        private static string LocalPath(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return Uri.UnescapeDataString(url.Substring("file://".Length));
            if (Path.IsPathRooted(url) && !url.Contains("://"))
                return url;
            return null;
        }

        private static WebReply ReadFile(string path)
        {
            WebReply reply = new WebReply();
            if (File.Exists(path))
            {
                reply.status = 200;
                reply.body = File.ReadAllBytes(path);
            }
            else
            {
                reply.transportError = "Cannot connect to destination host";
            }
            return reply;
        }
    }
}
