// Stand-in for the Unity engine: web requests and timed waits for coroutines. A WWW makes a real HTTP
// GET when it is created and is done when the constructor returns.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

        public string text { get; } = "";
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                var response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
