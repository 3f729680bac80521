// Stand-in for UnityEngine.Networking.UnityWebRequest and WWWForm: real HTTP through one shared
// HttpClient; Send's operation is done once the call finishes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request here times out after ten seconds, unlike Unity, where a request has no
        /// timeout unless timeout is set.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly string url;
        private readonly WWWForm form;

        private UnityWebRequest(string url, WWWForm form)
        {
            this.url = url;
            this.form = form;
        }

        public string error { get; private set; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string url, WWWForm form) => new UnityWebRequest(url, form);

        public AsyncOperation Send()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                operation.progress = 1f;
                operation.isDone = true;
            });
            return operation;
        }

        /// <summary>
        /// This does nothing here, unlike Unity, where Dispose frees the request's resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
