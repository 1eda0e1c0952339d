// The engine's part: builds each scene's objects when it loads, and registers the Resources.
// Art is blank: textures plain white, clips and prefabs empty and named as their field or resource.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Register must run before any scene builder, because the builders read skins, burp, star and the
/// FX_Fart resource that Register fills. Each builder runs only when the engine loads its scene by
/// name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Dinos and SkinFields are paired by position through Zip, so their orders must match: Tricera
	/// goes with Tri and Parasaur with Pra. Each name here must also be a public field on Root,
	/// RootC and Drawing and a member of DPose.Dinosaur, because the builders look them up by
	/// reflection and Enum.Parse.
	/// </summary>
	public static readonly string[] Dinos = { "Rex", "Tricera", "Spino", "Stego", "Brachio", "Parasaur" };
	static readonly string[] SkinFields = { "Rex", "Tri", "Spi", "Ste", "Bra", "Pra" };
	/// <summary>
	/// Keyed by dino name. The same Texture2D objects go into the DinoTex fields ending in T and
	/// onto the Body renderers of Main and Cam.
	/// </summary>
	static Dictionary<string, Texture2D> skins;
	/// <summary>
	/// Kept out of Engine.Resources, so only the prefab fields of Burp and EF_Star reach them.
	/// </summary>
	static GameObject burp, star;

	public static void Register()
	{
		// Rex pairs with Rex and gets a white 512×512 texture named RexT; Tricera gets TriT.
		skins = Dinos.Zip(SkinFields).ToDictionary(d => d.First, d => White(d.Second + "T", 512));
		// For each pair the factory fills two public fields: Tri fills TriT with the shared skin
		// and TriTexture with a fresh white texture. GetField returns null for a missing field, so
		// SetValue then throws.
		Engine.Resources["DinoTex"] = Engine.Asset(() =>
		{
			var go = new GameObject("DinoTex") { tag = "DinoTex" };
			var tex = go.AddComponent<DinoTex>();
			foreach (var (dino, field) in Dinos.Zip(SkinFields))
			{
				typeof(DinoTex).GetField(field + "T").SetValue(tex, skins[dino]);
				typeof(DinoTex).GetField(field + "Texture").SetValue(tex, White(field + "Texture", 512));
			}
			return go;
		});
		// Each foreach iteration has its own name variable, so each factory makes an object with
		// its own name.
		foreach (var name in new[] { "OpenIABEventManager", "FX_Bomb", "FX_Ground", "FX_Fart" })
			Engine.Resources[name] = Engine.Asset(() => new GameObject(name));
		((GameObject)Engine.Resources["OpenIABEventManager"]).AddComponent<OpenIABEventManager>();
		burp = Engine.Asset(() => new GameObject("FX_Burp"));
		star = Engine.Asset(() => new GameObject("FX_Star"));
		// The two sounds are plain clips, stored without Engine.Asset.
		foreach (var name in new[] { "S_Bomb", "S_BombAB" }) Engine.Resources[name] = new AudioClip(name);
		// Face textures keyed by dino name plus F, such as RexF.
		foreach (var dino in Dinos) Engine.Resources[dino + "F"] = White(dino + "F", 512);
		// The builders are stored here, not called; the engine runs one when its scene loads, as
		// Player.Start does with Main.
		Engine.Scenes["Main"] = MainScene;
		Engine.Scenes["Cam"] = CamScene;
		Engine.Scenes["Drawing"] = DrawingScene;
	}

	static Texture2D White(string name, int size) => new Texture2D(size, size) { name = name };

	/// <summary>
	/// An object built with active false stays hidden from GameObject.Find, which Player's Find
	/// uses, until something activates it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		var go = new GameObject(name) { tag = tag };
		go.SetActive(active);
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Obj<T>(string name, GameObject parent = null) where T : Component, new()
	{
		var go = Obj(name, parent);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>Fills a script's clip and texture fields with blank assets named as the field.</summary>
	static T Art<T>(T script, Func<string, int> textureSize = null)
	{
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(script, White(f.Name, textureSize(f.Name)));
		return script;
	}

	/// <summary>
	/// Sets a public field by name; Set with "Rex" on Root fills Root.Rex. A missing field makes
	/// GetField return null and the call throw.
	/// </summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

	/// <summary>
	/// onPress picks the OnPress trigger, used by the Slider and the camera arrows; otherwise the
	/// trigger is OnClick. Player's press command sends only OnPress true, while click also sends
	/// OnPress false and OnClick.
	/// </summary>
	static GameObject Action(string button, GameObject target, string action, GameObject parent = null, bool onPress = false)
	{
		var b = Obj<GoAction>(button, parent).GetComponent<GoAction>();
		b.Target = target; b.ActionName = action;
		b.trigger = onPress ? GoAction.Trigger.OnPress : GoAction.Trigger.OnClick;
		return b.gameObject;
	}

	/// <summary>
	/// GoAni buttons get only an action name: no target and no parent.
	/// </summary>
	static GameObject Ani(string button, string action)
	{
		var b = Obj<GoAni>(button);
		b.GetComponent<GoAni>().ActionName = action;
		return b;
	}

	static GameObject Camera(string name, GameObject parent = null, string tag = "Untagged")
	{
		var go = Obj(name, parent, tag);
		go.AddComponent<Camera>();
		return go;
	}

	/// <summary>
	/// UILabel prints only on a change, so the default empty text is set silently.
	/// </summary>
	static GameObject Label(string name, GameObject parent = null, string text = "")
	{
		var go = Obj<UILabel>(name, parent);
		go.GetComponent<UILabel>().text = text;
		return go;
	}

	static void MainScene()
	{
		// The Root script's dino fields are filled by Set in the loop below.
		var root = Obj<Root>("Root");
		root.AddComponent<MicControl>(); root.AddComponent<Animator>(); root.AddComponent<AudioSource>(); root.AddComponent<FpsCounter>();
		foreach (var name in Dinos)
		{
			// All six carry the Dino tag, but only Rex starts active.
			var dino = Obj(name, null, "Dino", name == "Rex");
			Art(dino.AddComponent<Dino>()); dino.AddComponent<Animator>(); dino.AddComponent<AudioSource>();
			Obj<Burp>("Bip Head", dino).GetComponent<Burp>().prefab = burp;
			Obj<Fart>("Bip Pelvis", dino).GetComponent<Fart>().prefab = (GameObject)Engine.Resources["FX_Fart"];
			Obj<Tail>("Bip Tail", dino);
			Obj<mDN>("Bip Mouth", dino).AddComponent<Animator>();
			Obj<EF_Star>("Star", dino).GetComponent<EF_Star>().prefab = star;
			// Renderer.material is made on first use with Body as its owner, so the skin
			// assignment prints under that name.
			Obj<Renderer>("Body", dino).renderer.material.mainTexture = skins[name];
			Set(root.GetComponent<Root>(), name, dino);
		}
		var target = Obj<Target>("Target");
		target.AddComponent<Animator>();
		var targetX = Obj("TargetX", target);
		var camera = Camera("Main Camera", null, "MainCamera");
		var follow = camera.AddComponent<Follow>();
		follow.targetX = targetX; follow.targetY = target;

		var exit = Obj("BD_Exit");
		Label("L_Exit", exit);
		var cancel = Obj<BT_Cancel>("BT_Cancel", exit);
		cancel.GetComponent<BT_Cancel>().Board = exit;
		foreach (var button in new[] { cancel, Obj<BT_Exit>("BT_Exit", exit) }) button.AddComponent<AudioSource>().clip = new AudioClip("Click");

		Obj<Meat>("Meat").AddComponent<Animator>();
		Obj<Plant>("Plant").AddComponent<Animator>();
		Obj<Panel>("PlantA").AddComponent<Animator>();
		Obj<Butter>("Butter").AddComponent<Animator>();
		Obj<AudioSource>("Terrain").audio.clip = new AudioClip("Ambience");
		Obj<Renderer>("Land");
		// Leaf1 to Leaf3 step 6 along x and 35 back along z: (-6, 0, 30), (0, 0, -5) and (6, 0,
		// -40).
		for (int i = 0; i < 3; i++)
		{
			var leaf = Obj("Leaf" + (i + 1), null, "Leaf");
			leaf.AddComponent<Renderer>(); leaf.AddComponent<BillboardLaub>();
			leaf.transform.position = new Vector3(i * 6 - 6, 0, 30 - i * 35);
		}
		foreach (var name in new[] { "P_Button", "P_Mic", "P_AR", "P_Cam", "BT_DinoG", "Ball", "LightMain", "LightSub" })
			Obj<Animator>(name);
		Obj<UISprite>("BT_Dino");

		var picker = Obj("BD_Dino");
		foreach (var name in new[] { "L_Tyranno", "L_Tricera", "L_Stego", "L_Spino", "L_Brachio", "L_Parasaur" }) Label(name, picker);
		// Every dino but the first, Rex, gets a Lock object tagged Lock: Lock_Tricera through
		// Lock_Parasaur.
		foreach (var dino in Dinos.Skip(1)) Obj("Lock_" + dino, picker, "Lock");
		// BT_Dino00 to BT_Dino05 call Dino00 to Dino05 on Root.
		for (int i = 0; i < 6; i++) Action("BT_Dino0" + i, root, "Dino0" + i, picker);
		Action("BT_changeDinoBack", root, "changeDinoBack", picker);
		Action("BT_DinoStore", root, "DinoStore", picker);

		var payment = Obj<UIPanel>("P_Payment");
		Action("BT_ExitStore", root, "ExitStore", payment);
		Label("L_MIC", null, "ON");

		var uiCam = Camera("UICam");
		uiCam.AddComponent<UICam>();
		uiCam.camera.isOrthoGraphic = true; uiCam.camera.orthographicSize = 1; uiCam.camera.cullingMask = 256;
		Obj("P_BT_L", uiCam); Obj("P_BT_R", uiCam);
		var viewport = Camera("ViewportCamera").AddComponent<UIViewport>();
		viewport.sourceCamera = uiCam.camera;
		viewport.topLeft = Obj("VP_TopLeft", uiCam).transform;
		viewport.bottomRight = Obj("VP_BottomRight", uiCam).transform;
		// Projected through UICam's WorldToScreenPoint with UICam at the origin, y 0.8 lands at
		// 0.9 of the screen height and -0.8 at 0.1. x is divided by the aspect first: on
		// 1920×1080, 0.6 / 1.78 ≈ 0.34 lands at about 0.67 of the width and -0.6 at about 0.33.
		viewport.topLeft.localPosition = new Vector3(-0.6f, 0.8f, 1);
		viewport.bottomRight.localPosition = new Vector3(0.6f, -0.8f, 1);

		foreach (var action in new[] { "Eat", "Plant", "Fart", "Butter", "Roar", "Wander", "Run", "Death", "Cam", "Mic", "GoCam", "Draw", "GoStore", "changeDinoOn" })
			Action("BT_" + action, root, action);
		Action("Slider", target, "ClickS", null, true);
		// The arrows use the OnPress trigger and CamReset the click trigger; all of them target
		// the Main Camera object.
		foreach (var action in new[] { "CamUP", "CamDN", "CamLD", "CamRD" }) Action("BT_" + action, camera, action, null, true);
		Action("BT_CamReset", camera, "CamReset");
		foreach (var action in new[] { "LegLeft", "LegRight", "AROn", "AROff" }) Ani("BT_" + action, action);
	}

	/// <summary>
	/// Unlike Main, every dino here starts inactive under DinoModel, and the camera arrows and
	/// CamReset target DinoModel rather than a camera.
	/// </summary>
	static void CamScene()
	{
		var root = Obj<RootC>("Root");
		root.AddComponent<AudioSource>();
		Art(root.GetComponent<RootC>());
		var model = Obj<DinoTrans>("DinoModel");
		foreach (var name in Dinos)
		{
			var dino = Obj(name, model, "Dino", false);
			// Art fills DinoC's clip fields with no size function passed; Head, Pelvis and
			// EF_Farting are then wired by hand.
			var script = Art(dino.AddComponent<DinoC>());
			script.Head = Obj("Bip Head", dino);
			script.Pelvis = Obj("Bip Pelvis", dino);
			script.EF_Farting = Obj<ParticleEmitter>("EF_Farting", script.Pelvis);
			var clips = dino.AddComponent<Animation>();
			foreach (var clip in new[] { "Idle", "Walk", "Run", "Roar", "Bite", "Fart" }) clips.Add(clip);
			clips.clip = "Idle";
			dino.AddComponent<AudioSource>();
			Obj<Renderer>("Body", dino).renderer.material.mainTexture = skins[name];
			Set(root.GetComponent<RootC>(), name, dino);
			// Enum.Parse is case-sensitive here, so DPose.Dinosaur needs members spelled exactly
			// as in Dinos, or loading throws ArgumentException.
			Obj<DPose>("Pose_" + name).GetComponent<DPose>().dino = Enum.Parse<DPose.Dinosaur>(name);
		}
		Camera("UICam").camera.cullingMask = 256;
		var shadow = Obj("Shadow");
		// Action returns the button object, so L_Shadow becomes a child of BT_Shadow; it starts
		// reading OFF, just as L_Front starts reading REAR.
		Label("L_Shadow", Action("BT_Shadow", root, "GoShadow"), "OFF");
		var webTexture = Obj<DeviceCam>("WebTexture");
		webTexture.AddComponent<Renderer>();
		webTexture.GetComponent<DeviceCam>().Shadow = shadow;
		Label("L_Front", Action("BT_Front", webTexture, "GoFront"), "REAR");
		// S_Play is a child of BT_Play, a GoAni button whose action is Pause.
		Obj<UISprite>("S_Play", Ani("BT_Play", "Pause")).GetComponent<UISprite>().spriteName = "BT_PA";
		Obj<Animator>("P_Button"); Obj<Animator>("P_AR");
		// Each clip gets a root-level label and a GoAni button named after it, such as L_Run and
		// BT_Run.
		foreach (var clip in new[] { "Idle", "Walk", "Run", "Roar", "Bite", "Fart" })
		{
			Label("L_" + clip);
			Ani("BT_" + clip, clip);
		}
		var exit = Obj("BD_Exit");
		Label("L_Exit", exit);
		Action("BT_MenuOff", model, "MenuOff", exit);
		Camera("WebCamera");
		Camera("Main Camera", null, "MainCamera").AddComponent<CamRot>();
		Action("BT_GoMain", root, "GoMain");
		Action("BT_Play_Cam", root, "Play_Cam");
		foreach (var action in new[] { "CamUP", "CamDN", "CamLD", "CamRD" }) Action("BT_" + action, model, action, null, true);
		Action("BT_CamReset", model, "CamReset");
	}

	/// <summary>
	/// Drawing's dino fields receive inactive objects under Root with Body, Eye_L and Eye_R
	/// renderers, and its texture fields get sizes from the function passed to Art.
	/// </summary>
	static void DrawingScene()
	{
		var canvas = Obj<Drawing>("Canvas");
		canvas.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 512, 512);
		// Texture fields starting with t are 512×512. The rest are square with side 8 + 4 × the
		// digit they end in, so a name ending in 2 gives 16×16 and one ending in 0 gives 8×8.
		var drawing = Art(canvas.GetComponent<Drawing>(), f => f.StartsWith("t") ? 512 : 8 + 4 * (f[^1] - '0'));
		Obj<GUITexture>("Frame").GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 512, 512);
		Obj<GUITexture>("KK");
		var rootCam = Obj<BrushCam>("RootCam");
		rootCam.AddComponent<AudioSource>();
		Art(rootCam.GetComponent<BrushCam>());
		Camera("Main Camera", rootCam, "MainCamera");
		var root = Obj<BrushTrans>("Root");
		foreach (var name in Dinos)
		{
			var dino = Obj(name, root, "Untagged", false);
			foreach (var part in new[] { "Body", "Eye_L", "Eye_R" }) Obj<Renderer>(part, dino);
			Set(drawing, name, dino);
		}
		Label("L_Scale"); Label("L_Home");
		foreach (var name in new[] { "S_Brush", "C_Brush", "S_Paint", "C_Paint", "S_Crayon", "C_Crayon" }) Obj<UISprite>(name);
		// Each set gets four swatches, 00 to 03, with Animators. Only 01 to 03 get Lock objects,
		// so 00 has none.
		foreach (var set in new[] { "Brush", "Paint", "Crayon" })
		{
			var swatches = Obj(set + "Set");
			for (int i = 0; i < 4; i++) Obj<Animator>(set + "0" + i, swatches);
			for (int i = 1; i < 4; i++) Obj("Lock_" + set + "0" + i, swatches, "Lock");
		}
		Obj<UIPanel>("BrushScroll");
		var exit = Obj("BD_Exit");
		Label("L_Exit", exit);
		Action("BT_MenuOff", root, "MenuOff", exit);
		var payment = Obj<UIPanel>("P_Payment");
		Obj("BD_Pay", payment);
		// In this scene ExitStore, Home and GoStore target RootCam, while MenuOff targets Root.
		Action("BT_ExitStore", rootCam, "ExitStore", payment);
		// Player's color command finds this Canvas, the only one these builders make, and calls
		// Drawing.setColor on it.
		foreach (var action in new[] { "Tool00", "Tool01", "Tool02", "CBrush", "Rex00", "Rex01", "Rex02", "Save" }) Action("BT_" + action, canvas, action);
		foreach (var action in new[] { "Home", "GoStore" }) Action("BT_" + action, rootCam, action);
	}
}
