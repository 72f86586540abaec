// Stand-in for UnityEngine.Networking (Unity engine): UnityWebRequest, its async operation, the
// upload/download handlers and UnityWebRequestTexture. SendWebRequest does the request at once
// through WebTransport (real HTTP to the local stand-in server), so the returned operation is
// already done.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> m_RequestHeaders = new List<KeyValuePair<string, string>>();
        private WebReply m_Reply;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value)
        {
            m_RequestHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Reply = WebTransport.Send(method, url, uploadHandler == null ? null : uploadHandler.data, m_RequestHeaders);
            if (downloadHandler != null && m_Reply.transportError == null)
                downloadHandler.ReceiveData(m_Reply.body);
            return new UnityWebRequestAsyncOperation { isDone = true, progress = 1f };
        }

        public bool isDone
        {
            get { return m_Reply != null; }
        }

        /// <summary>null on success; "Cannot connect to destination host" or "HTTP/1.1 404 Not Found" as Unity words them.</summary>
        public string error
        {
            get
            {
                if (m_Reply == null)
                    return null;
                if (m_Reply.transportError != null)
                    return m_Reply.transportError;
                if (m_Reply.status >= 400)
                    return "HTTP/1.1 " + m_Reply.status + " " + m_Reply.statusText;
                return null;
            }
        }

        /// <summary>The reply's headers (names looked up without regard to case), or null before a reply.</summary>
        public Dictionary<string, string> GetResponseHeaders()
        {
            if (m_Reply == null || m_Reply.transportError != null)
                return null;
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, string> header in m_Reply.headers)
                headers[header.Key] = header.Value;
            return headers;
        }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        internal virtual void ReceiveData(byte[] bytes)
        {
            data = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;

        internal override void ReceiveData(byte[] bytes)
        {
            base.ReceiveData(bytes);
            m_Texture = new Texture2D(2, 2);
        }

        /// <summary>The downloaded texture (a blank placeholder: images are not decoded), or null if nothing arrived.</summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture handler = www.downloadHandler as DownloadHandlerTexture;
            return handler == null ? null : handler.m_Texture;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() };
        }
    }
}
