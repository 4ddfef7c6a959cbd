// Stand-in for Unity's engine API (Time, Application, Debug, Input, Screen, PlayerPrefs, Random),
// written from the game's callers. Input and Screen are set by the host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount => World.frame;
		public static float timeScale { get; set; } = 1;
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; timeScale = 1; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static int levelCount => World.scenes.Count;
		public static int targetFrameRate { get; set; } = -1;
		public static void LoadLevel(string name) => World.LoadLevel(name, false);
		public static void LoadLevel(int index) => World.LoadLevel(index, false);
		/// <summary>NA2048_DATA_PATH when set, else ~/.na2048; the folder is created.</summary>
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("NA2048_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".na2048");
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception e)
		{
			var frame = e.StackTrace?.Split('\n')[0].Trim();
			LogError(e.GetType().Name + ": " + e.Message + (frame != null ? " (" + frame + ")" : ""));
		}
		/// <summary>
		/// The context argument is dropped here, whereas in Unity it picks the object the Editor
		/// highlights for the message.
		/// </summary>
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message, Object context) => LogError(message);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		public static Touch[] touches => (Touch[])current.Clone();
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) => current[index];
		/// <summary>Host side: the touches of the coming frames (none when called without arguments).</summary>
		public static void SetTouches(params Touch[] t) => current = t ?? new Touch[0];
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only and report the real display, while here
		/// they are fixed numbers the host may set.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process and Save does nothing,
		/// whereas Unity's PlayerPrefs writes them to storage that outlasts the app.
		/// </summary>
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => store[key] = value;
		public static void SetFloat(string key, float value) => store[key] = value;
		public static void SetString(string key, string value) => store[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => store.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => store.ContainsKey(key);
		public static void DeleteKey(string key) => store.Remove(key);
		public static void DeleteAll() => store.Clear();
		public static void Save() { }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int seedValue;
		public static int seed { get => seedValue; set { seedValue = value; rng = new System.Random(value); } }
		public static float value => (float)rng.NextDouble();
		/// <summary>min inclusive, max inclusive (floats).</summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		/// <summary>min inclusive, max exclusive; min when max &lt;= min.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
