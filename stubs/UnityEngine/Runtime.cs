// Stand-in for the engine's runtime services (UnityEngine, UnityEngine.SceneManagement): prefs kept
// in memory for the run, time, the application, JSON, coroutine waits, downloads and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>The bundle id: set by the host from its settings.</summary>
        public static string identifier;
        /// <summary>There is no browser: every opened address is printed and kept here.</summary>
        public static List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class SerializeField : Attribute { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    /// <summary>A real HTTP GET, started at construction; it follows the machine's http_proxy.</summary>
    public class WWW
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        internal Task task;
        byte[] bytes;

        public WWW(string url) { task = Get(url); }

        async Task Get(string url)
        {
            try
            {
                var response = await client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) { error = e.Message; }
        }

        public bool isDone => task.IsCompleted;
        public string error { get; private set; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        /// <summary>Takes the width and height from the PNG header; there are no pixels to keep.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return;
            texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load takes effect at the end of the current frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = Engine.scenes[sceneBuildIndex].name;
    }
}
