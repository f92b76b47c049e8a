// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): a form POST performed at once
// through the HTTP proxy named by UNITY_PROXY (default http://127.0.0.1:8080, where the server
// stand-in listens), so the addresses written in the game are never called from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequest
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
            var proxy = new WebProxy(Environment.GetEnvironmentVariable("UNITY_PROXY") ?? "http://127.0.0.1:8080");
            using (var client = new HttpClient(new HttpClientHandler { Proxy = proxy, UseProxy = true }) { Timeout = TimeSpan.FromSeconds(10) })
            {
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(fields) };
                    using var reader = new StreamReader(client.Send(request).Content.ReadAsStream());
                    downloadHandler.text = reader.ReadToEnd();
                }
                catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
                {
                    isError = true;
                }
            }
            return new AsyncOperation { progress = 1, isDone = true };
        }
    }
}
