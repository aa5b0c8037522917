// Stand-in for the Unity engine: application, screen, time, input, saved preferences, logging and WWW.
// The example sets Screen, Time and Input; what the game asks of the host is printed through Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Runtime.pendingLevel = name; }
		public static void OpenURL(string url) { Runtime.Print("open: " + url); }
		public static void Quit() { Runtime.quit = true; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Input
	{
		public static bool anyKey, mouseDown;
		public static Vector3 mousePosition;
		public static bool GetMouseButton(int button) { return mouseDown; }
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
	}

	public static class PlayerPrefs
	{
		// Keys are kept in a plain file (key, tab, I or S, tab, value) written on Save.
		public static string path = "PlayerPrefs.prefs";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys
		{
			get
			{
				if (keys == null)
					keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1] + p[2]) : new Dictionary<string, string>();
				return keys;
			}
		}

		public static void Reload() { keys = null; }
		public static int GetInt(string key) { string v; return Keys.TryGetValue(key, out v) && v[0] == 'I' ? int.Parse(v.Substring(1)) : 0; }
		public static bool HasKey(string key) { return Keys.ContainsKey(key); }
		public static string GetString(string key) { string v; return Keys.TryGetValue(key, out v) && v[0] == 'S' ? v.Substring(1) : ""; }
		public static void SetInt(string key, int value) { Keys[key] = "I" + value; }
		public static void SetString(string key, string value) { Keys[key] = "S" + value; }
		public static void DeleteKey(string key) { Keys.Remove(key); }
		public static void Save() { File.WriteAllLines(path, Keys.Select(k => k.Key + "\t" + k.Value[0] + "\t" + k.Value.Substring(1))); }
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Print(message == null ? "Null" : message.ToString()); }
		public static void LogException(Exception exception) { Runtime.Print("exception: " + exception.Message); }
	}

	// A real HTTP GET of the URL, through the machine's proxy setting (http_proxy).
	public class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "", error;
		public bool isDone = true;

		public WWW(string url)
		{
			try
			{
				var response = client.GetAsync(url).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
		}
	}
}
