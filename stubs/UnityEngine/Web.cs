// Stand-in for UnityEngine's WWW and WWWForm: a synchronous HTTP request, loopback only (engine stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error { get; }
        public string text { get; } = "";
        /// <summary>
        /// Unity's WWW reports false here until the download finishes; this stub never reports
        /// false.
        /// </summary>
        public bool isDone { get; } = true;

        public WWW(string url) : this(url, null) { }

        // GET, or POST the form; done by the time the constructor returns.
        public WWW(string url, WWWForm form)
        {
            try
            {
                var uri = new Uri(url);
                if (!uri.IsLoopback) { error = "Cannot resolve destination host (only loopback is reachable here)"; return; }
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using HttpResponseMessage response = client.Send(request);
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
