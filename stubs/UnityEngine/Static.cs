// Stand-in for the game engine's static services: Input, Screen, Time, Application, PlayerPrefs (in
// memory), Resources, Debug and Random. The host program sets the pointer, touches, keys, screen,
// language and platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape, Home, Menu, F1 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Korean, Japanese, Chinese, French, German, Spanish, Unknown }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		static bool held, wasHeld;
		static HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();

		/// <summary>Sets the primary pointer (mouse or first finger) for the next frame.</summary>
		public static void Pointer(bool down, float x, float y) { held = down; mousePosition = new Vector3(x, y, 0); }
		/// <summary>Holds these keys (by name: up, escape, home, menu, f1) for the next frame.</summary>
		public static void Hold(params string[] names) => keys = new HashSet<string>(names);

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !lastKeys.Contains(key.ToString().ToLower());

		internal static void EndFrame() { wasHeld = held; lastKeys = keys; keys = new HashSet<string>(); }
		internal static void Reset() { held = wasHeld = false; keys.Clear(); lastKeys.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class Time
	{
		/// <summary>Each frame lasts this long, in simulated seconds.</summary>
		public const float deltaTime = 0.02f;
		internal static double now;
		public static float realtimeSinceStartup => (float)now;
		internal static void Advance() => now += deltaTime;
		internal static void Reset() => now = 0;
	}

	public class AsyncOperation { }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		static string data;

		/// <summary>The game's data folder; the host may point it elsewhere.</summary>
		public static string dataPath
		{
			get { var d = data ?? Path.Combine(AppContext.BaseDirectory, "app", "Data"); Directory.CreateDirectory(d); return d; }
			set => data = value;
		}
		public static string persistentDataPath => dataPath;

		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadLevel(name); return new AsyncOperation(); }
		public static void Quit() { Engine.Say("[app] quit"); Engine.QuitRequested = true; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? v : "";
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	public static class Resources
	{
		/// <summary>What the host registered under that name, else a text file in the Resources folder beside the program.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (Engine.Resources.TryGetValue(path, out var o)) return o as T;
			var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			if (typeof(T) == typeof(TextAsset) && file != null) return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Say("[log] " + message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>From min up to but not including max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
