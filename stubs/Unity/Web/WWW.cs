// Stand-in for UnityEngine.WWW (Unity engine, the old web class): the request is done in the
// constructor through WebTransport, so it is done at once. Response header names are upper-case,
// as Unity's Android player gives them (e.g. "DATE").
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly WebReply m_Reply;

        public WWW(string url)
        {
            m_Reply = WebTransport.Send("GET", url, null, new List<KeyValuePair<string, string>>());
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public byte[] bytes
        {
            get { return m_Reply.body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Reply.body); }
        }

        /// <summary>null on success; "404 Not Found" or "Cannot connect to destination host" as Unity words them.</summary>
        public string error
        {
            get
            {
                if (m_Reply.transportError != null)
                    return m_Reply.transportError;
                if (m_Reply.status >= 400)
                    return m_Reply.status + " " + m_Reply.statusText;
                return null;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> header in m_Reply.headers)
                    headers[header.Key.ToUpperInvariant()] = header.Value;
                return headers;
            }
        }

        public void Dispose()
        {
        }
    }
}
