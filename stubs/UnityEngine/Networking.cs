// Stand-in for Unity's web requests and scene loading: real HTTP through HttpClient, scenes built by the host (Host).
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        // empty when no answer came
        public string text = "";
    }

    public class UnityWebRequest
    {
        private static readonly HttpClient client = new HttpClient();
        private HttpRequestMessage message;
        private Task sending;
        public long responseCode;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public bool isDone => sending != null && sending.IsCompleted;
        public bool isHttpError => responseCode >= 400;

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest { message = new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(form.fields) } };
        public static UnityWebRequest Get(string uri) => new UnityWebRequest { message = new HttpRequestMessage(HttpMethod.Get, uri) };

        // sends at once
        public void SendWebRequest() => sending = Send();

        /// <summary>
        /// A failed connection is swallowed here: responseCode stays 0, text stays empty and
        /// isHttpError is false, with no isNetworkError as Unity has. Unity's SendWebRequest also
        /// returns an operation, while this one returns nothing.
        /// </summary>
        private async Task Send()
        {
            try
            {
                HttpResponseMessage response = await client.SendAsync(message);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                responseCode = (long)response.StatusCode;
            }
            catch (HttpRequestException)
            {
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // at the next frame
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}
