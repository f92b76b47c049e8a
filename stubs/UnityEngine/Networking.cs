// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a form POST performed at once
// through the HTTP proxy named by UNITY_PROXY (default http://127.0.0.1:8080, where the server
// stand-in listens), so the addresses written in the game are never called from here. The whole
// URL, http or https, goes to the proxy in the request line, and the proxy answers it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequest : IDisposable
    {
        string url;
        Dictionary<string, string> fields;
        public bool isError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) => new UnityWebRequest { url = uri, fields = formFields };

        /// <summary>Sends the request and returns an operation that is already done; isError is
        /// true when no answer came.</summary>
        public AsyncOperation Send()
        {
            var proxy = new Uri(Environment.GetEnvironmentVariable("UNITY_PROXY") ?? "http://127.0.0.1:8080");
            try
            {
                using var client = new TcpClient(proxy.Host, proxy.Port) { ReceiveTimeout = 10000, SendTimeout = 10000 };
                var stream = client.GetStream();
                var body = new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result;
                stream.Write(Encoding.ASCII.GetBytes($"POST {url} HTTP/1.0\r\nHost: {new Uri(url).Authority}\r\n" +
                    $"Content-Type: application/x-www-form-urlencoded\r\nContent-Length: {body.Length}\r\n\r\n"));
                stream.Write(body);
                var answer = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                int head = answer.IndexOf("\r\n\r\n");
                if (!answer.StartsWith("HTTP/") || head < 0) throw new IOException("no answer");
                downloadHandler.text = answer.Substring(head + 4);
            }
            catch (Exception e) when (e is SocketException || e is IOException)
            {
                isError = true;
            }
            return new AsyncOperation { progress = 1, isDone = true };
        }

        /// <summary>Nothing native is held here, so there is nothing to release.</summary>
        public void Dispose() { }
    }
}
