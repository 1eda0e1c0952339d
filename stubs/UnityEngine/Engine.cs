// Stand-in for the game engine's player loop: scenes, Awake/Start/Update/LateUpdate/OnGUI, messages,
// Invoke and coroutines on simulated time, Destroy at the end of the frame, scene loading. The host
// program (example/) registers scenes and Resources, sets the devices and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where what a player would see or hear goes, one line at a time.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		public static bool QuitRequested;
		public static string LoadedScene;

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<GameObject> createdThisFrame = new List<GameObject>();
		internal static bool loading, buildingAsset;
		static string levelToLoad;
		static Dictionary<string, DateTime> files;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal class Pending
		{
			public MonoBehaviour target; public string method; public double due; public float repeat;
			public Pending(MonoBehaviour t, string m, double d, float r) { target = t; method = m; due = d; repeat = r; }
		}

		internal static void Say(string line)
		{
			if (!loading) Output(line);
		}

		/// <summary>Builds prefabs and other assets: objects made here are not in any scene.</summary>
		public static T Asset<T>(Func<T> build)
		{
			buildingAsset = true;
			try { return build(); } finally { buildingAsset = false; }
		}

		/// <summary>The object of that name in the scene, an active one first.</summary>
		public static GameObject Named(string name) => live.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

		/// <summary>One object's state, as `show` prints it.</summary>
		public static string Describe(GameObject go) =>
			$"{go.name}: {(go.activeInHierarchy ? "shown" : "hidden")}, tag {go.tag}, position {go.transform.position}, rotation {go.transform.eulerAngles}, scale {go.transform.localScale}"
			+ string.Concat(go.components.Skip(1).Select(c => "\n  " + (c.State ?? c.GetType().Name)));

		internal static IEnumerable<GameObject> Active() => live.Where(g => g.activeInHierarchy).ToList();

		/// <summary>Calls Awake on the components of an object and its children that are active and not yet awake.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || go.asset || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToList())
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void Created(GameObject go)
		{
			createdThisFrame.Add(go);
			Wake(go);
		}

		internal static GameObject Clone(GameObject src, Transform parent)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) go.transform.parent = parent;
			foreach (var c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, f.GetValue(c));
				copy.gameObject = go;
				copy.Cloned();
				go.components.Add(copy);
			}
			foreach (var child in src.transform.children) Clone(child.gameObject, go.transform);
			return go;
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		static bool Call(Component c, string name, object arg = null, bool withArg = false)
		{
			if (!(c is MonoBehaviour)) return false;
			var m = withArg ? Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0) : Find(c.GetType(), name, 0);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Output($"[error] {c.GetType().Name}.{name}: {e.InnerException}"); }
			return true;
		}

		/// <summary>SendMessage: calls the method on every script of the object.</summary>
		public static void Send(GameObject go, string method, object arg = null, bool requireReceiver = false)
		{
			bool received = false;
			foreach (var c in go.components.ToList()) received |= Call(c, method, arg, arg != null);
			if (!received && requireReceiver) Output($"[error] SendMessage {method} has no receiver on {go.name}");
		}

		internal static void Step(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) { routines.Remove(c); return; }
			c.waitFor = c.routine.Current;
			if (!routines.Contains(c)) routines.Add(c);
		}

		public static void LoadLevel(string name) => levelToLoad = name;

		/// <summary>Swaps in a scene at once, keeping DontDestroyOnLoad objects; the game's own loads wait for the end of the frame.</summary>
		public static void Load(string name)
		{
			levelToLoad = null;
			if (!Scenes.TryGetValue(name, out var build)) { Output($"[scene] {name} is missing"); return; }
			foreach (var go in live.Where(g => g.transform.parent == null && !g.keep).ToList()) Remove(go);
			loading = true;
			try { build(); } finally { loading = false; }
			LoadedScene = name;
			Output($"[scene] {name} loaded");
			foreach (var go in live.Where(g => g.transform.parent == null).ToList()) Wake(go);
		}

		static void Remove(GameObject go)
		{
			foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			live.Remove(go);
			invokes.RemoveAll(p => p.target.gameObject == go);
		}

		static IEnumerable<Component> Scripts() => Active().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed && c.gameObject.activeInHierarchy);
		/// <summary>Scripts that have had their Start: only they get Update, LateUpdate and OnGUI.</summary>
		static IEnumerable<Component> Running() => Scripts().Where(c => c.started);

		/// <summary>Runs one frame of DeltaTime seconds.</summary>
		public static void Frame()
		{
			Time.Advance();
			// A script whose object was hidden meanwhile gets its Start later, when it is shown.
			foreach (var c in Scripts().Where(c => c.awoken && !c.started).ToList())
				if (c.gameObject.activeInHierarchy) { c.started = true; c.Started(); Call(c, "Start"); }
			foreach (var c in Running()) c.Tick();
			foreach (var c in Running()) Call(c, "Update");
			foreach (var p in invokes.Where(p => p.due <= Time.now).OrderBy(p => p.due).ToList())
			{
				if (!invokes.Contains(p)) continue;
				if (p.repeat >= 0) p.due += Math.Max(p.repeat, Time.deltaTime); else invokes.Remove(p);
				if (!Call(p.target, p.method)) Output($"[error] Trying to Invoke method: {p.target.GetType().Name}.{p.method} couldn't be called.");
			}
			foreach (var c in routines.Where(c => c.waitFor == null).ToList()) Step(c);
			foreach (var c in Running()) Call(c, "LateUpdate");
			foreach (var c in Running()) Call(c, "OnGUI");
			GUI.EndFrame();
			foreach (var c in routines.Where(c => c.waitFor is WaitForEndOfFrame).ToList()) Step(c);
			foreach (var o in destroyQueue.ToList())
			{
				if (o is GameObject go) { if (go) { Remove(go); Say("[gone] " + go.name); } }
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			foreach (var go in createdThisFrame.Where(g => g))
				Say($"[new] {go.name} at {go.transform.position}" + (go.transform.parent == null ? "" : " under " + go.transform.parent.name));
			createdThisFrame.Clear();
			ReportFiles();
			Input.EndFrame();
			if (levelToLoad != null) Load(levelToLoad);
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / Time.deltaTime); i < n && !QuitRequested; i++) Frame();
		}

		/// <summary>Prints the files that the game wrote beside its data folder since the last look.</summary>
		static void ReportFiles()
		{
			var dir = Path.GetDirectoryName(Application.dataPath);
			var now = Directory.GetFiles(dir).ToDictionary(f => f, File.GetLastWriteTimeUtc);
			if (files != null)
				foreach (var f in now.Where(f => !files.TryGetValue(f.Key, out var t) || t != f.Value))
					Output("[file] written " + Path.GetFullPath(f.Key));
			files = now;
		}

		/// <summary>Forgets every object, timer, preference and device setting: a fresh start.</summary>
		public static void Reset()
		{
			foreach (var go in live.ToList()) Remove(go);
			invokes.Clear(); routines.Clear(); destroyQueue.Clear(); createdThisFrame.Clear();
			Scenes.Clear(); Resources.Clear(); PlayerPrefs.prefs.Clear();
			levelToLoad = null; LoadedScene = null; QuitRequested = false; files = null;
			Time.Reset(); Input.Reset(); Screen.width = 1280; Screen.height = 720;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.systemLanguage = SystemLanguage.English;
			WebCamTexture.cameraCount = 2;
			Microphone.Source(null);
		}
	}
}
