// Stand-in for the game engine's built-in components and assets: Camera, Renderer, Material, Animator,
// Animation, AudioSource, AudioClip, ParticleEmitter, GUITexture, GUI, Texture2D, TextAsset. There is no
// renderer or sound device: each one keeps its state and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	/// <summary>
	/// The type argument is ignored, so adding a component does not add the components it requires,
	/// unlike Unity, which adds them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool isOrthoGraphic;
		Rect viewport = new Rect(0, 0, 1, 1);
		int mask = -1;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

		public Rect rect
		{
			get => viewport;
			set { if (value != viewport) Engine.Say($"[camera] {name} viewport {value}"); viewport = value; }
		}

		public int cullingMask
		{
			get => mask;
			set { if (value != mask) Engine.Say($"[camera] {name} draws {(value == 0 ? "nothing" : "layers mask " + value)}"); mask = value; }
		}

		/// <summary>Projects a world point to pixels, y up, through this camera's viewport.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var l = transform.InverseTransformPoint(p);
			float aspect = viewport.width * Screen.width / (viewport.height * Screen.height);
			float h = isOrthoGraphic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360) * l.z;
			float nx = l.x / (h * aspect), ny = l.y / h;
			return new Vector3((viewport.x + (nx + 1) / 2 * viewport.width) * Screen.width, (viewport.y + (ny + 1) / 2 * viewport.height) * Screen.height, l.z);
		}

		internal override string State => $"camera fov {fieldOfView:0.##}, size {orthographicSize:0.###}, viewport {viewport}, mask {mask}";
	}

	public class Material
	{
		internal string owner;
		Color tint = Color.white;
		Texture texture;
		public Color color
		{
			get => tint;
			set { tint = value; Engine.Say($"[render] {owner} colour {value}"); }
		}
		public Texture mainTexture
		{
			get => texture;
			set { texture = value; Engine.Say($"[render] {owner} shows {value?.name}"); }
		}
		public override string ToString() => $"colour {tint}, texture {texture?.Describe()}";
	}

	public class Renderer : Component
	{
		bool shown = true;
		int lightmap;
		Material mat;
		public Material material => mat ??= new Material { owner = name };
		public bool enabled
		{
			get => shown;
			set { if (value != shown) Engine.Say($"[render] {name} {(value ? "drawn" : "not drawn")}"); shown = value; }
		}
		public int lightmapIndex
		{
			get => lightmap;
			set { if (value != lightmap) Engine.Say($"[render] {name} lightmap {value}"); lightmap = value; }
		}
		internal override void Cloned() { mat = null; }
		internal override string State => $"renderer {(shown ? "drawn" : "not drawn")}, lightmap {lightmap}, {material}";
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetInteger(string name, int value) => Set(name, value);
		public void SetBool(string name, bool value) => Set(name, value);
		/// <summary>
		/// The trigger is only printed, not stored, unlike Unity's Animator, which keeps it set
		/// until a transition uses it.
		/// </summary>
		public void SetTrigger(string name) => Engine.Say($"[anim] {this.name} {name} triggered");
		void Set(string key, object value)
		{
			// Any parameter name is accepted and stored, whereas Unity warns and sets nothing when
			// the controller has no parameter of that name.
			if (values.TryGetValue(key, out var old) && old.Equals(value)) return;
			values[key] = value;
			Engine.Say($"[anim] {name} {key} = {value}");
		}
		public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
		internal override void Cloned() { values = new Dictionary<string, object>(values); }
		internal override string State => "animator " + string.Join(", ", values.Select(v => $"{v.Key} {v.Value}"));
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time;
		internal bool playing;
	}

	/// <summary>Legacy clip player: named clips, one playing at a time; the default clip plays when its object starts.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> clips = new List<AnimationState>();
		public string clip;
		public void Add(string clip) => clips.Add(new AnimationState { name = clip });
		public bool Play(string clip)
		{
			// Every clip's time is reset, including one that is already playing. Unity does not
			// rewind a clip that Play finds already playing.
			foreach (var s in clips) { s.playing = s.name == clip; s.time = 0; }
			Engine.Say($"[anim] {name} plays clip {clip}");
			return clips.Any(s => s.playing);
		}
		public void Rewind() { foreach (var s in clips) s.time = 0; }
		public IEnumerator GetEnumerator() => clips.GetEnumerator();
		internal override void Started() { if (clip != null) Play(clip); }
		internal override void Tick() { foreach (var s in clips.Where(s => s.playing)) s.time += Time.deltaTime * s.speed; }
		internal override void Cloned() { clips = clips.Select(s => new AnimationState { name = s.name }).ToList(); }
		internal override string State => "animation " + string.Join(", ", clips.Where(s => s.playing).Select(s => $"{s.name} at {s.time:0.##} s, speed {s.speed}"));
	}

	public class AudioClip : Object
	{
		internal float[] data = new float[0];
		public int frequency;
		public int samples => data.Length;
		public AudioClip(string name) { this.name = name; }

		/// <summary>Copies samples from offsetSamples on, wrapping round the clip.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				data[i] = samples == 0 ? 0 : this.data[((offsetSamples + i) % samples + samples) % samples];
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		AudioClip played;
		bool muted;
		public bool mute
		{
			get => muted;
			set { if (value != muted) Engine.Say($"[sound] {name} {(value ? "muted" : "unmuted")}"); muted = value; }
		}
		public void Play() => PlayOneShot(clip);
		public void PlayOneShot(AudioClip c) { played = c; Engine.Say($"[sound] {name} plays {c?.name}"); }
		public void Stop() => Engine.Say($"[sound] {name} stops {clip?.name}");
		internal override string State => $"audio {clip?.name}, last played {played?.name}{(muted ? ", muted" : "")}";
	}

	public class ParticleEmitter : Component
	{
		bool on;
		public bool emit
		{
			get => on;
			set { if (value != on) Engine.Say($"[fx] {name} {(value ? "emits" : "stops emitting")}"); on = value; }
		}
		internal override string State => "emitter " + (on ? "on" : "off");
	}

	public class GUITexture : Behaviour
	{
		Texture tex;
		public Rect pixelInset;
		public Texture texture
		{
			get => tex;
			set { tex = value; Engine.Say($"[gui] {name} shows {value?.Describe()}"); }
		}
		internal override string State => $"gui texture {tex?.Describe()}, inset {pixelInset}";
	}

	/// <summary>Immediate-mode labels: a label drawn or no longer drawn in a frame is printed.</summary>
	public static class GUI
	{
		static Dictionary<Rect, string> drawn = new Dictionary<Rect, string>(), last = new Dictionary<Rect, string>();
		public static void Label(Rect position, string text) => drawn[position] = text;
		internal static void EndFrame()
		{
			foreach (var l in drawn.Where(l => !last.ContainsKey(l.Key))) Engine.Say($"[gui] label shown at {l.Key}: {l.Value}");
			foreach (var l in last.Where(l => !drawn.ContainsKey(l.Key))) Engine.Say($"[gui] label hidden at {l.Key}");
			last = drawn;
			drawn = new Dictionary<Rect, string>();
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		internal virtual string Describe() => $"{name} {width}x{height}";
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Keeps its pixels, y up; outside the texture, coordinates repeat as with the engine's default wrap mode.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;

		/// <summary>A new texture is plain white.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
			Array.Fill(pixels, Color.white);
		}

		int Index(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
		/// <summary>There is no graphics card: the pixels are what is shown.</summary>
		public void Apply() { }

		internal Texture2D Copy() => new Texture2D(width, height) { name = name + "(Clone)", pixels = (Color[])pixels.Clone() };

		public byte[] EncodeToPNG()
		{
			var png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var c = GetPixel(x, height - 1 - y);
					png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
				}
			return png.Save(null);
		}
		static byte Byte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255);

		/// <summary>Replaces size and pixels with those of a PNG file's bytes.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG is read here and true is always returned, whereas Unity also reads JPG and
			// returns false for data it cannot load.
			var png = Png.Open(data, (IChunkVisitor)null);
			width = png.Width; height = png.Height; pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					var p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}

		/// <summary>How many pixels are not plain white, so that paint shows in `show`.</summary>
		internal override string Describe() => base.Describe() + $", {pixels.Count(c => c.r < 1 || c.g < 1 || c.b < 1)} painted pixels";
	}
}
