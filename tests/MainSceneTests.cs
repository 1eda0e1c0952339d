/*
 * Checks the Main scene, each test from a fresh Session: DinoTex creation and the chosen dinosaur
 * across scene changes, action buttons and the touch lock they set, animation events, body-part
 * and screen-quarter taps, camera drag and pinch, the meteor sequence, microphone mode,
 * screenshots, store, locks, picker, scene buttons, exit board, and camera and UI layout. Input
 * goes in as string commands, and results come back both as scene state, through Obj, Get and Ani,
 * and as the log lines of the last Do. Waits are placed just before and just after the delays
 * under test, which pins the length of those delays.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class MainSceneTests
{
	[Fact]
	public void M1_StartMakesDinoTexOnceAndComingBackShowsTheChosenDinosaur()
	{
		var s = new Session("wait 0.6");
		// Exactly one DinoTex exists after start, and exactly one again after the round trip
		// through Cam, so coming back to Main creates no second one.
		Assert.Single(GameObject.FindGameObjectsWithTag("DinoTex"));
		Assert.True(Obj("Rex").activeInHierarchy);
		Assert.Equal("D0", Get<UISprite>("BT_Dino").spriteName);

		s.Do("click BT_changeDinoOn", "click BT_Dino03", "wait 1", "click BT_GoCam", "wait 1", "click BT_GoMain", "wait 1");
		Assert.Equal("Main", Engine.LoadedScene);
		Assert.Single(GameObject.FindGameObjectsWithTag("DinoTex"));
		Assert.Equal("Stego", GameObject.FindGameObjectWithTag("Dino").name);
		Assert.Equal("D3", Get<UISprite>("BT_Dino").spriteName);
		// The picker switches back to Rex, and the burp effect is created two levels below the Rex
		// object.
		s.Do("click BT_changeDinoOn", "click BT_Dino00", "wait 0.3", "send Rex EF_Burping");
		var burp = Obj("FX_Burp(Clone)");
		Assert.True(burp.activeInHierarchy);
		Assert.Equal("Rex", burp.transform.parent.parent.name);
	}

	[Fact]
	public void M2_ActionLocksTouchHidesButtonsAndGivesThemBack()
	{
		var s = new Session().Do("click BT_Eat");
		// BT_Eat sets Rex's Ani to 1, plays the tap sound, raises P_Button's Ani and takes touch
		// away.
		Assert.True(s.Saw("[anim] Rex Ani = 1") && s.Saw("[sound] Rex plays TapS"));
		Assert.Equal(1, Ani("P_Button"));
		Assert.False(Get<Dino>("Rex").Touching());
		// Touch is still off at 6.8 s and back by 7.0 s, together with P_Button's Ani returning to
		// 0.
		s.Do("wait 6.8");
		Assert.False(Get<Dino>("Rex").Touching());
		s.Do("wait 0.2");
		Assert.Equal(0, Ani("P_Button"));
		Assert.True(Get<Dino>("Rex").Touching());
	}

	[Fact]
	public void M2_WanderMovesRootAndEndsInIdle()
	{
		var s = new Session().Do("click BT_Wander");
		Assert.True(s.Saw("[anim] Rex Ani = 6"));
		// Root's Wand integer is 1 during the wander and 0 seven seconds later, when the Go_Idle
		// trigger has fired.
		Assert.Equal(1, Ani("Root", "Wand"));
		s.Do("wait 7");
		Assert.Equal(0, Ani("Root", "Wand"));
		Assert.True(s.Saw("[anim] Rex Go_Idle triggered"));
	}

	[Fact]
	public void M3_AnimationEventsPlaySoundsEffectsAndShakes()
	{
		// All the events are sent in one Do, so every check below reads the output of this whole
		// batch.
		var s = new Session("wait 0.1").Do("send Rex Burping", "send Rex EF_Burping", "send Rex Roaring", "send Rex Footing", "send Rex FootC", "send Rex MFly", "send Star FX_Star");
		Assert.True(s.Saw("[sound] Rex plays Burps") && s.Saw("[anim] Target CBurp triggered"));
		Assert.True(s.Saw("[new] FX_Burp(Clone)") && s.Saw("under Bip Head"));
		Assert.Equal(new Vector3(-1, 1, 0).ToString(), Obj("FX_Burp(Clone)").transform.localPosition.ToString());
		Assert.True(s.Saw("[sound] Rex plays Roars") && s.Saw("[sound] Rex plays Step"));
		// Across the batch, Target's Ani trigger must fire exactly twice.
		Assert.Equal(2, s.Lines.Count(l => l == "[anim] Target Ani triggered"));
		Assert.Equal(1, Ani("Butter"));
		Assert.Equal(new Vector3(40, 0, 0).ToString(), Obj("FX_Star(Clone)").transform.localPosition.ToString());
	}

	[Fact]
	public void M3_FartMakesTheEffectAndPlantAReactsOnlyOutsideAR()
	{
		// PlantA's Fart flag goes on with Farting and off with FartEnd. After BT_AROn, the same
		// event leaves it off.
		var s = new Session("wait 0.1").Do("send Rex Farting");
		Assert.True(s.Saw("[new] FX_Fart(Clone)") && s.Saw("[anim] Target CFart triggered"));
		Assert.True(Get<Animator>("PlantA").GetBool("Fart"));
		s.Do("send Rex FartEnd");
		Assert.False(Get<Animator>("PlantA").GetBool("Fart"));
		s.Do("click BT_AROn", "send Rex Farting");
		Assert.False(Get<Animator>("PlantA").GetBool("Fart"));
	}

	[Fact]
	public void M4_TappingHeadTailBodyAndLegsPlaysTheirReaction()
	{
		// The first touch comes 0.1 s after start, with explicit screen coordinates, and must not
		// react. A second later the same part gives Ani 41 with a growl.
		var s = new Session("wait 0.1").Do("touch Bip Head 900 300");
		Assert.False(s.Saw("Ani = 41"));
		s.Do("wait 1", "touch Bip Head");
		Assert.True(s.Saw("[anim] Rex Ani = 41") && s.Saw("plays Growls"));
		// The three-second waits space the later touches apart before each reaction is checked.
		s.Do("wait 3", "touch Bip Tail");
		Assert.True(s.Saw("[anim] Rex Ani = 45"));
		s.Do("wait 3", "touch Bip Pelvis");
		Assert.True(s.Saw("[anim] Rex Ani = 42"));
		s.Do("wait 3", "click BT_LegLeft");
		Assert.True(s.Saw("[anim] Rex Ani = 43") && s.Saw("plays LegS"));
	}

	[Fact]
	public void TouchCountsOnlyWhileTouchIsAllowed()
	{
		// The touch comes right after BT_Roar, while Roar has touch locked, so the head reaction
		// must not start.
		var s = new Session("wait 0.1").Do("click BT_Roar", "touch Bip Head");
		Assert.False(s.Saw("Ani = 41"));
	}

	[Theory]
	[InlineData(100, 600, 1)]
	[InlineData(100, 100, 2)]
	[InlineData(1000, 600, 3)]
	[InlineData(1000, 100, 4)]
	public void M5_ATapOnAScreenQuarterMakesTheDinosaurLookThere(int x, int y, int look)
	{
		var s = new Session("wait 0.1").Do($"tap {x} {y}");
		// Either value family passes: for example, a tap at (100, 600) expects Ani 11 or 21, and
		// one at (1000, 100) expects Ani 14 or 24.
		Assert.True(s.Saw($"[anim] Rex Ani = {10 + look}") || s.Saw($"[anim] Rex Ani = {20 + look}"));
	}

	[Fact]
	public void M5_DragTurnsTheRigPinchZoomsAndAPressedSliderPausesThem()
	{
		// A 300-pixel horizontal drag turns Target to 30 degrees without starting any animation,
		// and a vertical drag starts none either.
		var s = new Session("wait 0.1").Do("drag 300 300 600 300");
		Assert.False(s.Saw("[anim] Rex Ani"));
		Assert.Equal(30, Obj("Target").transform.eulerAngles.y, 2);
		s.Do("drag 600 200 600 500");
		Assert.False(s.Saw("[anim] Rex Ani"));
		s.Do("pinch 300 100");
		var fov = Camera.main.fieldOfView;
		Assert.True(fov > 30);
		// While Slider is pressed a pinch leaves the field of view unchanged, and after release a
		// pinch widens it again.
		s.Do("press Slider", "pinch 300 100");
		Assert.Equal(fov, Camera.main.fieldOfView);
		s.Do("release Slider", "pinch 300 100");
		Assert.True(Camera.main.fieldOfView > fov);
	}

	[Fact]
	public void M6_MeteorStrikesThreeTimesAndEndsAt4_9Seconds()
	{
		// At 0.5 s the leaves are tinted, the ball, light and lightmap changes have happened, and
		// the first ground effect is placed.
		var s = new Session("wait 0.1").Do("click BT_Death", "wait 0.5");
		Assert.Equal(new Color(0.8f, 0.4f, 0.4f).ToString(), Get<Renderer>("Leaf1").material.color.ToString());
		Assert.True(s.Saw("[anim] Ball Fall triggered") && s.Saw("[anim] LightMain Fire triggered") && s.Saw("[render] Land lightmap -1"));
		Assert.True(s.Saw("[new] FX_Ground(Clone) at (-5.5, 0.1, 0.4)"));
		// By 2.9 s the other two ground effects and two impacts have occurred, and by 0.5 + 2.4 +
		// 2 = 4.9 s the leaf colour and lightmap index are restored.
		s.Do("wait 2.4");
		Assert.True(s.Saw("[new] FX_Ground(Clone) at (8, 0.1, 27)") && s.Saw("[new] FX_Ground(Clone) at (-3.5, 0.1, 14)"));
		Assert.Equal(2, s.Lines.Count(l => l == "[anim] Target CImpact triggered"));
		s.Do("wait 2");
		Assert.Equal(Color.white.ToString(), Get<Renderer>("Leaf1").material.color.ToString());
		Assert.Equal(0, Get<Renderer>("Land").lightmapIndex);
	}

	[Fact]
	public void M7_MicToggleSwitchesModeWithADebounce()
	{
		// The first click turns the microphone on, shown as label OFF with Root muted and the
		// terrain sound stopped. An immediate second click is ignored, and a click after 0.5 s
		// switches back.
		var s = new Session("wait 0.6").Do("click BT_Mic");
		Assert.Equal("OFF", Get<UILabel>("L_MIC").text);
		Assert.True(Get<AudioSource>("Root").mute);
		Assert.True(s.Saw("[sound] Terrain stops") && s.Saw("[device] microphone on"));
		s.Do("click BT_Mic");
		Assert.Equal("OFF", Get<UILabel>("L_MIC").text);
		s.Do("wait 0.5", "click BT_Mic");
		Assert.Equal("ON", Get<UILabel>("L_MIC").text);
		Assert.True(s.Saw("[device] microphone off") && s.Saw("[sound] Terrain plays"));
	}

	[Fact]
	public void M8_ScreenshotHidesTheUIAndSavesAPictureInTheAlbum()
	{
		var s = new Session("wait 0.1").Do("click BT_Cam");
		Assert.Equal(0, Get<Camera>("UICam").cullingMask);
		Assert.True(s.Saw("[sound] Rex plays ShotS"));
		// 27 is the length of "[file] screenshot saved to ", so Substring leaves just the path,
		// and Single requires exactly one such line.
		var path = s.Lines.Single(l => l.StartsWith("[file] screenshot saved to ")).Substring(27);
		Assert.True(File.Exists(path) && Path.GetFileName(Path.GetDirectoryName(path)) == "DinoPaint3D");
		s.Do("wait 1");
		// During the shot UICam renders nothing, and one second later its culling mask is back to
		// 256.
		Assert.Equal(256, Get<Camera>("UICam").cullingMask);
	}

	[Fact]
	public void M9_StoreFadesInAndOut()
	{
		var s = new Session("wait 0.1").Do("click BT_GoStore", "wait 0.4");
		// Opening fades the store through 0.4, 0.8 and 1 over 0.4 s, and closing goes through 0.5
		// and 0 over 0.3 s. Each Do clears Lines, so each list holds only its own fade.
		Assert.Equal(new[] { "[panel] P_Payment alpha 0.4", "[panel] P_Payment alpha 0.8", "[panel] P_Payment alpha 1" }, s.Lines.Where(l => l.StartsWith("[panel]")));
		s.Do("click BT_ExitStore", "wait 0.3");
		Assert.Equal(new[] { "[panel] P_Payment alpha 0.5", "[panel] P_Payment alpha 0" }, s.Lines.Where(l => l.StartsWith("[panel]")));
		Assert.False(Obj("P_Payment").activeSelf);
		s.Do("click BT_changeDinoOn", "click BT_DinoStore");
		Assert.True(Obj("P_Payment").activeSelf);
	}

	[Fact]
	public void LocksStayWhileUnpaidAndGoOncePaid()
	{
		new Session("wait 0.1").Do("click BT_changeDinoOn", "wait 0.1");
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Lock").Length);
		var paid = new Session("wait 0.1");
		// Paid is set after the second Session starts but before its picker opens, and then no
		// lock may be shown.
		PlayerPrefs.SetString("Paid", "Paid");
		paid.Do("click BT_changeDinoOn", "wait 0.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Lock"));
	}

	[Fact]
	public void M10_PickerSwitchesTheDinosaurAndCloses()
	{
		var s = new Session("wait 0.1").Do("click BT_changeDinoOn");
		Assert.Equal("Spinosaurus", Get<UILabel>("L_Spino").text);
		Assert.True(Get<Animator>("BT_DinoG").GetBool("On"));
		s.Do("click BT_Dino02", "wait 0.3");
		Assert.Equal("Spino", DinoTex.DinoName);
		Assert.Equal("Spino", GameObject.FindGameObjectWithTag("Dino").name);
		Assert.Equal("D2", Get<UISprite>("BT_Dino").spriteName);
		Assert.False(Obj("BD_Dino").activeSelf);
		// BT_changeDinoBack closes the picker without a choice and gives touch back to the current
		// dinosaur.
		s.Do("click BT_changeDinoOn", "click BT_changeDinoBack", "wait 0.3");
		Assert.False(Obj("BD_Dino").activeSelf);
		Assert.True(Get<Dino>("Spino").Touching());
	}

	[Fact]
	public void M11_GoCamAndDrawLoadTheirScenesOnlyWhenTouchIsAllowed()
	{
		// Under BT_Eat's touch lock, neither scene button loads a scene.
		new Session("wait 0.6").Do("click BT_Eat", "click BT_GoCam", "click BT_Draw", "wait 1");
		Assert.Equal("Main", Engine.LoadedScene);
		new Session("wait 0.6").Do("click BT_GoCam", "wait 0.3");
		Assert.Equal("Cam", Engine.LoadedScene);
		new Session("wait 0.1").Do("click BT_Draw", "wait 0.2");
		Assert.Equal("Drawing", Engine.LoadedScene);
	}

	[Fact]
	public void M12_ExitBoardPromptsInTheSystemLanguageAndCancelOrExit()
	{
		var s = new Session("wait 0.1").Do("key up");
		Assert.True(Obj("BD_Exit").activeSelf);
		Assert.Equal("Are you want to exit ?", Get<UILabel>("L_Exit").text);
		Assert.False(Get<Dino>("Rex").Touching());
		s.Do("click BT_Cancel", "wait 0.5");
		Assert.False(Obj("BD_Exit").activeSelf);
		Assert.True(Get<Dino>("Rex").Touching());
		// With the picker open, the back key closes the picker instead of opening the board, and
		// touch stays off.
		s.Do("click BT_changeDinoOn", "key up", "wait 0.5");
		Assert.False(Obj("BD_Dino").activeSelf);
		Assert.False(Get<Dino>("Rex").Touching());
		// The Japanese prompt is shown when the language and platform are set and the escape key
		// is pressed.
		s.Do("language Japanese", "platform Android", "key escape");
		Assert.Equal("終了しますか ？", Get<UILabel>("L_Exit").text);
		s.Do("click BT_Exit", "wait 0.3");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void M13_CameraViewportUIFitAndFpsLabel()
	{
		// A 300-pixel drag turns the main camera to 30 degrees and moves it to x -13.
		var s = new Session("wait 0.1").Do("drag 300 300 600 300", "wait 3");
		Assert.Equal(30, Camera.main.transform.eulerAngles.y, 0.5);
		Assert.Equal(-13, Camera.main.transform.position.x, 0.2);
		Assert.Equal("(0.33, 0.1, 0.34, 0.8)", Get<Camera>("ViewportCamera").rect.ToString());
		Assert.Equal(0.8f, Get<Camera>("ViewportCamera").orthographicSize, 3);
		// The two pan buttons shift the main camera's rect by -0.1 in x and +0.1 in y, and
		// BT_CamReset returns it to the full screen.
		s.Do("click BT_CamUP", "click BT_CamLD");
		Assert.Equal(new Rect(-0.1f, 0.1f, 1, 1).ToString(), Camera.main.rect.ToString());
		s.Do("click BT_CamReset");
		Assert.Equal(new Rect(0, 0, 1, 1), Camera.main.rect);
		Assert.Equal(1f, Get<Camera>("UICam").orthographicSize);
		// Switching to a 720x1280 screen raises UICam's size from 1 to 1.5, moves P_BT_L to x -90,
		// and leaves Leaf3's renderer off.
		s.Do("screen 720 1280", "wait 0.1");
		Assert.Equal(1.5f, Get<Camera>("UICam").orthographicSize);
		Assert.Equal(-90, Obj("P_BT_L").transform.localPosition.x);
		Assert.True(Get<Renderer>("Leaf1").enabled);
		Assert.False(Get<Renderer>("Leaf3").enabled);
		s.Do("key f1", "wait 0.1");
		Assert.True(s.Saw("[gui] label hidden at (0, 0, 200, 20)"));
	}
}
