// Stands in for the Unity engine (UnityEngine.dll): PlayerPrefs, Resources, TextAsset, WWW, Application, Debug, Time, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Kept in the JSON file the host names; saved on every Set.
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); }
		static Store store = new Store();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		public static int GetInt(string key) => store.ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) { store.ints[key] = value; Save(); }
		public static bool HasKey(string key) => store.ints.ContainsKey(key);
		static void Save()
		{
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public sealed class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static void Clear() { assets.Clear(); loaded.Clear(); }

		// An asset the host registered under that path, else a file under the game's Resources folder beside the build.
		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out var a)) return a;
			if (loaded.TryGetValue(path, out a) && a) return a;
			string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (var ext in new[] { ".txt", ".json", ".png" })
			{
				if (!File.Exists(baseName + ext)) continue;
				if (ext == ".png")
				{
					var tex = new Texture2D(2, 2) { name = Path.GetFileName(path) };
					tex.LoadImage(File.ReadAllBytes(baseName + ext));
					a = tex;
				}
				else a = new TextAsset(File.ReadAllText(baseName + ext)) { name = Path.GetFileName(path) };
				return loaded[path] = a;
			}
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static void UnloadAsset(Object asset)
		{
			foreach (var kv in loaded) if (ReferenceEquals(kv.Value, asset)) { loaded.Remove(kv.Key); break; }
		}
		public static void UnloadUnusedAssets() { }
	}

	// A real HTTP GET / POST in the background.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> pending = new List<Task>();
		volatile bool done;
		byte[] data = new byte[0];
		string err;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				req.Content = new ByteArrayContent(postData);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			var task = Task.Run(async () =>
			{
				try
				{
					using var resp = await client.SendAsync(req);
					data = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
				catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
				finally { done = true; }
			});
			lock (pending) pending.Add(task);
		}

		public bool isDone => done;
		public byte[] bytes => data;
		public string text => Encoding.UTF8.GetString(data);
		public string error => done ? err : null;
		public void Dispose() { }
		public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(data);

		// While a request is under way a frame lasts its step in real time, as on a device.
		internal static void Pace()
		{
			Task[] waiting;
			lock (pending) { pending.RemoveAll(t => t.IsCompleted); waiting = pending.ToArray(); }
			if (waiting.Length > 0) Task.WaitAll(waiting, TimeSpan.FromSeconds(Host.Step));
		}
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, WP8Player = 20 }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string persistentDataPath { get; internal set; } = "";
		// At the end of the frame: every object not kept by DontDestroyOnLoad goes, then the scene of that index is built.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void Quit() => Host.QuitRequested = true;
		public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
	}

	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log(object message) => Host.Output?.Invoke(message?.ToString() ?? "Null");
		public static void LogError(object message) => Host.Output?.Invoke("Error: " + (message?.ToString() ?? "Null"));
	}

	// One simulated clock advanced by the host's fixed step.
	public static class Time
	{
		public static float deltaTime => Host.Step;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.time;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static int sleepTimeout { get; set; }
	}
}
