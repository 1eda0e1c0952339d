// The player's part: reads the typed commands of JOBS.md, one a line, and turns them into pointer,
// touch and key input, device settings and frames on the engine stand-in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>A fresh start: registers the scenes and Resources and loads Main. The scripts start on
	/// the first command that runs frames, so device settings typed before it hold from the start.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Main");
	}

	/// <summary>Carries out one command; false once the game has quit or the player typed quit.</summary>
	public static bool Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		var name = string.Join(' ', words.Skip(1));
		float N(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		try
		{
			switch (words[0])
			{
				case "click": Widget(name, true, true); break;
				case "press": Widget(name, true, false); break;
				case "release": Widget(name, false, true); break;
				case "touch":
					bool moved = words.Length > 3 && words[^2..].All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
					var touched = Find(moved ? string.Join(' ', words[1..^2]) : name);
					float cx = Screen.width / 2, cy = Screen.height / 2;
					if (touched) Pointer(cx, cy, moved ? N(words.Length - 2) : cx, moved ? N(words.Length - 1) : cy, moved ? 10 : 0, touched);
					break;
				case "tap": Pointer(N(1), N(2), N(1), N(2), 0); break;
				case "drag": Pointer(N(1), N(2), N(3), N(4), 10); break;
				case "pinch": Pinch(N(1), N(2)); break;
				case "key": Input.Hold(name.ToLowerInvariant()); Engine.Frame(); break;
				case "send":
					var target = Find(string.Join(' ', words.Skip(1).SkipLast(1)));
					if (target) { Engine.Send(target, words[^1], null, true); Engine.Frame(); }
					break;
				case "color":
					var canvas = Find("Canvas");
					if (canvas) canvas.GetComponent<Drawing>().setColor(new Color(N(1), N(2), N(3)));
					break;
				case "mic": Microphone.Source(name); break;
				case "cameras": WebCamTexture.cameraCount = (int)N(1); break;
				case "screen": Screen.width = (int)N(1); Screen.height = (int)N(2); break;
				case "language": Application.systemLanguage = Enum.Parse<SystemLanguage>(name, true); break;
				case "platform": Application.platform = Enum.Parse<RuntimePlatform>(name, true); break;
				case "wait": Engine.Run(N(1)); break;
				case "show":
					var shown = Engine.Named(name);
					Engine.Output(shown ? Engine.Describe(shown) : $"no object named {name}");
					break;
				case "quit": return false;
				default: Engine.Output($"unknown command: {words[0]}"); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is IOException)
		{
			Engine.Output($"cannot do '{line}': {e.Message}");
		}
		return !Engine.QuitRequested;
	}

	/// <summary>An object that the player can see: active, by name.</summary>
	static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		if (!go) Engine.Output($"no object named {name} is shown");
		return go;
	}

	/// <summary>NGUI's press, release and click on a widget; the finger is on the buttons' corner of the screen.</summary>
	static void Widget(string name, bool down, bool up)
	{
		var go = Find(name);
		if (!go) return;
		if (down) { Input.Pointer(true, Screen.width - 10, Screen.height - 10); Engine.Send(go, "OnPress", true); Engine.Frame(); }
		if (!up) return;
		Input.Pointer(false, Screen.width - 10, Screen.height - 10);
		Engine.Send(go, "OnPress", false);
		if (down) Engine.Send(go, "OnClick");
		Engine.Frame();
	}

	/// <summary>Presses at the first point, moves to the second over the given frames, and lets go; a
	/// touched 3-D object (the engine's pointer ray) gets OnMouseDown and OnMouseUp.</summary>
	static void Pointer(float x1, float y1, float x2, float y2, int steps, GameObject touched = null)
	{
		Input.Pointer(true, x1, y1);
		if (touched) Engine.Send(touched, "OnMouseDown");
		Engine.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Input.Pointer(true, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
			Engine.Frame();
		}
		Input.Pointer(false, x2, y2);
		if (touched) Engine.Send(touched, "OnMouseUp");
		Engine.Frame();
	}

	/// <summary>Two fingers about the screen's centre, their distance going from d1 to d2 pixels.</summary>
	static void Pinch(float d1, float d2)
	{
		var centre = new Vector2(Screen.width / 2, Screen.height / 2);
		var last = new Vector2[0];
		for (int i = 0; i <= 10; i++)
		{
			var half = new Vector2((d1 + (d2 - d1) * i / 10) / 2, 0);
			var now = new[] { centre - half, centre + half };
			Input.touches = now.Select((p, f) => new UnityEngine.Touch { position = p, deltaPosition = i == 0 ? new Vector2(0, 0) : p - last[f] }).ToArray();
			last = now;
			Engine.Frame();
		}
		Input.touches = new UnityEngine.Touch[0];
		Engine.Frame();
	}
}
