// Runs the example program's session in-process, as a fresh start of the app, and keeps what it printed.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Session
{
	public readonly List<string> Lines = new List<string>();

	/// <summary>Settings typed before the first frame hold from the start.</summary>
	public Session(params string[] settings)
	{
		Engine.Output = Lines.Add;
		DinoTex.DinoName = "Rex";
		BrushCam.CK_Touch = true;
		Player.Start();
		Application.dataPath = Path.Combine(Path.GetTempPath(), "dino-tests", "Data");
		Do(settings);
	}

	/// <summary>Runs commands; Lines then holds what they printed.</summary>
	public Session Do(params string[] commands)
	{
		Lines.Clear();
		foreach (var c in commands) Player.Do(c);
		return this;
	}

	public bool Saw(string text) => Lines.Any(l => l.Contains(text));
	public static GameObject Obj(string name) => Engine.Named(name);
	public static T Get<T>(string name) where T : class => Engine.Named(name).GetComponent<T>();
	public static int Ani(string name, string key = "Ani") => Get<Animator>(name).GetInteger(key);
}
