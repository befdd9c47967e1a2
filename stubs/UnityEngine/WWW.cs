// Stand-in for the Unity engine's WWW: a real HTTP GET, or a POST with body and headers, waited on by a coroutine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url)
        {
            request = client.GetStringAsync(url);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var content = new ByteArrayContent(postData);
            var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            foreach (var h in headers)
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            request = Send(message);
        }

        static async Task<string> Send(HttpRequestMessage message)
        {
            using (var response = await client.SendAsync(message))
                return await response.Content.ReadAsStringAsync();
        }

        internal void Wait()
        {
            try { request.Wait(10000); }
            catch (AggregateException) { }
        }

        /// <summary>
        /// A failed or unfinished request reads as an empty string; Unity's WWW also reports
        /// failure through an error property, absent here.
        /// </summary>
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
    }
}
